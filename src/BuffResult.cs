/// <summary>A state that acts on an event: its state id (the same state on several units acts together) and its kind, state_type (the carrier prefab "stateCarrier" + type).</summary>
public class BuffResult
{
	public int id;
	public int type;
}

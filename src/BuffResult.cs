/// <summary>A state that acts on an event: its effect id and its kind (the carrier prefab "stateCarrier" + type).</summary>
public class BuffResult
{
	public int id;
	public int type;
}

/// <summary>A state's table row as a buff machine reads it.</summary>
public class StructBuff
{
	public SystemStruct.StateProperty stateProperty;

	public int stateID {
		get { return int.Parse(stateProperty.state_id); }
	}
}

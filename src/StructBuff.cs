/// <summary>A state's table row as a buff machine reads it.</summary>
public class StructBuff
{
	public SystemStruct.StateProperty stateProperty;
}

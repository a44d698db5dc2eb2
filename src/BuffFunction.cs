/// <summary>Turns a state's table row into a buff.</summary>
public class BuffFunction
{
	public static StructBuff convert2Buff(SystemStruct.StateProperty state)
	{
		return new StructBuff() { stateProperty = state };
	}
}

/// <summary>One state on a unit: its buff, how many rounds it lasts (-1 for ever), how often it acts.</summary>
public class MachineBuff
{
	public int duration;
	public int cycle;
	public StructBuff buffStruct;
	public BuffInformation information;

	public void setBuffInformation(BuffInformation info)
	{
		information = info;
	}
}

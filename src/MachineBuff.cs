/// <summary>One state on a unit: its buff, how many rounds it lasts, how often it acts (time_gap: every cycle rounds, 0 never by itself) and the rounds it has lasted so far.</summary>
public class MachineBuff
{
	public int duration;
	public int cycle;
	public int round;
	public StructBuff buffStruct;
	/// <summary>The state's information (Adapter hands it on); nothing reads it back.</summary>
	public void setBuffInformation(BuffInformation info)
	{
	}
}

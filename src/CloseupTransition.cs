/// <summary>The screen's transition into (Begin) and out of (End) a skill's close-up (step 13: skills).</summary>
public class CloseupTransition
{
	public enum EAnim { Begin, End }

	public EAnim type;

	public static CloseupTransition init()
	{
		throw new System.NotImplementedException("step 13: skills and buffs");
	}
}

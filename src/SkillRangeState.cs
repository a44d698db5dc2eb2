/// <summary>The board showing a player's skill's range while the player aims it (step 13: skills).</summary>
public class SkillRangeState
{
	static SkillRangeState instance;

	public static SkillRangeState GetInstance()
	{
		if (instance == null) instance = new SkillRangeState();
		return instance;
	}

	public void Enter(SkillInformation skill)
	{
		throw new System.NotImplementedException("step 13: skills and buffs");
	}

	/// <summary>Takes the range off the board (none is shown before step 13).</summary>
	public void Exit()
	{
	}
}

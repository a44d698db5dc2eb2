/// <summary>
/// A skill's result on the board: its damage, heals, states and summons. Seam for step 13 (skills
/// and buffs): until then a skill plays its clip and does nothing more.
/// </summary>
public class SkillResultState
{
	static SkillResultState instance;

	public static SkillResultState GetInstacne()
	{
		if (instance == null) instance = new SkillResultState();
		return instance;
	}

	public void Enter(SkillInformation skill)
	{
	}
}

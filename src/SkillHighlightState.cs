/// <summary>The skilled pet lit up while the player aims its skill (step 13: skills).</summary>
public class SkillHighlightState
{
	static SkillHighlightState instance;

	public static SkillHighlightState GetInstance()
	{
		if (instance == null) instance = new SkillHighlightState();
		return instance;
	}

	public void Enter(Pet pet)
	{
		throw new System.NotImplementedException("step 13: skills and buffs");
	}

	/// <summary>Puts the light out (none is lit before step 13).</summary>
	public void Exit()
	{
	}
}

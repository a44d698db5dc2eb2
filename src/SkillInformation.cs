/// <summary>
/// A skill about to be used: who uses it, its row, whether it goes off by itself (auto-fight, a
/// monster) or the player aims it, and where it lands (from step 13 on, SkillValue.MapCalculate).
/// </summary>
public class SkillInformation
{
	public Pet skiller;
	public SystemStruct.SkillProperty skillProperty;
	public bool autoLaunch;
	public SkillTarget skillTarget = new SkillTarget();

	public SkillInformation(Pet skiller, SystemStruct.SkillProperty skillProperty, bool autoLaunch)
	{
		this.skiller = skiller;
		this.skillProperty = skillProperty;
		this.autoLaunch = autoLaunch;
	}
}

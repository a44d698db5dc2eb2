/// <summary>
/// A skill about to be used: who uses it, its row, whether it goes off by itself (auto-fight, a
/// monster) or the player aims it, and where it lands (SkillValue.MapCalculate, at its launch).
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

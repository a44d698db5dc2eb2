/// <summary>The skills' numbers: where a skill lands and what it does to each unit (step 13: skills and buffs).</summary>
public class SkillValue
{
	public SkillTarget MapCalculate(Pet pet, SystemStruct.SkillProperty skill)
	{
		throw new System.NotImplementedException("step 13: skills and buffs");
	}

	public SkillBack SkillCalculate(Pet beSkiller, SystemStruct.SkillProperty skill, int property, Pet skiller)
	{
		throw new System.NotImplementedException("step 13: skills and buffs");
	}
}

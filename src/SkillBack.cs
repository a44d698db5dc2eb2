/// <summary>What a skill does to one unit (SkillValue.SkillCalculate, step 13).</summary>
public class SkillBack
{
}

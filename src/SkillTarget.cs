using System.Collections.Generic;

/// <summary>Where a skill lands: the grids it covers, what it aims at and what it leaves (SkillValue.MapCalculate works it out).</summary>
public class SkillTarget
{
	public SkillResult result = SkillResult.None;
	public List<int> mapIndex;
	public ESkillTarget target = ESkillTarget.None;
}

using System.Collections.Generic;

/// <summary>What a skill does to one unit (SkillValue.SkillCalculate): the damage it deals, the HP it heals, the states that land.</summary>
public class SkillBack
{
	public int damage;
	public int heal;
	public List<int> states = new List<int>();
}

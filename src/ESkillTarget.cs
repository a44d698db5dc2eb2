/// <summary>What a skill aims at.</summary>
public enum ESkillTarget
{
	None,
	Self,
	Friend,
	Enemy,
	BattleField
}

/// <summary>The kind of blow reported to the boss war (a normal attack or a skill).</summary>
public enum EAnimationIndexID
{
	Normal,
	Skill
}

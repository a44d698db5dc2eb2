using UnityEngine;

/// <summary>The name of the skill a boss uses, shown on the boss panel for a while.</summary>
public class BossSkillName
{
	public static void init(Pet pet, SkillInformation skill)
	{
		if (!pet.isBoss()) return;
		GameObject go = NGUITools.AddChild(GameUIController.instance.UIBoss);
		go.name = "BossSkillName";
		go.AddComponent<UILabel>().text = skill.skillProperty.skill_name;
		Object.Destroy(go, BattleEffect.EffectTime);
	}
}

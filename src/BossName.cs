using UnityEngine;

/// <summary>A boss's name, shown on the boss panel as it enters.</summary>
public class BossName
{
	public static void init(Pet boss)
	{
		GameObject go = NGUITools.AddChild(GameUIController.instance.UIBoss);
		go.name = "BossName";
		go.AddComponent<UILabel>().text = boss.mAttribute.staticAttribute.monsterTable.monster_name;
	}
}

using UnityEngine;

/// <summary>A floating number over the battle (a skill's damage or a heal, "+15"), gone after its time.</summary>
public class Number
{
	public static void ShowDamage(Vector3 position, string text)
	{
		GameObject go = NGUITools.AddChild(GameUIController.instance.UIHint);
		go.name = "Number";
		go.transform.localPosition = Physics3D.worldToNGUI(position);
		go.AddComponent<UILabel>().text = text;
		Object.Destroy(go, BattleEffect.EffectTime);
	}
}

using UnityEngine;

/// <summary>The combo a defender is about to take (the number of its attackers), shown over it.</summary>
public class ComboAnimation : PartLabel
{
	public void showCombo(Pet pet)
	{
		int combo = pet.attackers.Count;
		pet.ComboCount = combo;
		gameObject.SetActive(combo > 0);
		label.text = combo > 1 ? "Combo " + combo : "";
	}

	public void release()
	{
		gameObject.SetActive(false);
	}
}

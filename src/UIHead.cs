using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The heads of the player's pets in battle, one child "head" + AutoPetId each, showing its
/// skill's cooldown ("Ready" at 0); a dead pet's head goes, a hit one shakes. A touch on a ready
/// head launches the pet's skill from step 13 (skills) on; isHeadClickEnable is off while a
/// close-up plays.
/// </summary>
public class UIHead : MonoBehaviour
{
	public bool isHeadClickEnable = true;
	Dictionary<Pet, UILabel> heads = new Dictionary<Pet, UILabel>();

	public void updateSkillCD()
	{
		foreach (Pet pet in ApplicationBase.GetPetManager().getPets()) {
			UILabel label;
			if (!heads.TryGetValue(pet, out label)) {
				GameObject head = NGUITools.AddChild(gameObject);
				head.name = "head" + pet.mAttribute.AutoPetId;
				label = head.AddComponent<UILabel>();
				heads[pet] = label;
			}
			int cd = pet.mAttribute.SkillCD;
			label.text = cd == 0 ? "Ready" : cd > 0 ? "CD " + cd : "";
		}
	}

	public void disableUIHeadButton(Pet pet)
	{
		UILabel label;
		if (heads.TryGetValue(pet, out label)) {
			label.gameObject.SetActive(false);
		}
	}

	public void petHeadShake(Pet pet)
	{
		UILabel label;
		if (heads.TryGetValue(pet, out label)) {
			iTween.ShakePosition(label.gameObject, new Vector3(5f, 5f, 0f), 0.2f);
		}
	}
}

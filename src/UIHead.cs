using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The heads of the player's pets in battle, one child "head" + AutoPetId each, showing its
/// skill's cooldown ("Ready" at 0); a dead pet's head goes, a hit one shakes. A touch on a ready
/// head while the player may move launches the pet's skill (the pet aims it, then uses it);
/// isHeadClickEnable is off while a close-up plays.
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
				UIEventListener.Get(head).onClick = clickHead;
			}
			int cd = pet.mAttribute.SkillCD;
			label.text = cd == 0 ? "Ready" : cd > 0 ? "CD " + cd : "";
		}
	}

	void clickHead(GameObject head)
	{
		GameController game = GameController.instance;
		foreach (KeyValuePair<Pet, UILabel> kv in heads) {
			Pet pet = kv.Key;
			if (kv.Value.gameObject != head || pet == null) continue;
			if (!isHeadClickEnable || !game.controlPower || !game.isPetControl || pet.hasDead
				|| pet.mAttribute.SkillCD != 0 || pet.mAttribute.FlagBuffClosure) {
				return;
			}
			pet.prepareSkill(new SkillInformation(pet, pet.mAttribute.petSkill, false));
			ApplicationBase.GetPetManager().launchPetSkill(pet);
			updateSkillCD();
			return;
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

using UnityEngine;

/// <summary>
/// The lottery's new-pet panel: a pet the player did not have before this draw. Closing it
/// shows the next new pet (LotteryController.ShowCurrentNewPetDetail).
/// </summary>
public class LotteryNewShowController : MonoBehaviour {

	public TipPetIconModel PetIcon;
	public UILabel lblPetName;
	public UILabel lblDesc;
	public UILabel lblLDL;
	public UILabel lblHP;
	public UILabel lblAtk;
	public UIEventListener btnOK;

	void Start () {
		btnOK.onClick = Close;
	}

	public void SetCurrentNewPetDetail(string petID)
	{
		SystemStruct.Pet pet = (SystemStruct.Pet)SystemConfig.PetTable[petID];
		PetIcon.SetPetInfo(petID);
		lblPetName.text = pet.pet_name;
		lblDesc.text = ((SystemStruct.ResourceType)SystemConfig.ResTable[petID]).Desc;
		lblLDL.text = pet.leadership;
		lblHP.text = PlayerConfig.CaculateValue(pet.hp_factor_a, pet.hp_factor_b, pet.hp_factor_c, "1").ToString();
		lblAtk.text = PlayerConfig.CaculateValue(pet.attack_factor_a, pet.attack_factor_b, pet.attack_factor_c, "1").ToString() + "x" + pet.attack_times;
		// Once shown, the pet is in the pet book.
		if (!PlayerConfig.PetCountList.Contains(petID))
		{
			PlayerConfig.PetCountList.Add(petID);
		}
	}

	void Close(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		UIClass.CurrentLotteryPetIndex++;
		LotteryController.Instance.ShowCurrentNewPetDetail();
		Destroy(gameObject);
	}
}

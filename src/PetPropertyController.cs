using UnityEngine;

/// <summary>
/// The pet property panel (bundle asset PetPropertyPanel): the pet's name, level, attack and HP as
/// the hangar works them out (UIPetIcon), and a fate row (Frienditemcontrolls) for each partner of
/// each fate the pet belongs to (SystemConfig.allPetFriends). btnClose closes it.
/// </summary>
public class PetPropertyController : MonoBehaviour
{
	public string PetAutoID;
	public string PetID;
	//opened from the Main city, which it returns to on close
	public bool MainCallBack;
	//a pet of the table (PetID), not an owned one: shown as a preview
	public bool IsPreview;
	//run when the panel closes (the pet warehouse lays its grid out again)
	public CloseDelegate CallBackFN;

	public UIPetIcon PetIcon;
	public UILabel lblName;
	public UILabel lblLevel;
	public UILabel lblAtk;
	public UILabel lblHp;
	public GameObject FriendGrid;		//缘分容器
	public UIEventListener btnClose;

	void Start()
	{
		btnClose.onClick = Close;
		PlayerStruct.Pet pet = new PlayerStruct.Pet();
		if (IsPreview)
		{
			pet.AutoPetID = "0";
			pet.PetID = PetID;
			pet.Level = "1";
		}
		else
		{
			pet = (PlayerStruct.Pet)PlayerConfig.UserPetList[PetAutoID];
		}
		SystemStruct.Pet sys_pet = (SystemStruct.Pet)SystemConfig.PetTable[pet.PetID];
		PetIcon.Pet = pet;
		PetIcon.SetPetInfo();
		lblName.text = sys_pet.pet_name;
		lblLevel.text = pet.Level;
		lblAtk.text = (PlayerConfig.CaculateValue(sys_pet.attack_factor_a, sys_pet.attack_factor_b, sys_pet.attack_factor_c, pet.Level) * int.Parse(sys_pet.attack_times)).ToString();
		lblHp.text = PlayerConfig.CaculateValue(sys_pet.hp_factor_a, sys_pet.hp_factor_b, sys_pet.hp_factor_c, pet.Level).ToString();
		BindFriends(pet.PetID);
	}

	/// <summary>
	/// A fate holds the pet when its id stands in one of fate_fri1..4 (";" separates choices); a
	/// fate of type "2" starts only from fate_fri1. Each other slot that is not "0" gives a row.
	/// </summary>
	void BindFriends(string petId)
	{
		int count = 0;
		foreach (SystemStruct.PetFriend pf in SystemConfig.allPetFriends)
		{
			string[] fris = { pf.fate_fri1, pf.fate_fri2, pf.fate_fri3, pf.fate_fri4 };
			int own = System.Array.FindIndex(fris, f => System.Array.IndexOf(f.Split(';'), petId) >= 0);
			if (own < 0 || (pf.fate_type == "2" && own > 0))
				continue;
			for (int i = 0; i < fris.Length; i++)
			{
				if (i == own || fris[i] == "0")
					continue;
				GameObject row = NGUITools.AddChild(FriendGrid, NetworkResources.GetInstance().UIBundle.LoadAsset("Frienditem") as GameObject);
				row.transform.localPosition = new Vector3(0, -110 * count++, 0);
				row.GetComponent<Frienditemcontrolls>().des = pf.fate_des;
				row.GetComponent<Frienditemcontrolls>().petid = fris[i];
			}
		}
	}

	void Close(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		// the warehouse lays its grid out again, if it is still open (the tutorial closes it first)
		if (CallBackFN != null && (Object)CallBackFN.Target != null)
			CallBackFN();
		if (MainCallBack)
			MainSceneContoller.Instance.ShowRootUI();
		Destroy(gameObject);
	}
}

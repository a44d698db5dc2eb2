/*
 * Shows one pet entry: the des text, plus the icon and name of the first id in petid. IsHve is
 * shown only when the player owns none of the listed ids. petid holds one id or several joined by
 * ';', and des and petid must be set before Start.
 */
using UnityEngine;

public class Frienditemcontrolls : MonoBehaviour {
	public GameObject IsHve;
	public UIPetIcon peticon;
	public UILabel PetName,
					PetDes;
	public string des;
	public string petid;
	// Use this for initialization
	void Start () {
		
		Bind();
	}
	void Bind()
	{
		PetDes.text = des;
		string petidarr = string.Empty;
		if(!petid.Contains(";"))
		{
			petidarr = petid;
		}else
		{
			string[] str = petid.Split(';');
			petidarr = str[0];
		}
		Debug.Log(petidarr);
		peticon.Pet.PetID = petidarr;
		peticon.Pet.AutoPetID = "1";
		peticon.SetPetInfo();
		peticon.GetComponent<Collider>().enabled = false;
		SystemStruct.Pet pet = (SystemStruct.Pet)SystemConfig.PetTable[petidarr];
		PetName.text = pet.pet_name;
		bool IsHolder = true;
		// With petid "101;102" the entry shows pet 101, but IsHve is hidden if the player owns
		// 102.
		foreach(PlayerStruct.Pet p in PlayerConfig.UserPetList.Values)
		{
			if(!petid.Contains(";"))
			{
				if(p.PetID == petid)
				{
					IsHolder = false;
				}
			}else
			{
				string[] str = petid.Split(';');
				for(int i = 0; i<str.Length ;i++)
				{
					if(p.PetID == str[i])
					{
						IsHolder = false;
					}
				}
			}
		}
		if(IsHolder)
		{
			IsHve.SetActive(true);
		}else
		{
			IsHve.SetActive(false);
		}
	}
}

using UnityEngine;

/// <summary>
/// One pet slot of the pet warehouse grid (bundle asset PetDetail_newtest2): the pet's icon, the
/// mark of a pet past the bag capacity (IsHave), and, in break-down mode, the mask (ZZ) and the
/// number (ChaiJieNum) of a chosen pet.
/// </summary>
public class PetListItems : MonoBehaviour
{
	public UIPetIcon PetIcon;
	public GameObject IsHave;
	public GameObject ZZ;
	public UISprite ChaiJieNum;
	public PlayerStruct.WagnerPet WagnerPet;
	//the slot's place in the grid, counted from 1
	public int NowInListNum;
	//chosen to be broken down
	public bool IsChaijie = false;

	/// <summary>Shows the pet; sortType is the grid's sort (2 shows attack, 3 HP, others the stars).</summary>
	public void Bind(PlayerStruct.WagnerPet pet, int sortType)
	{
		WagnerPet = pet;
		PetIcon.Pet = pet.Pet;
		PetIcon.SortType = sortType;
		PetIcon.SetPetInfo();
	}
}

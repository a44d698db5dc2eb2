using UnityEngine;

/// <summary>The pet property panel (bundle asset PetPropertyPanel): the pet it shows.</summary>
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
}

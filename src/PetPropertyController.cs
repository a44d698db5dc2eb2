using UnityEngine;

/// <summary>The pet property panel (bundle asset PetPropertyPanel): the pet it shows.</summary>
public class PetPropertyController : MonoBehaviour
{
	public string PetAutoID;
	public string PetID;
	//opened from the Main city, which it returns to on close
	public bool MainCallBack;
}

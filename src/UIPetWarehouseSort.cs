using UnityEngine;

/// <summary>
/// The sort panel of the pet warehouse (bundle asset PetSortPanel): its sort buttons (qua_btn,
/// atk_btn, hp_btn, level_btn, prop_btn, time_btn), which the warehouse wires.
/// </summary>
public class UIPetWarehouseSort : MonoBehaviour
{
	public UIEventListener[] SortEventHandle;
}

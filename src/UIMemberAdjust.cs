using UnityEngine;

/// <summary>
/// A pet's model on the formation panel of the ship team editor: the owned pet (AutoID), the seat it
/// stands on (CurrentOrder, 1 to 8) and the marker of its moves that it carries.
/// </summary>
public class UIMemberAdjust : MonoBehaviour
{
	public int CurrentOrder;
	public string AutoID;
	public UIDirecter DirecterController;
}

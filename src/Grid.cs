using UnityEngine;

/// <summary>
/// One grid of the battle board (named "grid" + its number). It holds the unit standing on it;
/// flagPet follows. A touch on it ends the player's move of the selected pet there.
/// </summary>
public class Grid : MonoBehaviour
{
	public int gridNum;
	public GridAttribute mAttribute = new GridAttribute();
	private Pet _pet;

	public Pet pet {
		get { return _pet; }
		set {
			_pet = value;
			mAttribute.flagPet = value != null;
		}
	}

	/// <summary>Takes off the edge marking a boss's footprint and frees the grid.</summary>
	public void releaseEdge()
	{
		Transform edge = transform.Find("edge");
		if (edge != null) {
			edge.gameObject.SetActive(false);
		}
		pet = null;
	}

	void OnClick()
	{
		PetMovement.touchGrid(this);
	}
}

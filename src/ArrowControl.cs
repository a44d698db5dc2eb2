using UnityEngine;

/// <summary>A unit's direction arrows: one child "arrow" + index for each direction it attacks in.</summary>
public class ArrowControl : MonoBehaviour
{
	public void ShowArrowDirection(Pet pet)
	{
		System.Collections.Generic.List<int> directions = new DirectionClass().directions(pet.mAttribute.staticAttribute.move_direction);
		for (int i = 0; i < 8; i++) {
			Transform arrow = transform.Find("arrow" + i);
			if (arrow == null) {
				arrow = new GameObject("arrow" + i).transform;
				arrow.parent = transform;
				arrow.localEulerAngles = new Vector3(0f, i * 45f, 0f);
			}
			arrow.gameObject.SetActive(directions.Contains(i));
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>The swords an attacker shows toward each enemy it can attack (one child "sword" + grid each).</summary>
public class SwordCreator : MonoBehaviour
{
	[System.NonSerialized] public List<Pet> beattackerList = new List<Pet>();

	public void ShowSelf(bool show)
	{
		foreach (Transform child in transform) {
			Destroy(child.gameObject);
		}
		if (!show || beattackerList == null) return;
		foreach (Pet target in beattackerList) {
			if (target == null || target.grid == null) continue;
			GameObject sword = new GameObject("sword" + target.grid.gridNum);
			sword.transform.parent = transform;
			sword.transform.position = target.grid.mAttribute.position;
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>The state icons a unit shows (objects named "state" + id).</summary>
public class PetStateManager : MonoBehaviour
{
	[System.NonSerialized] public Pet pet;
	List<GameObject> states = new List<GameObject>();

	public void add(GameObject state)
	{
		states.Add(state);
	}

	public void remove(GameObject state)
	{
		states.Remove(state);
	}

	public List<GameObject> GetStates()
	{
		states.RemoveAll(s => s == null);
		return new List<GameObject>(states);
	}
}

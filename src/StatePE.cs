using UnityEngine;

/// <summary>A state's icon on a unit (the caller names it "state" + id).</summary>
public class StatePE
{
	public GameObject create(Pet pet, string stateID)
	{
		return ResourceCenter.create(HashCenter.state(stateID).state_icon);
	}
}

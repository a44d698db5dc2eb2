using UnityEngine;

/// <summary>
/// A state acting on its unit, carried by a "stateCarrier" object: buffResult plays its effect
/// and reports to PetManager.buffFinishCallback. States act from step 13 (skills and buffs).
/// </summary>
public class BaseBuff : MonoBehaviour
{
	[System.NonSerialized]
	public Pet targetPet;
	public BuffResult effect;

	public void buffResult()
	{
		throw new System.NotImplementedException("step 13: skills and buffs");
	}

	public void release()
	{
		MemoryManager.release(gameObject, false);
	}
}

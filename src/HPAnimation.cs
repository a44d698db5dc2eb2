using UnityEngine;

/// <summary>Plays a unit's HP change on its HP bar.</summary>
public class HPAnimation : MonoBehaviour
{
	public void Anim(Pet pet, float damageValue, float previousHP)
	{
		BloodValue blood = pet.GetComponent<BloodValue>();
		if (blood != null) {
			blood.show(pet);
		}
	}
}

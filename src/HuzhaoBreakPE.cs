using UnityEngine;

/// <summary>The effect of a unit's shield (护罩) breaking as it dies; the effect's object goes after its time.</summary>
public class HuzhaoBreakPE : MonoBehaviour
{
	public void show(Pet pet)
	{
		transform.localPosition = pet.transform.localPosition;
		Destroy(gameObject, BattleEffect.EffectTime);
	}
}

using UnityEngine;

/// <summary>The effect of a blow on a unit's shield (护罩); the effect's object goes after its time.</summary>
public class HuzhaoBeatenPE : MonoBehaviour
{
	public void show(Pet attacker, Pet beAttacker)
	{
		transform.localPosition = beAttacker.transform.localPosition;
		Destroy(gameObject, BattleEffect.EffectTime);
	}
}

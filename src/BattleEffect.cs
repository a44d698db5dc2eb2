using UnityEngine;

/// <summary>The battle's effects: an effect object made from the resources at a place, gone after its time.</summary>
public class BattleEffect
{
	/// <summary>How long an effect stays, in seconds of battle time.</summary>
	public const float EffectTime = 1f;

	public static GameObject play(string fx, Vector3 position)
	{
		GameObject go = ResourceCenter.create(fx);
		go.transform.localPosition = position;
		Object.Destroy(go, EffectTime);
		return go;
	}
}

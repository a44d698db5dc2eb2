using UnityEngine;

/// <summary>
/// One floating damage number ("HitObj" of the UI bundle): after its delay it shows the damage
/// ("Miss" for none; a crit ends in "!") at its place on the hint layer, then goes.
/// </summary>
public class HitContoller : MonoBehaviour
{
	/// <summary>How long a number shows, in seconds of battle time.</summary>
	public const float ShowTime = 0.8f;

	public bool isCrit;
	public Vector3 pos;
	public bool isMiss;
	public bool isSurmount;
	public bool isSelfSurmount;
	int value;

	public void SettingHit(int attackerProperty, int damageValue, float delay)
	{
		value = damageValue;
		transform.localPosition = pos;
		GetComponent<UILabel>().text = "";
		Invoke("show", delay);
	}

	void show()
	{
		GetComponent<UILabel>().text = isMiss ? "Miss" : value + (isCrit ? "!" : "");
		Destroy(gameObject, ShowTime);
	}
}

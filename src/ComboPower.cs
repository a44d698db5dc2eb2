using UnityEngine;

/// <summary>The combo rate of the attack on a defender, shown over it as the attackers wind up ("x1.2").</summary>
public class ComboPower : PartLabel
{
	public void show(float rate)
	{
		gameObject.SetActive(true);
		label.text = "x" + rate.ToString("0.0");
	}

	public void release()
	{
		gameObject.SetActive(false);
	}
}

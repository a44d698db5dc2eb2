using UnityEngine;

/// <summary>The damage piled up by the attack so far, shown over the attacker as it winds up.</summary>
public class AttackStatistics : PartLabel
{
	public void show(int total)
	{
		gameObject.SetActive(true);
		label.text = total.ToString();
	}

	public void release()
	{
		gameObject.SetActive(false);
	}
}

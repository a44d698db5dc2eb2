/*
 * Shows a unit's HP as current/max on an "hp" label that is created on the first show call, and
 * keeps the visibility setting so a label made later starts shown or hidden accordingly.
 */
using UnityEngine;

/// <summary>A unit's HP bar: the label "hp" over it shows HP/MaxHP.</summary>
public class BloodValue : MonoBehaviour
{
	UILabel label;
	bool shown = true;

	public void show(Pet pet)
	{
		if (label == null) {
			GameObject go = new GameObject("hp");
			go.transform.parent = transform;
			label = go.AddComponent<UILabel>();
			go.SetActive(shown);
		}
		// HP below zero is shown as 0, so -15 HP out of 200 reads "0/200".
		label.text = Mathf.Max(pet.mAttribute.HP, 0) + "/" + pet.mAttribute.MaxHP;
	}

	public void setShown(bool value)
	{
		shown = value;
		if (label != null) {
			label.gameObject.SetActive(value);
		}
	}

	public void release()
	{
		if (label != null) {
			Destroy(label.gameObject);
		}
	}
}

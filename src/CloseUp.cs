using UnityEngine;

/// <summary>
/// The close-up cut-in of a big skill: the skill's effect (its skill_fx) on the hint layer with
/// both models facing each other (children named after PetModelName and EnemyModelName); after
/// CloseUpTime it goes and callback runs.
/// </summary>
public class CloseUp : MonoBehaviour
{
	public delegate void Callback();

	/// <summary>How long a close-up plays, in seconds of battle time.</summary>
	public const float CloseUpTime = 1f;

	public Callback callback;
	public string PetModelName;
	public string EnemyModelName;
	public SkillInformation skillInfo;

	public static CloseUp create(string fx)
	{
		GameObject go = NGUITools.AddChild(GameUIController.instance.UIHint, Resources.Load(fx) as GameObject);
		go.name = "CloseUp";
		return go.AddComponent<CloseUp>();
	}

	void Start()
	{
		foreach (string model in new string[] { PetModelName, EnemyModelName }) {
			GameObject m = ResourceCenter.create(model, model);
			m.transform.parent = transform;
		}
		Invoke("end", CloseUpTime);
	}

	void end()
	{
		Destroy(gameObject);
		if (callback != null) {
			callback();
		}
	}
}

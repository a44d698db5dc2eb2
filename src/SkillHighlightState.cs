using UnityEngine;

/// <summary>The skilled pet lit up (its child "highlight") while the player aims its skill.</summary>
public class SkillHighlightState
{
	static SkillHighlightState instance;
	Pet lit;

	public static SkillHighlightState GetInstance()
	{
		if (instance == null) instance = new SkillHighlightState();
		return instance;
	}

	public void Enter(Pet pet)
	{
		Exit();
		Transform light = pet.transform.Find("highlight");
		if (light == null) {
			light = new GameObject("highlight").transform;
			light.parent = pet.transform;
		}
		light.gameObject.SetActive(true);
		lit = pet;
	}

	/// <summary>Puts the light out.</summary>
	public void Exit()
	{
		if (lit != null) {
			lit.transform.Find("highlight").gameObject.SetActive(false);
		}
		lit = null;
	}
}

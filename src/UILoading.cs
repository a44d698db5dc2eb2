using UnityEngine;

/// <summary>
/// The loading screen between scenes: it loads the scene ScenesID names (0 Login, 1 Main,
/// 2 Fight).
/// </summary>
public class UILoading : MonoBehaviour
{
	public static readonly string[] Scenes = { "Login", "Main", "Fight" };

	public int ScenesID;

	void Start()
	{
		Application.LoadLevel(Scenes[ScenesID]);
	}
}

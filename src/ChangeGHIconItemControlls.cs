using UnityEngine;

/// <summary>
/// Holds references to the icon sprite and background for one entry.
/// </summary>
public class ChangeGHIconItemControlls : MonoBehaviour {

    public UISprite Icon;
    public GameObject Bg;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

/// <summary>
/// The tutorial's pointing hand (bundle asset NewbieClick): it shows where to press or drag, and
/// runs NewbieExecuteFN when its target is clicked.
/// </summary>
public class NewbieHandController : MonoBehaviour
{
	public delegate void NewbieDelegate();

	public bool ShowPress;
	public bool ShowMove;
	public Transform HandPos;
	public NewbieDelegate NewbieExecuteFN;

	void Start()
	{
		UIEventListener.Get(HandPos.gameObject).onClick = Click;
	}

	/// <summary>The hand goes, and what it pointed at runs.</summary>
	void Click(GameObject go)
	{
		Destroy(gameObject);
		if (NewbieExecuteFN != null)
			NewbieExecuteFN();
	}
}

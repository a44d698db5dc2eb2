using UnityEngine;

/// <summary>
/// The PvP ladder's waiting panel, shown at the match's first "wait": btnCancel stops looking for
/// an opponent (/pvp/out); it closes once the search ends (the match made, or cancelled).
/// </summary>
public class LadderFitPanel : MonoBehaviour
{
	public UIEventListener btnCancel;

	void Start()
	{
		btnCancel.onClick = Cancel;
	}

	void Cancel(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		UIClass.LadderPPing = false;
		MusicController.Instance.CancleCurrentConnectionAction();
	}

	void Update()
	{
		if (!UIClass.LadderPPing)
			Destroy(gameObject);
	}
}

using UnityEngine;

/// <summary>The PvP ladder's match screen (Instance while it is open) and its close button.</summary>
public class LadderMatchController : MonoBehaviour
{
	public static LadderMatchController Instance;

	public UIEventListener Btn_close;

	void Awake()
	{
		Instance = this;
	}
}

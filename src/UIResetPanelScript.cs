using UnityEngine;

/// <summary>The reset-password panel (bundle asset UIResetPassWord).</summary>
public class UIResetPanelScript : MonoBehaviour
{
	public UIEventListener btnCancel;
	public UIEventListener btnResetPWD;
}

using UnityEngine;

/// <summary>The forgotten-password panel (bundle asset UIForgotPassword).</summary>
public class UIForgotPassword : MonoBehaviour
{
	public UIEventListener btnCancel;
	public UIEventListener btnOK;
}

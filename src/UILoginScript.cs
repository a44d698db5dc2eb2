using UnityEngine;

/// <summary>The account login panel of the Login scene (LoginController wires it).</summary>
public class UILoginScript : MonoBehaviour
{
	public GameObject btnLogin;
	public GameObject btnRegister;
	public UIEventListener forgotPassword;
	public UIEventListener btnRushLogin;
	public UIInput txtUserName;
	public UIInput txtPassword;
	public UIToggle isSaveLoginInfo;
}

/*
 * Only holds references to the panel's two buttons and three input fields; it has no behaviour of
 * its own.
 */
using UnityEngine;

/// <summary>The register panel (prefab UIRegister).</summary>
public class UIRegisterScript : MonoBehaviour
{
	public GameObject btnCancel;
	public GameObject btnRegister;
	public UIInput txtUserName;
	public UIInput txtUserPassWord;
	public UIInput txtUserMobile;
}

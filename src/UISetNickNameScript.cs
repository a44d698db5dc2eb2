using UnityEngine;

/// <summary>The sex and nickname panel of a new player (bundle asset UISetSex).</summary>
public class UISetNickNameScript : MonoBehaviour
{
	public bool isotherListen;
	public GameObject btnSumbit;
	public GameObject btnRandomName;
	public GameObject btnSelectMan;
	public GameObject btnSelectWoMan;
	public UIInput inputNickName;
	public GameObject nicknamePanel;
	public GameObject manbg;
	public GameObject womanbg;
}

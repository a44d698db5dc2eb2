using UnityEngine;

/// <summary>The welcome panel (prefab UIWelcome): the account, the chosen server, start.</summary>
public class UIWelcomeScript : MonoBehaviour
{
	public UILabel lblusername;
	public UILabel serverNo;
	public UILabel serverName;
	public GameObject btnGameStart;
	public GameObject btnChangeUser;
	public GameObject btnChangeServer;
}

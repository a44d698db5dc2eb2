/*
 * Runs the game's login front end. It wires the login panel's buttons, picks either a platform SDK
 * login or the local account and password path, and swaps NGUI panels (register, forgot and reset
 * password, welcome, server list, gender and nickname, captain choice) as children of this object.
 * After a login or registration it loads the server list and opens the welcome panel. Starting the
 * game either adds InitSystemData, whose progress Update mirrors on the loading bar, or asks the
 * SDK to enter the chosen server. After SelectServer, a chain of coroutines, each started by name
 * once the previous response parses, fills PlayerConfig and UIClass and ends by entering a stage
 * or loading the Main scene. Newbie steps come in through PlayController and are handed back with
 * NewbieController.Instance.Callback.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;
public class LoginController : MonoBehaviour {
    /// <summary>
    /// Assigned in Start rather than Awake, so other scripts can reach this object only after its
    /// Start has run; OnLogin also goes through it to set DownURL and pass DownApk to the alert.
    /// </summary>
    public static LoginController instance;
	/// <summary>
	/// Set in the Inspector. Start reads its UILoginScript, and most flows deactivate it while
	/// another panel is shown and re-activate it when that panel closes or a request fails.
	/// </summary>
	public GameObject UILogin;

	/// <summary>
	/// Each created panel is kept next to the prefab it came from. Handlers destroy the stored
	/// object when the panel closes, so each field holds only the most recently created panel.
	/// </summary>
	private GameObject UIRegister;
	private GameObject UIRegisterPrefab;
	private GameObject UIWelcome;
	private GameObject UIWelcomePrefab;
	private GameObject UISelectServerList;
	private GameObject UISelectServerListPrefab;
	private GameObject UISetNickName;
	private GameObject UISetNickNamePrefab;
    private GameObject UISelectGirl;
    private GameObject UISelectGirlPrefab;
    /// <summary>
    /// These two panels are built through UIClass.GenerateCurrentObj under this object's transform
    /// rather than from a stored prefab.
    /// </summary>
    private GameObject UIForgotPassword;
    private GameObject UIResetPassword;

    /// <summary>
    /// Component scripts are read off each panel right after it is created, and their buttons are
    /// pointed at this class's handlers.
    /// </summary>
    private UILoginScript uiloginScript;
	private UIRegisterScript uiregisterScript;
	private UIWelcomeScript uiwelcomeScript;
	private UISetNickNameScript uisetnicknameScript;
    private UISelectGirlScript uiselectgirlScript;
    private UIChangeSelectServerScript uichangeselectserverScript;
    private UISelectGirlnfoScript uiselectgirlnfoScript;
    private UIForgotPassword uiforgotpassword;
    private UIResetPanelScript uiresetPanelscript;


    /// <summary>
    /// Captain choice that ChooseCaptain posts as the select parameter. Nothing in this class
    /// assigns it, so it has to be set before the select button is pressed.
    /// </summary>
    public int selectGirlNo;

    /// <summary>
    /// Set once in Update when InitSystemData has finished (startStep below zero), so the SDK
    /// enter-server call fires only on that first frame.
    /// </summary>
    public bool downOver = false;
    /// <summary>
    /// Server shown on the welcome panel. ShowWelCome and UserSelectServer set it; GameStrart,
    /// Update, ShowServerList and the SDK calls read it.
    /// </summary>
    public SystemStruct.ServerList currentsl;
    public bool CheckForSdkRelogin = false;

    GameObject allAlert;
    int LoginSetp = -1;
    /// <summary>
    /// Gender code sent to the server: 0 until SelectSex runs, then 1 for the button named man and
    /// 2 for any other button. RandomName does nothing while it is 0.
    /// </summary>
    int sex;

    /// <summary>
    /// Loading bar whose fillAmount, from 0 to 1, drives both the percentage label and the x
    /// position of loadingEffect.
    /// </summary>
    public UISprite startLoading;
    public GameObject loadingEffect;
    /// <summary>
    /// Address for the optional download prompt shown after login; DownApk opens it.
    /// </summary>
    public string DownURL = string.Empty;
    /// <summary>
    /// Group counter for AddHashtable; GetSignedInfo resets it to 0 before each rebuild.
    /// </summary>
    int XiaoBiao = 0;
    public UILabel TipsLabel;

    #region  Start Out
    bool LogindownOver = false;
    void Awake()
    {
        // Asks Unity for up to 300 frames per second. It is set in Awake so the cap is in place
        // before any Start runs.
        Application.targetFrameRate = 300;
    }

    void Start()
    {
        instance = this;
        CheckForSdkRelogin = false;
        // The music object has to exist before chooseLoginType and PlayLogin below use
        // MusicController.Instance. It is created from Resources only when no instance exists, so
        // re-entering the scene does not add a second one.
        if (MusicController.Instance == null)
        {
            GameObject Musicctr = NGUITools.AddChild(null, Resources.Load("Prefabs/Music") as GameObject);
            Musicctr.name = "Music";
        }
        // Handlers are wired before chooseLoginType, because its non-SDK branch can show the panel
        // or start OnLogin straight away.
        uiloginScript = UILogin.GetComponent<UILoginScript>();

        uiloginScript.btnLogin.GetComponent<UIEventListener>().onClick = UserLogin;
        uiloginScript.btnRegister.GetComponent<UIEventListener>().onClick = ShowUIRegister;
        // These two buttons expose onClick directly, while btnLogin and btnRegister are reached
        // through their UIEventListener component.
        uiloginScript.forgotPassword.onClick = ForgotPassWord;
        uiloginScript.btnRushLogin.onClick = RushLogin;

        chooseLoginType();

        MusicController.Instance.PlayLogin();
    }

    /// <summary>
    /// Decides how the player logs in. The SDK path is used on a fresh start, or after a failure,
    /// but never on the test platform or in the macOS editor. Otherwise, if no NewbieController
    /// exists, the saved credentials are filled in, and OnLogin starts at once when
    /// RememberLoginState is 1. If a NewbieController exists, control goes back to it instead.
    /// </summary>
    public void chooseLoginType()
    {
        bool sdkLogin = false;
        Debug.Log(UIClass.ErrorCode);
        Debug.Log(InitSystemData.startStep);
        // && binds tighter than ||, so this reads startStep == 0, or ErrorCode > 1 together with
        // startStep == -1. Example: startStep -1 with ErrorCode 1 skips the SDK branch.
        if (InitSystemData.startStep == 0 || UIClass.ErrorCode > 1 && InitSystemData.startStep == -1)
        {
            // sdkLogin stays false when this check fails, which sends control into the local
            // branch below.
            if (BasicConfig.Platform != "test"&& Application.platform != RuntimePlatform.OSXEditor)
            {
                sdkLogin = true;
                MusicController.Instance.callSdkApi("sdkLogin");
            }

        }

        if (!sdkLogin)
        {
            if (NewbieController.Instance == null)
                {
                    // A remembered login fills the fields and posts them without ever showing the
                    // panel; OnLogin re-activates UILogin if the response is null.
                    if (PlayerPrefs.GetInt("RememberLoginState", 0) == 1)
                    {
                        uiloginScript.txtUserName.value = PlayerPrefs.GetString("UserName");
                        uiloginScript.txtPassword.value = PlayerPrefs.GetString("UserPassWord");
                        uiloginScript.isSaveLoginInfo.value = true;
                        StartCoroutine("OnLogin");
                    }
                    else
                    {
                        // The fields are still prefilled. The stored password is empty when the
                        // previous login was not remembered, because OnLogin writes it that way.
                        uiloginScript.txtUserName.value = PlayerPrefs.GetString("UserName");
                        uiloginScript.txtPassword.value = PlayerPrefs.GetString("UserPassWord");
                        if (!UILogin.activeSelf)
                            NGUITools.SetActive(UILogin, true);
                    }
                }
                else
                {
                    // The newbie flow owns the screen in this case, and it calls back into this
                    // class through PlayController.
                    NewbieController.Instance.Callback();
                }
        }
    }

    void ReOpenSdkLogin(GameObject go)
    {
    }

    /// <summary>
    /// Draws the bar the same way as the startStep &gt; 0 branch of Update, for callers that want a
    /// refresh outside Update.
    /// </summary>
    public void SetLoadingAnimation()
    {
        startLoading.fillAmount = InitSystemData.CurrentLineCount / InitSystemData.TotalLineCount;
        // The label is only rewritten when both counts are positive, so a zero total never reaches
        // the percentage.
        if (InitSystemData.CurrentLineCount > 0 && InitSystemData.TotalLineCount > 0)
        {
            TipsLabel.text = string.Format(ChineseConfig.LoadingStr[UIClass.LanguangType][1], (InitSystemData.CurrentLineCount / InitSystemData.TotalLineCount * 100).ToString("F2") + "%");
        }

        // Maps fillAmount 0..1 onto an x position of -305..305: 0 gives -305, 0.5 gives 0 and 1
        // gives 305, so the effect moves across as the bar fills.
        loadingEffect.transform.localPosition = new Vector3(610 * startLoading.fillAmount - 305, 0, 0);
    }


    void Update()
    {
         
        
        // GameStrart adds InitSystemData on the first start. Until that happens, neither block
        // below runs.
        if (gameObject.GetComponent<InitSystemData>() != null)
        {
            // A positive startStep shows loading by line count. Otherwise startDownStep 1 to 4
            // selects which NetworkResources bundle progress is shown, and that step number is
            // passed into the label format as a string.
            if (InitSystemData.startStep > 0)
            {
            
               startLoading.fillAmount = InitSystemData.CurrentLineCount / InitSystemData.TotalLineCount;
                if (InitSystemData.CurrentLineCount > 0 && InitSystemData.TotalLineCount > 0)
                {
                    TipsLabel.text = string.Format(ChineseConfig.LoadingStr[UIClass.LanguangType][1], (InitSystemData.CurrentLineCount / InitSystemData.TotalLineCount * 100).ToString("F2") + "%");
                }
                
                loadingEffect.transform.localPosition = new Vector3(610 * startLoading.fillAmount - 305, 0, 0);
            }
            else if (loadingEffect != null)
            {
                if (InitSystemData.startDownStep == 1)
                {
                    // Example: a musicBundProgress of 0.25 gives a quarter-filled bar, the label
                    // arguments "1" and "25.00%", and an effect x of 610*0.25-305 = -152.5.
                    startLoading.fillAmount = NetworkResources.GetInstance().musicBundProgress;
                    loadingEffect.transform.localPosition = new Vector3(610 * startLoading.fillAmount - 305, 0, 0);
                    TipsLabel.text = string.Format(ChineseConfig.LoadingStr[UIClass.LanguangType][0], "1", (startLoading.fillAmount * 100).ToString("F2") + "%");
                }
                else if (InitSystemData.startDownStep == 2)
                {
                    startLoading.fillAmount = NetworkResources.GetInstance().modelBundProgress;
                    loadingEffect.transform.localPosition = new Vector3(610 * startLoading.fillAmount - 305, 0, 0);
                    TipsLabel.text = string.Format(ChineseConfig.LoadingStr[UIClass.LanguangType][0], "2", (startLoading.fillAmount * 100).ToString("F2") + "%");
                }
                else if (InitSystemData.startDownStep == 3)
                {
                    startLoading.fillAmount = NetworkResources.GetInstance().uiBundProgress;
                    loadingEffect.transform.localPosition = new Vector3(610 * startLoading.fillAmount - 305, 0, 0);
                    TipsLabel.text = string.Format(ChineseConfig.LoadingStr[UIClass.LanguangType][0], "3", (startLoading.fillAmount * 100).ToString("F2") + "%");
                }
                else if (InitSystemData.startDownStep == 4)
                {
                    startLoading.fillAmount = NetworkResources.GetInstance().sceneBundProgress;
                    loadingEffect.transform.localPosition = new Vector3(610 * startLoading.fillAmount - 305, 0, 0);
                    TipsLabel.text = string.Format(ChineseConfig.LoadingStr[UIClass.LanguangType][0], "4", (startLoading.fillAmount * 100).ToString("F2") + "%");
                }
            }
        }

        //start game

       if (gameObject.GetComponent<InitSystemData>() != null && !downOver && InitSystemData.startStep < 0)
        {
            downOver = true;
            Debug.Log("currentsl.Alias  : "+ currentsl.Alias);
            Debug.Log("currentsl.Alias  : " + currentsl.Alias);
            // Game entry then continues through the SDK, using the chosen server's Alias.
            MusicController.Instance.callSdkApi("sdkEnterServer", currentsl.Alias);
        }
    }
    #endregion

    #region Choose Login
    /// <summary>
    /// Click handler for the login button. An empty user name only shows an error. Otherwise the
    /// button's collider is disabled so repeated taps cannot start OnLogin twice.
    /// </summary>
    void UserLogin(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        Debug.Log("UserLogin ");
        if (string.IsNullOrEmpty(uiloginScript.txtUserName.value))
        {
            AlertController.ErrorBtn(ChineseConfig.Login[UIClass.LanguangType][1], null);
		}
		else
		{
            go.GetComponent<Collider>().enabled = false;
			StartCoroutine("OnLogin");
		}

        // Scheduled on every click, including the empty-name case, so the collider is re-enabled
        // 1.5 seconds later whatever the request does.
        Invoke("OpenLoginCollider", 1.5f);
	}

    /// <summary>
    /// Target of the Invoke in UserLogin. It is called by name, so a rename silently breaks that
    /// call.
    /// </summary>
    void OpenLoginCollider()
    {
        uiloginScript.btnLogin.GetComponent<Collider>().enabled = true;
    }

	/// <summary>
	/// Posts the user name, password and platform to the login endpoint. On error 0 it stores the
	/// ids, credentials and key in PlayerConfig and PlayerPrefs, loads the server list and shows
	/// the welcome panel. A null parse result re-shows the login panel. A non-zero error changes
	/// nothing here.
	/// </summary>
	public IEnumerator OnLogin()
	{
		string postString = "uname=" + uiloginScript.txtUserName.value + "&pwd=" + uiloginScript.txtPassword.value+ "&pt=" + BasicConfig.Platform;
		string[] httpString = HttpClass.FilterPostString(BasicConfig.LoginDomain + "/user/login", postString);
        string requestString = string.Empty;
        // The lambda is the only way the response body reaches requestString, and requestString is
        // read right after this yield.
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
        // This component and the coroutine name are passed along, and the response is used only if
        // a non-null JSONObject comes back.
        Boomlagoon.JSON.JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "OnLogin");
        if (getBackJson == null)
        {
            NGUITools.SetActive(UILogin, true);
            yield break;
        }
        // error must parse as an integer, or int.Parse throws and the coroutine stops. Only 0 is
        // treated as success.
        if (int.Parse(getBackJson["error"].Str) == 0)
        {
            Debua.TORVEFEN("---------------------");
			PlayerPrefs.SetString("UserID", getBackJson["userid"].Str);
            // A last_sid of "0" leaves PlayerConfig.ServerID as it was, so ShowWelCome picks a
            // server the same way it would with no stored id.
            if (getBackJson["last_sid"].Str != "0")
            {
                PlayerConfig.ServerID = getBackJson["last_sid"].Str;
            }
            PlayerConfig.UserID = getBackJson["userid"].Str;
            PlayerPrefs.SetString("UserName", uiloginScript.txtUserName.value);
            // The password is kept only for a login that the player asks to be remembered.
            PlayerPrefs.SetString("UserPassWord", uiloginScript.isSaveLoginInfo.value ? uiloginScript.txtPassword.value : string.Empty);
            PlayerConfig.UserName = uiloginScript.txtUserName.value;
            PlayerConfig.PassWord = uiloginScript.txtPassword.value;
            // This flag decides whether chooseLoginType posts OnLogin automatically on the next
            // start.
            if (uiloginScript.isSaveLoginInfo.value)
            {
                PlayerPrefs.SetInt("RememberLoginState", 1);
            }
            else
            {
                PlayerPrefs.SetInt("RememberLoginState", 0);
            }
			PlayerConfig.ClientKey = getBackJson["key"].Str;
			// ShowWelCome below scans SystemConfig.ServerList, so the list has to be loaded before
			// it runs.
			LoadData.LoadServerList(getBackJson["server_list"].Array);
            // When e6_alert is 1, a two-button alert is shown with DownApk as its confirm action.
            // ShowWelCome still runs right after, in the same step.
            if (getBackJson.GetNumber("e6_alert") == 1)
            {
                // Written through the static instance because DownApk reads this field later, when
                // the alert's button is pressed.
                instance.DownURL = getBackJson["e6_url"].Str;

                AlertController.Error6TwoBtn(getBackJson["e6_msg"].Str, instance.DownApk, null, getBackJson["e6_down"].Str, getBackJson["e6_cancel"].Str, getBackJson["e6_title"].Str);
            }

			ShowWelCome();
        }
    }

    /// <summary>
    /// Hides the login panel and builds a new register panel from Resources on each click.
    /// HideUIRegister and OnRegister destroy it, so a panel is never reused.
    /// </summary>
    public void ShowUIRegister(GameObject go)
	{
        MusicCtrl.PlayEffect("button");
        NGUITools.SetActive(UILogin, false);
        UIRegisterPrefab = Resources.Load("Prefabs/UIPrefab/Login/UIRegister") as GameObject;
        UIRegister = NGUITools.AddChild(this.gameObject, UIRegisterPrefab);
        uiregisterScript = UIRegister.GetComponent<UIRegisterScript>();
        uiregisterScript.btnCancel.GetComponent<UIEventListener>().onClick = HideUIRegister;
        uiregisterScript.btnRegister.GetComponent<UIEventListener>().onClick = Register;
	}

    /// <summary>
    /// Replaces the login panel with the forgot-password panel. Its OK button leads to the reset
    /// panel, and Cancel destroys it and returns to login.
    /// </summary>
    void ForgotPassWord(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        Debug.Log("ForgotPassWord " );
        NGUITools.SetActive(UILogin, false);
        UIForgotPassword = UIClass.GenerateCurrentObj("UIForgotPassword", this.gameObject.transform);
        uiforgotpassword = UIForgotPassword.GetComponent<UIForgotPassword>();
        uiforgotpassword.btnCancel.onClick = CancelUIForgotPassword;
        uiforgotpassword.btnOK.onClick = ShowResetPWDPanel;
    }

    void CancelUIForgotPassword(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        NGUITools.Destroy(UIForgotPassword);
        NGUITools.SetActive(UILogin, true);
    }

    /// <summary>
    /// The forgot panel is only deactivated here, so CancelResetPWD can show it again;
    /// ResetPasswordReLogin destroys both panels.
    /// </summary>
    void ShowResetPWDPanel(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        NGUITools.SetActive(UIForgotPassword, false);
        UIResetPassword = UIClass.GenerateCurrentObj("UIResetPassWord", this.gameObject.transform);
        uiresetPanelscript = UIResetPassword.GetComponent<UIResetPanelScript>();
        uiresetPanelscript.btnCancel.onClick = CancelResetPWD;
        uiresetPanelscript.btnResetPWD.onClick = ResetPasswordReLogin;
    }

    /// <summary>
    /// Closes both password panels and returns to the login panel; this class sends no request from
    /// here.
    /// </summary>
    void ResetPasswordReLogin(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        NGUITools.Destroy(UIResetPassword);
        NGUITools.Destroy(UIForgotPassword);
        NGUITools.SetActive(UILogin, true);
    }

    void CancelResetPWD(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        NGUITools.Destroy(UIResetPassword);
        NGUITools.SetActive(UIForgotPassword, true);
    }
    void HideUIRegister(GameObject go)
	{
        MusicCtrl.PlayEffect("button");
        NGUITools.Destroy(UIRegister);
        NGUITools.SetActive(UILogin, true);
	}
    /// <summary>
    /// Checks run in order and only the first failure is shown: empty name, empty password, name
    /// shorter than 4 characters, password shorter than 6. Example: the name abc with an empty
    /// password reports the empty password, not the short name.
    /// </summary>
    void Register(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        if (string.IsNullOrEmpty(uiregisterScript.txtUserName.value))
        {
            AlertController.ErrorBtn(ChineseConfig.Login[UIClass.LanguangType][1], null);
        }
        else if (string.IsNullOrEmpty(uiregisterScript.txtUserPassWord.value))
        {
            AlertController.ErrorBtn(ChineseConfig.Login[UIClass.LanguangType][2], null);
        }
        else if (uiregisterScript.txtUserName.value.Length < 4)
        {
            AlertController.ErrorBtn(ChineseConfig.Login[UIClass.LanguangType][5], null);
        }
        else if (uiregisterScript.txtUserPassWord.value.Length < 6)
        {
            AlertController.ErrorBtn(ChineseConfig.Login[UIClass.LanguangType][6], null);
        }
        else
        {
            StartCoroutine("OnRegister");
        }
    }

	/// <summary>
	/// Posts name, password, mobile and platform to the register endpoint. On error 0 it sets
	/// newbie_state to 0, saves the credentials without touching RememberLoginState, closes the
	/// register panel, loads the server list and opens the welcome panel. Any other result leaves
	/// the register panel open.
	/// </summary>
	public IEnumerator OnRegister()
	{
		string postString = "uname=" + uiregisterScript.txtUserName.value + "&pwd=" + uiregisterScript.txtUserPassWord.value+"&mobile="+uiregisterScript.txtUserMobile.value+"&pt=" + BasicConfig.Platform;
		string[] httpString = HttpClass.FilterPostString(BasicConfig.LoginDomain + "/user/register", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
        Boomlagoon.JSON.JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "OnRegister");
        if (getBackJson == null)
            yield break;
        if (int.Parse(getBackJson["error"].Str) == 0)
        {
            PlayerConfig.UserBasic.newbie_state = 0;
			PlayerPrefs.SetString("UserID", getBackJson["userid"].Str);
            PlayerConfig.UserID = getBackJson["userid"].Str;
            PlayerPrefs.SetString("UserName", uiregisterScript.txtUserName.value);
            PlayerPrefs.SetString("UserPassWord", uiregisterScript.txtUserPassWord.value);
            PlayerConfig.UserName = uiregisterScript.txtUserName.value;
            PlayerConfig.PassWord = uiregisterScript.txtUserPassWord.value;
			PlayerConfig.ClientKey = getBackJson["key"].Str;
			NGUITools.Destroy(UIRegister);
			LoadData.LoadServerList(getBackJson["server_list"].Array);
			ShowWelCome();
		}
	}
	#endregion

	#region 进入welcome界面

	/// <summary>
	/// Replaces the login panel with a new welcome panel showing the user name and a server. The
	/// server is the one whose Sid equals PlayerConfig.ServerID; if there is none and currentsl has
	/// no Sid, the last entry of SystemConfig.ServerList is used. The result goes to
	/// BasicConfig.InitAPIServer, which UserSelectServer calls again when the player picks another
	/// server.
	/// </summary>
	public void ShowWelCome()
	{
        NGUITools.SetActive(UILogin, false);
		UIWelcomePrefab = Resources.Load("Prefabs/UIPrefab/Login/UIWelcome") as GameObject;
		UIWelcome = NGUITools.AddChild(this.gameObject, UIWelcomePrefab);
		uiwelcomeScript = UIWelcome.GetComponent<UIWelcomeScript>();
		uiwelcomeScript.lblusername.text = PlayerConfig.UserName;
		uiwelcomeScript.btnGameStart.GetComponent<UIEventListener>().onClick = GameStrart;
		uiwelcomeScript.btnChangeUser.GetComponent<UIEventListener>().onClick = ChangeUserLogin;
		uiwelcomeScript.btnChangeServer.GetComponent<UIEventListener>().onClick = ShowServerList;
		if (!string.IsNullOrEmpty(PlayerConfig.ServerID))
		{

			// Linear scan in which the first server whose Sid equals ServerID wins.
			foreach (var currentsls in SystemConfig.ServerList)
			{
				if (PlayerConfig.ServerID == currentsls.Sid)
				{
					uiwelcomeScript.serverNo.text = currentsls.Index;
					uiwelcomeScript.serverName.text = currentsls.Name;
					currentsl = currentsls;
					break;
				}
			}

		}

		// currentsl keeps its value between calls, so a server chosen in an earlier pass also
		// prevents this fallback.
		if (string.IsNullOrEmpty(currentsl.Sid))
		{
			int lens = SystemConfig.ServerList.Count;
			SystemStruct.ServerList currentsls = SystemConfig.ServerList[lens-1];
			uiwelcomeScript.serverNo.text = currentsls.Index;
			uiwelcomeScript.serverName.text = currentsls.Name;
			currentsl = currentsls;
		}

		BasicConfig.InitAPIServer(currentsl);
    }

	/// <summary>
	/// Start button on the welcome panel. A server whose State is "1", "4" or "5" only shows its
	/// own message and keeps the panel open. Otherwise the panel is destroyed. On the first start
	/// (startStep 0) InitSystemData is added and the loading bar shown, and Update makes the SDK
	/// enter call once loading ends. Later starts call the SDK directly.
	/// </summary>
	void GameStrart(GameObject go)
	{
        MusicCtrl.PlayEffect("button");

        if (currentsl.State == "1")
        {
            AlertController.ErrorBtn(ChineseConfig.ServerState[UIClass.LanguangType][6], null);
            return;
        }
        else if (currentsl.State == "4")
        {
            AlertController.ErrorBtn(ChineseConfig.ServerState[UIClass.LanguangType][7], null);
            return;
        }
        else if (currentsl.State == "5")
        {
            AlertController.ErrorBtn(ChineseConfig.ServerState[UIClass.LanguangType][8], null);
            return;
        }
        // Destroyed before either branch, so the start button is gone before loading or SDK entry
        // begins.
        NGUITools.Destroy(UIWelcome);
        if (InitSystemData.startStep == 0)
        {
            Debua.TORVEFEN("first blod");
            // Adding this component is what lets Update's progress block and start-game block run.
            this.gameObject.AddComponent<InitSystemData>();
            NGUITools.SetActive(startLoading.gameObject, true);
        }
        else
        {
            Debug.Log("OKOKOKO");
            MusicController.Instance.callSdkApi("sdkEnterServer", currentsl.Alias);

        }
    }

    /// <summary>
    /// Public entry point that starts SelectServer by name, which begins the post-login data chain.
    /// </summary>
    public void DoSelectServer()
    {
        Debug.Log("currentsl.Alias editor : "+ currentsl.Alias);
        StartCoroutine("SelectServer");
    }

    /// <summary>
    /// Step after DownPlayerPetCount. It reloads PlayerConfig.allFindPet from treasure_pets, then
    /// starts BindMessage. The list is cleared before the key is checked, so a response without
    /// treasure_pets leaves it empty.
    /// </summary>
    IEnumerator DownFindGold()
    {
        string postString = "userid=" + PlayerConfig.UserID;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.FindGoldApi + "/info", postString);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "DownFindGold");
        if (getBackJson == null)
            yield break;

        PlayerConfig.allFindPet.Clear();

        if (getBackJson.ContainsKey("treasure_pets"))
        {
            for (int i = 0; i < getBackJson["treasure_pets"].Array.Length; i++)
            {
                PlayerConfig.allFindPet.Add(getBackJson["treasure_pets"].Array[i].Str);
            }
        }
        StartCoroutine("BindMessage");
    }

    /// <summary>
    /// Loads the player's GongHui data into UIClass and then starts DownListFightInfo. An info
    /// value that serializes to [0] goes straight to GetSignedInfo, so news, members and the other
    /// lists are not touched in that case.
    /// </summary>
    IEnumerator BindMessage()
    {
        string postString = "userid=" + PlayerConfig.UserID;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi + "/info", postString);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "BindMessage");
        if (getBackJson == null)
            yield break;

        if (getBackJson.ContainsKey("info"))
        {
            if (getBackJson["info"].ToString() == "[0]")
            {
                StartCoroutine("GetSignedInfo");
                yield break;
            }

            // info is read by position: indexes 0 to 2 and 4 to 10 are copied as strings, and
            // index 3 becomes the badge name below.
            JSONArray ArrayBasic2 = getBackJson["info"].Array;
            UIClass.MyGongHui.GongHuiId = ArrayBasic2[0].Str;
            UIClass.MyGongHui.GongHuiName = ArrayBasic2[1].Str;
            UIClass.MyGongHui.GongHuiLevel = ArrayBasic2[2].Str;
            UIClass.MyGongHui.GongHuiMember = ArrayBasic2[4].Str;
            UIClass.MyGongHui.GongHuiExp = ArrayBasic2[5].Str;
            UIClass.MyGongHui.member_auto_join = ArrayBasic2[6].Str;
            UIClass.MyGongHui.join_level_limit = ArrayBasic2[7].Str;
            UIClass.MyGongHui.material_1_rateAmount = ArrayBasic2[8].Str;
            UIClass.MyGongHui.material_2_rateAmount = ArrayBasic2[9].Str;
            UIClass.MyGongHui.material_3_rateAmount = ArrayBasic2[10].Str;
            int GongHuiBad = int.Parse(ArrayBasic2[3].Str);
            // The badge number is zero-padded to three digits: 7 gives huizhang007, 42 gives
            // huizhang042 and 123 gives huizhang123.
            if (GongHuiBad < 10)
            {
                UIClass.MyGongHui.GongHuiBadge = "huizhang00" + ArrayBasic2[3].Str;
            }
            else if (GongHuiBad < 100)
            {
                UIClass.MyGongHui.GongHuiBadge = "huizhang0" + ArrayBasic2[3].Str;
            }
            else
            {
                UIClass.MyGongHui.GongHuiBadge = "huizhang" + ArrayBasic2[3].Str;
            }
        }

        // The first news entry becomes UIClass.ClubGonggao.
        UIClass.ClubGonggao = getBackJson["news"].Array[0].Str;
        UIClass.Is_manage = getBackJson["is_manager"].Str;
        // Each member row is re-parsed from its string form into a positional array of nine
        // fields. The list is rebuilt only when members is present, otherwise it keeps its earlier
        // contents.
        if (getBackJson.ContainsKey("members"))
        {
            UIClass.GongHuiMem.Clear();
            foreach (JSONValue item in getBackJson.GetArray("members"))
            {
                JSONArray ArrayBasic2 = JSONArray.Parse(item.ToString());

                PlayerStruct.GongHuiMember Mem;
                Mem = new PlayerStruct.GongHuiMember();
                Mem.Id = ArrayBasic2[0].Str;
                Mem.Name = ArrayBasic2[1].Str;
                Mem.Level = ArrayBasic2[2].Str;
                Mem.VipLevel = ArrayBasic2[3].Str;
                Mem.LeaderPetId = ArrayBasic2[4].Str;
                Mem.LeaderPetLevel = ArrayBasic2[5].Str;
                Mem.ZhandouLi = ArrayBasic2[6].Str;
                Mem.LoadTime = ArrayBasic2[7].Str;
                Mem.IsMessge = ArrayBasic2[8].Str;
                UIClass.GongHuiMem.Add(Mem);
            }
        }

        // Applicant rows have the same layout as member rows, without the ninth element.
        if (getBackJson.ContainsKey("apply_list"))
        {
            UIClass.ApplyList.Clear();
            foreach (JSONValue item in getBackJson.GetArray("apply_list"))
            {
                JSONArray ArrayBasic2 = JSONArray.Parse(item.ToString());

                PlayerStruct.GongHuiMember Mem;
                Mem = new PlayerStruct.GongHuiMember();
                Mem.Id = ArrayBasic2[0].Str;
                Mem.Name = ArrayBasic2[1].Str;
                Mem.Level = ArrayBasic2[2].Str;
                Mem.VipLevel = ArrayBasic2[3].Str;
                Mem.LeaderPetId = ArrayBasic2[4].Str;
                Mem.LeaderPetLevel = ArrayBasic2[5].Str;
                Mem.ZhandouLi = ArrayBasic2[6].Str;
                Mem.LoadTime = ArrayBasic2[7].Str;
                UIClass.ApplyList.Add(Mem);
            }
        }

        // GongHuiScience is keyed by each row's first element. Ids must be unique, because Add on
        // a keyed collection throws for a repeated key.
        if (getBackJson.ContainsKey("tec_list")&& getBackJson.GetArray("tec_list") != null)
        {
            UIClass.GongHuiScience.Clear();
            foreach (JSONValue item in getBackJson.GetArray("tec_list"))
            {
                JSONArray ArrayBasic3 = JSONArray.Parse(item.ToString());

                PlayerStruct.GongHuiScience Science;
                Science = new PlayerStruct.GongHuiScience();
                Science.ScienceId = ArrayBasic3[0].Str;
                Science.scienceLevel = ArrayBasic3[1].Str;
                Science.ScienceExp = ArrayBasic3[2].Str;
                UIClass.GongHuiScience.Add(ArrayBasic3[0].Str, Science);
            }
        }

        // Upgrade records are appended in response order, with six positional fields each.
        if (getBackJson.ContainsKey("tec_upgrade") && getBackJson.GetArray("tec_upgrade") != null)
        {
            UIClass.ScienceSetIn.Clear();
            foreach (JSONValue item in getBackJson.GetArray("tec_upgrade"))
            {
                JSONArray ArrayBasic4 = JSONArray.Parse(item.ToString());

                PlayerStruct.ScienceSetIn ScSetIn;
                ScSetIn = new PlayerStruct.ScienceSetIn();
                ScSetIn.Scienceid = ArrayBasic4[0].Str;
                ScSetIn.Materialid = ArrayBasic4[1].Str;
                ScSetIn.SetInAmount = ArrayBasic4[2].Str;
                ScSetIn.BeforeLevel = ArrayBasic4[3].Str;
                ScSetIn.AfterLevel = ArrayBasic4[4].Str;
                ScSetIn.SetInTime = ArrayBasic4[5].Str;
                UIClass.ScienceSetIn.Add(ScSetIn);
            }
        }

        StartCoroutine("DownListFightInfo");
    }

    /// <summary>
    /// Loads GongHui fight data into PlayerConfig and then starts GetSignedInfo. self_join is read
    /// without a check, while each list is cleared and rebuilt only when its key holds an array.
    /// </summary>
    IEnumerator DownListFightInfo()
    {
        string postString = "userid=" + PlayerConfig.UserID;
        Debug.Log("qihao>>>>>>>>>>>>" + postString);
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiFightApi + "/info", postString);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1]));
        Debua.TORVEFEN(requsetText);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "DownListFightInfo");
        if (getBackJson == null)
            yield break;

        PlayerConfig.GonghuiFight.Self_Join = getBackJson["self_join"].Str;

        if (getBackJson.ContainsKey("joins") && getBackJson.GetArray("joins") != null)
        {
            PlayerConfig.GonghuiJoinList.Clear();
            foreach (JSONValue item in getBackJson.GetArray("joins"))
            {

                JSONArray ArrayBasic2 = JSONArray.Parse(item.ToString());

                PlayerStruct.GongHuiFightJoin team;
                team = new PlayerStruct.GongHuiFightJoin();
                team.JoinID = ArrayBasic2[0].Str;
                team.JoinName = ArrayBasic2[1].Str;
                team.JoinLevel = ArrayBasic2[2].Str;
                team.JoinTeamNum = ArrayBasic2[3].Str;
                team.JoinIcon = ArrayBasic2[4].Str;
                PlayerConfig.GonghuiJoinList.Add(team);
            }
        }

        if (getBackJson.ContainsKey("rank")&& getBackJson.GetArray("rank") != null)
        {
            PlayerConfig.GonghuiRankList.Clear();
            foreach (JSONValue item in getBackJson.GetArray("rank"))
            {

                JSONArray ArrayBasic3 = JSONArray.Parse(item.ToString());

                PlayerStruct.GongHuiFightRank team;
                team = new PlayerStruct.GongHuiFightRank();
                PlayerConfig.GonghuiRankList.Add(team);
            }
        }

        if (getBackJson.ContainsKey("history") && getBackJson.GetArray("history") != null)
        {
            PlayerConfig.GonghuiNoteList.Clear();
            foreach (JSONValue item in getBackJson.GetArray("history"))
            {

                JSONArray ArrayBasic4 = JSONArray.Parse(item.ToString());

                PlayerStruct.GongHuiFightNote team;
                team = new PlayerStruct.GongHuiFightNote();
                PlayerConfig.GonghuiNoteList.Add(team);
            }
        }
        // Teams are grouped by TeamID. The first row for an id creates a one-element list, and
        // later rows with the same id are appended to it. Example: rows for ids A, A and B give A
        // two entries and B one.
        if (getBackJson.ContainsKey("teams") && getBackJson.GetArray("teams") != null)
        {
            PlayerConfig.FightPetTeamList.Clear();
            List<string> PetID = new List<string>();
            foreach (JSONValue item in getBackJson.GetArray("teams"))
            {
                JSONArray ArrayBasic5 = JSONArray.Parse(item.ToString());

                PlayerStruct.PetTeam team;
                team = new PlayerStruct.PetTeam();
                team.TeamID = ArrayBasic5[0].Str;
                team.AutoPetID = ArrayBasic5[1].Str;
                team.AtkOrder = ArrayBasic5[2].Str;
                team.Leader = ArrayBasic5[3].Str;
                List<PlayerStruct.PetTeam> mblist = new List<PlayerStruct.PetTeam>();
                mblist.Add(team);
                if (PlayerConfig.FightPetTeamList.ContainsKey(team.TeamID))
                {
                    ((List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList[team.TeamID]).Add(team);
                }
                else
                {
                    PlayerConfig.FightPetTeamList.Add(team.TeamID, mblist);
                }
            }
        }
        StartCoroutine("GetSignedInfo");
        yield break;
    }

    /// <summary>
    /// Reads sign-in state into PlayerConfig and UIClass, then routes. If the current stage is the
    /// third newbie stage, as ChooseCaptain and DownPlayerPetList can set it, EntryStage runs;
    /// otherwise DownPlayerMailList finishes the chain.
    /// </summary>
    IEnumerator GetSignedInfo()
    {
        Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
        string postString = "userid=" + PlayerConfig.UserID;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.ClientActivityApi + "/signinfo", postString);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1]));
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "GetSignedInfo");
        Debug.Log("requsetText >>>>>>>>> " + requsetText);
        if (getBackJson == null)
        {
            yield break;
        }

        // A signed or count_signed of "0" sets the matching flag to true, and any other value sets
        // it to false.
        if (getBackJson["signed"].Str == "0")
        {
            PlayerConfig.SevenMonthQiandao = true;
        }
        else
        {
            PlayerConfig.SevenMonthQiandao = false;
        }

        if (getBackJson["count_signed"].Str == "0")
        {
            PlayerConfig.EvertMonthqiandao = true;
        }
        else
        {
            PlayerConfig.EvertMonthqiandao = false;
        }

        PlayerConfig.MonthToday = getBackJson["count_signed"].Str;
        // count_condition and condition must parse as integers, or int.Parse throws and the chain
        // stops here.
        PlayerConfig.MonthDays = int.Parse(getBackJson["count_condition"].Str);
        PlayerConfig.SevenToday = getBackJson["signed"].Str;
        PlayerConfig.SevenDays = int.Parse(getBackJson["condition"].Str);


        // Reward groups are rebuilt from scratch. XiaoBiao must start at 0 because AddHashtable
        // increments it before looking for group 1.
        if (getBackJson.ContainsKey("count_bonus")&& getBackJson.GetArray("count_bonus") != null)
        {
            PlayerConfig.EveryMongthQiandaoAward.Clear();
            XiaoBiao = 0;

            AddHashtable( getBackJson["count_bonus"].Array);
           
        }

        // Seven-day rewards keep the first three elements of each row, in response order.
        if ( getBackJson.ContainsKey("sign_bonus")&& getBackJson.GetArray("sign_bonus") != null)
        {
            int Index = 0;
            PlayerConfig.SevenDaysQiandaoAward.Clear();
            foreach (JSONValue item in getBackJson["sign_bonus"].Array)
            {
                string[] items = new string[3];
                JSONArray ArrayBasic2 = JSONArray.Parse(item.ToString());
                items[0] = ArrayBasic2[0].Str;
                items[1] = ArrayBasic2[1].Str;
                items[2] = ArrayBasic2[2].Str;
                PlayerConfig.SevenDaysQiandaoAward.Add(items);
                Index += 1;
            }
        }

        // Both refresh stamps are the same unpadded concatenation of the device clock's year,
        // month and day.
        UIClass.SevenDaysQianDaoTime = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString();
        UIClass.EveryMontQianDaoTime = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString();
        UIClass.IsCanResfresh = true;
        // 重置PVE活动数据
        UIClass.FirstJoinPVE = DateTime.MinValue;

        if(UIClass.CurrentStageID == UIClass.NewbieStageList[2])
        {
            StartCoroutine("EntryStage");
        }
        else
        {
            StartCoroutine("DownPlayerMailList");
        }
        
    }

    /// <summary>
    /// Groups count_bonus rows by their first element, starting at group 1. Each call increments
    /// XiaoBiao, collects the second and third elements of every row whose first element equals it,
    /// stores them under that number and recurses. The first empty group ends the recursion.
    /// Example: rows tagged 1, 1, 2 give key 1 with two pairs and key 2 with one, and group 3 stops
    /// the recursion. Rows after a gap in the numbering are never stored, and every level rescans
    /// the whole array.
    /// </summary>
    void AddHashtable(JSONArray jsonarr)
    {
        XiaoBiao += 1;
        List<string[]> items = new List<string[]>();
        foreach(JSONValue item in jsonarr)
        {
            JSONArray arra = JSONArray.Parse(item.ToString());
            if(arra[0].Str == XiaoBiao.ToString())
            {
                string[] ite = new string[2];
                ite[0] = arra[1].Str;
                ite[1] = arra[2].Str;
                items.Add(ite);
            }
        }
        if(items.Count!=0)
        {
            PlayerConfig.EveryMongthQiandaoAward.Add(XiaoBiao.ToString(),items);
            AddHashtable(jsonarr);
        }
        

    }

    /// <summary>
    /// First step of the post-login data chain. It posts the user id, ServerID and key, then loads
    /// the basic record, purchase counters, raid counts, first-charge rewards, charge orders,
    /// online bonus and energy flags into PlayerConfig and UIClass.
    /// </summary>
    public IEnumerator SelectServer()
    {
		string postString = "userid=" + PlayerConfig.UserID + "&sid=" + PlayerConfig.ServerID+"&key="+PlayerConfig.ClientKey;
		string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientUserApi + "/serversel", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
        Debua.TORVEFEN(requestString);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "SelectServer");
        if (getBackJson == null)
            yield break;
		LoadData.LoadBasic(getBackJson["basic"].Array);
		// Coins are read from UserBasic only after LoadBasic has processed basic, so this line
		// depends on that order.
		UIClass.CurrentMoney = int.Parse(PlayerConfig.UserBasic.user_coins);
        PlayerConfig.UserBasic.buy_energy_times = int.Parse(getBackJson["buy_energy_times"].Str);
        PlayerConfig.UserBasic.buy_coin_times = int.Parse(getBackJson["buy_coin_times"].Str);
        PlayerConfig.UserBasic.newbie_state = int.Parse(getBackJson["newbie"].Str);
        // A newer_bonus of 0 sets NewbieGift to true, and any other number sets it to false.
        PlayerConfig.UserBasic.NewbieGift = int.Parse(getBackJson["newer_bonus"].Str) == 0?true:false;
        if (getBackJson.ContainsKey("raids"))
        {
            // Each raid row's first element is the key and its second the value.
            PlayerConfig.StageRaidsTable.Clear();

            foreach (JSONValue item in getBackJson.GetArray("raids"))
            {
                JSONArray Array = JSONArray.Parse(item.ToString());
                PlayerConfig.StageRaidsTable.Add(Array[0].Str, Array[1].Str);
            }
        }
        if (getBackJson.ContainsKey("first_charge_bonus"))
        {
            PlayerConfig.UserBasic.FirstBlood = new List<string[]>();
            PlayerConfig.UserBasic.FirstBlood.Clear();

            foreach (JSONValue item in getBackJson.GetArray("first_charge_bonus"))
            {
                JSONArray Array = JSONArray.Parse(item.ToString());
                string[] items = new string[2];
                items[0] = Array[0].Str;
                items[1] = Array[1].Str;
                PlayerConfig.UserBasic.FirstBlood.Add(items);
            }
        }
        PlayerConfig.UserBasic.TotleRMB = getBackJson["charge_money"].Str;
        // Charged order ids are reset on every call, even when charge_order is missing, so the
        // list reflects only this response.
        PlayerConfig.UserBasic.ChargedOrderPid = new List<string>();
        PlayerConfig.UserBasic.ChargedOrderPid.Clear();
        if (getBackJson.ContainsKey("charge_order"))
        {
            foreach (JSONValue item in getBackJson.GetArray("charge_order"))
            {
                Debug.Log(item.Str);
                PlayerConfig.UserBasic.ChargedOrderPid.Add(item.Str);
            }
        }
        if (getBackJson.ContainsKey("online_time_bonus"))
        {
            PlayerConfig.UserBasic.Online = getBackJson["online_time_bonus"].Str;

            // TimeCount is the current timestamp minus a value saved under the user id, today's
            // yyyyMMdd date and OTA. With nothing saved, the default 0 leaves the raw timestamp.
            UIClass.TimeCount = SystemTools.GetSystemTimestamp() - PlayerPrefs.GetInt(PlayerConfig.UserID + DateTime.Now.ToString("yyyyMMdd") + "OTA", 0);
        }
        else
        {
            PlayerConfig.UserBasic.Online = "0";
        }
        // Below 14 a NewbieController is added to the object tagged UIGlobleController, and above
        // 0 DownPlayerPetList starts. Values 1 to 13 do both, while 0 only adds the controller and
        // leaves the rest to it.
        if (PlayerConfig.UserBasic.newbie_state < 14)
		{
			GameObject taggo = GameObject.FindGameObjectWithTag("UIGlobleController");
			taggo.AddComponent<NewbieController>();
		}
		if (PlayerConfig.UserBasic.newbie_state > 0)
		{
            StartCoroutine("DownPlayerPetList");
        }

        NGUITools.Destroy(UIWelcome);
        UIClass.LoginScene = "login";
        UIClass.ActivityEnergy12 = true;
        UIClass.ActivityEnergy18 = true;
        // Both energy flags start true. A one-element energy_get clears only ActivityEnergy12 when
        // that element is "12", and only ActivityEnergy18 otherwise. Any other length, including
        // an empty array, clears both.
        if (getBackJson.ContainsKey("energy_get"))
        {
            JSONArray ActivityEnergy = getBackJson.GetArray("energy_get");
            if (ActivityEnergy.Length == 1)
            {
                if (ActivityEnergy[0].Str == "12")
                {
                    UIClass.ActivityEnergy12 = false;
                }
                else
                {
                    UIClass.ActivityEnergy18 = false;
                }
            }
            else
            {
                UIClass.ActivityEnergy12 = false;
                UIClass.ActivityEnergy18 = false;
            }
        }
    }

    /// <summary>
    /// Confirm action of the download alert from OnLogin. Backslashes are removed, so an escaped
    /// "\/" becomes "/" before the address is opened, and an empty DownURL does nothing.
    /// </summary>
    public void DownApk(GameObject go)
    {
        Debug.Log(DownURL);
        if (!string.IsNullOrEmpty(DownURL))
        {
            Application.OpenURL(DownURL.Replace("\\",string.Empty));
        }
    }

    /// <summary>
    /// Submits the typed nickname with the chosen gender. On success it stores both in UserBasic,
    /// reports role creation and selection to the SDK with level "1", closes the panel and returns
    /// control to the newbie flow through TestFinish.
    /// </summary>
    public IEnumerator CheckNickName()
    {
		string postString = "userid=" + PlayerConfig.UserID + "&nname=" + uisetnicknameScript.inputNickName.value+"&gender="+sex.ToString();
		string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientUserApi + "/nickname", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
        Debua.TORVEFEN(requestString);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "CheckNickName");
        if (getBackJson == null)
            yield break;
        PlayerConfig.UserBasic.nickname = uisetnicknameScript.inputNickName.value;
        PlayerConfig.UserBasic.sex = sex.ToString();

        MusicController.Instance.callSdkApi("sdkCreateRole", PlayerConfig.UserID, PlayerConfig.UserBasic.nickname);
        MusicController.Instance.callSdkApi("sdkSelectRole", PlayerConfig.UserID, PlayerConfig.UserBasic.nickname, "1");

        NGUITools.Destroy(UISetNickName);
        TestFinish(null);
        yield break;
    }

    /// <summary>
    /// Loads the captain panel from NetworkResources' UI bundle, so that bundle must already be
    /// loaded. The nickname panel is destroyed in the same step.
    /// </summary>
    void ShowUISelctGirl()
    {
        NGUITools.Destroy(UISetNickName);
        UISelectGirlPrefab = NetworkResources.GetInstance().UIBundle.LoadAsset("UISelectGirl") as GameObject;
        UISelectGirl = NGUITools.AddChild(this.gameObject, UISelectGirlPrefab);
        uiselectgirlScript = UISelectGirl.GetComponent<UISelectGirlScript>();

        uiselectgirlScript.btnSelect.onClick = SelectGirlToMain;
    }

    void SelectGirlToMain(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        // Disabled so a second tap cannot post ChooseCaptain again while the first request is
        // pending.
        go.GetComponent<BoxCollider>().enabled = false;
        StartCoroutine("ChooseCaptain");
    }


    /// <summary>
    /// Posts selectGirlNo, loads the returned pets and team, and advances the newbie flow. It then
    /// sets the current stage to the third newbie stage before GetSignedInfo starts, so
    /// GetSignedInfo routes to EntryStage.
    /// </summary>
    public IEnumerator ChooseCaptain()
    {
		string postString = "userid=" + PlayerConfig.UserID + "&select=" + selectGirlNo.ToString();
		string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientUserApi + "/choose", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
        Debua.TORVEFEN(requestString);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "ChooseCaptain");
        if (getBackJson == null)
            yield break;
		LoadData.LoadPetList(getBackJson["pet"].Array);
		LoadData.LoadTeamList(getBackJson["team"].Array);
        TestFinish(null);
        UIClass.CurrentStageID = UIClass.NewbieStageList[2];
        StartCoroutine("GetSignedInfo");

        yield break;
    }

    /// <summary>
    /// Picks Boss mode when the current map's map_type is "5" and Stage mode otherwise, then posts
    /// the stage entry and loads it. It prepares the fight team and adds a UILoadingClose with
    /// ScenesID 2. WorldTable must hold an entry for CurrentMapID, or the cast and field read fail
    /// before any request is sent.
    /// </summary>
    public IEnumerator EntryStage()
    {
        if (((SystemStruct.World)SystemConfig.WorldTable[UIClass.CurrentMapID.ToString()]).map_type == "5")
        {
            UIClass.GameMethod = SystemStruct.GameMethod.Boss;
        }
        else
        {
            UIClass.GameMethod = SystemStruct.GameMethod.Stage;
        }

		string postString = "userid=" + PlayerConfig.UserID+"&stageid="+UIClass.CurrentStageID.ToString();
		string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientStageApi+ "/entry", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
        Debua.TORVEFEN(requestString);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "EntryStage");
        if (getBackJson == null)
            yield break;

        LoadData.LoadStageEntry(getBackJson, false);

        // Fight team setup gets 1 for the third newbie stage and 1001 for every other stage.
        if (UIClass.CurrentStageID != UIClass.NewbieStageList[2])
        {
            LoadData.InitFightTeamPropertyList(1001);
        }
        else
        {
            Debug.LogError("init fight");
            LoadData.InitFightTeamPropertyList(1);
        }
        // user_level must parse as an integer; it is read after LoadStageEntry has processed this
        // response.
        UIClass.CurrentUserLV = int.Parse(PlayerConfig.UserBasic.user_level);
        Destroy(UISelectGirl);
        GameObject loadingclose = NGUITools.AddChild(this.gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("UILoadingClose") as GameObject);
        loadingclose.GetComponent<UILoading>().ScenesID = 2;
        yield break;
    }

    /// <summary>
    /// Public reset to the login panel. It shows UILogin, hides the loading bar and effect, empties
    /// the bar and moves the effect back to its local origin.
    /// </summary>
    public void ReLoginByServerError()
    {
        NGUITools.SetActive(UILogin, true);
        NGUITools.SetActive(loadingEffect.gameObject, false);
        NGUITools.SetActive(startLoading.gameObject, false);
        startLoading.fillAmount = 0;
        loadingEffect.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Drops the welcome panel and returns to login; PlayerConfig and currentsl keep their values.
    /// </summary>
    void ChangeUserLogin(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        NGUITools.Destroy(UIWelcome);
        NGUITools.SetActive(UILogin, true);
    }

    /// <summary>
    /// Hides the welcome panel, without destroying it, and builds the server list. The last-server
    /// entry is hidden when PlayerConfig.ServerID is empty. Otherwise it shows currentsl, and
    /// clicking it returns to the welcome panel with the current choice unchanged.
    /// </summary>
    void ShowServerList(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        NGUITools.SetActive(UIWelcome, false);
        UISelectServerListPrefab = Resources.Load("Prefabs/UIPrefab/Login/UIChangeSelectServer") as GameObject;
        UISelectServerList = NGUITools.AddChild(this.gameObject, UISelectServerListPrefab);
        uichangeselectserverScript = UISelectServerList.GetComponent<UIChangeSelectServerScript>();
        uichangeselectserverScript.BindServerList();
        uichangeselectserverScript.lastSelectedServer.GetComponent<UIEventListener>().onClick = UserSelectLastServer;
        if (string.IsNullOrEmpty(PlayerConfig.ServerID))
        {
            NGUITools.SetActive(uichangeselectserverScript.lastSelectedServer, false);
        }
        else
        {
            uichangeselectserverScript.lastSelectedServer.GetComponent<ServerListItem>().sl = currentsl;
            uichangeselectserverScript.lastSelectedServer.GetComponent<ServerListItem>().SetUIVal();
        }
    }

    /// <summary>
    /// Reads the ServerListItem on the clicked object and makes it currentsl. It then closes the
    /// list, updates the welcome panel's number and name, and passes the server to
    /// BasicConfig.InitAPIServer.
    /// </summary>
    public void UserSelectServer(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        currentsl = go.GetComponent<ServerListItem>().sl;
        NGUITools.Destroy(UISelectServerList);
		NGUITools.SetActive(UIWelcome, true);
		uiwelcomeScript.serverNo.text = currentsl.Index;
		uiwelcomeScript.serverName.text = currentsl.Name;
		BasicConfig.InitAPIServer(currentsl);
    }


    void UserSelectLastServer(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        NGUITools.Destroy(UISelectServerList);
        NGUITools.SetActive(UIWelcome, true);
    }

    #endregion

    #region Submit Nick Name
    /// <summary>
    /// Both gender buttons share this handler and are told apart by object name: man sets 1 and
    /// anything else sets 2. The chosen button is drawn full white and the other dimmed to 65/255
    /// grey, with only the matching background shown.
    /// </summary>
    void SelectSex(GameObject go)
    {
        MusicCtrl.PlayEffect("button");

        NGUITools.SetActive(uisetnicknameScript.nicknamePanel, true);
        Debug.Log("select sex");
        if (go.name == "man")
        {
            sex = 1;
            uisetnicknameScript.btnSelectMan.gameObject.GetComponent<UISprite>().color = new Color(1, 1, 1);
            NGUITools.SetActive(uisetnicknameScript.manbg, true);
             uisetnicknameScript.btnSelectWoMan.gameObject.GetComponent<UISprite>().color = new Color(65f / 255f, 65f/255f, 65f / 255f);
            NGUITools.SetActive(uisetnicknameScript.womanbg, false);
        }
        else
        {
            sex = 2;
            uisetnicknameScript.btnSelectMan.gameObject.GetComponent<UISprite>().color = new Color(65f / 255f, 65f / 255f, 65f / 255f);
            NGUITools.SetActive(uisetnicknameScript.manbg, false);
             uisetnicknameScript.btnSelectWoMan.gameObject.GetComponent<UISprite>().color = new Color(1, 1, 1);
            NGUITools.SetActive(uisetnicknameScript.womanbg, true);
        }
    }

    void SaveSelectedSex(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        go.GetComponent<BoxCollider>().enabled = false;
        StartCoroutine("SubSelected");
    }

    /// <summary>
    /// Sends only the gender, without a nickname. On success it stores the gender, closes the panel
    /// and advances the newbie flow; SaveSelectedSex has already disabled the button's collider
    /// before this request.
    /// </summary>
    public  IEnumerator SubSelected()
    {
        string postString = "userid=" + PlayerConfig.UserID + "&gender=" +sex.ToString();
        string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientUserApi + "/gender", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
        Debua.TORVEFEN(requestString);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "SubSelected");
        if (getBackJson == null)
            yield break;
        PlayerConfig.UserBasic.sex = sex.ToString();

        NGUITools.Destroy(UISetNickName);
        TestFinish(null);
        yield break;
    }

    /// <summary>
    /// Refuses an empty nickname with an alert, otherwise CheckNickName posts it. No length or
    /// character check is made on this side.
    /// </summary>
    void SubmitNickName(GameObject go)
    {
        Debug.Log("-----------------------------");
        if (string.IsNullOrEmpty(uisetnicknameScript.inputNickName.value) || uisetnicknameScript.inputNickName.value == string.Empty)
        {
            AlertController.ErrorBtn(ChineseConfig.Login[UIClass.LanguangType][9], null);
        }
        else
        {
            StartCoroutine("CheckNickName");
        }
    }

    /// <summary>
    /// Random names come from a cached list for the current gender and are fetched from the server
    /// only when that list is empty. With no gender chosen (sex 0), nothing happens.
    /// </summary>
    void RandomName(GameObject go)
    {
        if (sex == 1)
        {
            if (SystemConfig.MaleNicknameList.Count == 0)
            {
                StartCoroutine("GetRandomName");
            }
            else
            {
                ShowRandomName();
            }
        }
        else if (sex == 2)
        {
            if (SystemConfig.FemaleNicknameList.Count == 0)
            {
                StartCoroutine("GetRandomName");
            }
            else
            {
                ShowRandomName();
            }
        }
    }

    /// <summary>
    /// Takes the first cached name and removes it, so each click shows a new name until the list is
    /// empty and RandomName fetches more.
    /// </summary>
    void ShowRandomName()
    {
        if (sex == 1)
        {
           uisetnicknameScript.inputNickName.value = SystemConfig.MaleNicknameList[0].ToString();
            SystemConfig.MaleNicknameList.RemoveAt(0);
        }
        else if (sex == 2)
        {
            uisetnicknameScript.inputNickName.value = SystemConfig.FemaleNicknameList[0].ToString();
            SystemConfig.FemaleNicknameList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Requests random names for the current gender from the nickname endpoint with act=rand,
    /// stores them through LoadNickname and shows the first one.
    /// </summary>
    public IEnumerator GetRandomName()
    {
        string postString = "userid=" + PlayerConfig.UserID+"&act=rand&gender="+sex.ToString();
        string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientUserApi + "/nickname", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
        Debua.TORVEFEN(requestString);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "GetRandomName");
        if (getBackJson == null)
            yield break;
        LoadData.LoadNickname(getBackJson.GetArray("list"),sex);
        ShowRandomName();
        yield break;
    }
    #endregion

    #region
    /// <summary>
    /// Loads pets and teams, then routes. With no gender set it opens the gender and nickname
    /// panel. With a team, newbie_state 5 enters the third newbie stage and any other state
    /// continues to DownPlayerItemList. With no team, newbie_state 3 selects the second newbie
    /// stage, and EntryStage runs with whatever stage is current.
    /// </summary>
    public IEnumerator DownPlayerPetList()
    {
		string postString = "userid=" + PlayerConfig.UserID;
		string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientUserApi + "/pet", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
        Debua.TORVEFEN(requestString);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "DownPlayerPetList");
        if (getBackJson == null)
            yield break;
        if (getBackJson.GetArray("list") != null)
        {
            LoadData.LoadPetList(getBackJson["list"].Array);
        }
        if (getBackJson.GetArray("team") != null)
        {
            LoadData.LoadTeamList(getBackJson["team"].Array);
        }

        // A gender counts as unset when it is empty or "0"; PlayController uses the same test.
        if (string.IsNullOrEmpty(PlayerConfig.UserBasic.sex) || PlayerConfig.UserBasic.sex == "0")
        {
            Debug.LogError("sex:  " + PlayerConfig.UserBasic.sex);
            ShowCreateRole();
        }
        else
		{
			if (PlayerConfig.UserPetTeamList.Count > 0)
			{
                if (PlayerConfig.UserBasic.newbie_state == 5)
                {
                    UIClass.CurrentStageID = UIClass.NewbieStageList[2];
                    NGUITools.SetActive(startLoading.gameObject, false);

                    StartCoroutine("EntryStage");
                }
                else
                {
                    StartCoroutine("DownPlayerItemList");
                }
				
			}
			else
			{
                Debua.TORVEFEN("login :: "+ PlayerConfig.UserBasic.newbie_state);
				if (PlayerConfig.UserBasic.newbie_state == 3)
                {
                    UIClass.CurrentStageID = UIClass.NewbieStageList[1];
                }
                NGUITools.SetActive(startLoading.gameObject, false);
                StartCoroutine("EntryStage");
            }
		}
    }

	/// <summary>
	/// Loads items, then continues the chain through DownPlayerRefitList, DownPlayerStageHistory,
	/// DownPlayerPetCount and DownFindGold. Each step starts the next only after its own response
	/// parses.
	/// </summary>
	public IEnumerator DownPlayerItemList()
	{
		string postString = "userid=" + PlayerConfig.UserID;
		string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientUserApi + "/item", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
        Debua.TORVEFEN(requestString);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "DownPlayerItemList");
        if (getBackJson == null)
            yield break;
        if (getBackJson.GetArray("list") != null)
        {
            LoadData.LoadItemList(getBackJson["list"].Array);
        }
		StartCoroutine("DownPlayerRefitList");
        yield break;
	}

	/// <summary>
	/// Loads refit data when list is an array, then starts DownPlayerStageHistory.
	/// </summary>
	public IEnumerator DownPlayerRefitList()
	{
		string postString = "userid=" + PlayerConfig.UserID;
		string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientUserApi + "/petrefit", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
        Debua.TORVEFEN(requestString);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "DownPlayerRefitList");
        if (getBackJson == null)
            yield break;
		if (getBackJson.GetArray("list") != null)
		{
			LoadData.LoadRefitList(getBackJson["list"].Array);
		}
		StartCoroutine("DownPlayerStageHistory");
        yield break;
	}

	/// <summary>
	/// Loads stage history, rebuilds MapStarBonusHistory from bonus when that array is present, and
	/// then starts DownPlayerPetCount.
	/// </summary>
	public IEnumerator DownPlayerStageHistory()
	{
		string postString = "userid=" + PlayerConfig.UserID;
		string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientUserApi + "/stage", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
        Debua.TORVEFEN(requestString);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "DownPlayerStageHistory");
        if (getBackJson == null)
            yield break;

        if (getBackJson.ContainsKey("list") && getBackJson.GetArray("list") != null)
        {
            LoadData.LoadStageHistory(getBackJson["list"].Array);
        }

        if (getBackJson.ContainsKey("bonus") && getBackJson.GetArray("bonus") != null)
        {
            PlayerConfig.MapStarBonusHistory.Clear();
            foreach (JSONValue item in getBackJson["bonus"].Array)
            {
                PlayerConfig.MapStarBonusHistory.Add(item.Str);
            }
        }

        StartCoroutine("DownPlayerPetCount");
    }

	/// <summary>
	/// Loads the tujian list through LoadPetCount with false as the second argument, then starts
	/// DownFindGold.
	/// </summary>
	public IEnumerator DownPlayerPetCount()
	{
		string postString = "userid=" + PlayerConfig.UserID;
		string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientUserApi + "/tujian", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
         Debua.TORVEFEN(requestString);
         JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "DownPlayerPetCount");
		if (getBackJson == null)
			yield break;
		if (getBackJson.ContainsKey("list") && getBackJson.GetArray("list") != null)
		{
			LoadData.LoadPetCount(getBackJson["list"].Array, false);
		}
		StartCoroutine("DownFindGold");
        yield break;
    }

	/// <summary>
	/// Posts to the warship endpoint, passes its list through the same LoadPetCount call as
	/// DownPlayerPetCount, and then starts DownPlayerMailList.
	/// </summary>
	public IEnumerator DownPlayerWarship()
	{
		string postString = "userid=" + PlayerConfig.UserID;
		string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientStageApi + "/warship", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
        Debua.TORVEFEN(requestString);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "DownPlayerWarship");
        if (getBackJson == null)
            yield break;
        if (getBackJson.ContainsKey("list") && getBackJson.GetArray("list") != null)
        {
            LoadData.LoadPetCount(getBackJson["list"].Array, false);
        }
		StartCoroutine("DownPlayerMailList");
        yield break;
    }

	/// <summary>
	/// Last step of the chain. After a usable response it fills and hides the loading bar, reports
	/// role selection with the current level to the SDK and starts loading the Main scene.
	/// </summary>
	public IEnumerator DownPlayerMailList()
	{
		string postString = "userid=" + PlayerConfig.UserID;
		string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientUserApi + "/mail", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
        Debua.TORVEFEN(requestString);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "DownPlayerMailList");
        if (getBackJson == null)
            yield break;

        Debug.Log("-----------PlayerConfig.UserBasic.newbie_state  " +PlayerConfig.UserBasic.newbie_state);
        // Stops every coroutine on this component, so no other chained request keeps running. The
        // lines below still execute because this coroutine does not yield again before its end.
        StopAllCoroutines();

        startLoading.fillAmount = 1f;
        NGUITools.SetActive(startLoading.gameObject, false);
        MusicController.Instance.callSdkApi("sdkSelectRole", PlayerConfig.UserID, PlayerConfig.UserBasic.nickname,PlayerConfig.UserBasic.user_level);
        // The scene load starts asynchronously and this method does not wait for it.
        Application.LoadLevelAsync("Main");

        yield break;
    }

    /// <summary>
    /// One-tap account: hides the login panel and posts an empty registration through RushRegister.
    /// </summary>
    public void RushLogin(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        NGUITools.SetActive(UILogin, false);
        StartCoroutine("RushRegister");
    }

    /// <summary>
    /// Newbie movie step. It destroys the login panel and the loading bar for good, then lets
    /// NewbieController continue.
    /// </summary>
    public void PlayVideo()
    {
        Debua.TORVEFEN("Play Video");
        NGUITools.Destroy(UILogin);
        NGUITools.Destroy(startLoading.gameObject);

        NewbieController.Instance.Callback();
    }

    /// <summary>
    /// Builds the gender and nickname panel from the UI bundle and points its submit, random-name
    /// and both gender buttons at this class.
    /// </summary>
    public void ShowCreateRole()
    {
        UISetNickNamePrefab = NetworkResources.GetInstance().UIBundle.LoadAsset("UISetSex") as GameObject;
        UISetNickName = NGUITools.AddChild(this.gameObject, UISetNickNamePrefab);
        uisetnicknameScript = UISetNickName.GetComponent<UISetNickNameScript>();
        uisetnicknameScript.isotherListen = true;
        uisetnicknameScript.btnSumbit.GetComponent<UIEventListener>().onClick = SubmitNickName;
        uisetnicknameScript.btnRandomName.GetComponent<UIEventListener>().onClick = RandomName;
        uisetnicknameScript.btnSelectMan.GetComponent<UIEventListener>().onClick = SelectSex;
        uisetnicknameScript.btnSelectWoMan.GetComponent<UIEventListener>().onClick = SelectSex;
    }

    /// <summary>
    /// Registers with an empty name, password and mobile, and takes the user name and password from
    /// the server's reply. These are saved with RememberLoginState set to 1, so chooseLoginType
    /// logs in with them on the next non-SDK start. A null or failed reply shows the login panel
    /// again.
    /// </summary>
    public IEnumerator RushRegister()
    {
        string postString = "uname=&pwd=&mobile=&pt=" + BasicConfig.Platform;
        string[] httpString = HttpClass.FilterPostString(BasicConfig.LoginDomain + "/user/register", postString);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));

        JSONObject getBackJson = HttpClass.WebReturnDelegate(requestString, this, "RushRegister");
        if (getBackJson == null)
        {
            NGUITools.SetActive(UILogin, true);
            yield break;
        }
        if (int.Parse(getBackJson["error"].Str) == 0)
        {
            PlayerConfig.UserBasic.newbie_state = 0;
            PlayerPrefs.SetString("UserID", getBackJson["userid"].Str);
            PlayerPrefs.SetString("UserName", getBackJson["username"].Str);
            PlayerPrefs.SetString("UserPassWord", getBackJson["pwd"].Str);
            PlayerConfig.UserID = getBackJson["userid"].Str;
            PlayerConfig.UserName = getBackJson["username"].Str;
            PlayerConfig.PassWord = getBackJson["pwd"].Str;
            PlayerConfig.ClientKey = getBackJson["key"].Str;
            NGUITools.Destroy(UIRegister);
            PlayerPrefs.SetInt("RememberLoginState", 1);
            LoadData.LoadServerList(getBackJson["server_list"].Array);
            ShowWelCome();
        }
        else
            NGUITools.SetActive(UILogin, true);
    }

    /// <summary>
    /// Entry point for NewbieController steps. The gender step calls back at once when a gender is
    /// already stored. StartStage1 copies coins, experience and level into UIClass, which must all
    /// parse as integers, and enters the first newbie stage. States not listed here do nothing.
    /// </summary>
    public void PlayController(SystemStruct.NewbieState state,int pid = 0)
    {
        switch (state)
        {
            case SystemStruct.NewbieState.PlayMovie:
                PlayVideo();
                break;
            case SystemStruct.NewbieState.SelectSex:
                if (string.IsNullOrEmpty(PlayerConfig.UserBasic.sex)|| PlayerConfig.UserBasic.sex=="0")
                {
                    ShowCreateRole();
                }
                else
                {
                    NewbieController.Instance.Callback();   
                }
                break;
            case SystemStruct.NewbieState.SelectCaptain:
                ShowUISelctGirl();
                break;
            case SystemStruct.NewbieState.StartStage1:
                UIClass.CurrentStageID = UIClass.NewbieStageList[0];
                Debug.LogError("xinshouyindaoguanqiaqiande  = " + PlayerConfig.UserBasic.user_level);
                Debug.LogError(PlayerConfig.UserBasic.user_coins);
                Debug.LogError(PlayerConfig.UserBasic.current_exp);
                Debug.LogError(PlayerConfig.UserBasic.user_level);
                UIClass.CurrentMoney = int.Parse(PlayerConfig.UserBasic.user_coins);
                UIClass.CurrentEXP = int.Parse(PlayerConfig.UserBasic.current_exp);
                UIClass.CurrentUserLV = int.Parse(PlayerConfig.UserBasic.user_level);
                StartCoroutine("EntryStage");
                break;
        }
    }

    /// <summary>
    /// Destroys allAlert and advances the newbie flow. CheckNickName and SubSelected call it with
    /// null, and ChooseCaptain does too.
    /// </summary>
    void TestFinish(GameObject go)
    {
        NGUITools.Destroy(allAlert);
        NewbieController.Instance.Callback();
    }
    #endregion
}

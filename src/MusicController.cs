/*
 * A persistent singleton MonoBehaviour that plays looping background music and also runs app-wide
 * jobs. These include a Spine touch effect, an on-screen and on-disk log, pause and resume
 * bookkeeping, the Android back-key exit dialog, and server requests for player data, PvP
 * matchmaking, shop buys, SDK login and charge checks. Awake sets up the singleton and log hook,
 * Start plays the main track, and Update polls input and the loading-alert flag each frame. Each
 * request coroutine builds a post string, passes it through HttpClass.FilterPostString, waits on
 * WebAsync.CheckForMissingURL and parses the reply with HttpClass.WebReturnDelegate. Results are
 * written into static holders such as PlayerConfig, PvpConfig and UIClass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Spine;

public class MusicController : MonoBehaviour {

	//音乐播放器对象
	public AudioSource audioMgr;
	//音效对象
	private AudioClip ac;
	/// <summary>
	/// The one kept copy; Awake sets it, Instance exposes it, and androidSdkExit calls through it.
	/// </summary>
	private static MusicController instance=null;
	//私有背景音乐文件
	private string curMusicName=string.Empty;
	private bool pauseStatus;
	/// <summary>
	/// Value of SystemTools.GetSystemTime at the last pause, compared on resume to decide whether
	/// to refresh.
	/// </summary>
	private int pauseEventTime;
	/// <summary>
	/// Non-error log lines, newest at index 0, kept to at most 15 by HandleLog and drawn by OnGUI.
	/// </summary>
	private ArrayList process_log_message;
	/// <summary>
	/// Errors and exceptions with stack traces; HandleLog only ever prepends to it.
	/// </summary>
	private string process_error_log=string.Empty;
	/// <summary>
	/// Both lists are filled by GetStageConfig.
	/// </summary>
	public List<SystemStruct.StageMapConfig> stageconfiglist=new List<SystemStruct.StageMapConfig>();
	public List<SystemStruct.StageMapConfig> yzconifglist=new List<SystemStruct.StageMapConfig>();
	//判断时间，如果改变了进入OTA时间清零的函数
	private string currentDay=string.Empty;
	/// <summary>
	/// True while the back-key exit dialog is open, so more back presses do not open another;
	/// androidExitCancel and resume clear it.
	/// </summary>
	private bool escapeConfirmState;
	
	private GameObject AlertTips;
	/// <summary>
	/// 1 asks Update to show the waiting alert, 2 to cancel it; Update acts once and sets it back
	/// to 0.
	/// </summary>
	public int showWebAsyncLoadingAlertState = 0;
	
	public static MusicController Instance{
		get{return instance;}
	}
	public StageConfigXML stageconfig;
	/// <summary>
	/// Keeps HandleLog from being registered twice: Awake registers it when Debua.show is already
	/// on, otherwise AddPresstime does on first enabling.
	/// </summary>
	private bool FirstShowBool=true;
	/// <summary>
	/// True while the touch animation runs; AnimationEnd clears it.
	/// </summary>
	public bool isPlay = false;
	public SkeletonAnimation skeletonAnimation;
	public Camera animationCamera;
	/// <summary>
	/// Counted up by AddPresstime and reset to 0 on each new press.
	/// </summary>
	private int PressTimes =0;

	public GameObject HelpViewObj;
	
	//接收SDK回掉
	private string login_info=string.Empty;

	void Awake() {
		Debug.Log (Application.platform);
		Screen.sleepTimeout=SleepTimeout.NeverSleep;

		FirstShowBool = true;
		process_log_message=new ArrayList();		
		
		// 打印日志信息
		if(Debua.show==true){
			FirstShowBool=false;
			Application.RegisterLogCallback(new Application.LogCallback(HandleLog));
		}
			
		// A later copy, such as one from a reloaded scene, destroys its own GameObject so the
		// first copy and its music keep running.
		if(instance!=null&&instance!=this){
			Debug.Log("<><><><><><><><><><><><><><><><><><><>");
    		Destroy(this.gameObject);
		}else{
			instance=this;
		}
    	DontDestroyOnLoad(this.gameObject);
	}

	void Event(Spine.AnimationState state, int trackIndex, Spine.Event e) {
	}

	/// <summary>
	/// Clears isPlay so a held or new press can start the next touch animation.
	/// </summary>
	void AnimationEnd(Spine.AnimationState state, int trackIndex) {
		isPlay = false;
	}

	void Update(){
		if(Input.GetMouseButtonDown(0))
		{
			PressTimes =0;
			ShowDebug();
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			// Stops any pending AddPresstime calls once the button is released.
			CancelInvoke("AddPresstime");
		}


		// GetMouseButton is true on every frame of a hold; the isPlay check lets only one
		// animation start until it ends.
		if(Input.GetMouseButton(0))
		{
			if(!isPlay)
			{
				NGUITools.SetActive(skeletonAnimation.gameObject, true);
				isPlay = true;
				// Moves the effect to the press position, converted through animationCamera.
				skeletonAnimation.gameObject.transform.position = animationCamera.ScreenToWorldPoint(Input.mousePosition);
				// Track 0 without looping, so the animation ends and fires the End handler.
				skeletonAnimation.state.SetAnimation(0, "animation", false);
				
				// Each press that starts a new animation takes the handlers off before adding
				// them, so the AnimationState holds each of them once.
				skeletonAnimation.state.Event -= Event;
				skeletonAnimation.state.Event += Event;
				skeletonAnimation.state.End -= AnimationEnd;
				skeletonAnimation.state.End += AnimationEnd;
				
			}
			
		}
		if(showWebAsyncLoadingAlertState==1){
			showWebAsyncLoadingAlertState=0;
			AlertController.Waiting();
		}else if(showWebAsyncLoadingAlertState == 2)
		{
			showWebAsyncLoadingAlertState = 0;
			AlertController.CancelWaiting();
		}

		// Only on Android, off the "test" platform and with no exit dialog open; confirm goes to
		// androidSdkExit, cancel to androidExitCancel.
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) && BasicConfig.Platform!="test"&&!escapeConfirmState){
			escapeConfirmState=true;
			AlertController.ErrorTwoBtn(ChineseConfig.AndroidTips[UIClass.LanguangType][0],androidSdkExit,androidExitCancel,ChineseConfig.ErrorBtnName[UIClass.LanguangType][1],ChineseConfig.ErrorBtnName[UIClass.LanguangType][0]);
		}

	}

	void ShowDebug()
	{
		
	}
	//添加启用数量
	private void AddPresstime()
	{
		// On the fifth call it toggles Debua.show, registers the log callback the first time it is
		// switched on, then cancels the remaining calls.
		PressTimes++;
		if(PressTimes>=5)
		{	

			if(Debua.show==true)
			{
				Debua.show=false;
				Debug.Log("Now CanNot Debug.Log");
			}
			else
			{
				Debua.show=true;
				
				if(FirstShowBool){
					FirstShowBool=false;
					Application.RegisterLogCallback(new Application.LogCallback(HandleLog));
				}
				Debug.Log("Now Can Debug.Log");
			}		
			
			CancelInvoke("AddPresstime");
		}
	}

	void Start(){


		pauseStatus=false;
		showWebAsyncLoadingAlertState=0;
		Play("main");
	}
	
	/// <summary>
	/// Errors and exceptions go to process_error_log with their stack trace; other types go to the
	/// list. Both kinds are appended to the debug file.
	/// </summary>
	void HandleLog(string logString, string stackTrace, LogType logType) {
		
		// Drops the oldest line before adding; with 15 lines, the last is removed and the new one
		// is inserted at 0, leaving 15. An error also triggers the drop while adding nothing to
		// the list.
		if(process_log_message.Count>=15)
			process_log_message.RemoveAt(process_log_message.Count-1);
		if(logType==LogType.Error||logType==LogType.Exception){	
			process_error_log=logString+"\n"+stackTrace+"\n"+process_error_log+"\n";
			WriteDebugLog(logString+"\n"+stackTrace);
		}else{
			process_log_message.Insert(0,logString);
			WriteDebugLog(logString+"\n");
		}
	}
	
	//Play the background Music
	public void Play(string fileName)
	{
		Debug.Log("play music   " + fileName);

		// A null or empty name falls back to the "main" track.
		if(fileName==null||fileName==string.Empty)
			fileName="main";
		if(!fileName.Equals(curMusicName)){
			// "main" comes from Resources under MainMusic/; every other name is loaded from
			// NetworkResources' MusicBundle.
			if(fileName=="main")
				ac = Resources.Load("MainMusic/"+fileName) as AudioClip; 
			else
				ac = NetworkResources.GetInstance().MusicBundle.LoadAsset(fileName) as AudioClip;
			audioMgr.clip = ac;
			audioMgr.loop=true;
			Debug.Log("UIClass.MusicActive   "+UIClass.MusicActive+"  name :  "+fileName);
			// The clip is assigned and set to loop even when UIClass.MusicActive is not 1. It is
			// only played, and its name only recorded, when it is 1, so a later call with the same
			// name loads it again.
			if(UIClass.MusicActive==1){
				audioMgr.Play();
				curMusicName=fileName;
			}
		}
		
	}

	/// <summary>
	/// Unlike Play(string) there is no same-track check; the stored name is clip.ToString().
	/// </summary>
	public void Play(AudioClip clip)
	{
		audioMgr.clip = clip;
		audioMgr.loop=true;
		if(UIClass.MusicActive==1){
			audioMgr.Play();
			curMusicName=clip.ToString();
		}
	}

	
	public void Stop()
	{
		audioMgr.Stop();
		// Clearing the name makes the next Play(string) load and play even the same track.
		curMusicName=string.Empty;
	}
	
	public void PlayFight(string stageID=null)
	{
		// Plays the "stage" track; stageID is not read.
		Play("stage");
	}
	
	public void PlayBoss(string stageID="1")
	{
		// Plays the "boss" track; stageID is not read.
		Play("boss");
	}
	
	
	public void PlayLogin()
	{
		Play("main");
	}
	
	public void PlayMain()
	{
		Play("main");
	}
	
	public void OnApplicationPause(bool paused) {
		
		// Unity calls this with the pause flag: true going to the background, false coming back.
		pauseStatus=paused;

		int playSecond=SystemTools.GetSystemTime();

		if(pauseStatus){
			pauseEventTime=playSecond;
			currentDay=SystemTools.GetSystemYmd();
			// When Online parses above 0, stores GetSystemTimestamp minus UIClass.TimeCount under
			// the key UserID + today's yyyyMMdd + "OTA".
			if(!string.IsNullOrEmpty(PlayerConfig.UserBasic.Online) && int.Parse(PlayerConfig.UserBasic.Online)>0){
				PlayerPrefs.SetInt(PlayerConfig.UserID+DateTime.Now.ToString("yyyyMMdd")+"OTA",SystemTools.GetSystemTimestamp()-UIClass.TimeCount);
				PlayerPrefs.Save();
			}

			// 精力计时
			if(!string.IsNullOrEmpty(PlayerConfig.UserID) && !string.IsNullOrEmpty(PlayerConfig.UserBasic.user_level)){
				SystemStruct.UserLevelProperty player = ((SystemStruct.UserLevelProperty)SystemConfig.PlayerLevelTable[PlayerConfig.UserBasic.user_level]);
				// Missing energy times the per-point add value. Max 100, energy 90, AddVal 0 and
				// 300 give 3000, passed to the "MaxTiLi" notification.
				int unSurpTime = (int.Parse(player.MaxEnergy)-int.Parse(PlayerConfig.UserBasic.energy)-UIClass.AddVal)*SystemConfig.ConfigInfo.energy_auto_add_times;
				// Only schedules when energy is below the level's maximum.
				if(unSurpTime > 0)
					UIClass.addTimeNotification("MaxTiLi",ChineseConfig.LocalNotificationInfo[UIClass.LanguangType][10],ChineseConfig.LocalNotificationInfo[UIClass.LanguangType][11],unSurpTime);
			}
		} else {
			// 重设退出按钮确认
			escapeConfirmState=false;

			// On resume the "MaxTiLi" notification is added again with a fixed value for any
			// logged-in user.
			if(!string.IsNullOrEmpty(PlayerConfig.UserID))
				UIClass.addTimeNotification("MaxTiLi",ChineseConfig.LocalNotificationInfo[UIClass.LanguangType][10],ChineseConfig.LocalNotificationInfo[UIClass.LanguangType][11],86400);
			
			// A running PvP match that is not over resumes waiting for round data.
			if(GameController.instance != null && GameController.instance.pvpConnect != null && GameController.instance.GameState!=EGameState.GameOver)
			{
				GameController.instance.pvpConnect.waitRoundData();
			}


			// Refresh when more than 60 units passed or the clock went backwards. Paused at 1000
			// and resumed at 1070 refreshes; resumed at 1030 does not.
			if(playSecond-pauseEventTime>60 || playSecond < pauseEventTime){// 判断能否刷新
				if(Application.loadedLevelName=="Main"){
					Debug.Log("updateBasic");
					// Started by name and only in the "Main" scene.
					StartCoroutine("updateBasic");

					// A day change across the pause also resets the daily local info.
					if(currentDay!=SystemTools.GetSystemYmd()){
						UIClass.ResetLocalInfoWithNextDay();							
					}
				}
			}
		
		}
	}
	public void OpenUmeng () {
		if(!string.IsNullOrEmpty(BasicConfig.UmengChannelId)){
		}

	}
	
	
	public void androidExitCancel(GameObject go=null){
		escapeConfirmState=false;
		if(go!=null){
			// The button's grandparent is the dialog root, so the whole dialog is removed.
			NGUITools.Destroy(go.transform.parent.parent.gameObject);
		}
	}
	
	public void androidSdkExit(GameObject go=null){
		// Asks the SDK to log out before quitting.
		instance.callSdkApi("sdkLogout",new object[0]);

		Application.Quit();
	}
	

		
	//Update the player information
	public IEnumerator updateBasic(){
		// Posts userid with back=1 to ClientUserApi/basic; a null parse stops early, otherwise
		// basic is reloaded and NeedFresh cleared.
		string postString="userid="+PlayerConfig.UserID+"&back=1";
		string[] httpString=HttpClass.FilterPostString(BasicConfig.ClientUserApi+"/basic",postString,false);
		string requestString=string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0],value=>requestString=value,httpString[1],true));
		Debua.WANGHUAN(requestString);
		Boomlagoon.JSON.JSONObject json=HttpClass.WebReturnDelegate(requestString,this,"updateBasic");
		if(json==null)
			yield break;
		
		LoadData.LoadBasic(json["basic"].Array);

		UIClass.NeedFresh = false;
		
		json=null;
		yield break;
	}
	
	//输出Debug信息
	void OnGUI()
	{
		// Drawn only while Debua.show is on and not in the Windows editor.
		if(Debua.show&&Application.platform!=RuntimePlatform.WindowsEditor)
		{
			
			string log_message=string.Empty;
			foreach(string s in process_log_message){
				log_message+=s+"\n";
			}
			// Normal lines fill a 500×250 box at the bottom left.
			GUI.Label(new Rect(0,Screen.height-250,500,250),log_message);
			
			GUIStyle errorstyle=new GUIStyle();
			errorstyle.normal.textColor=new Color(1f,0f,0f);
			// Errors are drawn in red over the top-left area.
			GUI.Label(new Rect(0,0,500,500),process_error_log,errorstyle);

			GUIStyle versionStyle=new GUIStyle();//设置文本样式
			versionStyle.alignment=TextAnchor.UpperLeft;//元素部件靠左
			versionStyle.fontSize=22;
			versionStyle.normal.textColor=Color.white;
			
			GUI.Label(new Rect(Screen.width-200,0,100,50),"V: a0.6.0",versionStyle);
		}
	}
	
	void WriteDebugLog(string txt){
		if(string.IsNullOrEmpty(PlayerConfig.ClientKey)){
			return;
		}
		try{
			txt=DateTime.Now.ToString()+" "+txt;
			// One file per ClientKey under persistentDataPath; each line is prefixed with the
			// current date and time. Only IOException is caught.
			string FileName = Application.persistentDataPath + "/debuglog_"+PlayerConfig.ClientKey+".dlv";
			// When the file does not exist yet, it is created first, then the line is written.
			// Nothing is written while ClientKey is empty, that is, before login.
			if (!System.IO.File.Exists(FileName)){
				System.IO.FileStream fs = new System.IO.FileStream(FileName, System.IO.FileMode.Create,System.IO.FileAccess.Write);
				fs.Close();
			}
			System.IO.StreamWriter sw=new System.IO.StreamWriter(FileName,true);
			sw.WriteLine(txt);
			sw.Close();
		}catch(System.IO.IOException e){
			Debug.Log(e.StackTrace);
		}
	}
	
	//服务器连接后，进入对战
	public void PvpReadyOk(){
		// The stored team id is one lower than the team sent to the server: a stored 0 loads team
		// 1, as JoinConnect sends.
		LoadData.InitFightTeamPropertyList(PlayerPrefs.GetInt(PlayerConfig.UserID+"LadderTeamID",0)+1);
		UIClass.GameMethod=SystemStruct.GameMethod.Pvp;
		UIClass.LoadingClose(2);
	}
	
	public void JoinPvpGame(){
		// Clears the done flag before each match request; JoinConnect sets it again on "join".
		UIClass.LadderPPStationDone=false;
		StartCoroutine("JoinConnect");
	}
	
	/// <summary>
	/// A "join" reply fills PvpConfig and the opponent team and marks matching done. A "wait" reply
	/// retries via JoinPvpGame after 5 seconds, first showing LadderFitPanel when first_connect is
	/// present. A null reply stops matching, and other states do nothing.
	/// </summary>
	public IEnumerator JoinConnect(){
		int team_select=PlayerPrefs.GetInt(PlayerConfig.UserID+"LadderTeamID")+1;
		string postString="userid="+PlayerConfig.UserID+"&team="+team_select;
		string[] httpString=HttpClass.FilterPostString(BasicConfig.PvpApi+"/match",postString,false);
		string requestString=string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0],value=>requestString=value,httpString[1],true));
		Debua.WANGHUAN(requestString);
		Boomlagoon.JSON.JSONObject json=HttpClass.WebReturnDelegate(requestString,this,"JoinConnect");
		if(json!=null){
			if(json["state"].Str=="join"){
				PvpConfig.actIndex=0;
				PvpConfig.PvpId=int.Parse(json["pvpid"].Str);
				PvpConfig.Role=int.Parse(json["role"].Str);
				PvpConfig.Ahead=int.Parse(json["ahead"].Str);
			
				PvpConfig.LoadOpponentData(json["opponent"].Array);
				PvpConfig.WinRate=json["rate"].Str;
						
				// Replaced with a new list each join, one parsed int per string in "rand".
				PvpConfig.RandNumber=new List<int>();
				Boomlagoon.JSON.JSONArray jsarr = json["rand"].Array;
				foreach( Boomlagoon.JSON.JSONValue j in jsarr  ){
					PvpConfig.RandNumber.Add(int.Parse(j.Str));
				}
				UIClass.pvp_end = true;
				LoadData.LoadPlayer2Info(json["pet_team"].Array,json["refit_part"].Obj,null,null);
				UIClass.LadderPPCountValue=5;
				UIClass.LadderPPStationDone=true;
				UIClass.LadderPPing=false;
				UIClass.NeedFresh=true;
			}else if(json["state"].Str=="wait"){
				
				if(json.ContainsKey("first_connect")){
					
					UIClass.GenerateCurrentObj("LadderFitPanel",MainSceneContoller.Instance.transform);
				}
				// This keeps polling until a join, a null reply, or CancleCurrentConnectionAction
				// cancels the pending call.
				Invoke("JoinPvpGame",5f);
				
			}
		}else{
			UIClass.LadderPPing=false;
		}
	}
	
	public void cancelWaitPvp(){
		StartCoroutine("cancelWait");
	}
	
	public IEnumerator cancelWait(){
		string postString="userid="+PlayerConfig.UserID;
		// Posts userid to PvpApi/out to leave the queue.
		string[] httpString=HttpClass.FilterPostString(BasicConfig.PvpApi+"/out",postString,false);
		string requestString=string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0],value=>requestString=value,httpString[1],true));
		Debua.WANGHUAN(requestString);
		Boomlagoon.JSON.JSONObject json=HttpClass.WebReturnDelegate(requestString,this,"cancelWait");
		if(json!=null&&json["error"].Str=="0"){
		}
		
	}
	//手动断开链接
	public void CancleCurrentConnectionAction(){
		// The pending retry is cancelled first so no new match request follows the leave request.
		CancelInvoke("JoinPvpGame");
		cancelWaitPvp();
	}
	
	public void ActiveCurrentPvpConnection(){
		Invoke("JoinPvpGame",5f);
		
	}
	
	
	#region SDK的回掉函数
	
	//登陆回掉
	public void sdkLoginCallback(string logininfo){
		//防止无限回调
		if(LoginController.instance.CheckForSdkRelogin)return;
		LoginController.instance.CheckForSdkRelogin=true;
		
		login_info=logininfo;
		string[] info = login_info.Split('|');
		
		StartCoroutine("sdkLogin");
	}
	
	public void sdkVerifyAccountCallback(string verify_info){
		UIClass.EnableBindAccount=false;
	}
	
	//充值回掉
	public void sdkChargeCallback(string stream_id){
		// Starts sdkCharge every 2 seconds from 3 seconds on; CancelChargeCallback ends the
		// polling at 15 seconds, and sdkCharge ends it earlier when the total changes.
		InvokeRepeating("getChargeCallback",3f,2f);
		Invoke("CancelChargeCallback",15f);
	}
	
	private void getChargeCallback(){
		StartCoroutine("sdkCharge");
	}
	
	private void CancelChargeCallback(){
		if(IsInvoking("getChargeCallback")){
			CancelInvoke("getChargeCallback");
		}
	}
	
	public void ShowHideChargeLoading(string rlt){
		// Removes the purchase waiting panel; rlt is not read.
		NGUITools.Destroy(GameObject.Find("IapWaittingPanel"));
	}
	
	//取消请求回掉
	public void sdkCancelLogin(string str){
		//refuse the login
		AlertController.ErrorTwoBtn(ChineseConfig.SdkInterface[UIClass.LanguangType][1],
			cancelLoginAlertConfirm,
			cancelLoginAlertCancel,
			ChineseConfig.ErrorBtnName[UIClass.LanguangType][1],
			ChineseConfig.ErrorBtnName[UIClass.LanguangType][8]);
	}
	
	public void cancelLoginAlertConfirm(GameObject go){
		Debug.Log(go.name);
		Debug.Log(go.transform.parent.parent.gameObject.name);
		NGUITools.Destroy(go.transform.parent.parent.gameObject);
		// Called with no extra arguments, so an empty params array is passed on.
		callSdkApi("sdkLogin");
		
	}
	
	public void cancelLoginAlertCancel(GameObject go){
		Application.Quit();
	}
	
	#endregion
	
	#region IEnumerator 携程
	
	public IEnumerator sdkLogin(){
		// login_info holds '|'-separated fields: info[0] is sent as both uid and uname, and
		// info[1], info[2] and info[3] as session, type and token.
		string[] info = login_info.Split('|');
		string postString="uid="+info[0]+"&uname="+info[0]+"&pt="+BasicConfig.Platform+
			"&session="+info[1]+"&type="+info[2]+"&token="+info[3];
		string[] httpString=HttpClass.FilterPostString(BasicConfig.LoginDomain+"/user/sdklogin",postString,false);
		string requestString=string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0],value=>requestString=value,httpString[1],true));
		Boomlagoon.JSON.JSONObject json=HttpClass.WebReturnDelegate(requestString,this,"sdkLogin");
		
		// Type "2" enables account binding whatever the server replies.
		if(info[2]=="2"){
			UIClass.EnableBindAccount=true;
		}
		
		if(json!=null){
			if(json["error"].Str=="0"){
				// On error "0" the login is saved with a blank password, and ClientKey is set,
				// which also lets WriteDebugLog start writing.
				PlayerPrefs.SetString("UserID",json["userid"].Str);
				PlayerConfig.UserID=json["userid"].Str;
				PlayerPrefs.SetString("UserName",info[0]);
			
				PlayerPrefs.SetString("UserPassWord",string.Empty);
			
				PlayerConfig.UserName=info[0];
				PlayerConfig.PassWord=string.Empty;
			
				PlayerConfig.ClientKey=json["key"].Str;
			
				LoadData.LoadServerList(json["server_list"].Array);

				// An e6_alert of 1 shows a download dialog built from the e6_* fields, with
				// DownApk as its confirm action.
				if(json.GetNumber("e6_alert")==1){
					LoginController.instance.DownURL=json["e6_url"].Str;
					AlertController.Error6TwoBtn(json["e6_msg"].Str,
						LoginController.instance.DownApk,
						null,
						json["e6_down"].Str,
						json["e6_cancel"].Str,
						json["e6_title"].Str);
				}
				LoginController.instance.ShowWelCome();
			}
		}
		
		yield break;
	}
	
	public IEnumerator sdkCharge(){
		string postString="userid="+PlayerConfig.UserID+"&pt="+BasicConfig.Platform;
		string[] httpString=HttpClass.FilterPostString(BasicConfig.ClientChargeApi+"/chargeback",postString,false);
		string requestString=string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0],value=>requestString=value,httpString[1],true));
		Debua.WANGHUAN(requestString);
		Boomlagoon.JSON.JSONObject json=HttpClass.WebReturnDelegate(requestString,this,"sdkCharge");
		
		if(json!=null){
			if(json["error"].Str=="0"){
				if(json.ContainsKey("basic"))
					LoadData.LoadBasic(json["basic"].Array);
				
				// Totals are compared as floats; a change stops the polling, stores the new total
				// and refreshes VIP on the "Shop(Clone)" object.
				if(json.ContainsKey("total_charge")&&float.Parse(PlayerConfig.UserBasic.TotleRMB)!=float.Parse(json["total_charge"].Str)){
					CancelInvoke("getChargeCallback");
					PlayerConfig.UserBasic.TotleRMB=json["total_charge"].Str;
					GameObject.Find("Shop(Clone)").GetComponent<Shop>().InitVip();
				}
			}
		}
		
		yield break;
	}
		
	/// <summary>
	/// The passed object's parent is destroyed. Outside the Login scene, Login is loaded; inside
	/// it, LoginController logs in again.
	/// </summary>
	public void ServerError(GameObject o){	
		if(o!=null)
			Destroy(o.transform.parent.gameObject);
		if(Application.loadedLevelName!="Login")
			Application.LoadLevel("Login");
		else
			LoginController.instance.ReLoginByServerError();
	}
	
	/// <summary>
	/// Destroys the parent of the passed object, then quits the app.
	/// </summary>
	public void DingDiao(GameObject o){
		if(o!=null)
			Destroy(o.transform.parent.gameObject);
		Application.Quit();
	}

	public void CallNewbieStepBack(string step){
		StartCoroutine(callNewbieToServer(step));
	}
	
	IEnumerator callNewbieToServer(string step){
		// A null or "0" step keeps the current FightStep; any other value is parsed and stored
		// before posting.
		if(step!=null && step!="0"){
			NewbieController.Instance.FightStep=int.Parse(step);
		}
		
		string postString="userid="+PlayerConfig.UserID+"&step="+NewbieController.Instance.FightStep.ToString();
		string[] httpString=HttpClass.FilterPostString(BasicConfig.ClientUserApi+"/newbie",postString,false);
		string requestString=string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0],value=>requestString=value,httpString[1],false));
		Debua.WANGHUAN(requestString);
		yield break;
	}
	
	public void BuyCoin(GameObject go){
		StartCoroutine("BuyBuyCoinServer");
	}
	
	/// <summary>
	/// On a parsed reply it reloads basic data, stores buy_coin_times, closes UIClass.AlertObj and
	/// shows a one-button result alert.
	/// </summary>
	private IEnumerator BuyBuyCoinServer(){
		
		string postString="userid="+PlayerConfig.UserID;
		string[] HttpParame=HttpClass.FilterPostString(BasicConfig.ClientShopApi+"/coin",postString,false);
		
		string requsetText=string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0],value=>requsetText=value,HttpParame[1],true));
		Boomlagoon.JSON.JSONObject getBackJson=HttpClass.WebReturnDelegate(requsetText,this,"BuyBuyCoinServer");
		Debug.Log("BuyBuyCoinServer >>>>>> "+requsetText);
		if(getBackJson==null)
			yield break;
		
		LoadData.LoadBasic(getBackJson["basic"].Array);
		PlayerConfig.UserBasic.buy_coin_times=int.Parse(getBackJson["buy_coin_times"].Str);
		Destroy(UIClass.AlertObj);
		AlertController.ErrorBtn(ChineseConfig.AlertOneBtn[UIClass.LanguangType][8],null);
		
	}
	
	//购买补充能量
	public void BuyEnergy(GameObject go){
		// The current alert is closed before the request starts, whatever the result.
		Destroy(UIClass.AlertObj);
		StartCoroutine("buyEnergy");
	}
	
	private IEnumerator buyEnergy(){
		
		string postString="userid="+PlayerConfig.UserID;
		string[] httpString=HttpClass.FilterPostString(BasicConfig.ClientShopApi+"/energy",postString,false);
		
		string requestString=string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0],value=>requestString=value,httpString[1],true));
		Debua.WANGHUAN(requestString);
		Boomlagoon.JSON.JSONObject json=HttpClass.WebReturnDelegate(requestString,this,"buyEnergy");
		
		if(json==null)
			yield break;
		
		LoadData.LoadBasic(json["basic"].Array);
		
		PlayerConfig.UserBasic.buy_energy_times=int.Parse(json["buy_energy_times"].Str);
		yield break;
	}

	/// <summary>
	/// Returns "0" once the time has passed, otherwise a countdown with each part zero-padded; 3 h
	/// 5 min 9 s shows "03:05:09".
	/// </summary>
	public string DaoJiTime(DateTime NeedTime){
		if(NeedTime<=DateTime.Now)
		{
			return "0";
		}
		TimeSpan PVP_Span=NeedTime-DateTime.Now;
		string minuteText;
		string secondText;
		string hourText;
		
		string Day=PVP_Span.Days.ToString();
		string Hour=PVP_Span.Hours.ToString();
		string Minute=PVP_Span.Minutes.ToString();
		string Second=PVP_Span.Seconds.ToString();

		if(int.Parse(Minute)<10)
		{
			minuteText="0"+Minute;
		}else
			minuteText=Minute;
		if(int.Parse(Second)<10)
		{
			secondText="0"+Second;
		}else
			secondText=Second;
		if(int.Parse(Hour)<10)
		{
			hourText="0"+Hour;
		}else
			hourText=Hour;
		string Pvptime=hourText+":"+minuteText+":"+secondText;
		if(int.Parse(Day)>0)
		{
			// The whole days are counted into the hours: 1 day 3 h 5 min 9 s shows "27:05:09".
			// The hour part here is not zero-padded.
			Pvptime=(int.Parse(Day)*24+int.Parse(Hour))+":"+minuteText+":"+secondText;
		}
		return Pvptime;
	}

	public void GetStageConfig()
	{
		stageconfig=new StageConfigXML();
		// The old lists are emptied, then both fields are set to StageConfigXML's own list and
		// yzlist objects.
		stageconfiglist.Clear();
		yzconifglist.Clear();
		stageconfiglist=stageconfig.list;
		yzconifglist=stageconfig.yzlist;
	}

	/// <summary>
	/// True if petid appears in any PetFriend. Fate type "2" checks only fate_fri1; others check
	/// fate_fri1 to fate_fri4. Each field is one id or ';'-separated ids, so with fate_fri2
	/// "12;34", petid "34" gives true. The loop does not stop at the first match.
	/// </summary>
	public static bool FirstHaveJiBan(string petid)
	{
		bool ok = false;
		for(int i=0;i<SystemConfig.allPetFriends.Count;i++)
		{
			SystemStruct.PetFriend pf=SystemConfig.allPetFriends[i];
			if(pf.fate_type=="2")
			{
				if(!pf.fate_fri1.Contains(";"))
				{
					if(pf.fate_fri1==petid)
					{
						ok=true;
					}
				}else{
					string[] GetArray=pf.fate_fri1.Split(';');
					for(int j=0;j<GetArray.Length;j++)
					{
						if(GetArray[j]==petid)
						{
							ok=true;
						}
					}
				}
				
			}else{
				
				if(!pf.fate_fri1.Contains(";")&&pf.fate_fri1!="0")
				{
					if(pf.fate_fri1==petid)
					{
						ok=true;
					}
				}else{
					string[] GetArray=pf.fate_fri1.Split(';');
					for(int j=0;j<GetArray.Length;j++)
					{
						if(GetArray[j]==petid)
						{
							ok=true;
						}
					}
				}
				//
				if(!pf.fate_fri2.Contains(";")&&pf.fate_fri2!="0")
				{
					if(pf.fate_fri2==petid)
					{
						ok=true;
					}
				}else{
					string[] GetArray=pf.fate_fri2.Split(';');
					for(int j=0;j<GetArray.Length;j++)
					{
						if(GetArray[j]==petid)
						{
							ok=true;
						}
					}
				}
				//
				if(!pf.fate_fri3.Contains(";")&&pf.fate_fri3!="0")
				{
					if(pf.fate_fri3==petid)
					{
						ok=true;
					}
				}else{
					string[] GetArray=pf.fate_fri3.Split(';');
					for(int j=0;j<GetArray.Length;j++)
					{
						if(GetArray[j]==petid)
						{
							ok=true;
						}
					}
				}
				//
				if(!pf.fate_fri4.Contains(";")&&pf.fate_fri4!="0")
				{
					if(pf.fate_fri4==petid)
					{
						ok=true;
					}
				}else{
					string[] GetArray=pf.fate_fri4.Split(';');
					for(int j=0;j<GetArray.Length;j++)
					{
						if(GetArray[j]==petid)
						{
							ok=true;
						}
					}
				}
			}
		}
		return ok;
	}
	#endregion

	#region android sdk API
	public void callSdkApi(string apiName,params object[] args){
		Debug.Log(apiName);
		// Calls go to a method of that name on the current Android activity. They are skipped on
		// the "test" platform and in the Windows editor, where the chosen server is entered at once.
		if(BasicConfig.Platform!="test" && Application.platform!=RuntimePlatform.WindowsEditor)
		{
			// Gets the current activity from com.unity3d.player.UnityPlayer and calls apiName on
			// it with args.
			AndroidJavaClass activity=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject _cla = activity.GetStatic<AndroidJavaObject>("currentActivity");
			_cla.Call(apiName, args);
		}
		else if(apiName=="sdkEnterServer")
			sdkEnterServerCallback("0");
	}

	public void sdkEnterServerCallback(string param){
		Debug.Log("sdkEnterServerCallback");
		// Only "0", with a LoginController present, moves on to DoSelectServer.
		if(LoginController.instance!=null&&param=="0"){
			LoginController.instance.DoSelectServer();
		}
	}
		
	public void sdkLinkDeviceCallback(string param){
		// Only "0" turns account binding off.
		if(param=="0")
			UIClass.EnableBindAccount=false;
	}
	
	public void sdkCloseHelpViewCallback (string param){
		if (HelpViewObj != null){
			UIHelpTipsController controller = HelpViewObj.GetComponent<UIHelpTipsController>();
			// Passes the result to the help view's controller, then drops the reference so later
			// callbacks do nothing until HelpViewObj is set again.
			controller.sdkCloseCallback(param);
			HelpViewObj = null;
		}
	}
	#endregion
}

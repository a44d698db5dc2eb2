/*
 * Mail list panel. Start publishes the static Instance and loads the list from the mail endpoint,
 * building one row per entry of PlayerConfig.UserMailList and tracking the rows in maillist.
 * Detail views call ReloadMailList to update a row's read state. Claim-all and delete-all each
 * turn off their button's collider until the server replies, then reload the whole list. Close
 * writes the count of unread rows back to PlayerConfig.UserBasic.NewMsg before destroying the
 * panel.
 */
using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;
using System.Collections.Generic;

public class UIMailPanel : MonoBehaviour {

	public GameObject grid;			//邮件存放目录
	public GameObject mailItemPrefab;		//邮件prefab
	public UIEventListener btnClose;		//关闭按钮
	/// <summary>
	/// Set in Start, so it is usable only after this panel has started; detail views reach the
	/// panel through it.
	/// </summary>
	public static UIMailPanel Instance;		//实例化
	public UIEventListener btn_AllGet;
	public UIEventListener btn_AllDele;
	/// <summary>
	/// Holds the row GameObjects in display order. Every lookup here matches rows by their
	/// MailItem's MessageID.
	/// </summary>
	private ArrayList maillist = new ArrayList();			//邮件列表
	private GameObject ObjTk;
	void Start () {
		Instance = this;
		btnClose.onClick = Close;
		UIClass.CanOpenMail = true;
		btn_AllGet.onClick = GetAllMail;
		btn_AllDele.onClick = DelectAllMail;
	    BindMail();
	}
	/// <summary>
	/// 领取所有邮件附件
	/// </summary>
	/// <param name='go'>
	/// Go.
	/// </param>
	private void GetAllMail(GameObject go)
	{
		// Ignored when there are no rows or when two or more touches are on screen.
		if (maillist.Count > 0 && Input.touchCount < 2)
		{
			int count = 0;
			foreach (GameObject maiack in maillist)
			{
				// Counts mail with attachments (Type "2") whose IsRead is not "2"; the claim-all
				// request is sent only when at least one exists.
				if (maiack.GetComponent<MailItem>().mi.Type == "2" && maiack.GetComponent<MailItem>().mi.IsRead != "2")//存在未领取附件的邮件
				{
					count+=1;
				}
			}
			if (count > 0)
			{
				btn_AllGet.GetComponent<Collider>().enabled = false;
				StartCoroutine("GetAllMailBonus");
			}
		}
	}
	/// <summary>
	/// 删除所有邮件
	/// </summary>
	/// <param name='go'>
	/// Go.
	/// </param>
	private void DelectAllMail(GameObject go)
	{
		if (maillist.Count > 0 && Input.touchCount < 2)
		{
			// The collider goes off before the confirmation shows. NotDele turns it back on; after
			// ForceToDele, the delete request turns it on once its reply arrives.
			btn_AllDele.GetComponent<Collider>().enabled = false;
			int count = 0;
			foreach (GameObject maiack in maillist)
			{
				if (maiack.GetComponent<MailItem>().mi.Type == "2" && maiack.GetComponent<MailItem>().mi.IsRead != "2")//存在未领取附件的邮件
				{
					//count只记录未领取的附件
					count+=1;
				}
			}
			// The confirmation text depends on the count. Message 4 is used when nothing unclaimed
			// remains; otherwise message 3 is filled with the number of unclaimed mails.
			if (count == 0)
				ObjTk = AlertController.ErrorTwoBtn(ChineseConfig.MailLbl[UIClass.LanguangType][4], ForceToDele, NotDele);
			else {
				string msg = string.Format(ChineseConfig.MailLbl[UIClass.LanguangType][3], count.ToString());
				ObjTk = AlertController.ErrorTwoBtn(msg, ForceToDele, NotDele);
			}
		}
	}
	
	private void NotDele(GameObject go)
	{
		btn_AllDele.GetComponent<Collider>().enabled = true;
		Destroy(ObjTk);
	}
	
	private void ForceToDele(GameObject go)
	{
		Destroy(ObjTk);
		StartCoroutine("DelectAllMailBonus");
	}
	/// <summary>
	/// 更新信件列表
	/// </summary>
	public void ReLoadMailListAfterDelete(string msgID)
	{
		foreach(GameObject mail in maillist)
		{
			if(mail.GetComponent<MailItem>().mi.MessageID == msgID)
			{
				Destroy(mail);
				// The loop stops right after removing, because enumerating maillist after changing
				// it would throw.
				maillist.Remove(mail);
				break;
			}
		}
		for(int i = 0;i<maillist.Count;i++){
			GameObject o = (GameObject)maillist[i];
			// Rows are restacked 130 apart from y 120, so the third row (i = 2) lands at -140.
			o.transform.localPosition = new Vector3(0,120-i*130,0);
		}
	}
	
	/// <summary>
	/// 更新信件列表
	/// </summary>
	public void ReloadMailList(string msgID , bool isGet = false)
	{
		PlayerStruct.MailItem mail;
		foreach(GameObject go in maillist)
		{
			if(go.GetComponent<MailItem>().mi.MessageID == msgID)
			{
				mail = go.GetComponent<MailItem>().mi;
				// An isGet of true marks the row claimed ("2"); otherwise it is marked read ("1").
				mail.IsRead = isGet?"2":"1";
				go.GetComponent<MailItem>().MailDataBind(mail);
			}
		}
	}
	
	
	void BindMail(){
		StartCoroutine("LoadMail");
	}
	
	public IEnumerator LoadMail(){
		
		string postString = "userid=" + PlayerConfig.UserID + "&"
			+ "act=" + "list";
		
		string[] _httpString = HttpClass.FilterPostString( BasicConfig.ClientUserApi + "/mail", postString, false);
		string requestString = string.Empty;
		
		yield return StartCoroutine(
			WebAsync.CheckForMissingURL(_httpString[0],
				value => requestString = value,
				_httpString[1],
				true,
				null)
		);
		Debua.TORVEFEN(requestString);
		JSONObject json = HttpClass.WebReturnDelegate(requestString, this, "LoadMail");
		if (null == json) {
			yield break;
		}
		// A positive error field ends the load and leaves the current rows in place.
		if (json.ContainsKey("error") && json.GetNumber("error") > 0) {
			yield break;
		}
		LoadData.LoadMail (json);
		LoadUseMail ();
		yield break;
	}
	
	private void LoadUseMail(){
		//先清空
		maillist.Clear();
		//每次重新加载邮件，先按照IsRead排序（读过的放在后面）
		PlayerConfig.UserMailList.Sort (
			delegate(PlayerStruct.MailItem x, PlayerStruct.MailItem y) {
			// Unequal IsRead values sort ascending as strings, so "0" rows come before "1" and
			// "2". Rows with equal IsRead are ordered newest Date first.
			if(x.IsRead == y.IsRead){
				return y.Date.CompareTo(x.Date);
			}
			return x.IsRead.CompareTo(y.IsRead);
		});
		// Unity's Destroy takes effect at the end of the frame, so childCount stays fixed while
		// the old rows are queued for removal.
		for(int j=0;j<grid.transform.childCount;j++){
			GameObject oldMail = grid.transform.GetChild(j).gameObject;
			Destroy(oldMail);
		}
		for(int i=0;i<PlayerConfig.UserMailList.Count;i++){
			PlayerStruct.MailItem mi = PlayerConfig.UserMailList[i];
			GameObject mail = NGUITools.AddChild(grid,mailItemPrefab);
			mail.name = mi.MessageID;
			mail.transform.localPosition = new Vector3(0,120-i*130,0);//130
			mail.GetComponent<MailItem>().MailDataBind(mi);
			maillist.Add(mail);
		}
	}
	
	void Close(GameObject go){
		MusicCtrl.PlayEffect("button");

		int newMsgCount = 0;
		foreach (GameObject item in maillist) {
			PlayerStruct.MailItem mi = item.GetComponent <MailItem> ().mi;
			// Only IsRead "0" counts as new; read and claimed rows are left out.
			if(mi.IsRead == "0"){
				newMsgCount++;
			}
		}

		PlayerConfig.UserBasic.NewMsg = newMsgCount;
		MainSceneContoller.Instance.CheckRedIcon();

		MainSceneContoller.Instance.resetPetPanelPos ();
		Destroy(gameObject);
	}
	
	//获取所有邮件附件
	IEnumerator GetAllMailBonus(){
		string postString = "userid=" + PlayerConfig.UserID + "&"
						  + "act=" + "allbonus";
		
		string[] _httpString = HttpClass.FilterPostString( BasicConfig.ClientUserApi + "/mail", postString, false);
		string requestString = string.Empty;
		
		yield return StartCoroutine(
			WebAsync.CheckForMissingURL(_httpString[0],
				value => requestString = value,
				_httpString[1],
				true,
				null)
		);
		Debua.TORVEFEN(requestString);
		JSONObject json = HttpClass.WebReturnDelegate(requestString, this, "GetAllMailBonus");
		// Turned back on before the reply is checked, so the button works again even when the
		// request fails.
		btn_AllGet.GetComponent<Collider>().enabled = true;
		if (null == json) {
			yield break;
		}
		if (json.ContainsKey("error") && json.GetNumber("error") > 0) {
			yield break;
		}
		//附件处理

		if(json.ContainsKey("item") && null != json.GetArray("item")){
			LoadData.ReLoadItemList(json["item"].Array);
		}
		if(json.ContainsKey("pet") && null != json.GetArray("pet")){
			LoadData.ReLoadPetList(json["pet"].Array);
			LoadData.LoadPetCount(json["pet"].Array, true);
		}
		if(json.ContainsKey("basic") && null != json.GetArray("basic")){
			LoadData.LoadBasic(json["basic"].Array);
		}

		
		if (json.ContainsKey("get_item") && null != json.GetArray("get_item")) 
		{
			List<string[]> Item_get = new List<string[]>();
			foreach (JSONValue item in json.GetArray("get_item"))
			{
				// Each get_item entry is parsed again as an array. Its first two elements, as
				// strings, form one pair for the summary panel.
				JSONArray List = JSONArray.Parse(item.ToString());
				
				string[] itembouns = new string[2];
				itembouns[0] = List[0].Str;
				itembouns[1] = List[1].Str;
				Item_get.Add(itembouns);
			}
			// The summary panel is parented under the object tagged UIParent, not this panel, so
			// it survives Close.
			GameObject Giftpanel = NGUITools.AddChild(GameObject.FindWithTag("UIParent"), 
                                                        NetworkResources.GetInstance().UIBundle.LoadAsset("MailAllGetPanel") as GameObject);
			Giftpanel.GetComponent<GetAllBounsControlls>().ShowGet = Item_get;
		} 
		
		// Reloads from the server so the rows reflect the claim.
		BindMail();
		yield break;
	}
	
	//删除邮件附件
	IEnumerator DelectAllMailBonus(){
		string postString = "userid=" + PlayerConfig.UserID + "&"
			+ "act=" + "alldel";
		
		string[] _httpString = HttpClass.FilterPostString( BasicConfig.ClientUserApi + "/mail", postString, false);
		string requestString = string.Empty;
		
		yield return StartCoroutine(
			WebAsync.CheckForMissingURL(_httpString[0],
				value => requestString = value,
				_httpString[1],
				true,
				null)
		);
		Debua.TORVEFEN(requestString);
		JSONObject json = HttpClass.WebReturnDelegate(requestString, this, "DelectAllMailBonus");
		// As with claim-all, the button comes back on before the reply is checked.
		btn_AllDele.GetComponent<Collider>().enabled = true;
		if (null == json) {
			yield break;
		}
		if (json.ContainsKey("error") && json.GetNumber("error") > 0) {
			yield break;
		}
		//附件处理
		if(json.ContainsKey("item") && null != json.GetArray("item")){
			LoadData.ReLoadItemList(json["item"].Array);
		}
		if(json.ContainsKey("pet") && null != json.GetArray("pet")){
			LoadData.ReLoadPetList(json["pet"].Array);
			LoadData.LoadPetCount(json["pet"].Array, true);
		}
		if(json.ContainsKey("basic") && null != json.GetArray("basic")){
			LoadData.LoadBasic(json["basic"].Array);
		}
		// The list is fetched again so deleted mail disappears.
		BindMail();
		yield break;
	}
}

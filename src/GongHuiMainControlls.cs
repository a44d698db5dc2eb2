/*
 * Drives an NGUI club screen that shows either a club list for players without a club (NonClub) or
 * the player's own club (HaveClub). Start localizes labels, wires button callbacks and runs
 * BindMessage, whose server reply decides which view is shown. With no club it runs
 * RangeGetClubmessage, which fills the list through BindWhenNoClub; with a club it runs
 * BindWhenHaveClub and caches members, applications and tech data in UIClass statics. Each server
 * action (create, search, claim, donate, refresh) is a coroutine that posts to a sub-path of
 * BasicConfig.GongHuiApi and stops early when HttpClass.WebReturnDelegate returns null. Coroutines
 * are started by their method name as a string, so renaming a method means updating those strings.
 */
using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;
using System.Collections.Generic;
using System;

/// <summary>
/// Component that owns both club views, the create/find/join tabs and the coroutines that talk to
/// the club API.
/// </summary>
public class GongHuiMainControlls : MonoBehaviour {

	public GameObject HaveClub;
	public GameObject NonClub;

	/// <summary>
	/// Assigned in Start, so it is null until this component has started; a later instance's Start
	/// overwrites it.
	/// </summary>
	public static GongHuiMainControlls Instance;
	public UIEventListener Btn_JoinClub;
	public UIEventListener Btn_FindClub;
	public UIEventListener Btn_CreatClub;
	public GameObject GongHuiItemList;
	public GameObject FindClubObj;
	public UIInput Lbl_FindClunName;
	public UIEventListener Btn_SureFind;
	public GameObject CreatClubObj;
	public UISprite CreatClubIcon;
	public UIEventListener Btn_ChangeIcon;
	public UIEventListener Btn_SureCreat;
	public UIInput Lbl_ClunName;
	public UISprite MyGongHuiIcon;
	public UILabel MyGongHuiLevel;
	public UILabel MyGongHuiName;
	public UILabel MyGongHuiExp;
	public UISprite MyGongHuiExpJinDu;
	public UIEventListener Btn_GuanLi;
	public UIEventListener Btn_GetBuJi;
	public UIEventListener Btn_GiveItem;
	public UIEventListener Btn_Science;
	public UIEventListener Btn_ClubWar;
	public UIEventListener Btn_Fight;
	/// <summary>
	/// Filled by index from the current language's GongHuiLbl row, which must have at least
	/// Changelbl.Length entries; the same row also supplies alert texts at indices 20, 26, 27 and
	/// 33.
	/// </summary>
	public UILabel[] Changelbl;
	/// <summary>
	/// Sent as unionid by JoinClubMesage.
	/// </summary>
	private string JoinClubId;
	/// <summary>
	/// Filled by RangeGetClubmessage, then sorted in place and turned into list rows by
	/// BindWhenNoClub.
	/// </summary>
	public List<PlayerStruct.GongHui> RangeGongHuilist = new List<PlayerStruct.GongHui>();
	/// <summary>
	/// Pairs of [item id, amount] built by GiveToClub and read later by GiveItemsToClub, so it must
	/// not change between confirmation and the request.
	/// </summary>
	private List<string[]> GiveItemList = new List<string[]>();

	private void Start () {
		for (int i=0;i<Changelbl.Length;i++) {
			Changelbl[i].text =ChineseConfig.GongHuiLbl[UIClass.LanguangType][i];
		}
		Instance = this;
		Btn_CreatClub.onClick = ShowCreatClubPanel;
		Btn_FindClub.onClick = ShowFindClubPanel;
		Btn_JoinClub.onClick = ShowJoinClubPanel;
		Btn_SureFind.onClick = SureFindClub;
		Btn_ChangeIcon.onClick = ShowChangeIcon;
		Btn_SureCreat.onClick = SureCreatClub;
		Btn_GetBuJi.onClick = GetBuJis;
		Btn_GiveItem.onClick = GiveToClub;
		Btn_GuanLi.onClick = ShowGuanliClub;
		Btn_Science.onClick = ShowScience;
		Btn_Fight.onClick = ShowFight;

		// Only Create and Find start grey, leaving Join looking like the active tab, which matches
		// BindMessage disabling Join's collider in the no-club case.
		Btn_CreatClub.GetComponent<UISprite>().color = Color.grey;
		Btn_FindClub.GetComponent<UISprite>().color = Color.grey;
		StartCoroutine("BindMessage");
	}

	/// <summary>
	/// Public hook for other panels to re-fetch club state and rebuild whichever view applies.
	/// </summary>
	public void ReSetClub() {
		StartCoroutine("BindMessage");
	}

	void ShowScience(GameObject go){
		// Taps made while more than one finger is down are ignored; this guard is present on
		// science, manage, fight, donate and claim, but not on the create/find/icon buttons.
		if(Input.touchCount > 1) return;
		// The panel is created under the object tagged UIParent from the UI asset bundle; this
		// component keeps no reference to it.
		GameObject ScienceObj = NGUITools.AddChild(GameObject.FindWithTag("UIParent"), NetworkResources.GetInstance().UIBundle.LoadAsset<GameObject>("ClubSciencePanel"));
	}
	void ShowGuanliClub(GameObject go){
		if(Input.touchCount > 1) return;
		GameObject GuanLiClubpanel = NGUITools.AddChild(GameObject.FindWithTag("UIParent"), NetworkResources.GetInstance().UIBundle.LoadAsset<GameObject>("ClubGuanLiPanel"));
	}
	void ShowFight(GameObject go){
		if(Input.touchCount > 1) return;
		// Unlike the other panels, the fight panel is parented to this object, and its reference
		// is kept in UIClass.FightObj while the notice parent is hidden.
		UIClass.FightObj =NGUITools.AddChild(this.gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset<GameObject>("GonghuiFightPanel"));
		MainSceneContoller.Instance.noticeParent.SetActive(false);
	}

	/// <summary>
	/// Collects every owned stack of the three eligible items and asks the player to confirm
	/// donating all of them.
	/// </summary>
	void GiveToClub(GameObject go){
		if(Input.touchCount > 1) return;
		GiveItemList.Clear();
		foreach (PlayerStruct.Item item in PlayerConfig.UserItemList.Values){
			string ItemId = item.ItemID;
			string amount = item.Amount;
			// Only these three item ids qualify, and only with a positive amount; the amount is
			// parsed as an int, so a non-numeric amount throws.
			if (ItemId == "50003" || ItemId == "50004" || ItemId == "50005") {
				if (int.Parse(amount) >0) {
					string[] donation = new string[2];
					donation[0] = ItemId;
					donation[1] = amount;
					GiveItemList.Add(donation);
				}
			}
		}

		if (GiveItemList.Count >0) {
			string itemNames = string.Empty;
			for (int i =0;i<GiveItemList.Count;i++) {
				// Each id is looked up in SystemConfig.ResTable for its display name; an eligible
				// item with amount "5" adds "<name>x5" plus a newline to the text.
				SystemStruct.ResourceType IdType = (SystemStruct.ResourceType)SystemConfig.ResTable[GiveItemList[i][0]];
				itemNames +=IdType.Name+"x"+GiveItemList[i][1]+"\n";
			}
			string confirmText = ChineseConfig.GongHuiLbl[UIClass.LanguangType][33]+itemNames;
			// The alert object is stored so SureZGive can destroy it before starting the request.
			UIClass.AlertObj = AlertController.ErrorTwoBtn(confirmText,SureZGive,null,null,null);
		}else {
			// Nothing to donate: a single-button alert is shown and GiveItemList stays empty.
			AlertController.ErrorBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][20],null);
		}
	}

	/// <summary>
	/// Confirm callback; it relies on GiveItemList still holding what GiveToClub gathered.
	/// </summary>
	void SureZGive(GameObject go) {
		Destroy(UIClass.AlertObj);
		StartCoroutine("GiveItemsToClub");
	}

	void GetBuJis(GameObject go){
		if(Input.touchCount > 1) return;
		StartCoroutine("GetClubBuJi");
	}

	void ShowChangeIcon(GameObject go) {
		GameObject ChangeClubIcon = NGUITools.AddChild(GameObject.FindWithTag("UIParent") , NetworkResources.GetInstance().UIBundle.LoadAsset<GameObject>("ChangeClubIconPanel"));
		// The panel's own confirm button is rewired so the chosen icon lands on this component's
		// CreatClubIcon.
		ChangeClubIcon.GetComponent<GongHuiChangeIconControlls>().Btn_Sure.onClick = ChangeIconOk;
	}

	void ChangeIconOk(GameObject go){
		// go is the confirm button, and its grandparent is expected to be the panel root carrying
		// GongHuiChangeIconControlls; changing that hierarchy breaks the lookup.
		Transform parent = go.transform.parent.parent;
		// With no icon chosen the current sprite is kept; the panel is destroyed in both cases.
		if (parent.GetComponent<GongHuiChangeIconControlls>().IconId!=null) {
			CreatClubIcon.spriteName = parent.GetComponent<GongHuiChangeIconControlls>().IconId;
		}
		Destroy(parent.gameObject);
	}

	void SureCreatClub(GameObject go){
		// An empty or null name shows alert 26 and sends nothing.
		if (Lbl_ClunName.value==null || Lbl_ClunName.value == string.Empty) {
			AlertController.ErrorBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][26],null);
			return;
		}
		// Client-side check for at least 100 diamonds; below that, the confirm button of the
		// two-button alert opens the shop. user_diamond must be an integer string.
		if (int.Parse(PlayerConfig.UserBasic.user_diamond) <100) {
			UIClass.AlertObj = AlertController.ErrorTwoBtn(ChineseConfig.AlertTwoBtn[UIClass.LanguangType][2],MainSceneContoller.Instance.openshop,null,null,null);
			return;
		}
		StartCoroutine("CreatClubMessage");
	}

	void SureFindClub(GameObject go){
		StartCoroutine("FindClubMesage");
	}

	/// <summary>
	/// The three Show*Panel methods form a tab group: the chosen tab's content is shown, its
	/// collider is disabled so it cannot be re-clicked, and it and its first child's sprite turn
	/// white while the others turn grey. The first child of each tab must have a UISprite.
	/// </summary>
	void ShowCreatClubPanel(GameObject go) {
		FindClubObj.SetActive(false);
		GongHuiItemList.SetActive(false);
		CreatClubObj.SetActive(true);

		Btn_CreatClub.GetComponent<Collider>().enabled = false;
		Btn_FindClub.GetComponent<Collider>().enabled = true;
		Btn_JoinClub.GetComponent<Collider>().enabled = true;

		Btn_CreatClub.GetComponent<UISprite>().color = Color.white;
		Btn_FindClub.GetComponent<UISprite>().color = Color.grey;
		Btn_JoinClub.GetComponent<UISprite>().color = Color.grey;
		
		Btn_CreatClub.transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
		Btn_FindClub.transform.GetChild(0).GetComponent<UISprite>().color = Color.grey;
		Btn_JoinClub.transform.GetChild(0).GetComponent<UISprite>().color = Color.grey;
	}

	void ShowFindClubPanel(GameObject go) {
		FindClubObj.SetActive(true);
		GongHuiItemList.SetActive(false);
		CreatClubObj.SetActive(false);

		Btn_CreatClub.GetComponent<Collider>().enabled = true;
		Btn_FindClub.GetComponent<Collider>().enabled = false;
		Btn_JoinClub.GetComponent<Collider>().enabled = true;

		Btn_CreatClub.GetComponent<UISprite>().color = Color.grey;
		Btn_FindClub.GetComponent<UISprite>().color = Color.white;
		Btn_JoinClub.GetComponent<UISprite>().color = Color.grey;
		
		Btn_CreatClub.transform.GetChild(0).GetComponent<UISprite>().color = Color.grey;
		Btn_FindClub.transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
		Btn_JoinClub.transform.GetChild(0).GetComponent<UISprite>().color = Color.grey;
	}

	void ShowJoinClubPanel(GameObject go) {
		FindClubObj.SetActive(false);
		GongHuiItemList.SetActive(true);
		CreatClubObj.SetActive(false);

		Btn_CreatClub.GetComponent<Collider>().enabled = true;
		Btn_FindClub.GetComponent<Collider>().enabled = true;
		Btn_JoinClub.GetComponent<Collider>().enabled = false;

		Btn_CreatClub.GetComponent<UISprite>().color = Color.grey;
		Btn_FindClub.GetComponent<UISprite>().color = Color.grey;
		Btn_JoinClub.GetComponent<UISprite>().color = Color.white;
		
		Btn_CreatClub.transform.GetChild(0).GetComponent<UISprite>().color = Color.grey;
		Btn_FindClub.transform.GetChild(0).GetComponent<UISprite>().color = Color.grey;
		Btn_JoinClub.transform.GetChild(0).GetComponent<UISprite>().color = Color.white;

		// Unity's Destroy takes effect after the current frame's update, so the child count stays
		// stable while this loop runs; the new rows come later, when the coroutine's reply
		// arrives.
		for (int i =0;i<GongHuiItemList.transform.childCount;i++) {
			GameObject oo = GongHuiItemList.transform.GetChild(i).gameObject;
			Destroy(oo);
		}

		StartCoroutine("RangeGetClubmessage");
	}

	void BindWhenNoClub(){
		// Scroll view, local position and clip offset are reset so the rebuilt list starts at the
		// top.
		GongHuiItemList.GetComponent<UIScrollView>().ResetPosition();
		GongHuiItemList.transform.localPosition =  Vector3.zero;
		GongHuiItemList.GetComponent<UIPanel>().clipOffset = new Vector2(0,0);

		// Sorts by level descending, then by member count descending: levels 5 and 3 put the
		// level-5 club first; two level-4 clubs with 20 and 12 members put the 20-member club
		// first. Both fields must parse as ints.
		RangeGongHuilist.Sort(delegate(PlayerStruct.GongHui x , PlayerStruct.GongHui y) {
			int x_lv = int.Parse(x.GongHuiLevel);
			int y_lv = int.Parse(y.GongHuiLevel);
			if (x_lv != y_lv) {
				return y_lv.CompareTo(x_lv);
			} else {
				int x_mem = int.Parse(x.GongHuiMember);
				int y_mem =int.Parse( y.GongHuiMember);
				return y_mem.CompareTo(x_mem);
			}
		});
		
		for (int i = 0; i < RangeGongHuilist.Count;i++) {
			GameObject GonghuiMessage = NGUITools.AddChild(GongHuiItemList , NetworkResources.GetInstance().UIBundle.LoadAsset<GameObject>("GonghuiMassageListItem"));
			// Rows are spaced 130 units down from y=36: i=0 at 36, i=1 at -94, i=2 at -224.
			GonghuiMessage.transform.localPosition = new Vector3(-50,36-i*130,0);
			GonghuiMessage.GetComponent<JoinGongHuiItems>().GongHuiMe = RangeGongHuilist[i];
		}
	}

	void BindWhenHaveClub(PlayerStruct.GongHui GH){
		// The config row for the current level supplies UpgardExp, the experience target shown
		// after the slash.
		SystemStruct.GongHuiBasic nextHui = (SystemStruct.GongHuiBasic)SystemConfig.GongHuiBasic[GH.GongHuiLevel];
		MyGongHuiIcon.spriteName = GH.GongHuiBadge;
		MyGongHuiLevel.text = GH.GongHuiLevel;
		MyGongHuiExp.text = GH.GongHuiExp +"/" + nextHui.UpgardExp;
		MyGongHuiName.text = GH.GongHuiName;
		// The bar width scales to 300: 150 exp of a 600 target gives 75. Both values are parsed
		// before the level check, so they must be numeric even at level 10.
		MyGongHuiExpJinDu.width =  (int)(300 * (float.Parse(GH.GongHuiExp) / float.Parse(nextHui.UpgardExp)));
		// Level "10" is treated as the cap: the bar is forced full and the text reads "0/0".
		if (GH.GongHuiLevel == "10") {
			MyGongHuiExpJinDu.width =300;
			MyGongHuiExp.text = "0/0";
		}
	}
	
	/// <summary>
	/// Posts userid and unionid to /apply; beyond the null check on the reply, nothing is updated
	/// here.
	/// </summary>
	IEnumerator JoinClubMesage () {
		
		string postString = "userid="+PlayerConfig.UserID +"&&unionid="+JoinClubId;
		
		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi +"/apply",postString,false); 
		
		string requsetText = string.Empty;
		
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0],(string value) => requsetText= value,HttpParame[1]));
		
		Debug.Log ("ladder data>>>>>>>>"+requsetText);
		
		JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText,this,"JoinClubMesage");
		
		if (getBackJson == null) yield break;
		
	}

	IEnumerator CreatClubMessage() {

		// The badge number is the text after the first 'g' in the sprite name: "huizhang007"
		// splits into "huizhan" and "007", which parses to 7 and is sent as "7", the unpadded form
		// that BindMessage pads back.
		string[] items = CreatClubIcon.spriteName.Split('g');
		string postString = "userid="+PlayerConfig.UserID +"&name="+Uri.EscapeDataString(Lbl_ClunName.value)+"&badge="+int.Parse(items[1]).ToString();
		
		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi +"/create",postString,false); 
		
		string requsetText = string.Empty;
		
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0],(string value) => requsetText= value,HttpParame[1]));
		
		Debug.Log ("ladder data>>>>>>>>"+requsetText);
		
		JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText,this,"CreatClubMessage");
		
		if (getBackJson == null) yield break;
		// Only error 0 counts as success: the returned basic data is loaded and BindMessage
		// re-runs to switch to the HaveClub view. Other error codes change nothing here.
		if (getBackJson["error"].Number ==0) {
			JSONArray basicArray  = getBackJson["basic"].Array;
			LoadData.LoadBasic(basicArray);
			StartCoroutine("BindMessage");
		}
		
	}

	IEnumerator FindClubMesage () {
		
		string postString = "userid="+PlayerConfig.UserID +"&name="+Uri.EscapeDataString(Lbl_FindClunName.value);
		
		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi +"/search",postString,false); 
		
		string requsetText = string.Empty;
		
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0],(string value) => requsetText= value,HttpParame[1]));
		
		Debug.Log ("ladder data>>>>>>>>"+requsetText);
		
		JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText,this,"FindClubMesage");
		
		if (getBackJson == null) yield break;
		
		// A hit returns one info array with eight fields in the same order as a random-list entry;
		// a miss shows alert 27.
		if (getBackJson.ContainsKey("info")) {
			JSONArray infoArray = getBackJson["info"].Array;
			PlayerStruct.GongHui GH = new PlayerStruct.GongHui();
			GH.GongHuiId = infoArray[0].Str;
			GH.GongHuiName = infoArray[1].Str;
			GH.GongHuiLevel= infoArray[2].Str;
			GH.GongHuiBadge= infoArray[3].Str;
			GH.GongHuiMember= infoArray[4].Str;
			GH.member_auto_join= infoArray[5].Str;
			GH.join_level_limit= infoArray[6].Str;
			GH.IsApplyEver= infoArray[7].Str;
			// Replaces the list with the single result but leaves the tab colors and colliders as
			// they were, so Find still appears active.
			FindClubObj.SetActive(false);
			GongHuiItemList.SetActive(true);
			for (int i =0;i<GongHuiItemList.transform.childCount;i++) {
				GameObject oo = GongHuiItemList.transform.GetChild(i).gameObject;
				Destroy(oo);
			};
			GongHuiItemList.GetComponent<UIScrollView>().ResetPosition();
			GongHuiItemList.transform.localPosition =  Vector3.zero;
			GongHuiItemList.GetComponent<UIPanel>().clipOffset = new Vector2(0,0);
			GameObject item = NGUITools.AddChild(GongHuiItemList , NetworkResources.GetInstance().UIBundle.LoadAsset<GameObject>("GonghuiMassageListItem"));
			item.transform.localPosition = new Vector3(-50,36,0);
			item.GetComponent<JoinGongHuiItems>().GongHuiMe = GH;
		}else {
			AlertController.ErrorBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][27],null);
		}
	}

	/// <summary>
	/// Claims the club reward; "basic" is read without a key check, so it must be in every
	/// successful reply, while pet, item and get_items are optional.
	/// </summary>
	IEnumerator GetClubBuJi() {
		string postString = "userid="+PlayerConfig.UserID;
		
		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi +"/award",postString,false); 
		
		string requsetText = string.Empty;
		
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0],(string value) => requsetText= value,HttpParame[1]));
		
		Debug.Log ("ladder data>>>>>>>>"+requsetText);
		
		JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText,this,"GetClubBuJi");
		
		if (getBackJson == null) yield break;
		
		JSONArray basicArray  = getBackJson["basic"].Array;
		
		LoadData.LoadBasic(basicArray) ;
		
		// The basic data is reloaded before the player info is redrawn so the header shows the new
		// values.
		MainSceneContoller.Instance.BindPlayerInfo();
		
		if (getBackJson.ContainsKey("pet") && getBackJson.GetArray("pet") !=null){
			LoadData.ReLoadPetList(getBackJson["pet"].Array,true);
		}

		if (getBackJson.ContainsKey("item") && getBackJson.GetArray("item") !=null){
			LoadData.ReLoadItemList(getBackJson["item"].Array,false);
		}
		if (getBackJson.ContainsKey("get_items") && getBackJson.GetArray("get_items") !=null){
			List<string[]> Item_get = new List<string[]>();
			foreach (JSONValue value in getBackJson.GetArray("get_items")) {
				// Each element is re-parsed from its string form to get an indexable array of
				// [item id, amount].
				JSONArray itemArray = JSONArray.Parse(value.ToString());
				string[] itembouns = new string[2];
				itembouns[0] =  itemArray[0].Str;
				itembouns[1] =  itemArray[1].Str;
				Item_get.Add(itembouns);
			};
			GameObject Giftpanel = NGUITools.AddChild(GameObject.FindWithTag("UIParent"), NetworkResources.GetInstance().UIBundle.LoadAsset<GameObject>("GiftPlane"));
			Giftpanel.GetComponent<GiftAlert>().Bind(Item_get);
		}
	}

	/// <summary>
	/// Joins the pairs as id|amount with commas: [50003,5] and [50005,2] give "50003|5,50005|2".
	/// The trailing comma is removed, which needs at least one pair; GiveToClub only offers
	/// confirmation when there is one.
	/// </summary>
	IEnumerator GiveItemsToClub() {
		string ItemList = string.Empty;
		for (int i = 0;i<GiveItemList.Count;i++) {
			ItemList +=GiveItemList[i][0]+"|"+GiveItemList[i][1]+",";
		}
		ItemList = ItemList.Remove(ItemList.Length-1,1);
		string postString = "userid="+PlayerConfig.UserID +"&items="+ItemList;
		
		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi +"/donation",postString,false); 
		
		string requsetText = string.Empty;
		
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0],(string value) => requsetText= value,HttpParame[1]));
		
		Debug.Log ("ladder data>>>>>>>>"+requsetText);
		
		JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText,this,"GiveItemsToClub");
		
		if (getBackJson == null) yield break;
		
		// The item list sent by the server is reloaded before the donated ids are removed further
		// down.
		if (getBackJson.ContainsKey("item") && getBackJson.GetArray("item") !=null){
			LoadData.ReLoadItemList(getBackJson["item"].Array,false);
		}
		// Same info layout as BindMessage: index 3 is the badge number, index 5 the experience, 8
		// to 10 the material rates.
		if (getBackJson.ContainsKey("info")) {
			JSONArray info = getBackJson["info"].Array;
			UIClass.MyGongHui.GongHuiId = info[0].Str;
			UIClass.MyGongHui.GongHuiName = info[1].Str;
			UIClass.MyGongHui.GongHuiLevel = info[2].Str;
			UIClass.MyGongHui.GongHuiMember = info[4].Str;
			UIClass.MyGongHui.GongHuiExp = info[5].Str;
			UIClass.MyGongHui.member_auto_join = info[6].Str;
			UIClass.MyGongHui.join_level_limit = info[7].Str;
			UIClass.MyGongHui.material_1_rateAmount = info[8].Str;
			UIClass.MyGongHui.material_2_rateAmount = info[9].Str;
			UIClass.MyGongHui.material_3_rateAmount = info[10].Str;
		
			// Badge numbers are padded to three digits for the sprite name: 7 gives "huizhang007",
			// 42 gives "huizhang042", 123 gives "huizhang123".
			int GongHuiBad = int.Parse(info[3].Str);
			if (GongHuiBad <10) {
				UIClass.MyGongHui.GongHuiBadge = "huizhang00"+info[3].Str;
			}else if (GongHuiBad <100) {
				UIClass.MyGongHui.GongHuiBadge = "huizhang0"+info[3].Str;
			}else {
				UIClass.MyGongHui.GongHuiBadge = "huizhang"+info[3].Str;
			}
			BindWhenHaveClub(UIClass.MyGongHui);
			
			
			GameObject GiveSuccess = NGUITools.AddChild(GameObject.FindWithTag("UIParent"),NetworkResources.GetInstance().UIBundle.LoadAsset<GameObject>("GiveSuccssePanel"));
			// The success panel receives this same list object, not a copy, together with the club
			// level after the donation.
			GiveSuccess.GetComponent<GiveItemSuccessControlls>().ItemList =GiveItemList;
			GiveSuccess.GetComponent<GiveItemSuccessControlls>().Level =UIClass.MyGongHui.GongHuiLevel;
			
			// Each donated id's entry is removed from UserItemList as a whole, matching GiveToClub
			// offering the full owned amount.
			for (int i =0;i<GiveItemList.Count;i++) {
				PlayerConfig.UserItemList.Remove(GiveItemList[i][0]);
			}
		}
	}

	/// <summary>
	/// Main refresh: picks the view and fills the UIClass club caches from a single /info reply.
	/// </summary>
	IEnumerator BindMessage () {

		string postString = "userid="+PlayerConfig.UserID;
		
		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi +"/info",postString,false); 
		
		string requsetText = string.Empty;
		
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0],(string value) => requsetText= value,HttpParame[1]));
		
		Debug.Log ("ladder data>>>>>>>>"+requsetText);
		
		JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText,this,"BindMessage");

		if (getBackJson == null) yield break;

		if (getBackJson.ContainsKey("info")) {

			// The info value "[0]" means no club: NonClub is shown, the Join tab is locked as
			// active, old rows are cleared and random clubs are fetched. The early yield break
			// skips all caching below.
			if (getBackJson["info"].ToString() =="[0]") {
				NonClub.SetActive(true);
				HaveClub.SetActive(false);
				Btn_JoinClub.GetComponent<Collider>().enabled = false;

				for (int i =0;i<GongHuiItemList.transform.childCount;i++) {
					GameObject oo = GongHuiItemList.transform.GetChild(i).gameObject;
					Destroy(oo);
				}
				StartCoroutine("RangeGetClubmessage");
				yield break;

			}else {
				NonClub.SetActive(false);
				HaveClub.SetActive(true);
				// The array must hold at least 11 entries (indices 0 to 10).
				JSONArray info = getBackJson["info"].Array;
				UIClass.MyGongHui.GongHuiId = info[0].Str;
				UIClass.MyGongHui.GongHuiName = info[1].Str;
				UIClass.MyGongHui.GongHuiLevel = info[2].Str;
				UIClass.MyGongHui.GongHuiMember = info[4].Str;
				UIClass.MyGongHui.GongHuiExp = info[5].Str;
				UIClass.MyGongHui.member_auto_join = info[6].Str;
				UIClass.MyGongHui.join_level_limit = info[7].Str;
				UIClass.MyGongHui.material_1_rateAmount = info[8].Str;
				UIClass.MyGongHui.material_2_rateAmount = info[9].Str;
				UIClass.MyGongHui.material_3_rateAmount = info[10].Str;
				int GongHuiBad = int.Parse(info[3].Str);
				if (GongHuiBad <10) {
					UIClass.MyGongHui.GongHuiBadge = "huizhang00"+info[3].Str;
				}else if (GongHuiBad <100) {
					UIClass.MyGongHui.GongHuiBadge = "huizhang0"+info[3].Str;
				}else {
					UIClass.MyGongHui.GongHuiBadge = "huizhang"+info[3].Str;
				}
				BindWhenHaveClub(UIClass.MyGongHui);

			}
			
		}

		// Reached when the player has a club or info is absent; news and is_manager are read
		// without key checks, so the reply must contain them.
		UIClass.ClubGonggao = getBackJson["news"].Array[0].Str;
		UIClass.Is_manage = getBackJson["is_manager"].Str;

		if (getBackJson.ContainsKey("members")) {
			// Each cache is cleared only when its key is present, so a reply without members keeps
			// the previous list. Member rows have nine fields, while application rows below read
			// only the first eight.
			UIClass.GongHuiMem.Clear();
			foreach (JSONValue value in getBackJson.GetArray("members")) {
				JSONArray GongHuiItem = JSONArray.Parse(value.ToString());
				PlayerStruct.GongHuiMember Mem = new PlayerStruct.GongHuiMember();
				Mem.Id = GongHuiItem[0].Str;
				Mem.Name = GongHuiItem[1].Str;
				Mem.Level = GongHuiItem[2].Str;
				Mem.VipLevel = GongHuiItem[3].Str;
				Mem.LeaderPetId = GongHuiItem[4].Str;
				Mem.LeaderPetLevel = GongHuiItem[5].Str;
				Mem.ZhandouLi = GongHuiItem[6].Str;
				Mem.LoadTime = GongHuiItem[7].Str;
				Mem.IsMessge = GongHuiItem[8].Str;
				UIClass.GongHuiMem.Add(Mem);
			};
		}

		if (getBackJson.ContainsKey("apply_list")) {
			UIClass.ApplyList.Clear();
			foreach (JSONValue value in getBackJson.GetArray("apply_list")) {
				JSONArray GongHuiItem = JSONArray.Parse(value.ToString());
				PlayerStruct.GongHuiMember Mem = new PlayerStruct.GongHuiMember();
				Mem.Id = GongHuiItem[0].Str;
				Mem.Name = GongHuiItem[1].Str;
				Mem.Level = GongHuiItem[2].Str;
				Mem.VipLevel = GongHuiItem[3].Str;
				Mem.LeaderPetId = GongHuiItem[4].Str;
				Mem.LeaderPetLevel = GongHuiItem[5].Str;
				Mem.ZhandouLi = GongHuiItem[6].Str;
				Mem.LoadTime = GongHuiItem[7].Str;
				UIClass.ApplyList.Add(Mem);
			};
		}

		if (getBackJson.ContainsKey("tec_list") && getBackJson.GetArray("tec_list") !=null) {
			UIClass.GongHuiScience.Clear();
			foreach (JSONValue value in getBackJson.GetArray("tec_list")) {
				JSONArray GongHuiItem = JSONArray.Parse(value.ToString());
				PlayerStruct.GongHuiScience Science = new PlayerStruct.GongHuiScience();
				Science.ScienceId = GongHuiItem[0].Str;
				Science.scienceLevel = GongHuiItem[1].Str;
				Science.ScienceExp= GongHuiItem[2].Str;

				// The tech cache is keyed by tech id, taken from the row's first field.
				UIClass.GongHuiScience.Add(GongHuiItem[0].Str,Science);
			}
		}

		if (getBackJson.ContainsKey("tec_upgrade") && getBackJson.GetArray("tec_upgrade") !=null) {
			UIClass.ScienceSetIn.Clear();
			foreach (JSONValue value in getBackJson.GetArray("tec_upgrade")) {
				JSONArray GongHuiItem = JSONArray.Parse(value.ToString());
				PlayerStruct.ScienceSetIn ScSetIn = new PlayerStruct.ScienceSetIn();
				ScSetIn.Scienceid = GongHuiItem[0].Str;
				ScSetIn.Materialid = GongHuiItem[1].Str;
				ScSetIn.SetInAmount = GongHuiItem[2].Str;
				ScSetIn.BeforeLevel = GongHuiItem[3].Str;
				ScSetIn.AfterLevel = GongHuiItem[4].Str;
				ScSetIn.SetInTime = GongHuiItem[5].Str;
				UIClass.ScienceSetIn.Add(ScSetIn);
			}
		}

	}

	/// <summary>
	/// Requests ten random clubs (num=10). Without a "list" key the earlier list data is kept and
	/// nothing is redrawn; otherwise the list is refilled and rendered by BindWhenNoClub.
	/// </summary>
	IEnumerator RangeGetClubmessage () {
		
		string postString = "userid="+PlayerConfig.UserID +"&num=10";
		
		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi +"/randunion",postString,false); 
		
		string requsetText = string.Empty;
		
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0],(string value) => requsetText= value,HttpParame[1]));
		
		Debug.Log ("ladder data>>>>>>>>"+requsetText);
		
		JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText,this,"RangeGetClubmessage");
		
		if (getBackJson == null) yield break;
		
		if (getBackJson.ContainsKey("list")) {
			RangeGongHuilist.Clear();
			foreach (JSONValue value in getBackJson.GetArray("list")) {
				JSONArray GongHuiItem = JSONArray.Parse(value.ToString());
				PlayerStruct.GongHui GH = new PlayerStruct.GongHui();
				GH.GongHuiId = GongHuiItem[0].Str;
				GH.GongHuiName = GongHuiItem[1].Str;
				GH.GongHuiLevel= GongHuiItem[2].Str;
				GH.GongHuiBadge= GongHuiItem[3].Str;
				GH.GongHuiMember= GongHuiItem[4].Str;
				GH.member_auto_join= GongHuiItem[5].Str;
				GH.join_level_limit= GongHuiItem[6].Str;
				GH.IsApplyEver= GongHuiItem[7].Str;
				RangeGongHuilist.Add(GH);
			}
			BindWhenNoClub();
		}

	}
}

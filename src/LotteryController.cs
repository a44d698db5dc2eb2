/*
 * Runs the lottery screen. Start wires the button listeners and starts LotteryServer, which reads
 * prices, rebates and cooldowns from the "/info" endpoint and then drives a once-per-second
 * Daojishi tick for the countdown labels and free flags. A draw tap passes through the shared
 * actionEvent lock and a balance check, which set lotteryType, lotteryTime and NeedThing.
 * LotteryActionEvent then runs LotteryDropServer, whose reply reloads player data and opens a
 * reward panel or the draw animation. Swiping cycles three pages through the tween chain
 * ScrollCurrentPanel, MoveChange, CallFinifh, and the swipe collider is turned back on only at the
 * end of that chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class LotteryController : MonoBehaviour {
	/** 获取改装、钻石、金币抽奖事件监听列表 */
	public UIEventListener[] GetGaiZhaungHandle;
	/// <summary>
	/// The name of each button's GameObject chooses the draw: "1w" is a single draw for 10000
	/// coins, and any other name is a ten-draw for 90000.
	/// </summary>
	public List<UIEventListener> CoinsEventHandle;
	/// <summary>
	/// The name "1dimond" means a single draw and any other name a ten-draw. Element 0 is also the
	/// tutorial hand's target and the button newplayer taps, so the list must not be empty when
	/// those run.
	/// </summary>
	public List<UIEventListener> DimondEventHandle;
	/** 页面列表（单抽，十连抽，改装抽） */
	public List<GameObject> LotteryPanel;
	/** 上方箭头列表 */
	public List<UISprite> LotteryBranch;
	//判断是否动作
	public bool actionEvent = true;
	/** 滑动监听区域 */
	public UIEventListener ScrollPanelEvent;
	// 抽奖时间（1:单抽,10:10连抽）
	private string lotteryTime = string.Empty;
	// 抽奖类型（1:钻石,2:金币,3:钻石改装）
	public string lotteryType = string.Empty;
	// 记录页面滑动起始点
	public Vector3 clickDowPosition = Vector3.zero;
	// 记录页面滑动终点
	private Vector3 clickUpPostion = Vector3.zero;
	// 滑动间隔
	private float scrollGap = -50;
	/// <summary>
	/// Set to true by ShowCurrentNewPetDetail once the shared pet index passes the new-pet count.
	/// Nothing in this class sets it back to false.
	/// </summary>
	public bool NewPetShowDone;
	// 页面最多数
	private int maxPage = 2;
	// 当前多少个新伙伴
	private List<PlayerStruct.Pet> newPetList = new List<PlayerStruct.Pet>();
	// 当前物品列表
	private List<PlayerStruct.Item> newitemlist =new List<PlayerStruct.Item>();
	// 当前展示的页面序号
	private int currentShowPanelIndex;
	/// <summary>
	/// Assigned in Start rather than Awake, so it stays null until the first Start has run.
	/// </summary>
	public static LotteryController Instance;
	public UILabel DimondDaoJiShi;
	public GameObject DimondFree;
	/// <summary>
	/// These are absolute local deadlines, built from the server's remaining seconds. A deadline
	/// whose key was missing from "/info" keeps its earlier or default value.
	/// </summary>
	private System.DateTime NeedTime_Dimond;
	public UILabel GaiZhuangDaoJiShi;
	public GameObject GaiZhuangFree;
	private System.DateTime NeedTime_GaiZhuang;
	public UILabel CoinDaoJiShi;
	private System.DateTime NeedTime_Coin;
	/// <summary>
	/// When true, the single draw of that type costs 0. LotteryServer and Daojishi set these flags,
	/// and DaoJiTio uses them to decide whether to refresh.
	/// </summary>
	private bool IsFreeDomind,IsFreeGaiZhuang;
	public UIEventListener BtnShowCoinGet,BtnShowDimondGet,BtnSHowGaizhangGet;
	/** 当前显示页面 */
	private GameObject currentShowPanel;
	/// <summary>
	/// The cost compared against the balance: coins for type "2" and diamonds for the other types.
	/// The diamond paths also print it in the insufficient-funds alert.
	/// </summary>
	private int NeedThing;
	/** 提示框 */
	private GameObject awardPanel;
	/// <summary>
	/// The currently open two-button alert. CanCleTK, confirmBuyCoins and ShowUseJuan destroy it.
	/// </summary>
	private GameObject AllTk;
	private bool tutorialShow;
	/// <summary>
	/// Every draw handler resets this to false, and only ShowUseJuan sets it to true. When true,
	/// the request gets "&amp;tickets=1" and the local count of the used item drops by one.
	/// </summary>
	public bool useTicket;
	public UIEventListener[] Btn_Change;
	public GameObject LeftPic;
	private GameObject NiuDanAnimationBG,ShowNiuDanAnimation;
	public UILabel[] Freelbl;
	public UILabel[] GetLbl;
	public GameObject[] Hongdian;
	/// <summary>
	/// Slots 0–3 hold configured prices and slots 4–5 the "%off" texts. Slots 6–7 hold ten-draw
	/// prices that the draw handlers parse with int.Parse, so they must stay integer strings.
	/// </summary>
	public UILabel[] LotteryPrices;
	//0-初级次数，1-中级次数，2-改装次数，3-初级原价，4-中级原价，5-改装原价，6-初级抽十连原价，7-中级抽十连原价
	private string[] LotteryPricesRebate;
	//0-折扣信息，1-中级抽一次折扣，2-改装抽一次折扣
	public GameObject[] LotteryPricesRebateShow;
	//中级和改装的原价和折扣信息显示
	//指引
	private NewbieHandController TutorialAncle;
	
	
	
	// 新手指引抽钻石
	public void LottoerTutorialStepShow(SystemStruct.NewbieState tutorialState) {
		// The hand is created for every state, but only DiamondSingel positions and shows it.
		// newplayer is passed in as a delegate, and invoking it replays a tap on the first diamond
		// button.
		TutorialAncle = AlertController.NewbieHand(Vector3.zero, false, false, null,newplayer);
		switch (tutorialState) {
			case SystemStruct.NewbieState.DiamondSingel:
				showDimondTutorial();
				break;
			default:
				break;
		}
	}
	
	
	private void showDimondTutorial() {
		// While this flag is set, swipes are ignored and diamond ten-draw taps stop early.
		// ShowLotteryAnimationEvent clears it.
		tutorialShow = true;
		TutorialAncle.gameObject.SetActive(true);
		// The hand is reparented under the button's parent first, then HandPos is moved to the
		// button's world position.
		TutorialAncle.transform.parent  =DimondEventHandle[0].transform.parent;
		TutorialAncle.HandPos.position = DimondEventHandle[0].transform.position;
	}
	
	
	// Use this for initialization
	void Start () {
		for (int i = 0; i < Freelbl.Length; i++)
		{
			Freelbl[i].text = ChineseConfig.LotteryLbl[UIClass.LanguangType][0];
		}
		GetLbl[0].text=string.Format(ChineseConfig.LotteryLbl[UIClass.LanguangType][1],ChineseConfig.LotteryLbl[UIClass.LanguangType][2]);
		GetLbl[1].text=string.Format(ChineseConfig.LotteryLbl[UIClass.LanguangType][1],ChineseConfig.LotteryLbl[UIClass.LanguangType][3]);
		
		// The preview buttons are wired only when no NewbieController exists, so during the
		// tutorial they do nothing.
		if (NewbieController.Instance==null)
		{
			BtnShowCoinGet.onClick=SHowCanGetThing;	
			BtnShowDimondGet.onClick=SHowCanGetThing;	
			BtnSHowGaizhangGet.onClick=SHowCanGetThing;
		}

		Instance = this;
		// currentShowPanelIndex keeps its default of 0 here, so the first swipe moves to index 1
		// and slides this page.
		currentShowPanel = this.LotteryPanel[1];
		//给十连抽的第二条按钮注册监听事件
		for (int i = 0; i < CoinsEventHandle.Count; i++)
		{
			CoinsEventHandle[i].onClick = CoinsEventScrollFunction;
		}
		
		for (int i = 0; i < DimondEventHandle.Count; i++) {
			DimondEventHandle[i].onClick = DimondEventScrollFunction;
		}
		foreach (var item in Btn_Change)
		{
			item.onClick=ChangeType;
		}
		// 为上方大页面监听滑动操作
		ScrollPanelEvent.onClick= ScrollPanelEventFunction;
		// 为改装协议事监听操作
		foreach (var item in GetGaiZhaungHandle)
		{
			item.onClick= GaizhaungEventScrollFunction;
		}
		// Slots 6 and 7 start as the undiscounted ten-draw prices. LotteryServer may overwrite
		// them with discounted or server-sent values.
		LotteryPrices[0].text=SystemConfig.ChargesInfo.LotteryOnce1;
		LotteryPrices[1].text=SystemConfig.ChargesInfo.LotteryTen1;
		LotteryPrices[2].text=SystemConfig.ChargesInfo.LotteryOnce2;
		LotteryPrices[3].text=SystemConfig.ChargesInfo.LotteryTen2;
		LotteryPrices[6].text = SystemConfig.ChargesInfo.LotteryTen1;
		LotteryPrices[7].text = SystemConfig.ChargesInfo.LotteryTen2;
		// Started by name, the same way DaoJiTio restarts it.
		StartCoroutine ("LotteryServer");
	}

	void SHowCanGetThing(GameObject go)
	{
		// The panel is created under the object tagged "UIParent". A button name other than "1",
		// "2" or "3" leaves ShowType at the prefab's value.
		GameObject showCanget =NGUITools.AddChild(GameObject.FindWithTag ("UIParent"), 
		                        NetworkResources.GetInstance ().UIBundle.LoadAsset ("ShowLotteryCanGetPanel") as GameObject); 
		switch (go.name)
		{
			case "1":
				showCanget.GetComponent<LotteryShowCanGetControlls>().ShowType="1";		
				break;
			case "2":
				showCanget.GetComponent<LotteryShowCanGetControlls>().ShowType="2";		
				break;
			case "3":
				showCanget.GetComponent<LotteryShowCanGetControlls>().ShowType="3";		
				break;
			default:break;
		}
	}
	
	void ChangeType(GameObject go)
	{
		MusicCtrl.PlayEffect ("button");
		// All tabs are first reset to the unselected look. For i = 1 the label sprite becomes
		// "007_wenzi2" + 2 + "_1" = "007_wenzi22_1".
		for (int i = 0; i < Btn_Change.Length; i++)
		{
			Btn_Change[i].gameObject.GetComponent<UISprite>().spriteName="004_anniu2";
			Btn_Change[i].gameObject.GetComponent<UISprite>().MakePixelPerfect();
			Btn_Change[i].gameObject.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName="007_wenzi2"+(i+1)+"_1";
			Btn_Change[i].gameObject.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
		}

		foreach (var item in LotteryPanel)
		{
			item.SetActive(false);
		}
		// An unknown button name leaves currentShowPanelIndex as it was, so the previous page is
		// shown again.
		switch (go.name)
		{
			case "Btn_Gold":
				currentShowPanelIndex = 0;
				LeftPic.transform.GetChild(0).GetComponent<UISprite>().spriteName="007_tu3_1";
				break;
			case "Btn_Med":
				currentShowPanelIndex = 1;
				LeftPic.transform.GetChild(0).GetComponent<UISprite>().spriteName="007_tu1_1";
				break;
			case "Btn_GaiZhuang":
				currentShowPanelIndex = 2;
				LeftPic.transform.GetChild(0).GetComponent<UISprite>().spriteName="007_tu2_1";
				break;
			default:break;
		}
		// The size is fixed after the sprite swap, so each left picture fills the same 340×510
		// area.
		LeftPic.transform.GetChild(0).GetComponent<UISprite>().width=340;
		LeftPic.transform.GetChild(0).GetComponent<UISprite>().height=510;
		Btn_Change[currentShowPanelIndex].gameObject.GetComponent<UISprite>().spriteName="004_anniu1";
		Btn_Change[currentShowPanelIndex].gameObject.GetComponent<UISprite>().MakePixelPerfect();
		// The selected tab drops the "_1" suffix, giving "007_wenzi22" for index 1. ChangeType
		// does not update the LotteryBranch dots or the panel depths.
		Btn_Change[currentShowPanelIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName="007_wenzi2"+(currentShowPanelIndex+1);
		Btn_Change[currentShowPanelIndex].gameObject.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
		LotteryPanel[currentShowPanelIndex].SetActive(true);
		currentShowPanel = LotteryPanel[currentShowPanelIndex];
	}
	
	// 左右滑动切换页面
	private void ScrollPanelEventFunction(GameObject pt) {
		MusicCtrl.PlayEffect ("button");
		// A swipe is ignored during the tutorial, a draw or with two or more touches. Otherwise the
		// swipe collider stays off until CallFinifh turns it back on, so a second swipe cannot
		// start while the two-step tween is running.
		if (actionEvent && (Input.touchCount < 2) && !tutorialShow) {
			ScrollPanelEvent.gameObject.GetComponent<Collider>().enabled=false;
			// With maxPage at 2, the index cycles 0 → 1 → 2 → 0.
			currentShowPanelIndex++;
			if (currentShowPanelIndex > maxPage) {
				currentShowPanelIndex = 0;
			}

			ScrollCurrentPanel(currentShowPanelIndex);
		}
	}
  
	//点击抽卡初级金币抽奖共用事件
	private void CoinsEventScrollFunction(GameObject pt) {
		
		MusicCtrl.PlayEffect ("button");
		if (actionEvent && (Input.touchCount < 2))
		{
			// The lock is taken before the balance check. Within this class only CanCleTK and the
			// tutorial early return set it back to true.
			actionEvent = false;
			useTicket=false;
			if (pt.gameObject.name=="1w")
			{
				lotteryTime="1";
				NeedThing=10000;
			}
			else{
				lotteryTime="10";
				NeedThing=90000;
			}
			lotteryType="2";
			UIClass.Yululu("lottery drop : "+lotteryType+">>>>>>>>>"+lotteryTime);
			// user_coins is stored as a string and must parse as an int, or this throws.
			if (int.Parse(PlayerConfig.UserBasic.user_coins)>=NeedThing)
			{
				LotteryActionEvent();
			}
			else
			{
				AllTk=AlertController.ErrorTwoBtn(ChineseConfig.AlertTwoBtn[UIClass.LanguangType][20],confirmBuyCoins,CanCleTK);
			}
		}
		
	}

	void confirmBuyCoins(GameObject go)
	{
		// Once the first alert is gone, AllTk compares equal to null, and a later CanCleTK falls
		// through to destroying the purchase confirm held in UIClass.AlertObj.
		if (AllTk!=null)
		{
			NGUITools.Destroy(AllTk);
		}
		UIClass.AlertObj=AlertController.BuyEventConfirm("coin",MusicController.Instance.BuyCoin,MainSceneContoller.Instance.openshop,CanCleTK);
	}
	
	public void newplayer()
	{
		// Behaves like a real tap, so it is subject to the same actionEvent and touch-count
		// guards.
		DimondEventScrollFunction(DimondEventHandle[0].gameObject);
	}
	//点击抽卡钻石抽奖
	private void DimondEventScrollFunction(GameObject pt) {
		MusicCtrl.PlayEffect ("button");
		if (actionEvent && (Input.touchCount < 2))
		{
			lotteryType="1";
			actionEvent = false;
			useTicket=false;
			if (pt.gameObject.name=="1dimond")
			{
				lotteryTime="1";
				// A free single draw skips the item check entirely.
				if (IsFreeDomind)
				{
					NeedThing=0;
				}
				else
				{
					if (PlayerConfig.UserItemList.ContainsKey("50008"))
					{
						PlayerStruct.Item tempitem = ((PlayerStruct.Item)PlayerConfig.UserItemList["50008"]);
						Debug.Log(tempitem.Amount);
						// If item "50008" has a positive amount, the user is asked first. The
						// method returns with actionEvent still false until ShowUseJuan or
						// CanCleTK settles the alert.
						if (int.Parse(tempitem.Amount) > 0)
						{
							AllTk=AlertController.ErrorTwoBtn(string.Format(ChineseConfig.LotteryVar[UIClass.LanguangType][1],tempitem.Amount),ShowUseJuan,CanCleTK);
							return;
						}
						else
						{
							useTicket=false;
							NeedThing=int.Parse(SystemConfig.ChargesInfo.LotteryOnce1);
						}
					}
					else
					{
						useTicket=false;
						NeedThing=int.Parse(SystemConfig.ChargesInfo.LotteryOnce1);
					}
				}
			}
			else
			{
				lotteryTime="10";
				if (PlayerConfig.UserItemList.ContainsKey("50009"))
				{
					PlayerStruct.Item tempitem = ((PlayerStruct.Item)PlayerConfig.UserItemList["50009"]);
					if (int.Parse(tempitem.Amount) > 0)
					{
						AllTk=AlertController.ErrorTwoBtn(string.Format(ChineseConfig.LotteryVar[UIClass.LanguangType][2],tempitem.Amount),ShowUseJuan,CanCleTK);
						return;
					}
					else
					{
						useTicket=false;
						// This reads slot 6, which LotteryServer may have replaced with a
						// discounted or server-sent price. For example, "2240" parses to 2240.
						NeedThing=int.Parse(LotteryPrices[6].text);
					}
				}
				else
				{
					useTicket=false;
					NeedThing=int.Parse(LotteryPrices[6].text);
				}
				// During the tutorial, a ten-draw tap stops here with no request and frees the lock.
				if (tutorialShow)
				{
					actionEvent = true;
					return;
				}
			}
			UIClass.Yululu("lottery drop : "+lotteryType+">>>>>>>>>"+lotteryTime);
			// When a NewbieController exists, the balance check is skipped and the draw is always
			// sent.
			if (int.Parse(PlayerConfig.UserBasic.user_diamond)>=NeedThing||NewbieController.Instance!=null)
			{
				LotteryActionEvent();
			}
			else
			{
				AllTk=AlertController.ErrorTwoBtn(string.Format(ChineseConfig.AlertTwoBtn[UIClass.LanguangType][16],NeedThing),WentToShop,CanCleTK);
			}
		}
	}
	void WentToShop(GameObject go)
	{
		// The same alert object goes to UIClass.AlertObj and to openshop. actionEvent is not
		// released here.
		UIClass.AlertObj=AllTk;
		MainSceneContoller.Instance.openshop (AllTk);
	}
	private void CanCleTK(GameObject go)
	{
		if (AllTk!=null)
		{
			NGUITools.Destroy(AllTk);
		}else if(UIClass.AlertObj!=null){NGUITools.Destroy(UIClass.AlertObj);	}
		// On the normal path, this is the place in this class where a cancelled draw frees the
		// lock.
		actionEvent=true;
	}
	
	
	//点击抽卡改装钻石抽奖
	private void GaizhaungEventScrollFunction(GameObject pt) {
		MusicCtrl.PlayEffect ("button");
		if (actionEvent && (Input.touchCount < 2)) {
			actionEvent = false;
			useTicket=false;
			// This draw type has no item prompt. A free single draw costs 0, otherwise
			// LotteryOnce2, and a ten-draw uses slot 7.
			if (pt.gameObject.name=="1dimond")
			{
				lotteryTime="1";
				if (IsFreeGaiZhuang)
				{
					NeedThing=0;
				}else
				{
					NeedThing=int.Parse(SystemConfig.ChargesInfo.LotteryOnce2);
				}
			}
			else
			{
				lotteryTime="10";
				NeedThing=int.Parse(LotteryPrices[7].text);
			}
			lotteryType="3";
			UIClass.Yululu("lottery drop : "+lotteryType+">>>>>>>>>"+lotteryTime);
			if (int.Parse(PlayerConfig.UserBasic.user_diamond)>=NeedThing||NewbieController.Instance!=null)
			{
				LotteryActionEvent();
			}
			else
			{
				// openshop is passed straight in as the confirm handler, unlike the WentToShop
				// wrapper used by the diamond path.
				AllTk=AlertController.ErrorTwoBtn(string.Format(ChineseConfig.AlertTwoBtn[UIClass.LanguangType][16],NeedThing),MainSceneContoller.Instance.openshop,CanCleTK);
			}
		}
	}
	private void ShowUseJuan(GameObject go){
		// There is no balance check on this path. The flag makes LotteryDropServer append
		// "&tickets=1" and decrement the matching item.
		useTicket=true;
		Destroy(AllTk);
		LotteryActionEvent();
		}
	
	// 当前面板切换
	private void ScrollCurrentPanel(int index) {
		if (NewbieController.Instance!=null)
		{
			// Under the tutorial no tween runs, so the collider is turned back on right away and
			// the chain is skipped.
			ScrollPanelEvent.gameObject.GetComponent<Collider>().enabled=true;
			return;
		}
		for (int i = 0; i < LotteryBranch.Count; i++)
		{
			if(i==index)
			{
				LotteryBranch[i].spriteName="007_dian2";
			}
			else
			{
				LotteryBranch[i].spriteName="007_dian1";
			}
		}
		
		// The current page slides out to x = 950. NGUI then calls the method named in
		// callWhenFinished on eventReceiver, which continues the chain in MoveChange.
		TweenPosition.Begin(currentShowPanel, UIClass.PageScrollDuration, new Vector3(950f,-45f,0f));
		currentShowPanel.GetComponent<TweenPosition>().eventReceiver=this.gameObject;
		currentShowPanel.GetComponent<TweenPosition>().callWhenFinished="MoveChange";
	}
	
	void MoveChange(){
		Debug.Log("move");
		// A tab leaves only its own page shown, so the page swiped to is shown again here.
		LotteryPanel[currentShowPanelIndex].SetActive(true);
		if (currentShowPanelIndex==this.maxPage)
		{
			// The new page gets depth 19, the page after it in the cycle gets 18, and the one
			// before it gets 17. For index 2: page 2 = 19, page 0 = 18, page 1 = 17.
			LotteryPanel[1].GetComponent<UIPanel>().depth=17;
			LotteryPanel[0].GetComponent<UIPanel>().depth=18;
			LotteryPanel[2].GetComponent<UIPanel>().depth=19;
		}
		else if (currentShowPanelIndex==0)
		{
			LotteryPanel[2].GetComponent<UIPanel>().depth=17;
			LotteryPanel[1].GetComponent<UIPanel>().depth=18;
			LotteryPanel[0].GetComponent<UIPanel>().depth=19;
		}
		else
		{
			LotteryPanel[0].GetComponent<UIPanel>().depth=17;
			LotteryPanel[2].GetComponent<UIPanel>().depth=18;
			LotteryPanel[1].GetComponent<UIPanel>().depth=19;
		}
		// currentShowPanel still refers to the page that slid out. This slides it back to x = 145,
		// where it now sits beneath the new page's higher depth.
		TweenPosition.Begin(currentShowPanel, UIClass.PageScrollDuration, new Vector3(145f,-45f,0f));
		currentShowPanel.GetComponent<TweenPosition>().eventReceiver=this.gameObject;
		currentShowPanel.GetComponent<TweenPosition>().callWhenFinished="CallFinifh";
	}
	void CallFinifh(){
		// currentShowPanel is updated only here, so the next swipe tweens the page that is now on
		// top.
		currentShowPanel = this.LotteryPanel[currentShowPanelIndex];
		ScrollPanelEvent.gameObject.GetComponent<Collider>().enabled=true;
		}
	/// <summary>
	/// Returns [sprite name, cost, count]. A coin ten-draw gives {"002_chongzhijinbi", "90000",
	/// "10"}. Any lotteryType other than "1" or "2", including empty, takes the last branch.
	/// </summary>
	public List<string> GetCurrentLotteryType() {
		List<string> tempCostList = new List<string>();
		if (lotteryType=="1")
		{
			tempCostList.Add("002_chongzhizuanshi");
			if (lotteryTime=="1")
			{
				tempCostList.Add(SystemConfig.ChargesInfo.LotteryOnce1);
				tempCostList.Add("1");
			}
			else
			{
				tempCostList.Add(LotteryPrices[6].text);
				tempCostList.Add("10");
			}
		}
		else if(lotteryType=="2"){
			tempCostList.Add("002_chongzhijinbi");
			if (lotteryTime=="1")
			{
				tempCostList.Add("10000");
				tempCostList.Add("1");
			}
			else
			{
				tempCostList.Add("90000");
				tempCostList.Add("10");
			}
		}
		//改装抽
		else{
			tempCostList.Add("002_chongzhizuanshi");
			if (lotteryTime=="1")
			{
				tempCostList.Add(SystemConfig.ChargesInfo.LotteryOnce2);
				tempCostList.Add("1");
			}
			else
			{
				tempCostList.Add(LotteryPrices[7].text);
				tempCostList.Add("10");
			}
		}
		
		return tempCostList;
	}
	
	
	/** 抽奖事件 */
	public void LotteryActionEvent() {
		// Started by name. Several taps that pass the guards could each start a request.
		StartCoroutine("LotteryDropServer");
	}

	IEnumerator LotteryServer()
	{
		string postString = "userid=" + PlayerConfig.UserID;
		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.ClientLotteryApi + "/info", postString);
		string requsetText = string.Empty;	
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], value =>requsetText=value, HttpParame[1],true));
		Debug.Log("lottery/drop >>>>>>>>> "+requsetText);
		// A null result ends the coroutine, leaving the prices and timers untouched.
		JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText,this,"LotteryServer");
		
		
		if (getBackJson==null)
		{
			yield break;
		}
		Debug.Log("sss");
		if (getBackJson.ContainsKey("rebate")&&getBackJson.GetArray("rebate")!=null)
		{
			JSONArray jsa = getBackJson.GetArray("rebate");
			// Exactly three entries are read. Only entries 1 and 2 are used later, and the value
			// "1" means no discount for that draw.
			LotteryPricesRebate =new string[]{jsa[0].Str,jsa[1].Str,jsa[2].Str};
			if (LotteryPricesRebate[1]!="1")
			{
				// Worked example: a rebate of "0.8" shows "20%off", and a ten-draw base price of
				// 2800 becomes 2240 in LotteryPrices[6]. "G7": a float printed to seven digits, as
				// Unity's runtime did (not 19.999998).
				LotteryPrices[4].text =((1f-float.Parse(LotteryPricesRebate[1]))*100f).ToString("G7")+"%off";
				LotteryPrices[6].text = (float.Parse(LotteryPrices[1].text)*float.Parse(LotteryPricesRebate[1])).ToString("G7");
				LotteryPricesRebateShow[0].SetActive(true);
			}
			if (LotteryPricesRebate[2]!="1")
			{
				LotteryPrices[5].text =((1f-float.Parse(LotteryPricesRebate[2]))*100f).ToString("G7")+"%off";
				LotteryPrices[7].text = (float.Parse(LotteryPrices[3].text)*float.Parse(LotteryPricesRebate[2])).ToString("G7");
				LotteryPricesRebateShow[1].SetActive(true);
			}
		}

		
		if (getBackJson.ContainsKey("price")&&getBackJson.GetArray("price")!=null)
		{
			JSONArray jsa = getBackJson.GetArray("price");
			// This block reuses LotteryPricesRebate from the rebate block above, and here takes
			// the ten-draw prices verbatim from the server's "price" array.
			if (LotteryPricesRebate[1]!="1")
			{
				LotteryPrices[4].text =((1f-float.Parse(LotteryPricesRebate[1]))*100f).ToString("G7")+"%off";
				LotteryPrices[6].text = jsa[1].Str;
				LotteryPricesRebateShow[0].SetActive(true);
			}
			if (LotteryPricesRebate[2]!="1")
			{
				LotteryPrices[5].text =((1f-float.Parse(LotteryPricesRebate[2]))*100f).ToString("G7")+"%off";
				LotteryPrices[7].text = jsa[2].Str;
				LotteryPricesRebateShow[1].SetActive(true);
			}
		}

		if (getBackJson.ContainsKey("list")&&getBackJson.GetObject("list")!=null)
		{
			Debug.Log("this not null"+getBackJson.GetObject("list"));
			
			JSONObject tempJos = getBackJson.GetObject("list");
			
			// Keys "1", "2" and "3" carry the seconds left for the diamond, coin and other
			// cooldowns. For example, "3600" sets a deadline one hour from now. A missing "1" or
			// "3" means that draw is free. A missing "2" leaves the coin deadline unchanged.
			if (tempJos.ContainsKey("1"))
			{
				int DaoJiShi_Dimond = int.Parse(tempJos["1"].Str);
				NeedTime_Dimond=System.DateTime.Now.AddSeconds(DaoJiShi_Dimond);
				IsFreeDomind=false;
			}
			else
			{
				IsFreeDomind=true;
			}
			if (tempJos.ContainsKey("2"))
			{
				int DaoJiShi_Coin = int.Parse(tempJos["2"].Str);
				NeedTime_Coin=System.DateTime.Now.AddSeconds(DaoJiShi_Coin);
			}
			if (tempJos.ContainsKey("3"))
			{
				int DaoJiShi_GaiZhuang = int.Parse(tempJos["3"].Str);
				NeedTime_GaiZhuang=System.DateTime.Now.AddSeconds(DaoJiShi_GaiZhuang);
				IsFreeGaiZhuang=false;
			}
			else
			{
				IsFreeGaiZhuang=true;
			}
			// Each call adds a repeating tick. DaoJiTio cancels the tick before restarting this
			// coroutine, which keeps one tick running in that path.
			InvokeRepeating("Daojishi",0f,1f);

		}
		else
		{
			// Without a "list", both draws become free and no tick is started.
			DimondDaoJiShi.gameObject.SetActive(false);
			DimondFree.SetActive(true);
			GaiZhuangDaoJiShi.gameObject.SetActive(false);
			GaiZhuangFree.SetActive(true);
			IsFreeGaiZhuang=true;
			IsFreeDomind=true;

		}
	}

	
	void Daojishi()
	{
		string tempdimond;
		string tempcoin;
		string tempgaizhuang;
		tempdimond = MusicController.Instance.DaoJiTime(NeedTime_Dimond);
		tempcoin = MusicController.Instance.DaoJiTime(NeedTime_Coin);
		tempgaizhuang = MusicController.Instance.DaoJiTime(NeedTime_GaiZhuang);

		// A "0" from DaoJiTime is treated as expired: the countdown is hidden, the free marker and
		// the red dot are shown, and the flag is set to true.
		if (tempdimond=="0")
		{
			DimondDaoJiShi.gameObject.SetActive(false);
			DimondFree.SetActive(true);
			IsFreeDomind=true;
			Hongdian[0].SetActive(true);
		}
		else
		{
			Hongdian[0].SetActive(false);
			DimondDaoJiShi.gameObject.SetActive(true);
			DimondFree.SetActive(false);
			DimondDaoJiShi.text=tempdimond+ChineseConfig.LotteryLbl[UIClass.LanguangType][4];
		}
		if (tempcoin=="0")
		{
			// The coin cooldown only changes its label text. It never sets a free flag.
			CoinDaoJiShi.text="00:00:00";
		}
		else
		{
			CoinDaoJiShi.text=tempcoin+ChineseConfig.LotteryLbl[UIClass.LanguangType][4];
		}
			
		if (tempgaizhuang=="0")
		{
			GaiZhuangDaoJiShi.gameObject.SetActive(false);
			GaiZhuangFree.SetActive(true);
			IsFreeGaiZhuang=true;
			Hongdian[1].SetActive(true);
		}
		else
		{
			GaiZhuangDaoJiShi.gameObject.SetActive(true);
			GaiZhuangDaoJiShi.text=tempgaizhuang+ChineseConfig.LotteryLbl[UIClass.LanguangType][4];
			GaiZhuangFree.SetActive(false);
			Hongdian[1].SetActive(false);
		}
		// The main-scene marker is only hidden here, when both cooldowns are running. This method
		// never shows it.
		if (tempdimond!="0"&&tempgaizhuang!="0")
		{
			MainSceneContoller.Instance.NiuDanHondian.SetActive(false);
		}

	}
	private IEnumerator LotteryDropServer()
	{	UIClass.itemList.Clear();
		UIClass.petList.Clear();
		string postString;
		if (!useTicket)
		{
			// For example: "userid=…&type=1&times=10", plus "&tickets=1" when useTicket is set.
			postString = "userid=" + PlayerConfig.UserID+"&type="+lotteryType+"&times="+lotteryTime;
		}else 
		{
			postString = "userid=" + PlayerConfig.UserID+"&type="+lotteryType+"&times="+lotteryTime+"&tickets=1";
		}

		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.ClientLotteryApi + "/drop", postString);
		string requsetText = string.Empty;	
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], value =>requsetText=value, HttpParame[1],true));
		UIClass.Yululu("lottery/drop >>>>>>>>> "+requsetText);
		JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText,this,"LotteryDropServer");
		if (getBackJson==null)
		{
			yield break;
		}
		
		// An error of 0 means success. Any other value shows the server's "msg" and changes no
		// local state.
		if (getBackJson["error"].Number == 0)
		{
			LoadData.LoadBasic(getBackJson["basic"].Array);
			MainSceneContoller.Instance.BindPlayerInfo();
			if (getBackJson.ContainsKey("pet")&&getBackJson.GetArray("pet")!=null)
			{
				LoadData.ReLoadPetList(getBackJson["pet"].Array,true);
			}
			if (getBackJson.ContainsKey("item")&&getBackJson.GetArray("item")!=null)
			{
				LoadData.ReLoadItemList(getBackJson["item"].Array,false);
			}
			
			if (getBackJson.ContainsKey("item_get")&&getBackJson.GetArray("item_get")!=null)
			{
				UIClass.shilianchouGetList.Clear();
				foreach (JSONValue str in getBackJson.GetArray("item_get"))
				{
					UIClass.shilianchouGetList.Add(str.Str);
				}
			}

			//判断当前是否在等待用户看伙伴属性
			newPetList.Clear();
			// A pet counts as new when its PetID is not in PlayerConfig.PetCountList.
			// ShowCurrentNewPetDetail walks this list.
			foreach (PlayerStruct.Pet currentPet in UIClass.petList)
			{
				if (!PlayerConfig.PetCountList.Contains(currentPet.PetID))
				{
					newPetList.Add(currentPet);
				}
			}
			
			// An "exp_pet" array opens a reward panel whose OK button leads to the animation.
			// Otherwise only type "1" goes straight to the animation. If both exp arrays are
			// present, two panels open and awardPanel keeps the second.
			if (getBackJson.ContainsKey("exp_pet")&&getBackJson.GetArray("exp_pet")!=null)
			{
				LoadData.ReLoadPetList(getBackJson["exp_pet"].Array,false);
				showLotteryAward(getBackJson["exp_pet"].Array);
			}else if (lotteryType=="1")
			{
				//或者是钻石抽奖
				ShowLotteryAnimationEvent(null);
			}
			
			if (getBackJson.ContainsKey("exp_item")&&getBackJson.GetArray("exp_item")!=null)
			{
				LoadData.ReLoadItemList(getBackJson["exp_item"].Array,false);
				showItemAward(getBackJson["exp_item"].Array);
			}else if (lotteryType=="3")
			{
				ShowLotteryAnimationEvent(null);
			}
			
			// Refreshes "/info" when a free draw was available, since this draw may have started
			// its cooldown.
			DaoJiTio();

			if (useTicket)
			{
				if (lotteryTime=="1")
				{
					// The local item count is decremented to match the consumed item, and the
					// changed struct is written back into the dictionary. The key is expected to
					// exist because ShowUseJuan is reached only after it was found.
					PlayerStruct.Item tempitem=(PlayerStruct.Item)PlayerConfig.UserItemList["50008"];
					int tempint = int.Parse(tempitem.Amount)-1;
					tempitem.Amount=tempint.ToString();
					Debug.Log(tempitem.Amount);
					PlayerConfig.UserItemList["50008"]=tempitem;
				}
				if (lotteryTime == "10")
				{
					PlayerStruct.Item tempitem=(PlayerStruct.Item)PlayerConfig.UserItemList["50009"];
					int tempint = int.Parse(tempitem.Amount)-1;
					tempitem.Amount=tempint.ToString();
					PlayerConfig.UserItemList["50009"]=tempitem;
				}
			}
		}
		else{
			AlertController.ErrorBtn(getBackJson["msg"].Str);
		}
	}
	
	void DaoJiTio()
	{
		if (IsFreeGaiZhuang||IsFreeDomind)
		{
			// The running tick is cancelled first so the restarted LotteryServer does not stack a
			// second InvokeRepeating.
			CancelInvoke("Daojishi");
			StartCoroutine("LotteryServer");
		}
	}
	private void showLotteryAward(JSONArray award) {
		Debug.Log("111111111");
		List<string[]> activeRewards = new List<string[]>();
		
		
		foreach (JSONValue jsv in award)
		{
			string[] current = new string[2];
			// Each entry is reparsed from its string form. Element 1 becomes the reward id and the
			// kind is fixed at "0", so an entry [a, b] yields {b, "0"}.
			JSONArray tempJSA = Boomlagoon.JSON.JSONArray.Parse(jsv.ToString());
			current[0] = tempJSA[1].Str;
			current[1] = "0";
			activeRewards.Add(current);
		}
		//生成宠物面板，整合可用方法
		awardPanel = UIClass.GenerateCurrentObj("GiftPlane",this.transform);
		GiftAlert tempAlert =awardPanel.GetComponent<GiftAlert>();
		tempAlert.Bind(activeRewards);
		tempAlert.LotteryShow=true;
		tempAlert.btnOK.onClick = ShowLotteryAnimationEvent;
	}
	
	private void showItemAward(JSONArray award) {
		List<string[]> activeRewards = new List<string[]>();
		foreach (JSONValue jsv in award)
		{
			string[] current = new string[2];
			JSONArray tempJSA = Boomlagoon.JSON.JSONArray.Parse(jsv.ToString());
			// Element 0 is the item id. The kind is "2" after a ten-draw and "1" after a single
			// draw.
			current[0] = tempJSA[0].Str;
			if (lotteryTime=="10")
			{
				current[1] = "2";
			}else
			{
				current[1] = "1";
			}

			activeRewards.Add(current);
		}
		
		awardPanel = UIClass.GenerateCurrentObj("GiftPlane",this.transform);
		GiftAlert tempAlert =awardPanel.GetComponent<GiftAlert>();
		tempAlert.Bind(activeRewards);
		tempAlert.LotteryShow=true;
		tempAlert.btnOK.onClick = ShowLotteryAnimationEvent;

		}
	/** 抽奖动画展示 */
	public void ShowLotteryAnimationEvent(GameObject go) {
		if (awardPanel!=null)
		{
			// Closes any reward panel first, since its OK button is what usually leads here.
			Destroy(awardPanel);	
		}
		
		GameObject tempAnimation = UIClass.GenerateCurrentObj("LotteryAnimationPanel",this.transform);
		// Both strings are set by the draw handlers before a request, so int.Parse gets
		// "1"/"2"/"3" and "1"/"10".
		tempAnimation.GetComponent<LotteryAnimationController>().ShowAnimation(int.Parse(lotteryType),int.Parse(lotteryTime));
		if (tutorialShow)
		{
			// The first animation after the tutorial tap ends the tutorial and hands control back
			// to NewbieController.
			tutorialShow = false;
			NewbieController.Instance.Callback();
		}
	}

	public void ShowCurrentNewPetDetail() {
		Debug.Log("nono7");
		// UIClass.CurrentLotteryPetIndex is advanced outside this class. When it reaches the
		// new-pet count, the sequence is marked done.
		if (UIClass.CurrentLotteryPetIndex>=newPetList.Count)
		{
			NewPetShowDone=true;
			return;
		}
		Invoke("showNewProption",0.1f);
	}
	
	private void showNewProption()
	{Debug.Log("nono8");
		GameObject tempTip = UIClass.GenerateCurrentObj("LotteryNewShowPanel",this.transform);
		// Shows the detail panel for the pet at the shared index within newPetList.
		tempTip.GetComponent<LotteryNewShowController>().SetCurrentNewPetDetail(newPetList[UIClass.CurrentLotteryPetIndex].PetID);
	}

}

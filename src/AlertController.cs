/*
 * Builds the game's popups from prefabs and parents them under the object tagged UIParent. These
 * include one shared network-wait indicator, one- and two-button alerts, network-error prompts,
 * help tips, a tutorial hand and purchase confirmations for energy, coins and raids. Most alert
 * builders call CancelWaiting first, so the wait indicator is removed when a real message appears.
 * Purchase prompts are stored in UIClass.AlertObj, and the instance handlers BuyCoin, TempDelete,
 * tempCancel, openShopPopWindow and BuyBag destroy them from there. Those handlers start
 * coroutines on the component held in instance, which Start sets, so TempPopup works only after
 * Start has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class AlertController : MonoBehaviour {
	/// <summary>
	/// Assigned in Start. Static TempPopup reads it to bind instance handlers and to start their
	/// coroutines.
	/// </summary>
	public static AlertController instance;
	/// <summary>
	/// The single wait indicator, created by Waiting and destroyed by CancelWaiting; it is non-null
	/// while the indicator is showing.
	/// </summary>
	static GameObject WaitPop;
	// Use this for initialization
	void Start () {
		instance=this;
	}
	/// <summary>
	/// Shows the wait indicator at most once. A second call while it exists does nothing, and so
	/// does any call in the Login scene.
	/// </summary>
	public static void Waiting()
	{
		if(WaitPop!=null||Application.loadedLevelName.Equals("Login"))
			return;
		GameObject UIParent=GameObject.FindWithTag("UIParent");
		WaitPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("UIIntermit") as GameObject);

		UIAlertClass WaitAlert=WaitPop.GetComponent<UIAlertClass>();
		WaitAlert.lblInfo.text=ChineseConfig.AlertNetWorkError[UIClass.LanguangType][2];
		WaitPop.transform.localPosition=new Vector3(0,0,-1500);
	}

	/// <summary>
	/// Does nothing when no indicator exists. Clearing the field lets the next Waiting call create
	/// a fresh one.
	/// </summary>
	public static void CancelWaiting()
	{
		if(WaitPop!=null)
		{
			Destroy(WaitPop);
			WaitPop=null;
		}
	}

	/// <summary>
	/// Builds the same one-button alert as ErrorBtn but returns nothing. Without a confirm handler,
	/// the button is bound to ClosePanel.
	/// </summary>
	public static void ErrorThreeBtn(string content, UIEventListener.VoidDelegate confirm=null)
	{
		CancelWaiting();
		GameObject UIParent=GameObject.FindWithTag("UIParent");
		GameObject ErrorPop=NGUITools.AddChild(UIParent,Resources.Load("Prefabs/Alert/one_btn") as GameObject);
		UIAlertClass error=ErrorPop.GetComponent<UIAlertClass>();
		error.lblInfo.text=content;
		ErrorPop.transform.localPosition=new Vector3(0,0,-1500);
		if(confirm!=null)
			UIEventListener.Get(error.spBtn[0]).onClick=confirm;
		else
			UIEventListener.Get(error.spBtn[0]).onClick=error.ClosePanel;
	}

	/// <summary>
	/// Builds a two-button alert: spBtn[1] is confirm, and spBtn[0] and spBtn[2] both act as
	/// cancel. Text overrides go through ChangeLanguageTypeSp01.UispName and apply only when given,
	/// so null keeps the prefab's labels. When confirm is null, no click handler is set on spBtn[1]
	/// here.
	/// </summary>
	public static GameObject ErrorTwoBtn(string content, UIEventListener.VoidDelegate confirm, UIEventListener.VoidDelegate cancel=null, string confirmText=null, string cancelText=null)
	{
		CancelWaiting();
		GameObject UIParent=GameObject.FindWithTag("UIParent");
		GameObject ErrorPop=NGUITools.AddChild(UIParent,Resources.Load("Prefabs/Alert/two_btn") as GameObject);
		UIAlertClass error=ErrorPop.GetComponent<UIAlertClass>();
		error.lblInfo.text=content;
		ErrorPop.transform.localPosition=new Vector3(0,0,-1500);
		if(confirm!=null)
			UIEventListener.Get(error.spBtn[1]).onClick=confirm;
		if(confirmText!=null)
			error.spBtn[1].GetComponent<ChangeLanguageTypeSp01>().UispName=confirmText;
		if(cancelText!=null)
			error.spBtn[0].GetComponent<ChangeLanguageTypeSp01>().UispName=cancelText;
		// A supplied cancel handler replaces ClosePanel on both cancel buttons, so that handler
		// has to remove the popup itself if the popup should go away.
		if(cancel!=null)
		{
			UIEventListener.Get(error.spBtn[0]).onClick=cancel;
			UIEventListener.Get(error.spBtn[2]).onClick=cancel;
		}
		else
		{
			UIEventListener.Get(error.spBtn[0]).onClick=error.ClosePanel;
			UIEventListener.Get(error.spBtn[2]).onClick=error.ClosePanel;
		}
		
		return ErrorPop;
	}

	/// <summary>
	/// Variant on the error6 prefab that also writes title, confirm and cancel text into three
	/// labels under the popup's first child. Unlike ErrorTwoBtn, these labels are assigned even
	/// when the argument is null. Buttons are bound as in ErrorTwoBtn.
	/// </summary>
	public static GameObject Error6TwoBtn(string content, UIEventListener.VoidDelegate confirm, UIEventListener.VoidDelegate cancel=null, string confirmText=null, string cancelText=null,string title = null)
	{
		CancelWaiting();
		GameObject UIParent=GameObject.FindWithTag("UIParent");
		GameObject ErrorPop=NGUITools.AddChild(UIParent,Resources.Load("Prefabs/Alert/error6") as GameObject);
		UIAlertClass error=ErrorPop.GetComponent<UIAlertClass>();
		error.lblInfo.text=content;
		// Child order matters: index 0 is the title label, index 1 the confirm label and index 2
		// the cancel label.
		var item = ErrorPop.transform.GetChild(0);
		(item.GetChild(0)).gameObject.GetComponent<UILabel>().text = title;
		(item.GetChild(1)).gameObject.GetComponent<UILabel>().text = confirmText;
		(item.GetChild(2)).gameObject.GetComponent<UILabel>().text = cancelText;
		ErrorPop.transform.localPosition=new Vector3(0,0,-1500);
		if(confirm!=null)
			UIEventListener.Get(error.spBtn[1]).onClick=confirm;
		if(cancel!=null)
		{
			UIEventListener.Get(error.spBtn[0]).onClick=cancel;
			UIEventListener.Get(error.spBtn[2]).onClick=cancel;
		}
		else
		{
			UIEventListener.Get(error.spBtn[0]).onClick=error.ClosePanel;
			UIEventListener.Get(error.spBtn[2]).onClick=error.ClosePanel;
		}
		
		return ErrorPop;
	}

	/// <summary>
	/// Same one-button alert as ErrorThreeBtn, but it returns the popup so callers can keep or
	/// destroy it. The purchase coroutines use it to report their results.
	/// </summary>
	public static GameObject ErrorBtn(string content, UIEventListener.VoidDelegate confirm=null)
	{
		CancelWaiting();
		GameObject UIParent=GameObject.FindWithTag("UIParent");
		GameObject ErrorPop=NGUITools.AddChild(UIParent,Resources.Load("Prefabs/Alert/one_btn") as GameObject);
		UIAlertClass error=ErrorPop.GetComponent<UIAlertClass>();
		error.lblInfo.text=content;
		ErrorPop.transform.localPosition=new Vector3(0,0,-1500);
		if(confirm!=null)
			UIEventListener.Get(error.spBtn[0]).onClick=confirm;
		else
			UIEventListener.Get(error.spBtn[0]).onClick=error.ClosePanel;
		
		return ErrorPop;
	}

	/// <summary>
	/// Shows a network-error popup and attaches a WebError component to it. The component receives
	/// the MonoBehaviour and method name that failed, plus the click listener of spBtn[0]; what a
	/// click then does is up to WebError.
	/// </summary>
	public static void WebErrorPop(MonoBehaviour mono,string method_name)
	{
		CancelWaiting();
		GameObject UIParent=GameObject.FindWithTag("UIParent");
		GameObject ErrorPop=NGUITools.AddChild(UIParent,Resources.Load("Prefabs/UIIntermitUnkown") as GameObject);
		UIAlertClass error=ErrorPop.GetComponent<UIAlertClass>();
		error.lblInfo.text=ChineseConfig.AlertNetWorkError[UIClass.LanguangType][1];
		error.InPutThing.text=ChineseConfig.NetInfo[UIClass.LanguangType][1];
		ErrorPop.transform.localPosition=new Vector3(0,0,-1500);
		WebError callback=ErrorPop.AddComponent<WebError>();
		callback.WebRequestObject=mono;
		callback.WebRequestMethod=method_name;
		callback.clickEvent=UIEventListener.Get(error.spBtn[0]);
	}
	
	/// <summary>
	/// Shows no popup. Instead it attaches a WebError with autoDelegate set to the object tagged
	/// UIGlobleController. Any WebError already there is destroyed first, but Unity defers Destroy
	/// to the end of the frame, so both components coexist until then.
	/// </summary>
	public static void WebErrorAutoConnect(MonoBehaviour mono,string method_name)
	{
		CancelWaiting();
		GameObject UIParent=GameObject.FindWithTag("UIGlobleController");
		WebError callback=UIParent.GetComponent<WebError>();
		if(callback!=null)
			Destroy(callback);
		
		callback=UIParent.AddComponent<WebError>();
		callback.WebRequestObject=mono;
		callback.WebRequestMethod=method_name;
		callback.autoDelegate=true;
	}
	
	/// <summary>
	/// Opens a help or info popup by name. Most named cases load the UIBundle asset of the same
	/// name and set TiTleLbl from a DesLbl entry; MoveDesc, MoveDesc2 and MoveAreaDesc share entry
	/// 2. The popup is placed at z -2500, not the -1500 the other builders use, and this method
	/// leaves the wait indicator in place.
	/// </summary>
	public static GameObject Tips(string name,UIEventListener.VoidDelegate confirm=null,string title= null,string content = null)
	{
		GameObject UIParent=GameObject.FindWithTag("UIParent");
		GameObject ErrorPop=null;
		switch(name)
		{
		case "WordsDesc":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("WordDesc") as GameObject);
				ErrorPop.GetComponent<UIAlertClass>().TiTleLbl.text=ChineseConfig.DesLbl[UIClass.LanguangType][11];
				break;
			}
		case "PropertyDesc":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("PropertyDesc") as GameObject);
				ErrorPop.GetComponent<UIAlertClass>().TiTleLbl.text=ChineseConfig.DesLbl[UIClass.LanguangType][0];
				break;
			}

		case "ObstacleDesc":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("ObstacleDesc") as GameObject);
				ErrorPop.GetComponent<UIAlertClass>().TiTleLbl.text=ChineseConfig.DesLbl[UIClass.LanguangType][1];
				break;
			}
		case "MoveDesc":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("MoveDesc") as GameObject);
				ErrorPop.GetComponent<UIAlertClass>().TiTleLbl.text=ChineseConfig.DesLbl[UIClass.LanguangType][2];
				break;
			}
		case "MoveDesc2":
		{
			ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("MoveDesc2") as GameObject);
			ErrorPop.GetComponent<UIAlertClass>().TiTleLbl.text=ChineseConfig.DesLbl[UIClass.LanguangType][2];
			break;
		}
		case "EvolutionDesc":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("EvolutionDesc") as GameObject);
				ErrorPop.GetComponent<UIAlertClass>().TiTleLbl.text=ChineseConfig.DesLbl[UIClass.LanguangType][3];
				break;
			}
		case "NewbieOver":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("NewbieOver") as GameObject);
				break;
			}
		case "MoveAreaDesc":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("MoveAreaDesc") as GameObject);
				ErrorPop.GetComponent<UIAlertClass>().TiTleLbl.text=ChineseConfig.DesLbl[UIClass.LanguangType][2];
				break;
			}
		case "TeamDesc":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("TeamDesc") as GameObject);
				ErrorPop.GetComponent<UIAlertClass>().TiTleLbl.text=ChineseConfig.DesLbl[UIClass.LanguangType][4];
				break;
			}
		case "CaptainDesc":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("CaptainDesc") as GameObject);
				ErrorPop.GetComponent<UIAlertClass>().TiTleLbl.text=ChineseConfig.DesLbl[UIClass.LanguangType][5];
				break;
			}
		case "MoshiDesc":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("MoshiDesc") as GameObject);
				ErrorPop.GetComponent<UIAlertClass>().TiTleLbl.text=ChineseConfig.DesLbl[UIClass.LanguangType][6];
				break;
			}
		// VideoDesc reuses the NewbieOver asset and, like NewbieOver, sets no title.
		case "VideoDesc":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("NewbieOver") as GameObject);
				break;
			}
		case "PVEDesc":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("PVEDesc") as GameObject);
				ErrorPop.GetComponent<UIAlertClass>().TiTleLbl.text=ChineseConfig.DesLbl[UIClass.LanguangType][7];
				break;
			}
		case "XingYunDesc":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("XingYunDesc") as GameObject);
				ErrorPop.GetComponent<UIAlertClass>().TiTleLbl.text=ChineseConfig.DesLbl[UIClass.LanguangType][8];
				break;
			}
		case "BossDesc":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("BossDesc") as GameObject);
				ErrorPop.GetComponent<UIAlertClass>().TiTleLbl.text=ChineseConfig.DesLbl[UIClass.LanguangType][9];
				break;
			}
		case "FightETDesc":
			{
				ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("FightETDesc") as GameObject);
				ErrorPop.GetComponent<UIAlertClass>().TiTleLbl.text=ChineseConfig.DesLbl[UIClass.LanguangType][10];
				break;
			}
		// FateDesc creates nothing, so the method returns null and skips all the setup below.
		case "FateDesc":
			break;
		// Any other name is used directly as the asset name, and no TiTleLbl is set.
		default:
			ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset(""+name) as GameObject);
			break;
		}
		if(ErrorPop!=null)
		{
			ErrorPop.transform.localPosition=new Vector3(0,0,-2500);
			UIAlertClass alertClass=ErrorPop.GetComponent<UIAlertClass>();
			// title relabels the second button, not TiTleLbl, and only on prefabs with at least
			// two buttons. A non-empty content replaces the body text. In every case spBtn[0] gets
			// confirm, or falls back to ClosePanel.
			if(!string.IsNullOrEmpty(title)&&alertClass.spBtn.Length>=2)
			{
				ChangeLanguageTypeSp01 c01=alertClass.spBtn[1].GetComponent<ChangeLanguageTypeSp01>();
				c01.UispName = title;
			}
			if(!string.IsNullOrEmpty(content))
			{
				alertClass.lblInfo.text = content;
			}

			if(confirm!=null)
				UIEventListener.Get(alertClass.spBtn[0]).onClick=confirm;
			else
				UIEventListener.Get(alertClass.spBtn[0]).onClick=alertClass.ClosePanel;
		}
		return ErrorPop;
	}
	
	/// <summary>
	/// Places a tutorial hand under parent, which defaults to UIParent. Passing Vector3.zero keeps
	/// the prefab's hand position, so this call cannot move the hand to the exact world origin. vd
	/// replaces NewbieExecuteFN only when it is non-null.
	/// </summary>
	public static NewbieHandController NewbieHand(Vector3 hand_pos,bool showPress=false,bool showMove=false,GameObject parent=null, NewbieHandController.NewbieDelegate vd =null)
	{
		if(parent==null)
		{
			parent=GameObject.FindWithTag("UIParent");
		}
		GameObject NewbieHands =NGUITools.AddChild(parent,NetworkResources.GetInstance().UIBundle.LoadAsset("NewbieClick") as GameObject);
		NewbieHands.transform.localPosition=new Vector3(0,0,-1500);
		NewbieHandController hand_controller=NewbieHands.GetComponent<NewbieHandController>();
		hand_controller.ShowPress=showPress;
		hand_controller.ShowMove=showMove;
		if(hand_pos!=Vector3.zero)
			hand_controller.HandPos.position=hand_pos;
		if(vd!=null)
		{
			hand_controller.NewbieExecuteFN=vd;
		}
		return hand_controller;
	}
	
	/// <summary>
	/// Builds a purchase confirmation from the bundle's two_btn prefab, with type selecting the
	/// text. energy and coin check the remaining purchases and diamonds, raids always shows the
	/// next VIP level's allowance, and any other type shows the recharge prompt. c01 sets the title
	/// through its UispName, and spBtn[1] goes to buy or recharge. Cancel wiring matches
	/// ErrorTwoBtn, and the wait indicator is not cancelled here.
	/// </summary>
	public static GameObject BuyEventConfirm(string type,UIEventListener.VoidDelegate buy,UIEventListener.VoidDelegate recharge,UIEventListener.VoidDelegate cancel= null )
	{
		GameObject UIParent=GameObject.FindWithTag("UIParent");
		
		GameObject ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("two_btn") as GameObject);
		UIAlertClass error=ErrorPop.GetComponent<UIAlertClass>();
		ChangeLanguageTypeSp01 c01=error.lblTitle.GetComponent<ChangeLanguageTypeSp01>();
		
		ErrorPop.transform.localPosition=new Vector3(0,0,-1500);
		switch(type)
		{
		case "energy":
			
			// The VIP row for the player's current level supplies the purchase limit. In the check
			// below, a limit of -1 always passes.
			SystemStruct.VIP vipData=(SystemStruct.VIP)SystemConfig.VipTable[int.Parse(PlayerConfig.UserBasic.vip_level)];
			Debua.TORVEFEN("vip.buy_energy_times   "+vipData.buy_energy_times,null);
			if(PlayerConfig.UserBasic.buy_energy_times<int.Parse(vipData.buy_energy_times)||int.Parse(vipData.buy_energy_times)==-1)
			{	
				if(int.Parse(PlayerConfig.UserBasic.user_diamond)>=int.Parse(SystemConfig.ChargesInfo.Energy))
				{
					string max_energy=((SystemStruct.UserLevelProperty)SystemConfig.PlayerLevelTable[PlayerConfig.UserBasic.user_level]).MaxEnergy;
					c01.UispName="002_wenzi44";
					int _times=int.Parse(((SystemStruct.VIP)SystemConfig.VipTable[(int.Parse(PlayerConfig.UserBasic.vip_level))]).buy_energy_times);
					// Shows the remaining count. For example, a limit of 5 with 2 used gives 3; a
					// negative limit shows a VipDesc text instead of a number.
					string cn_desc = (_times<0)?ChineseConfig.VipDesc[UIClass.LanguangType][10]:(_times-PlayerConfig.UserBasic.buy_energy_times).ToString();
					error.lblInfo.text=string.Format(ChineseConfig.AlertTwoBtn[UIClass.LanguangType][1],
						max_energy,SystemConfig.ChargesInfo.Energy,PlayerConfig.UserBasic.vip_level,cn_desc);
					if(buy!=null)
						UIEventListener.Get(error.spBtn[1]).onClick=buy;
				}
				else
				{
					c01.UispName="002_wenzi45";
					error.lblInfo.text=ChineseConfig.AlertTwoBtn[UIClass.LanguangType][2];
					if(recharge!=null)
						UIEventListener.Get(error.spBtn[1]).onClick=recharge;
				}
			}
			else
			{
				// Limit reached: the message compares this level's limit with that of VIP level
				// plus one. spBtn[1] is relabelled and sent to recharge instead of buy.
				c01.UispName="002_wenzi44";
				int new_times=int.Parse(((SystemStruct.VIP)SystemConfig.VipTable[(int.Parse(PlayerConfig.UserBasic.vip_level)+1)]).buy_energy_times);
				string our_desc = (new_times<0)?ChineseConfig.VipDesc[UIClass.LanguangType][10]:new_times.ToString();
				Debua.TORVEFEN("times    "+our_desc,null); 
				error.lblInfo.text=string.Format(ChineseConfig.AlertTwoBtn[UIClass.LanguangType][9],
				                                 PlayerConfig.UserBasic.vip_level,((SystemStruct.VIP)SystemConfig.VipTable[(int.Parse(PlayerConfig.UserBasic.vip_level))]).buy_energy_times,
				                                 int.Parse(PlayerConfig.UserBasic.vip_level)+1,our_desc);
				error.spBtn[1].GetComponent<ChangeLanguageTypeSp01>().UispName=ChineseConfig.ErrorBtnName[UIClass.LanguangType][5];
				if(recharge!=null)
					UIEventListener.Get(error.spBtn[1]).onClick=recharge;
			}
			break;
		case "coin":
			
			SystemStruct.VIP vipData01=(SystemStruct.VIP)SystemConfig.VipTable[int.Parse(PlayerConfig.UserBasic.vip_level)];
			if(PlayerConfig.UserBasic.buy_coin_times<int.Parse(vipData01.buy_coin_times)||int.Parse(vipData01.buy_coin_times)==-1)
			{
				// The coin price rises with each purchase. At buy_coin_times 1 it is 50 diamonds
				// for 10000 coins; at 3 it is 50+2*5=60 diamonds for 10000+2*2000=14000 coins.
				int coin =50+(PlayerConfig.UserBasic.buy_coin_times-1)*5;
				int coin_num =10000+(PlayerConfig.UserBasic.buy_coin_times-1)*2000;
				// Compares diamonds against the computed price, whereas the energy branch compares
				// against ChargesInfo.Energy.
				if(int.Parse(PlayerConfig.UserBasic.user_diamond)>=coin)
				{
					c01.UispName="002_wenzi46";
					int _times=int.Parse(((SystemStruct.VIP)SystemConfig.VipTable[(int.Parse(PlayerConfig.UserBasic.vip_level))]).buy_coin_times);
					string cn_desc = (_times<0)?ChineseConfig.VipDesc[UIClass.LanguangType][10]:(_times-PlayerConfig.UserBasic.buy_coin_times).ToString();
					error.lblInfo.text=string.Format(ChineseConfig.AlertTwoBtn[UIClass.LanguangType][6],
					                                 coin_num,coin,PlayerConfig.UserBasic.vip_level,cn_desc);
					if(buy!=null)
						UIEventListener.Get(error.spBtn[1]).onClick=buy;
				}
				else
				{
					c01.UispName="002_wenzi45";
					error.lblInfo.text=ChineseConfig.AlertTwoBtn[UIClass.LanguangType][2];
					if(recharge!=null)
						UIEventListener.Get(error.spBtn[1]).onClick=recharge;
				}
			}
			else
			{
				c01.UispName="002_wenzi46";
				int new_times=int.Parse(((SystemStruct.VIP)SystemConfig.VipTable[(int.Parse(PlayerConfig.UserBasic.vip_level)+1)]).buy_coin_times);
				string our_desc = (new_times<0)?ChineseConfig.VipDesc[UIClass.LanguangType][10]:new_times.ToString();
				Debua.TORVEFEN("times    "+our_desc,null); 
				error.lblInfo.text=string.Format(ChineseConfig.AlertTwoBtn[UIClass.LanguangType][9],
				                                 PlayerConfig.UserBasic.vip_level,((SystemStruct.VIP)SystemConfig.VipTable[(int.Parse(PlayerConfig.UserBasic.vip_level))]).buy_coin_times,
				                                 int.Parse(PlayerConfig.UserBasic.vip_level)+1,our_desc);
				if(recharge!=null)
					UIEventListener.Get(error.spBtn[1]).onClick=recharge;
				error.spBtn[1].GetComponent<ChangeLanguageTypeSp01>().UispName=ChineseConfig.ErrorBtnName[UIClass.LanguangType][5];
			}
			break;
		// Raids skip any limit or diamond check. They always show the current and next VIP level's
		// stage_raids_times and send spBtn[1] to recharge.
		case "raids":
			
			c01.UispName="002_wenzi47";
			int new_times01=int.Parse(((SystemStruct.VIP)SystemConfig.VipTable[(int.Parse(PlayerConfig.UserBasic.vip_level)+1)]).stage_raids_times);
			string our_desc01 = (new_times01<0)?ChineseConfig.VipDesc[UIClass.LanguangType][10]:new_times01.ToString();
			error.lblInfo.text=string.Format(ChineseConfig.AlertTwoBtn[UIClass.LanguangType][8],
			                                 PlayerConfig.UserBasic.vip_level,((SystemStruct.VIP)SystemConfig.VipTable[(int.Parse(PlayerConfig.UserBasic.vip_level))]).stage_raids_times,
			                                 int.Parse(PlayerConfig.UserBasic.vip_level)+1,our_desc01);
			if(recharge!=null)
				UIEventListener.Get(error.spBtn[1]).onClick=recharge;
			error.spBtn[1].GetComponent<ChangeLanguageTypeSp01>().UispName=ChineseConfig.ErrorBtnName[UIClass.LanguangType][5];
			break;
		default:
			c01.UispName="002_wenzi45";
			error.lblInfo.text=ChineseConfig.AlertTwoBtn[UIClass.LanguangType][2];
			if(recharge!=null)
				UIEventListener.Get(error.spBtn[1]).onClick=recharge;
			error.spBtn[1].GetComponent<ChangeLanguageTypeSp01>().UispName=ChineseConfig.ErrorBtnName[UIClass.LanguangType][5];
			break;
		}
		
		// A supplied cancel replaces ClosePanel on both spBtn[0] and spBtn[2], the same wiring as
		// ErrorTwoBtn.
		if(cancel!=null)
		{
			UIEventListener.Get(error.spBtn[0]).onClick=cancel;
			UIEventListener.Get(error.spBtn[2]).onClick=cancel;
		}
		else
		{
			UIEventListener.Get(error.spBtn[0]).onClick=error.ClosePanel;
			UIEventListener.Get(error.spBtn[2]).onClick=error.ClosePanel;
		}
		
		return ErrorPop;
	}
	/// <summary>
	/// Shows the reward panel. GiftAlert.Bind receives the reward rows, and confirm, when given,
	/// becomes its closeMethod.
	/// </summary>
	public static GameObject GiftPop(List<string[]> getBouns,CloseDelegate confirm=null)
	{
		CancelWaiting();
		GameObject UIParent=GameObject.FindWithTag("UIParent");
		GameObject ErrorPop=NGUITools.AddChild(UIParent,NetworkResources.GetInstance().UIBundle.LoadAsset("GiftPlane") as GameObject);
		GiftAlert error=ErrorPop.GetComponent<GiftAlert>();
		error.Bind(getBouns);
		ErrorPop.transform.localPosition=new Vector3(0,0,-1500);

		if(confirm!=null)
			error.closeMethod=confirm;
		return ErrorPop;
	}
	
	/// <summary>
	/// Entry point for purchase prompts. coin buys through BuyCoin and every other type through
	/// TempDelete; both use openShopPopWindow for recharge and tempCancel for cancel. The popup
	/// goes into UIClass.AlertObj so those handlers can destroy it.
	/// </summary>
	public static void TempPopup(string str="")
	{
		if(str=="coin")
		{
			UIClass.AlertObj=BuyEventConfirm(str,instance.BuyCoin,instance.openShopPopWindow,instance.tempCancel);
		}
		else
			UIClass.AlertObj=BuyEventConfirm(str,instance.TempDelete,instance.openShopPopWindow,instance.tempCancel);
	}
	
	
	/// <summary>
	/// Starts the coin purchase by coroutine name. The confirmation popup stays open until the
	/// request succeeds.
	/// </summary>
	public void BuyCoin(GameObject go)
	{
		StartCoroutine("BuyBuyCoinServer");
	}
	
	private  IEnumerator BuyBuyCoinServer()
	{
		string postString= "userid="+PlayerConfig.UserID;
		string[] HttpParame=HttpClass.FilterPostString(BasicConfig.ClientShopApi+"/coin",postString,false);
		string requsetText=string.Empty;
		
		// Waits for the nested request coroutine; its callback copies the response text out. The
		// two strings from FilterPostString are passed as the first and third arguments.
		yield return  StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0],(value)=>{requsetText=value;},HttpParame[1],true));
		// WebReturnDelegate receives this component and the coroutine's name. A null result ends
		// the coroutine with no state change, leaving the alert open.
		JSONObject getBackJson=HttpClass.WebReturnDelegate(requsetText,this,"BuyBuyCoinServer");
		Debug.Log("BuyBuyCoinServer >>>>>> "+requsetText);
		if(getBackJson==null)
		{
			yield break;
		}
		
		
		// Refreshes basic player data, then updates the purchase counter that the next
		// BuyEventConfirm uses for price and remaining count.
		LoadData.LoadBasic(getBackJson["basic"].Array);
		PlayerConfig.UserBasic.buy_coin_times =int.Parse( getBackJson["buy_coin_times"].Str); 
		
		Destroy(UIClass.AlertObj);
		ErrorBtn(ChineseConfig.AlertOneBtn[UIClass.LanguangType][8]);
	}
	
	/// <summary>
	/// Unlike BuyCoin, this closes the confirmation before the energy request is sent, so the
	/// confirmation is gone whether or not the request succeeds.
	/// </summary>
	public void TempDelete(GameObject o)
	{
		Destroy(UIClass.AlertObj);
		StartCoroutine("buyEnergy");
	}
	
	/// <summary>
	/// Mirrors BuyBuyCoinServer against the energy endpoint. On success it refreshes basic data,
	/// stores the new buy_energy_times and shows the one-button notice.
	/// </summary>
	private IEnumerator buyEnergy()
	{
		string postString="userid="+PlayerConfig.UserID;
		string[] httpString=HttpClass.FilterPostString(BasicConfig.ClientShopApi+"/energy",postString,false);
		string requestString=string.Empty;
		
		yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0],(value)=>{requestString=value;},httpString[1],true));
		Debua.TORVEFEN(requestString,null);
		JSONObject json= HttpClass.WebReturnDelegate(requestString,this,"buyEnergy");
		if(json==null)
			yield break;
		
		LoadData.LoadBasic(json["basic"].Array);
		PlayerConfig.UserBasic.buy_energy_times=int.Parse(json["buy_energy_times"].Str);
		
		ErrorBtn(ChineseConfig.AlertOneBtn[UIClass.LanguangType][8]);
		
		yield break;
	}
	
	/// <summary>
	/// Cancel handler for TempPopup prompts. Because it replaces ClosePanel, destroying AlertObj is
	/// what closes the popup.
	/// </summary>
	public void tempCancel(GameObject o)
	{
		Destroy(UIClass.AlertObj);
	}
	
	/// <summary>
	/// Recharge handler. Outside the Main scene it sets UIClass.needOpenShow and loads Main; inside
	/// Main it opens the shop directly.
	/// </summary>
	public void openShopPopWindow(GameObject o)
	{
		Destroy(UIClass.AlertObj);
		if(!Application.loadedLevelName.Equals("Main"))
		{
			// && binds tighter than ||, so needOpenShow becomes false for a level 10 player
			// without the isOpenedJJC key or a level 20 player without the isOpenedYZ key. For
			// example, level 20 with isOpenedYZ already saved gives true.
			if(!PlayerPrefs.HasKey(PlayerConfig.UserBasic.user_id+"isOpenedJJC")&&
				int.Parse(PlayerConfig.UserBasic.user_level)==10 ||
				!PlayerPrefs.HasKey(PlayerConfig.UserBasic.user_id+"isOpenedYZ")&&
				int.Parse(PlayerConfig.UserBasic.user_level)==20)
			{
				UIClass.needOpenShow=false;
			}
			else
				UIClass.needOpenShow =true;
			Application.LoadLevel("Main");
		}
		else{
			MainSceneContoller.Instance.showShop();
		}
	}
	
	/// <summary>
	/// Checks diamonds against the bag expansion charge before calling the server. When the player
	/// is short, a two-button recharge prompt with openShopPopWindow as confirm takes the closed
	/// prompt's place in AlertObj.
	/// </summary>
	public void BuyBag(GameObject go)
	{
		Destroy(UIClass.AlertObj);
		if(int.Parse(PlayerConfig.UserBasic.user_diamond)>=int.Parse(SystemConfig.ChargesInfo.BagExpansion))
		{
			StartCoroutine("BuyBagServer");
		}	
		else
		{
			UIClass.AlertObj=ErrorTwoBtn(ChineseConfig.AlertTwoBtn[UIClass.LanguangType][2],openShopPopWindow);
		}
	}
	
	private IEnumerator BuyBagServer()
	{
		string postString= "userid="+PlayerConfig.UserID;
		string[] HttpParame=HttpClass.FilterPostString(BasicConfig.ClientBagApi+"/buy",postString,false);
		string requsetText=string.Empty;
		
		yield return  StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0],(value)=>{requsetText=value;},HttpParame[1],true));
		JSONObject getBackJson=HttpClass.WebReturnDelegate(requsetText,this,"BuyBagServer");
		UIClass.Nornetro("Enlarge >>>>>> "+requsetText);
		if(getBackJson==null)
		{
			yield break;
		}
		
		// Unlike the coin and energy flows, this response's error number is checked. 0 refreshes
		// basic data and shows the notice; anything else shows the server's msg text.
		if(getBackJson["error"].Number==0)
		{
			LoadData.LoadBasic(getBackJson["basic"].Array);
			ErrorBtn(ChineseConfig.AlertOneBtn[UIClass.LanguangType][8]);
		}
		else
			ErrorBtn(getBackJson["msg"].Str);
	}
}

/*
 * Runs the boss challenge panel for Bossmassage, which must be set before Start. Start fills
 * localized labels, wires the quit, team and challenge buttons, and then calls Bind. Bind selects
 * team 1. From the unlock rule it either shows the unlock text with the challenge button greyed
 * out, or lays out the stage's drops. Picking a team rebuilds its icons, power total and leader
 * skill, and stores the team number in UIClass.currentTeamIndex. A challenge checks the remaining
 * attempts and may offer a ticket. A coroutine then posts the stage entry and, on success, loads
 * the battle data and opens a loading screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;
/// <summary>
/// 邪神挑战  选择预设类
/// </summary>
public class BossTiaoZhanControlls : MonoBehaviour {
	public UIEventListener Btn_quit,Btn_Tiaozhan;
	public UISprite BossIcon;  //图片
	public UILabel BossNames;  //名字
	public GameObject JiesuoObj;	//解锁显示对象
	public GameObject AwardObj;	//奖励显示对象
	public UILabel tiaojianLbl;	/*解锁条件*/
	public UILabel LadderSkillName,LadderSkillDes;
	public UILabel Zhandouli,LadderSkillLbl;
	public UISprite TeamNums;
	/// <summary>
	/// These button objects must be named "1" to "4". ChangeTeam parses the name as the team number
	/// and uses that number minus 1 to index lightbutton.
	/// </summary>
	public UIEventListener[] TeamId;
	public GameObject TeamPanel;
	
	public SystemStruct.BossTiaozhan Bossmassage;

	private int currentTeamNo;
	private GameObject loadingclose;
	private GameObject AllTk;
	/// <summary>
	/// Only ShowUseJuan sets this, and nothing here resets it. After a ticket is chosen once, every
	/// later request from this panel sends tickets=1.
	/// </summary>
	private bool UseTickets;
	
	private List<GameObject> teampetlist = new List<GameObject>();
	
	private string[] lightbutton = {"004_xiaoduiA_1","004_xiaoduiB_1","004_xiaoduiC_1","004_xiaoduiD_1"};
	private string[] darkbutton = {"004_xiaoduiA_2","004_xiaoduiB_2","004_xiaoduiC_2","004_xiaoduiD_2"};
	
	/*队伍默认加载 1*/
	void Start()
	{
		LadderSkillLbl.text = ChineseConfig.AlertTitle[UIClass.LanguangType][1];
		JiesuoObj.transform.FindChild("tips").GetComponent<UILabel>().text = ChineseConfig.NewActStage[UIClass.LanguangType][2];
		AwardObj.transform.FindChild("Label").GetComponent<UILabel>().text = ChineseConfig.StageLbl[UIClass.LanguangType][2];
		Btn_quit.onClick = Quit;
		foreach(UIEventListener go in TeamId)
		{
			go.onClick = ChangeTeam;
		}
		Btn_Tiaozhan.onClick = PadunTianzhan;
		Bind();
	}

	/*退出*/
	void Quit(GameObject go)
	{
		Destroy(gameObject);
	}

	/*1025绑定一系列信息*/
	void Bind()
	{
		BossIcon.spriteName = Bossmassage.BossIcon;
		BossNames.text = Bossmassage.BossName;
		// Team 1 is selected before the unlock check, so its members show even on a locked boss.
		ChangeTeam(TeamId[0].gameObject);
		bool a = false;
		// a is true only for unlock type "2" when Unlick_param is a stage id found in the stage
		// history.
		if(PlayerConfig.StageHistory.ContainsKey(Bossmassage.Unlick_param)&& Bossmassage.Unlock_Type == "2")
			a=true;
		// The boss is locked when type "1" asks for a higher level than the player's (param "20"
		// against level "15" locks it), or when a type "2" stage is not cleared. Any other type
		// counts as unlocked.
		if((Bossmassage.Unlock_Type == "1"&& int.Parse(Bossmassage.Unlick_param)>int.Parse(PlayerConfig.UserBasic.user_level))||(Bossmassage.Unlock_Type == "2"&&!a))
		{
			JiesuoObj.SetActive(true);
			AwardObj.SetActive(false);
			Btn_Tiaozhan.GetComponent<Collider>().enabled = false;
			Btn_Tiaozhan.GetComponent<UISprite>().spriteName = "004_anniu26";
			tiaojianLbl.text = Bossmassage.StageDes;
			
		}else
		{
			JiesuoObj.SetActive(false);
			AwardObj.SetActive(true);
			AddAward();
		}
	}
	/*加载奖励物品*/
	void AddAward()
	{
		List<string> ItemList = SystemConfig.StageDropTable[Bossmassage.stageid] as List<string>;
		if(ItemList!=null)
		{
			int count = 0; //最多显示6个
			if(ItemList.Count>6)
			{
				count = 6;
			}else
			{
				count = ItemList.Count;
			}
			for(int i =0;i<count;i++)
			{
				GameObject _item = NGUITools.AddChild(AwardObj,NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
				_item.GetComponent<TipItem>().BindIcon(ItemList[i],0);
				// At most six drops are placed in a grid four wide, at x = -80 + (i%4)*60 and y =
				// 15 - (i/4)*60. The sixth drop (i=5) sits at (-20, -45).
				_item.transform.localPosition = new Vector3(-80+i%4*60,15-i/4*60,0);
				_item.GetComponent<UIPanel>().depth = 82;
				//1030 修改
				_item.GetComponent<TipItem>().SuiPianTitle.transform.localScale = new Vector3(0.6f,0.6f,1f);
				_item.GetComponent<TipItem>().SuiPianTitle.transform.localPosition = new Vector3(9,9,0);
				_item.GetComponent<TipItem>().spIcon.gameObject.transform.localScale = new Vector3(0.6f,0.6f,1f);
				_item.GetComponent<TipItem>().btnShowPetTip.gameObject.transform.localScale = new Vector3(0.46f,0.46f,1f);
			}
		}
	}
	
	
	
	/*队伍切换->包括队伍武力，队伍成员显示*/
	void ChangeTeam(GameObject go)
	{
		foreach(GameObject pet in teampetlist)
		{
			Destroy(pet);
		}
		teampetlist.Clear();
		/*清空*/
		currentTeamNo = int.Parse(go.name);
		TeamId[0].gameObject.GetComponent<UISprite>().spriteName = darkbutton[0];
		TeamId[1].gameObject.GetComponent<UISprite>().spriteName = darkbutton[1];
		TeamId[2].gameObject.GetComponent<UISprite>().spriteName = darkbutton[2];
		TeamId[3].gameObject.GetComponent<UISprite>().spriteName = darkbutton[3];
		int i = int.Parse(go.name);
		string _teamNO = go.name;
		go.GetComponent<UISprite>().spriteName = lightbutton[i-1];
		TeamNums.spriteName = "004_di2." + _teamNO;
		TeamNums.MakePixelPerfect();/*根据图片像素计算大小*/
		int index = 0;
		int TeamPetZhanli = 0;
		List<PlayerStruct.PetTeam> _petteamlist = PlayerConfig.UserPetTeamList[_teamNO] as List<PlayerStruct.PetTeam>;
		// A team without a leader, or without members (no list), shows no leader skill, and an
		// empty team's power shows 0.
		LadderSkillName.text = string.Empty;
		LadderSkillDes.text = string.Empty;
		if(_petteamlist != null && _petteamlist.Count > 0)
		{
			foreach(PlayerStruct.PetTeam petteam in _petteamlist)
			{
				// Each member's Fight string is parsed and added to the power total. The leader
				// (Leader == 1) also sets the skill labels, which stay empty when its
				// passive_skill parses to 0.
				PlayerStruct.Pet _cuPet = (PlayerStruct.Pet)PlayerConfig.UserPetList[petteam.AutoPetID];
				TeamPetZhanli+=int.Parse(_cuPet.Fight);
				if(int.Parse(petteam.Leader)==1)
				{
					SystemStruct.Pet _sysCupet = (SystemStruct.Pet)SystemConfig.PetTable[_cuPet.PetID];/*获取队长的id,再获取队长的信息*/
					if(int.Parse(_sysCupet.passive_skill)!=0)
					{
						SystemStruct.StateProperty state = (SystemStruct.StateProperty)SystemConfig.StateTable[_sysCupet.passive_skill];
						LadderSkillName.text = state.state_name;
						LadderSkillDes.text = state.state_desc;
						
					}else
					{
						LadderSkillName.text = string.Empty;
						LadderSkillDes.text = string.Empty;
					}
				}
				GameObject pet = NGUITools.AddChild(TeamPanel,NetworkResources.GetInstance().UIBundle.LoadAsset("PetIcon",typeof(GameObject))as GameObject);
				pet.transform.localScale = new Vector3(0.9f,0.9f,1f);
				pet.GetComponent<UIPetIcon>().ClearStateAndLock = true;
				pet.GetComponent<UIPetIcon>().Pet = _cuPet;
				pet.GetComponent<UIPetIcon>().DisablePressAction = true;
				pet.GetComponent<UIPetIcon>().SetPetInfo();
				pet.transform.localPosition = new Vector3(-160+index*105,0,0);
				pet.name = "pet"+ (index+1);
				teampetlist.Add(pet);
				index++;
			}
		}
		Zhandouli.text = TeamPetZhanli.ToString();
		UIClass.currentTeamIndex = currentTeamNo; 
	}
	
	
	/*堕天挑战1405*/
	void PadunTianzhan(GameObject go)
	{
		// With no attempts left, holding item "50010" with an amount above 0 opens a two-button
		// alert that shows the amount, and its confirm runs ShowUseJuan. Otherwise an error alert
		// shows and no request is sent.
		if(int.Parse(UIClass.BossRestTimes)<=0)
		{
			if(PlayerConfig.UserItemList.ContainsKey("50010"))
			{
				PlayerStruct.Item  _tickets = (PlayerStruct.Item)PlayerConfig.UserItemList["50010"];
				if(int.Parse(_tickets.Amount)>0)
				{
					AllTk = AlertController.ErrorTwoBtn(string.Format(ChineseConfig.ActivityTips[UIClass.LanguangType][3],_tickets.Amount),ShowUseJuan,null);
				}else
				{
					AlertController.ErrorBtn(ChineseConfig.NewActStage[UIClass.LanguangType][1]);
				}
			}else
			{
				AlertController.ErrorBtn(ChineseConfig.NewActStage[UIClass.LanguangType][1]);
			}
			return;
		}else if(UIClass.BossUseTickets)
		{
			ShowUseJuan(null);
		}else
		{
			StartCoroutine("BossTiaozhan");
		}
		
	}
	/*是否使用券提示窗口*/
	void ShowUseJuan(GameObject go)
	{
		UseTickets = true;
		Destroy(AllTk);
		StartCoroutine("BossTiaozhan");
	}
	
	/*开始挑战*/
	IEnumerator BossTiaozhan()
	{ /*stageid:Boss扫荡关卡id*/
		// The button takes no touch while the request is sent, so the entry is posted once.
		Btn_Tiaozhan.GetComponent<Collider>().enabled = false;
		string postString = string.Empty;
		if(UseTickets)
		{
			postString = "userid="+PlayerConfig.UserID+"&stageid="+Bossmassage.stageid+"&battle_type=boss&battle_id="+Bossmassage.Id+"&tickets=1";
		}else
		{
			postString = "userid="+PlayerConfig.UserID+"&stageid="+Bossmassage.stageid+"&battle_type=boss&battle_id="+Bossmassage.Id;
		}
		// FilterPostString returns the URL in [0] and the post body in [1]. The callback stores
		// the response text once the request ends.
		string[] httpParams = HttpClass.FilterPostString(BasicConfig.ClientStageApi+"/entry",postString,false);
		string resultText = string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(httpParams[0],(value)=>
		{
			resultText = value;
		},httpParams[1],true,null));
		Debug.Log("ladder data>>>>>>>>"+resultText);
		JSONObject result = HttpClass.WebReturnDelegate(resultText,this,"BossTiaozhan");
		// When WebReturnDelegate returns null, the coroutine ends without entering the battle.
		if(result == null)
		{
			yield break;
		}
		//记录数据变化
		UIClass.CurrentMoney = int.Parse(PlayerConfig.UserBasic.user_coins);
		UIClass.CurrentEXP = int.Parse(PlayerConfig.UserBasic.current_exp);
		UIClass.CurrentUserLV = int.Parse(PlayerConfig.UserBasic.user_level);
		
		UIClass.NewActFresh = true;
		LoadData.LoadStageEntry(result,false);
		LoadData.InitFightTeamPropertyList(currentTeamNo);
		UIClass.GameMethod = SystemStruct.GameMethod.BossAndRandom;
		
		Debug.LogError("UIClass.CurrentMoney="+UIClass.CurrentMoney);
		// The loading screen is added only once, under the panel's parent, at z -1500 with
		// ScenesID 2.
		if(loadingclose == null)
		{
			loadingclose = NGUITools.AddChild(gameObject.transform.parent.gameObject,NetworkResources.GetInstance().UIBundle.LoadAsset("UILoadingClose") as GameObject);
			loadingclose.transform.localPosition = new Vector3(0,0,-1500);
			loadingclose.GetComponent<UILoading>().ScenesID = 2;
		}
	}
}

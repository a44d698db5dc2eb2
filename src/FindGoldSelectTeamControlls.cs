/*
 * Runs the treasure-hunt team panel for the fight in findStype, which must be set before Start.
 * Bind shows the stage's stage_rest sprite as the map, selects team 1 and always lays out up to
 * six of the stage's drops. Switching teams rebuilds the member icons, sums their power, shows the
 * leader skill and sets UIClass.currentTeamIndex. Pressing challenge posts a treasure entry for
 * the stage. On success it loads the battle data for the chosen team and adds a loading screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;
/// <summary>
/// 寻宝  选择队伍类
/// </summary>
public class FindGoldSelectTeamControlls : MonoBehaviour {
	public UIEventListener Btn_quit,Btn_Tiaozhan;
	public GameObject AwardObj;	//奖励显示对象
	public UILabel LadderSkillName,LadderSkillDes;
	public UILabel Zhandouli;
	public UISprite TeamNums;		/*选择队伍编号spreit*/
	/// <summary>
	/// These button objects must be named "1" to "4". ChangeTeam parses the name as the team number
	/// and uses that number minus 1 to index lightbutton.
	/// </summary>
	public UIEventListener[] TeamId;/*队伍选择按钮*/
	public GameObject TeamPanel;/*队伍信息容器*/
	
	public PlayerStruct.FindGoldFight findStype;//根据此变量，确认相应信息，
	public UISprite MapIcon;//场景图
	public UILabel TipLbl,LeaderLbl;
	
	private int currentTeamNo;/*标志当前队伍编号*/
	private GameObject loadingclose;//
	private GameObject AllTk;
	private bool UseTickets;
	
	/*加载出来的信息*/
	private List<GameObject> teampetlist = new List<GameObject>();

	//选择队伍按钮 文件资源
	private string[] lightbutton = {"004_xiaoduiA_1","004_xiaoduiB_1","004_xiaoduiC_1","004_xiaoduiD_1"};
	private string[] darkbutton = {"004_xiaoduiA_2","004_xiaoduiB_2","004_xiaoduiC_2","004_xiaoduiD_2"};
	
	/*队伍默认加载 1*/
	void Start()
	{

		Btn_quit.onClick = Quit;
		foreach(UIEventListener go in TeamId)
		{
			go.onClick = ChangeTeam;
		}
		Btn_Tiaozhan.onClick = PadunTianzhan;
		//1030 宝冢关卡数量
		TipLbl.text = ChineseConfig.StageLbl[UIClass.LanguangType][2];
		LeaderLbl.text = ChineseConfig.DesLbl[UIClass.LanguangType][5];
		Bind();
	}
	
	/*退出*/
	void Quit(GameObject go)
	{
		Destroy(gameObject);
	}
	
	/*有停留对象*/
	void Bind()
	{
		// The stage is looked up by findStype.stage_id, and AddAward uses the same id in the drop
		// table.
		SystemStruct.Stage stage = (SystemStruct.Stage)SystemConfig.StageList[findStype.stage_id];
		MapIcon.spriteName = stage.stage_rest;
		MapIcon.MakePixelPerfect();
		ChangeTeam(TeamId[0].gameObject);

		AwardObj.SetActive(true);
		AddAward();
	}
	/*加载奖励物品*/
	void AddAward()
	{
		List<string> ItemList = SystemConfig.StageDropTable[findStype.stage_id] as List<string>;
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
				// The drops sit in a grid four wide, 60 apart. The fifth drop (i=4) wraps to the
				// second row at (-80, -45).
				_item.transform.localPosition = new Vector3(-80+i%4*60,15-i/4*60,0);
				_item.GetComponent<UIPanel>().depth = 82;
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
		// A team without a leader, or without members (no list), shows no leader skill.
		LadderSkillName.text = string.Empty;
		LadderSkillDes.text = string.Empty;
		if(_petteamlist != null && _petteamlist.Count > 0)
		{
			foreach(PlayerStruct.PetTeam petteam in _petteamlist)
			{
				PlayerStruct.Pet _cuPet = (PlayerStruct.Pet)PlayerConfig.UserPetList[petteam.AutoPetID];
				// Fight strings are parsed and summed. Members of 1200, 900 and 800 give 2900 in
				// Zhandouli.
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
				// Icons step 105 to the right from x = -160, so the fourth member sits at x = 155.
				pet.transform.localPosition = new Vector3(-160+index*105,0,0);
				pet.name = "pet"+ (index+1);
				teampetlist.Add(pet);
				index++;
			}
		}
		Zhandouli.text = TeamPetZhanli.ToString();
		// StartToFinght builds the fight team from currentTeamNo, which this same selection sets.
		UIClass.currentTeamIndex = currentTeamNo; 
	}
	
	
	void PadunTianzhan(GameObject go)
	{
		// There is no attempt or ticket check here. The button takes no touch while the request
		// is sent.
		Btn_Tiaozhan.GetComponent<Collider>().enabled = false;
		StartCoroutine("StartToFinght");
	}
	
	/*开始挑战*/
	IEnumerator StartToFinght()
	{/*id是检索ID*/
		// The body names the stage and the fight id with battle_type=treasure, and it never
		// carries a ticket flag.
		string postString = "userid="+PlayerConfig.UserID+"&stageid="+findStype.stage_id+"&battle_type=treasure&battle_id="+findStype.id;
		string[] httpParams = HttpClass.FilterPostString(BasicConfig.ClientStageApi+"/entry",postString,false);
		string resultText = string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(httpParams[0],(value)=>
		{
			resultText = value;
		},httpParams[1],true,null));
		Debug.Log("ladder data>>>>>>>>"+resultText);
		JSONObject result = HttpClass.WebReturnDelegate(resultText,this,"StartToFinght");
		// A null result ends the coroutine without entering the battle.
		if(result == null)
		{
			yield break;
		}
		// The entry is loaded here before coins, exp and level are read into UIClass.
		LoadData.LoadStageEntry(result,false);
		UIClass.CurrentMoney = int.Parse(PlayerConfig.UserBasic.user_coins);
		UIClass.CurrentEXP = int.Parse(PlayerConfig.UserBasic.current_exp);
		UIClass.CurrentUserLV = int.Parse(PlayerConfig.UserBasic.user_level);
		LoadData.InitFightTeamPropertyList(currentTeamNo);
		UIClass.GameMethod = SystemStruct.GameMethod.FindGold;

		// Each successful entry adds a new loading screen under the panel's parent, with ScenesID
		// 2.
		GameObject loadingclose = NGUITools.AddChild(gameObject.transform.parent.gameObject,NetworkResources.GetInstance().UIBundle.LoadAsset("UILoadingClose") as GameObject);
		loadingclose.GetComponent<UILoading>().ScenesID = 2;
	}
}

/*
 * Holds client-wide game state as static fields: flags, current stage and map, audio settings and
 * session lists shared by the other game classes. It also gives helpers that spawn UI prefabs,
 * read level thresholds from the config tables, map model names to animator names, count stage
 * stars and add up refit bonuses. resetAllParams puts much of this state and PlayerConfig back to
 * their starting values. The other types are RequestState, which pairs a WebRequest with an error
 * message, and WebError, which restarts a named coroutine on another component either at once or
 * on click. RushPrefabScript only holds label and list references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIClass : MonoBehaviour
{
	
	public const string NewbieStagePlayer1PetLevel = "1";
	
	public static int LanguangType = 1;
	
	public static bool IsNeedShowCode = true;
	
	public static Hashtable AllNotification = new Hashtable();
	
	public static int NowAwardAmount = 0;
	
	public static bool NeedFresh = true;
	
	public static int ErrorCode = 0;
	
	public static string ItemGetId;
	
	public static bool IsInitSystemData = false;
	
	public static string SevenDaysQianDaoTime;
	
	public static string EveryMontQianDaoTime;
	
	public static string OnlineAwardTime;
	
	public static bool CanOpenMail;
	
	public static string LoginScene = "login";
	
	
	 /// <summary>
	 /// The getter returns only the cached _TimeScale and never asks TimeScaleState. Assign through
	 /// this property rather than _TimeScale, or TimeScaleState.changeState is never called and the
	 /// two values drift apart.
	 /// </summary>
	 public static float TimeScale
	 {
	 	get
	 	{
	 		return _TimeScale;
	 	}
	 	set
	 	{
	 		
	 		_TimeScale = value;
	 		
	 		TimeScaleState.GetInstance().changeState(_TimeScale);
	 		
	 	}
	 }
	 
	 private static float _TimeScale = 1f;
	 
	 
	 
	/// <summary>
	/// Does nothing when no object is tagged "UIParent". Otherwise it adds a "UILoadingClose"
	/// instance from the UI bundle under that root and passes ScenesID, 2 by default, to its
	/// UILoading component.
	/// </summary>
	public static void LoadingClose(int ScenesID = 2)
	{
		
		GameObject UIRoot = GameObject.FindWithTag("UIParent");
		
		if(UIRoot)
		{
			
			
			GameObject _load_obj = NGUITools.AddChild(UIRoot, NetworkResources.GetInstance().UIBundle.LoadAsset("UILoadingClose") as GameObject);
			UILoading _uiload = _load_obj.GetComponent<UILoading>();
			_uiload.ScenesID = ScenesID;
			
		}
		
	}
	
	
	public static float stageMapWith = 1140f;
	
	public static float stageMapHeight = 640f;
	
	public static float yzstageMapWith = 1140f;
	
	/// <summary>
	/// The yz map shares the 1140 width but is 2560 tall, against 640 for the stage map.
	/// </summary>
	public static float yzstageMapHeight = 2560f;
	 
	
	
	/// <summary>
	/// One switch drives both the music and sound flags together. Both are written to PlayerPrefs
	/// under the same keys that the MusicActive and AudioActive initializers read, so the choice
	/// persists across launches. When turning on, the track depends on the loaded scene: "Fight"
	/// calls PlayFight(null) and every other scene calls PlayMain.
	/// </summary>
	public static void MusicSwitch(bool on_off)
	{
		if(on_off)
		{
			
			MusicActive = 1;
			
			PlayerPrefs.SetInt("MusicActive", MusicActive);
			
			AudioActive = 1;
			
			PlayerPrefs.SetInt("AudioActive", AudioActive);
			
			if(Application.loadedLevelName == "Fight")
			{
				MusicController.Instance.PlayFight(null);
			}
			else
			{
				MusicController.Instance.PlayMain();
			}
			
			
			
		}
		else
		{
			MusicActive = 0;
			
			PlayerPrefs.SetInt("MusicActive", MusicActive);
			
			AudioActive = 0;
			
			PlayerPrefs.SetInt("AudioActive", AudioActive);
			
			MusicController.Instance.Stop();
			
		}
	}
	
	
	
	/// <summary>
	/// Loads the prefab by name from the UI bundle, instantiates it and parents it under transP.
	/// Setting transform.parent keeps the world position, so scale and local position are reset
	/// afterwards to put the object at the parent's origin at unit scale.
	/// </summary>
	public static GameObject GenerateCurrentObj(string prefName, Transform transP)
	{
		GameObject o = NetworkResources.GetInstance().UIBundle.LoadAsset(prefName, typeof(GameObject)) as GameObject;
		GameObject obj = GameObject.Instantiate(o) as GameObject;
		
		obj.transform.parent = transP;
		
		obj.transform.localScale = Vector3.one;
		
		obj.transform.localPosition = Vector3.zero;
		
		return obj;
	}
	
	public static GameObject GenerateCurrentObj(UnityEngine.Object o, Transform transP)
	{
		
		// If o is not a GameObject, the as-cast yields null and the next line throws
		// NullReferenceException.
		GameObject obj = GameObject.Instantiate(o) as GameObject;
		
		obj.transform.parent = transP;
		
		obj.transform.localScale = Vector3.one;
		
		obj.transform.localPosition = Vector3.zero;
		
		return obj;
	}
	
	
	/// <summary>
	/// 用于输出游戏日志 ~
	/// </summary>
	/// <param name='bugInfo'>
	/// Bug info.
	/// </param>
	public static void Yululu(string bugInfo)
	{
		// Adds the "YULULU : " prefix and passes null as the second argument.
		Debua.WANGHUAN("YULULU : " + bugInfo, null);
	}
	
	/// <summary>
	/// 用于输出游戏 错误日志~
	/// </summary>
	/// <param name='bugInfo'>
	/// Bug info.
	/// </param>
	public static void YululuError(string bugInfo)
	{
		
	}
	
	/// <summary>
	/// Writes a network trace to the debug log.
	/// </summary>
	public static void Nornetro(string info)
	{
		Debua.TORVEFEN(info);
	}
	
	//新手副本相关内容
	public static int[] NewbieStageList = new int[]{1187, 1288, 1375, 1301};
	
	public static string[] NewbieStagePlayer1Team = new string[]{"10271", "10270", "10272"};
	
	
	//角色动拍相关内容
	public static List<string> UIModelAnimationHeavy = new List<string>(new string[]{
			"YZ_ZD_004_GSP",
			"YZ_ZD_005_GSP", 
			"YZ_ZD_006_GSP", 
			"YZ_ZD_087_GSP"
		});
	/// <summary>
	/// These three lists decide GetModelAnimatorName's result. It checks heavy first, then medium,
	/// then 5-star.
	/// </summary>
	public static List<string> UIModelAnimationMedium = new List<string>(new string[]{
			"YZ_ZD_052_STD",
			"YZ_ZD_091_GSQ",
			"YZ_ZD_092_GSQ",
			"YZ_ZD_047_SD",
			"YZ_ZD_101_GSQ",
			"YZ_ZD_042_GSQ",
			"YZ_ZD_033_GSQ",
			"YZ_ZD_034_GSQ",
			"YZ_ZD_038_GSQ",
			"YZ_ZD_079_STD",
			"YZ_ZD_080_STD",
			"YZ_ZD_081_STD",
			"YZ_ZD_096_GSQ",
			"YZ_ZD_104_QT",
			"YZ_ZD_007_GSQ",
			"YZ_ZD_008_GSQ",
			"YZ_ZD_009_GSQ",
			"YZ_ZD_088_GSQ",
			"YZ_ZD_010_STD",
			
			
			"YZ_ZD_014_GSJJQ",
			"YZ_ZD_019_STD",
			"YZ_ZD_020_STD",
			"YZ_ZD_021_GSP",
			"YZ_ZD_022_GSP",
			"YZ_ZD_023_SD",
			"YZ_ZD_024_SD",
			"YZ_ZD_025_GJ",
			"YZ_ZD_026_GJ",
			"YZ_ZD_084_STD",
			"YZ_ZD_094_QT",
			"YZ_ZD_093_QT",
			"YZ_ZD_105_QT",
			"YZ_ZD_095_QT",
			"YZ_ZD_097_GSJJQ",
			"YZ_ZD_090_GSQ",
			"YZ_ZD_089_GSQ",
			"YZ_ZD_067_QT",
			"YZ_ZD_070_QT",
			"YZ_ZD_071_QT",
			"YZ_ZD_072_QT",
			"YZ_ZD_053_GSP",
			"YZ_ZD_055_QT",
			"YZ_ZD_056_QT",
			"YZ_ZD_069_QT"
		});
	public static List<string> UIModelAnimation5Star = new List<string>(new string[]{
			"YZ_ZD_061_GSQ", 
			"YZ_ZD_062_GSQ", 
			"YZ_ZD_082_GSQ", 
			"YZ_ZD_083_GSQ", 
			"YZ_ZD_085_STD", 
			"YZ_ZD_102_GSQ", 
			"YZ_ZD_103_GSQ", 
			"YZ_ZD_098_GSQ", 
			"YZ_ZD_065_GJ"
		});
	//修改部分特战舰的装备位置
	public static List<Vector3> UIModelAnimationHeavyWeaponPOS = new List<Vector3>(new Vector3[]{
			new Vector3(0.01277019f, 0.0159907f, 0.003321617f),
			new Vector3(0.01376637f, 0.01731595f, 0.003442627f),
			new Vector3(0.01496316f, 0.02172386f, 0.005672213f),
			new Vector3(0.01471206f, 0.0245423f, 0.003364197f),
		});
	/// <summary>
	/// Holds four rotations, the same count as the four positions above and the four names in
	/// UIModelAnimationHeavy.
	/// </summary>
	public static List<Vector3> UIModelAnimationHeavyWeaponROT = new List<Vector3>(new Vector3[]{
			new Vector3(0f, 0f, 0f),
			new Vector3(-1.060547f, -11.91818f, -2.632568f),
			new Vector3(-0.428833f, -9.965271f, -2.903687f),
			new Vector3(1.213153f, -21.29587f, -91.23953f),
		});
	
	
	
	/// <summary>
	/// Returns the session state of UIClass and PlayerConfig to its starting values. Collections
	/// are cleared in place, so other code holding a reference sees them empty, while structs like
	/// UserBasic and WarshipInfo are replaced with new instances. WarshipContoller.Instance is
	/// dropped. MusicActive, AudioActive, TimeScale, currentTeamIndex and the guild and PvE lists
	/// are not touched.
	/// </summary>
	public static void resetAllParams()
	{
		CurrentStageFirstClear = false;
		
		CurrentStageClearID = string.Empty;
		
		// The map goes back to the one a fresh launch starts on (CurrentMapID's initializer).
		CurrentMapID = 1054;
		
		// NewbieStageList[0] is 1187, the same value CurrentStageID starts with.
		CurrentStageID = NewbieStageList[0];
		
		CurrentStageFirstClear = false;
		
		CurrentStageClearID = string.Empty;
		
		SubLevelSuccess = 0;
		
		CurrentStageDropItem.Clear();
		
		CurrentMoney = 0;
		
		CurrentEXP = 0;
		
		CurrentUserLV = 0;
		
		FinishStageEXP = string.Empty;
		
		petList.Clear();
		
		itemList.Clear();
		
		currentYuanZhengTeamIndex = 0;
		
		SelfTotalPvpTimes = 0;
		
		ActivityEnergy12 = true;
		
		ActivityEnergy18 = true;
		
		EnableBindAccount = false;
		
		GameMethod = SystemStruct.GameMethod.Stage;
		
		WarshipContoller.Instance = null;
		
		PlayerConfig.WarshipStatusTable.Clear();
		
		PlayerConfig.UserID = string.Empty;
		
		PlayerConfig.ClientKey = string.Empty;
		
		PlayerConfig.UserName = string.Empty;
		
		PlayerConfig.PassWord = string.Empty;
		
		PlayerConfig.UserMobile = string.Empty;
		
		PlayerConfig.ServerID = string.Empty;
		
		PlayerConfig.onlineBonus.Clear();
		
		PlayerConfig.EvertMonthqiandao = false;
		
		PlayerConfig.SevenDaysQiandaoAward.Clear();
		
		PlayerConfig.SevenMonthQiandao = false;

		PlayerConfig.EveryMongthQiandaoAward.Clear();
		
		PlayerConfig.MonthDays = 0;
		
		PlayerConfig.SevenDays = 0;
		
		PlayerConfig.MonthToday = string.Empty;
		
		PlayerConfig.SevenToday = string.Empty;
		
		PlayerConfig.AllPaiHang.Clear();
		
		PlayerConfig.MyPaiHangInfo = new PlayerStruct.ListBangInfo();
		
		PlayerConfig.MyAllPaiHangList = new int[10];
		
		PlayerConfig.IsNeedSelect.Clear();
		
		PlayerConfig.ServerName = string.Empty;
		
		PlayerConfig.ServerHost = string.Empty;
		
		PlayerConfig.UserBasic = new PlayerStruct.PlayerInfo();
		
		PlayerConfig.UserPetList.Clear();
		
		PlayerConfig.UserPetTeamList.Clear();
		
		PlayerConfig.PetCountList.Clear();

		
		PlayerConfig.UserPetAutoIDInTeam.Clear();
		
		PlayerConfig.UserItemList.Clear();
		
		PlayerConfig.UserRefitList.Clear();
		
		PlayerConfig.StageHistory.Clear();
		
		PlayerConfig.MapStarBonusHistory.Clear();
		
		PlayerConfig.UserInviteBonusList.Clear();
		
		PlayerConfig.FightList.Clear();
		
		PlayerConfig.AwardList.Clear();
		
		PlayerConfig.AwardBonusList.Clear();
		
		PlayerConfig.MailList.Clear();
		
		PlayerConfig.MailBonusList.Clear();
		
		PlayerConfig.UserMailList.Clear();
		
		PlayerConfig.Player2PetTable.Clear();
		
		PlayerConfig.Player2RefitTable.Clear();
		
		PlayerConfig.Player2FightList.Clear();
		
		PlayerConfig.WarshipInfo = new PlayerStruct.WarshipInfo();
		
		PlayerConfig.WarshipStatusTable.Clear();
		
		PlayerConfig.WarshipTable.Clear();
		
		PlayerConfig.StageRaidsTable.Clear();
	}
	
	
	/// <summary>
	/// Walks PvpTable in order and keeps the last entry whose limit is at or below rankValue, so
	/// the result is the highest tier reached only if the table is in ascending order. With limits
	/// 0, 100 and 300 and rankValue 150, the loop ends on the 100 entry. If no limit is met, a
	/// freshly constructed PvpLevel is returned. A non-numeric limit makes int.Parse throw
	/// FormatException.
	/// </summary>
	public static SystemStruct.PvpLevel GetCurrentLadderLevel(int rankValue)
	{
		SystemStruct.PvpLevel level = new SystemStruct.PvpLevel();
		
		foreach(SystemStruct.PvpLevel item in SystemConfig.PvpTable)
		{
			if(rankValue >= int.Parse(item.limit))
			{
				level = item;
			}
		}
		
		return level;
	}
	
	
	/// <summary>
	/// Tests each VipTable key against the spend and keeps the last qualifying key in the
	/// Hashtable's enumeration order, which is not sorted by key. vipLevel starts at 1, so key 1 is
	/// looked up when nothing qualifies. The keys must be boxed ints, or the foreach cast throws.
	/// </summary>
	public static SystemStruct.VIP GetCurrentViprLevel(int currentSpendMoney)
	{
		int vipLevel = 1;
		
		foreach(int key in SystemConfig.VipTable.Keys)
		{
			Debug.Log(key);
			
			SystemStruct.VIP vip = (SystemStruct.VIP)SystemConfig.VipTable[key];
			
			Debug.Log(vip.rmb_cost);
			
			if(currentSpendMoney >= int.Parse(vip.rmb_cost))
			{
				vipLevel = key;
				
				Debug.Log("Find");
			}
		}
		
		return (SystemStruct.VIP)SystemConfig.VipTable[vipLevel];
	}
	
	
	/// <summary>
	/// Names found in no list fall back to "UIModel_light".
	/// </summary>
	public static string GetModelAnimatorName(string petName)
	{
		string animatorName = "UIModel_light";
		
		if(UIModelAnimationHeavy.Contains(petName))
		{
			animatorName = "UIModel_heavy";
		}
		else if(UIModelAnimationMedium.Contains(petName))
		{
			animatorName = "UIModel_mem";
		}
		else if(UIModelAnimation5Star.Contains(petName))
		{
			animatorName = "UIModel_5Star";
		}
		
		return animatorName;
	}
	
	
	public static void addTimeNotification(string key, string title, string content, int intval, string map_id = null)
	{
		Debug.Log(title + " : " + content + " : " + intval);
	}
	
	
	/// <summary>
	/// Skipped in the macOS editor. For any other platform, "page" becomes "page?uid=U" and
	/// "page?b=1" becomes "page?b=1&amp;uid=U", where U is PlayerConfig.UserID. The address is
	/// passed to callSdkApi as "StartWebView" with an empty second argument.
	/// </summary>
	public static void ShowWebViewActivity(string url)
	{
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			// The uid is appended to the address's query, or starts one.
			MusicController.Instance.callSdkApi("StartWebView", new object[]{url + (url.Contains("?") ? "&" : "?") + "uid=" + PlayerConfig.UserID, string.Empty});
		}
	}
	
	
	/// <summary>
	/// Zeroes the daily purchase, raid and PvE counters on the cached player info, and restarts
	/// TimeCount from the current system timestamp. Only when the Main scene is loaded and
	/// isWarshipOpen is set does it call MainReturn.
	/// </summary>
	public static void ResetLocalInfoWithNextDay()
	{
		PlayerConfig.UserBasic.buy_energy_times = 0;
		
		PlayerConfig.UserBasic.buy_coin_times = 0;
		
		PlayerConfig.UserBasic.raids_times = 0;
		
		PlayerConfig.UserBasic.pve_times = 0;
		
		PlayerConfig.UserBasic.Online = "5";
		
		TimeCount = SystemTools.GetSystemTimestamp();
		
		if(Application.loadedLevelName == "Main" && isWarshipOpen)
		{
			MainSceneContoller.Instance.MainReturn();
		}
		
		Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>ischange");
	}
	
	
	/// <summary>
	/// Counts how many of the three low bits are set, so the result is 0 to 3. For example, 5
	/// (binary 101) gives 2, 7 gives 3, and 8 gives 0 because higher bits are ignored.
	/// </summary>
	public static int convertStageStarNum(int stageStar)
	{
		int starNum = 0;
		
		if((stageStar & 1) != 0)
		{
			starNum++;
		}
		
		if((stageStar & 2) != 0)
		{
			starNum++;
		}
		
		if((stageStar & 4) != 0)
		{
			starNum++;
		}
		
		return starNum;
	}
	
	
	/// <summary>
	/// Returns four slots. From the cases below, index 0 collects attack additions and index 1
	/// collects health additions, while indexes 2 and 3 are set outright. If the pet has no refit
	/// entry, the result stays all zeros. Parts whose additional_property_id is "0", additions
	/// whose type is not "1", and param codes not listed below are all skipped. RefitPartsTable and
	/// AdditionalPropertyTable must hold every id referenced, or the casts fail.
	/// </summary>
	public static List<float> GetPetRefitPart(string AutoPetID, float Hp, float Atk)
	{
		List<float> result = new List<float>();
		
		result.Add(0f);
		result.Add(0f);
		result.Add(0f);
		result.Add(0f);
		
		if(PlayerConfig.UserRefitList.ContainsKey(AutoPetID))
		{
			foreach(PlayerStruct.RefitPart part in (List<PlayerStruct.RefitPart>)PlayerConfig.UserRefitList[AutoPetID])
			{
				SystemStruct.RefitParts refitParts = (SystemStruct.RefitParts)SystemConfig.RefitPartsTable[part.PartID];
				
				if(refitParts.additional_property_id != "0")
				{
					SystemStruct.PropertyAddition addition = (SystemStruct.PropertyAddition)SystemConfig.AdditionalPropertyTable[refitParts.additional_property_id];
					
					if(addition.additional_type == "1")
					{
						switch(addition.param_1)
						{
						case "1":
							result[0] += float.Parse(addition.param_value_1);
							break;
						case "2":
							// The value is read in thousandths and floored. For Atk 1234 and value
							// 25: 1234 × 0.025 = 30.85, which floors to 30.
							result[0] += Mathf.Floor(Atk * (float.Parse(addition.param_value_1) * 0.001f));
							break;
						case "3":
							// Plain assignment, so when several parts carry code "3", the last one
							// in the list wins.
							result[2] = float.Parse(addition.param_value_1);
							break;
						case "4":
							result[1] += float.Parse(addition.param_value_1);
							break;
						case "5":
							result[1] += Mathf.Floor(Hp * (float.Parse(addition.param_value_1) * 0.001f));
							break;
						case "10":
							// Parsed as an int, then stored as a float. As with code "3", a later
							// part overwrites an earlier one.
							result[3] = int.Parse(addition.param_value_1);
							break;
						}
					}
				}
			}
		}
		
		return result;
	}
	
	//随机关卡
	
	public static List<PlayerStruct.RandomGuanqia> RanomGuanQia = new List<PlayerStruct.RandomGuanqia>();
	
	public static List<PlayerStruct.BossMassage> BossMassage = new List<PlayerStruct.BossMassage>();
	
	public static bool NewActFresh = true;
	
	public static string RestTimes = "0";
	
	public static string BossRestTimes;
	
	public static bool BossUseTickets = false;
	
	
	public static List<PlayerStruct.ScienceSetIn> ScienceSetIn = new List<PlayerStruct.ScienceSetIn>();
	
	public static Hashtable GongHuiScience = new Hashtable();
		
	public static PlayerStruct.GongHui MyGongHui = new PlayerStruct.GongHui();
	//是否管理
	public static string Is_manage = "0";
	//战争状态
	public static string War_status = "3";
	//公告
	public static string ClubGonggao = string.Empty;
	
	//定义公会成员列表
	public static List<PlayerStruct.GongHuiMember> GongHuiMem = new List<PlayerStruct.GongHuiMember>();
		
	public static List<PlayerStruct.GongHuiMember> ApplyList = new List<PlayerStruct.GongHuiMember>();
	
	public static List<string> OpponentMassage = new List<string>();
	
	public static List<string> LostOpponent = new List<string>();
	
	public static List<PlayerStruct.ShipFightNote> fightNote = new List<PlayerStruct.ShipFightNote>();
	
	public static DateTime fightOpenTime;
 	
	public static DateTime fightCloseTime;

	
	public static GameObject FightObj = null;
	
	public static Hashtable AllBounds = new Hashtable();
	
	
	public static List<PlayerStruct.Activity> activityBind = new List<PlayerStruct.Activity>();
	//每项活动的提示信息
	public static string TipDes = "";
	//活动时间
	public static string TipTimeDes = "";
	//活动obj
	public static GameObject activityObj = null;
	//是否需要打开背包
	public static bool NeedOpenBag = false;
	//是否需要打开Pve
	public static bool NeedOpenPve = false;
	//是否需要打开Pvp
	public static bool NeedOpenPvp = false;
	//巡免次数
	public static DateTime FirstJoin;
	//我的巡免总战力 + 关卡
	public static PlayerStruct.WarShipBang MyYZSelf = new PlayerStruct.WarShipBang();
	//排行榜的列表
	public static List<PlayerStruct.WarShipBang> AllYZList = new List<PlayerStruct.WarShipBang>();
	//是否可以显示巡免
	public static bool IsCanResfresh = false;
	
	//巡免次数
	public static DateTime FirstJoinPVE;
	
	public static int PveTimes = 0;
	//已经过了的时间
	public static DateTime NeedTime = new DateTime();
	
	public static List<SystemStruct.MyPveRank> MyPveList = new List<SystemStruct.MyPveRank>();
	
	public static List<SystemStruct.PveRank> PveRankList = new List<SystemStruct.PveRank>();
	
	public static List<SystemStruct.PveRank> MyOpponents = new List<SystemStruct.PveRank>();
	
	public static List<SystemStruct.PveHistory> PveHistory = new List<SystemStruct.PveHistory>();
	
	public static List<SystemStruct.PVEAward> PveAwardList = new List<SystemStruct.PVEAward>();
	
	public static List<List<string[]>> RankTeamMessage = new List<List<string[]>>();
	
	public static List<List<string[]>> OpponentsTeam = new List<List<string[]>>();
	
	public static ArrayList PveAwardRange = new ArrayList();

	public static PveOpponentsItems ChooseOpp;
	
	public static int PVPOpenTime = 0;
	
	/// <summary>
	/// resetAllParams sets both of these back to true.
	/// </summary>
	public static bool ActivityEnergy12 = true;
	public static bool ActivityEnergy18 = true;
	
	public static int staTime = 0;
	
	public static int AddVal = 0;
	 
	public static int LuXiangType = 0;
	
	/// <summary>
	/// ResetLocalInfoWithNextDay sets this to the current system timestamp.
	/// </summary>
	public static int TimeCount = 0;
	
	public static int RankCD = 0;
	
	public static int SelfTotalPvpTimes = 0;
	
	
	
	
	/// <summary>
	/// Starts at 1, while currentYuanZhengTeamIndex starts at 0. resetAllParams only resets the
	/// latter.
	/// </summary>
	public static int currentTeamIndex = 1;
	
	public static int currentYuanZhengTeamIndex = 0;
	
	
	
	/// <summary>
	/// ResetLocalInfoWithNextDay reads this to decide whether to call MainScene's MainReturn.
	/// </summary>
	public static bool isWarshipOpen = false;

	/// <summary>
	/// Read once when the class is first initialized, defaulting to 1 when nothing is stored. Only
	/// MusicSwitch writes it afterwards.
	/// </summary>
	public static int MusicActive = PlayerPrefs.GetInt("MusicActive", 1);
	
	public static int AudioActive = PlayerPrefs.GetInt("AudioActive", 1);
	
	
	public static SystemStruct.GameMethod GameMethod = SystemStruct.GameMethod.Stage;
	
	public static bool CurrentStageFirstClear = false;
	
	public static string CurrentStageClearID;
	
	public static int SubLevelSuccess = 0;
	
	public static int CurrentStageClearDiamondNum = 0;
	
	public static string CurrentUserLastPlayedWroldID = "-1";
	
	public static List<string[]> CurrentStageDropItem = new List<string[]>();
	
	public static int CurrentMoney = 0;
	
	public static int CurrentEXP = 0;
	
	public static int CurrentUserLV = 0;
	
	public static string FinishStageEXP = string.Empty;
	
	public static string NextStageID = string.Empty;
	
	public static List<PlayerStruct.Pet> petList = new List<PlayerStruct.Pet>();

	public static List<PlayerStruct.Item> itemList = new List<PlayerStruct.Item>();
	
	public static List<PlayerStruct.Item> rushGetitemList = new List<PlayerStruct.Item>();
	
	public static List<string> shilianchouGetList = new List<string>();
	
	public static int CurrentLotteryPetIndex = 0;
	
	public static float PressEventTime = 0.5f;
	
	public static float TutorialAncleGap = 110f;
	
	public static string CurrentChargedProductId = string.Empty;
	
	public static float PageScrollDuration = 0.25f;
	
	public static float GenrateGap = 0.2f;
	
	public static Vector3 ScrollOutPosition = new Vector3(-994f, 20f, 0f);
	
	public static Vector3 SCrollInPosition = new Vector3(-294f, -3f, 0f);
	
	/// <summary>
	/// Built once at class initialization from whatever UserID holds then. Later changes to
	/// PlayerConfig.UserID, including resetAllParams clearing it, do not update this key.
	/// </summary>
	public static string CurrentPetSortType = PlayerConfig.UserID + "_sortType";
	
	public static GameObject AlertObj = null;
	
	/// <summary>
	/// resetAllParams restores both the map and stage to these starting values.
	/// </summary>
	public static int CurrentMapID = 1054;
	
	public static int CurrentStageID = 1187;
	
	public static int CurrentRecordID = 0;
	
	public static float EventGap = 0.5f;
	
	public static List<Pet> currentPetslist = new List<Pet>();
	
	public static List<Pet> CurrentEnermyList = new List<Pet>();
	
	//是否衍征·PVE
	public static bool IsPVEForUnoinWar = false;
	
	public static int LastWarShip = 0;
	
	//是否允许绑定账号
	public static bool EnableBindAccount = false;
	
	
	//巡免战 pve pvp结束
	public static bool pve_end = false;
	public static bool pvp_end = false;
	public static bool warship_end = false;
	
	//是否显示活动视频播放
	public static bool showVideoBtn = false;
	
	public static bool needOpenShow = false;
	
	//战舰是否结束
	public static bool atc_close = false;
	
	//副本活动是否结束
	public static bool lose_open_actstage = false;
	
	//头邮是否结束
	public static bool lose_open_genaku = false;
	
	//武侠副本是否结束
	public static bool IsNeedOpenFuBen = false;
	
	
	//天梯大乱斗是否正在进行中
	public static bool LadderPPing = false;
	
	//itwo天梯大乱斗结算动画是否完成
	public static bool LadderPPStationDone = false;
	
	public static int LadderPPCountValue = 5;
	
}

public class RequestState {
    // This class stores the State of the request.
 
    public System.Net.WebRequest webRequest;
    public string errorMessage;
    /// <summary>
    /// Both fields start null until the caller fills them.
    /// </summary>
    public RequestState() {
        webRequest = null;
        errorMessage = null;
    }
}

/// <summary>
/// Retries a web coroutine by name. With autoDelegate set, Start restarts it at once and the object
/// stays. Otherwise a click on clickEvent plays the "button" effect, restarts it and destroys this
/// object. The coroutine runs on WebRequestObject, so destroying this object does not stop it.
/// WebRequestMethod must name a coroutine method on that component.
/// </summary>
public class WebError:MonoBehaviour 
{
	public MonoBehaviour WebRequestObject;
	public string WebRequestMethod;
	public UIEventListener clickEvent;
	public bool autoDelegate;
	
	void Start()
	{
		if(autoDelegate)
		{
			AutoDelegate();
		}
		else
		{
			// clickEvent must be assigned when autoDelegate is false, or this line throws
			// NullReferenceException.
			clickEvent.onClick = errorDelegate;
		}
	}
	
	public void errorDelegate(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		WebRequestObject.StartCoroutine(WebRequestMethod);
		NGUITools.Destroy(this.gameObject);
	}

	public void AutoDelegate()
	{
		WebRequestObject.StartCoroutine(WebRequestMethod);
	}
	
}

/// <summary>
/// Exposes title, gold, experience and level labels, a target object and a list for other code to
/// fill, and has no behaviour of its own.
/// </summary>
public class RushPrefabScript : MonoBehaviour
{
	public UILabel lblTitle;
	public UILabel lblGold;
	public UILabel lblExp;
	public UILabel lblLV;
	
	public GameObject getTraget;
	
	public ArrayList GetList;
	
	public bool isLast;
	
	void Start()
	{

	}
}

using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The static game tables that InitSystemData reads from the server, and the current stage's
/// entry data. Keyed tables are Hashtables: a missing key reads as null.
/// </summary>
public class SystemConfig
{
	public static List<SystemStruct.ServerList> ServerList = new List<SystemStruct.ServerList>();

	//ResID -> ResourceType
	public static Hashtable ResTable = new Hashtable();
	//res id -> List<string> of where it can be got
	public static Hashtable ResOriginTable = new Hashtable();

	//pet_id -> SystemStruct.Pet
	public static Hashtable PetTable = new Hashtable();
	//"group_level" -> exp needed
	public static Hashtable PetLevelExpTableList = new Hashtable();
	//pet_id -> List<PetEvolution>
	public static Hashtable PetEvolutionTable = new Hashtable();
	public static Hashtable PetEvolutionMeterialTable = new Hashtable();
	public static List<SystemStruct.PetEvolutionTree> PetEvolutionTreeList = new List<SystemStruct.PetEvolutionTree>();
	public static List<string> CanChaiJiePetLIst = new List<string>();
	public static List<SystemStruct.PetFriend> allPetFriends = new List<SystemStruct.PetFriend>();

	public static Hashtable SkillTable = new Hashtable();
	public static Hashtable StateTable = new Hashtable();
	public static Hashtable AdditionalPropertyTable = new Hashtable();
	public static Hashtable RefitPartsTable = new Hashtable();
	//frag_id -> Compose
	public static Hashtable ComposeTable = new Hashtable();

	//map_id -> World
	public static Hashtable WorldTable = new Hashtable();
	public static List<SystemStruct.WorldBonus> WorldBonus = new List<SystemStruct.WorldBonus>();
	//stage_id -> Stage
	public static Hashtable StageList = new Hashtable();
	//map_id -> List<Stage>
	public static Hashtable StageTable = new Hashtable();
	//stage_id -> List<string> of resources that can drop
	public static Hashtable StageDropTable = new Hashtable();
	public static Hashtable StageStarTable = new Hashtable();

	public static Hashtable SpecialEventTable = new Hashtable();
	public static List<string> SpecialEventKeys = new List<string>();
	public static Hashtable WeatherTable = new Hashtable();
	public static List<string> WeatherKeys = new List<string>();
	public static Hashtable MonsterAI = new Hashtable();
	//monster_ai_id -> List<MonsterAIEvent>
	public static Hashtable MonsterAIEvent = new Hashtable();
	//monster_id -> List<string> of skill ids
	public static Hashtable MonsterSkill = new Hashtable();

	//user level -> UserLevelProperty
	public static Hashtable PlayerLevelTable = new Hashtable();
	//vip level (int) -> VIP
	public static Hashtable VipTable = new Hashtable();
	public static List<SystemStruct.PvpLevel> PvpTable = new List<SystemStruct.PvpLevel>();
	public static List<int> UnlockPosPriceList = new List<int>();
	public static List<SystemStruct.Recharge> RechargeList = new List<SystemStruct.Recharge>();
	public static List<string[]> SelectCaptainList = new List<string[]>();
	public static List<SystemStruct.Warship> WarshipList = new List<SystemStruct.Warship>();
	public static List<SystemStruct.BossTiaozhan> BossTianzhan = new List<SystemStruct.BossTiaozhan>();
	public static Hashtable BoxTable = new Hashtable();
	//"1".."3" -> List<string> of what a lottery pool can give
	public static Hashtable LotteryGetList = new Hashtable();

	public static Hashtable GongHuiBasic = new Hashtable();
	public static Hashtable GongHuiBouns = new Hashtable();
	public static Hashtable GongHuiScience = new Hashtable();
	public static Hashtable GongHuiScienceLevel = new Hashtable();
	public static List<string> GonghuiAllScienceId = new List<string>();

	//fields, since callers assign through them
	public static SystemStruct.Charges ChargesInfo = new SystemStruct.Charges();
	public static SystemStruct.Config ConfigInfo = new SystemStruct.Config();

	public static List<SystemStruct.News> NewsList = new List<SystemStruct.News>();
	public static List<string> MaleNicknameList = new List<string>();
	public static List<string> FemaleNicknameList = new List<string>();

	//the stage being entered (LoadData.LoadStageEntry)
	public static List<SystemStruct.StageArea> StageArea = new List<SystemStruct.StageArea>();
	public static Hashtable Monster = new Hashtable();
	//area index -> List<StageAreaMonsterAndDropItem>
	public static Hashtable StageMonsterAndDropItem = new Hashtable();
	public static List<string> StageWeatherList = new List<string>();
	public static List<SystemStruct.Record> StageRecordList = new List<SystemStruct.Record>();


	/// <summary>
	/// Called by the system data's loader once the pets' evolution steps and the stages are in;
	/// no code of the game reads a table built from them, so there is nothing to derive.
	/// </summary>
	public static void InitPetEvolutionTree() { }

	/// <summary>Called by the system data's loader once the stages are in; nothing to derive (above).</summary>
	public static void InitFightBGTable() { }
}

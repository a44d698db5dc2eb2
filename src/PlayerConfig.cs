using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The logged-in player's state as the server last sent it. Keyed tables are Hashtables (a
/// missing key reads as null); UIClass.resetAllParams clears it all for the next account.
/// </summary>
public class PlayerConfig
{
	public static string UserID = string.Empty;
	public static string UserName = string.Empty;
	public static string PassWord = string.Empty;
	public static string UserMobile = string.Empty;
	public static string ClientKey = string.Empty;
	public static string ServerID = string.Empty;
	public static string ServerName = string.Empty;
	public static string ServerHost = string.Empty;

	//the `basic` row; a field, since callers assign through it
	public static PlayerStruct.PlayerInfo UserBasic = new PlayerStruct.PlayerInfo();

	//AutoPetID -> PlayerStruct.Pet
	public static Hashtable UserPetList = new Hashtable();
	//TeamID -> List<PlayerStruct.PetTeam>, leader first
	public static Hashtable UserPetTeamList = new Hashtable();
	public static List<string> UserPetAutoIDInTeam = new List<string>();
	//pet ids the player has ever owned (the pet book)
	public static List<string> PetCountList = new List<string>();
	//ItemID -> PlayerStruct.Item
	public static Hashtable UserItemList = new Hashtable();
	//AutoPetID -> List<PlayerStruct.RefitPart>
	public static Hashtable UserRefitList = new Hashtable();
	//stage_id -> PlayerStruct.Stage
	public static Hashtable StageHistory = new Hashtable();
	public static List<string> MapStarBonusHistory = new List<string>();
	//stage id -> raids done today
	public static Hashtable StageRaidsTable = new Hashtable();
	//BID -> List<PlayerStruct.InviteBonus>
	public static Hashtable UserInviteBonusList = new Hashtable();

	public static List<PlayerStruct.Fight> FightList = new List<PlayerStruct.Fight>();
	//guild-war team id -> List<PlayerStruct.PetTeam>
	public static Hashtable FightPetTeamList = new Hashtable();

	public static List<PlayerStruct.Award> AwardList = new List<PlayerStruct.Award>();
	//task_id -> List<PlayerStruct.AwardBonus>
	public static Hashtable AwardBonusList = new Hashtable();

	public static List<PlayerStruct.Mail> MailList = new List<PlayerStruct.Mail>();
	public static List<PlayerStruct.MailItem> UserMailList = new List<PlayerStruct.MailItem>();
	//MessageID -> List<PlayerStruct.MailBonus>
	public static Hashtable MailBonusList = new Hashtable();

	//the opponent of a PvP or guild-war fight
	public static Hashtable Player2PetTable = new Hashtable();
	public static Hashtable Player2RefitTable = new Hashtable();
	public static List<PlayerStruct.Fight> Player2FightList = new List<PlayerStruct.Fight>();

	public static PlayerStruct.WarshipInfo WarshipInfo = new PlayerStruct.WarshipInfo();
	public static Hashtable WarshipStatusTable = new Hashtable();
	public static Hashtable WarshipTable = new Hashtable();

	public static PlayerStruct.GongHuiFight GonghuiFight = new PlayerStruct.GongHuiFight();
	public static List<PlayerStruct.GongHuiFightJoin> GonghuiJoinList = new List<PlayerStruct.GongHuiFightJoin>();
	public static List<PlayerStruct.GongHuiFightRank> GonghuiRankList = new List<PlayerStruct.GongHuiFightRank>();
	public static List<PlayerStruct.GongHuiFightNote> GonghuiNoteList = new List<PlayerStruct.GongHuiFightNote>();

	//pets away on the treasure hunt
	public static List<string> allFindPet = new List<string>();
	public static string xunBaoDes = string.Empty;

	public static Hashtable onlineBonus = new Hashtable();

	//sign-in: seven days and every month
	public static bool SevenMonthQiandao = false;
	public static bool EvertMonthqiandao = false;
	public static string SevenToday = string.Empty;
	public static string MonthToday = string.Empty;
	public static int SevenDays = 0;
	public static int MonthDays = 0;
	public static List<string[]> SevenDaysQiandaoAward = new List<string[]>();
	//day -> List<string[]> of the items of that day
	public static Hashtable EveryMongthQiandaoAward = new Hashtable();

	//leaderboards
	public static Hashtable AllPaiHang = new Hashtable();
	public static PlayerStruct.ListBangInfo MyPaiHangInfo = new PlayerStruct.ListBangInfo();
	public static int[] MyAllPaiHangList = new int[10];
	public static List<string> IsNeedSelect = new List<string>();

	/// <summary>
	/// A pet's stat at a level from its a/b/c factors: a*level^2 + b*level + c, rounded down.
	/// </summary>
	public static int CaculateValue(string a, string b, string c, string level)
	{
		float lv = float.Parse(level);
		return (int)System.Math.Floor(float.Parse(a) * lv * lv + float.Parse(b) * lv + float.Parse(c));
	}

	/// <summary>The pet bag has a free slot: fewer pets than its space (the base bag_space and the space bought).</summary>
	public static bool CheckBagSpace()
	{
		return UserPetList.Count < SystemConfig.ConfigInfo.bag_space + UserBasic.additional_bag_space;
	}
}

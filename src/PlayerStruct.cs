/*
 * Groups the player-side records as nested structs of PlayerStruct. They cover account state,
 * owned pets and their team slots, items, refit parts, tasks, mail, guild, ranking and shop
 * entries. Each struct is a bag of public fields with no behaviour. Many counts and levels are
 * kept as strings, so code that computes with them parses first, as TopShow does with int.Parse on
 * a score. Several records nest others by value, while list fields are references shared by every
 * copy of the struct that holds them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

/// <summary>
/// Holds no fields. The nested structs are named as PlayerStruct.X without creating an instance, so
/// the empty constructor is never needed to reach them.
/// </summary>
public class PlayerStruct
{
    public PlayerStruct()
    {

    }

    /// <summary>
    /// Account-level snapshot. Under new PlayerInfo() the int and bool fields start at 0 and false,
    /// while every string and both list fields start null. FirstBlood and ChargedOrderPid must
    /// therefore be assigned before anything is added to them.
    /// </summary>
    public struct PlayerInfo
    {
        public string user_id;
        public string username;
        public string pwd;
        public string nickname;
        public string sex;
        public string mobile;
        public string user_level;
        public string user_diamond;	
        public string user_diamond_debris;
        public string user_coins;
        public string current_exp;
        /// <summary>
        /// Unlike the level, diamond and coin values around it, this count is an int, like the
        /// counters further down. None of these int fields needs parsing before arithmetic.
        /// </summary>
        public int additional_bag_space;
        public string client_key;
        public string vip_level;
        public string energy;
        public string energy_update_time;
        public int newbie_state;
        public int buy_energy_times;
        public int raids_times;
        public int buy_coin_times;
        public int NewMsg;
        public int NewBonus;
        public bool Sign;
        /// <summary>
        /// Each element is its own string array, so entries can differ in length. Copying
        /// PlayerInfo copies only this list reference, and both copies then see the same elements.
        /// </summary>
        public List<string[]> FirstBlood;
        public bool NewbieGift;
        public string Online;
        public string TotleRMB;
        public bool NewActivityBouns;
        public int Unlock_times;
        public int pve_times;
        public int month_ticket_remain;
        public List<string> ChargedOrderPid;
    }

    /// <summary>
    /// Display-ready pet record that combines the stored Pet with evolution data and many string
    /// stats. Being a struct, passing it to a method or reading it out of a List gives a copy.
    /// Changing a field on that copy leaves the stored one untouched unless the copy is written
    /// back.
    /// </summary>
    public struct WagnerPet
    {
        /// <summary>
        /// Nested by value, so WagnerPet.Pet.Level and the Level string on this struct are separate
        /// values. Updating one does not update the other.
        /// </summary>
        public PlayerStruct.Pet Pet;
		/// <summary>
		/// Tupo_Detail holds one SystemStruct.PetEvolution by value. Evolution_list below is a
		/// reference that stays null until assigned.
		/// </summary>
		public SystemStruct.PetEvolution Tupo_Detail;
		public List<SystemStruct.PetEvolution> Evolution_list;
       
        public string TeamID;//队伍中的ID
        public string AutoPetID;
        public string PetID;
        public string GroupID;
        public string ModleID;
        public string Name;
        public string ICon;
        public string LeaderValue;

        public string Level;
        public string StarLevel;
        public string AtkValue;
		/// <summary>
		/// AtkAdd and HpAdd are ints while AtkValue and HpValue are strings, so combining them
		/// means parsing the string side first.
		/// </summary>
		public int AtkAdd;
        public string AtkTimes;
        public string HpValue;
		public int HpAdd;
        public string NomalMove;
        public string HighMove;
        public string IsFly;
        public string IsLeader;
        public string SkillID;
        public string FightValue;
		public string Station;
        public bool NewEntry;
        public string MainProperty;
        public string SecondProperty;
        public string MainSkillID;
		public string PassiveSkillID;
		public string ExpCoefficient;
		public string UpgradeCost;
		public string SellPrice;
        public string MaxLevel;
        public string CurrentExp;
        public string NextExp;
        public string TupoIndex;
        public bool TuPoStation;
        public string TupoCost;
        public string EvolutionCost;
        public string RefitStation;
        /// <summary>
        /// Null in a fresh WagnerPet, and any copy of the struct shares this same list.
        /// </summary>
        public List<string> RefitIDList;
        public bool DisEvolutionTupoAction;
        public string Amount;
        public string TeamOrder;
    }

    public struct WagnerItem
    {
        public string ID;
        public string Name;
        public string Icon;
        public string SellPrice;
        public string Desc;
        public string Amount;
        public string StarLevel;
        public string ResourceDes;
    }

    public struct WagnerRefitParts
    {
        public string ID;   //ID = 配件信息的ID
        public string Name;
        public string Icon;
        public string Star;
        public string Type; //类型

        public string refit_target;
        public string SellPrice;
        public string Desc;
        public string target_pet_id;
        public string additional_property_id;
        public string StationID;
        public string Amount;

        public string ResourceDes;
    }

    /// <summary>
    /// Per-pet battle entry. refitParts, Petfriend and GHuiScien are references, so Fight values
    /// given the same list all see later changes to it.
    /// </summary>
    public struct Fight
    {
        //返回字段有autoID petID Level
        public string autoPetID;
        public string petID;
        public string petLevel;
        public string atkOrder;
        public int isLeader;
        public List<PlayerStruct.RefitPart> refitParts;
        public int petFight;
        public int atkAdd;
        public int hpAdd;

        public List<string> Petfriend;
        /// <summary>
        /// Inside PlayerStruct the simple name GongHuiScience resolves to the nested
        /// PlayerStruct.GongHuiScience (id, level, exp). It does not resolve to
        /// SystemStruct.GongHuiScience, which has different fields.
        /// </summary>
        public List<GongHuiScience> GHuiScien;

        
    }

    public struct RefitPart
    {
        public string AutoPartID;
        public string AutoPetID;
        public string PartID;
    }
    /// <summary>
    /// TopShowItem.Bind fills this from a ranking row with AutoPetID and Exp set to "0". Only PetID
    /// and Level come from the server before it is handed to a UIPetIcon.
    /// </summary>
    public struct Pet
    {
        public string AutoPetID;
        public string PetID;
        public string Level;
        public string Exp;
        public string AtkAdded;
        public string HpAdded;
        public string Fight;
    }

    public struct PetTeam
    {
        public string TeamID;
        public string AutoPetID;
        public string AtkOrder;
        public string Leader;
    }

    public struct Award
    {
        public string AutoTaskID;
        public string task_id;
        public string task_schedule_value;
        public string is_done;
        public string task_type;
        public string task_name;
        public string task_icon;
        public string target_value;
        public string target_desc;
        public string get_bonus;
    }

    public struct BossMassage
    {
        public string Id;
        public string status;
        public string CreatTime;
    }

    public struct AwardBonus
    {
        public string task_id;
        public string bonus_id;
        public string bonus_amount;
    }
    public struct Player2Pet
    {
        public string AutoPetID;
        public string PetID;
        public string Level;
        public string AtkPos;
        public string IsLeader;
        public string AtkAdded;
        public string HpAdded;
        public string Fight;
    }

    /// <summary>
    /// TopShow.LoadBoard writes seven of these fields from the "my" array, at positions 0 to 6 in
    /// this order: Name, LeaderPetId, LeaderLevel, PvpJiFen, PvpLiansheng, PvpWinTimes, PvpShenglV.
    /// The other fields keep whatever they already held.
    /// </summary>
    public struct ListBangInfo
    {
        public string Name;
        public string VipLevel;
        public string LeaderPetId;
        public string LeaderLevel;
        public string NormalGuanqiaNums;
        public string NormalStarsNums;
        public string YuanZGuanQiaNums;
        public string AllPetZhanli;
        public string TeamPetZhanli;
        public string AllPetStars;
        public string PvpLiansheng;
        public string PvpWinTimes;
        public string PvpJiFen;
        public string PvpDuiZhanTimes;
        public string PvpShenglV;
        public string PveListnums;
        public string PveWinTimes;
        public string PveShenglv;
    }

    /// <summary>
    /// Pairs two different types that share the name Pet: the player's own PlayerStruct.Pet and the
    /// table row SystemStruct.Pet. Outside their classes, both must be written with the class
    /// prefix.
    /// </summary>
    public struct PlayerPetInfo
    {
        public PlayerStruct.Pet pet;
        public SystemStruct.Pet sys_pet;
    }

    /// <summary>
    /// role, startPos and endPos are ints, so they can be compared or used as indices without
    /// parsing; act stays text.
    /// </summary>
    public struct PvpStruct
    {
        public int role;
        public string act;
        public int startPos;
        public int endPos;
    }


    /// <summary>
    /// Both lists are null under new WarshipInfo() and must be created before use.
    /// </summary>
    public struct WarshipInfo
    {
        public List<string> state_list;
        public List<string> refit_list;
    }
    //公会信息COPY MSG_PB_ASC.NewGongHuiInfo
    public struct GongHui
    {
        public string GongHuiId;
        public string GongHuiName;
        public string GongHuiLevel;
        public string GongHuiBadge;
        public string GongHuiMember;
        public string GongHuiExp;
        //允许免费加入，加入等级限制  对应建会费用
        public string member_auto_join;
        public string join_level_limit;
        public string IsApplyEver;
        public string material_1_rateAmount;
        public string material_2_rateAmount;
        public string material_3_rateAmount;
        
    }
    //公会成员
    public struct GongHuiMember
    {
        public string Id;
        public string Name;
        public string Level;
        public string VipLevel;
        public string LeaderPetId;
        public string LeaderPetLevel;
        public string ZhandouLi;
        public string LoadTime;
        public string IsMessge;
    }
    //公会科技
    public struct GongHuiScience
    {
        public string ScienceId;
        public string scienceLevel;
        public string ScienceExp;
    }
    //巡航报告
    public struct ShipFightNote
    {
        public string fightName;
        public string fightType;
        public string fightOver;
        public string fightTime;
        
        
    }
    public struct ShipFightOpponent
    {
        public string opponentId;
        public string opponentName;
        public string opponentlevel;
        public string opponentShip;
        /// <summary>
        /// Each team member is one string array, so the team is a list of rows rather than typed
        /// pet records.
        /// </summary>
        public List<string[]> opponentTeam;
    }
    public struct Item
    {
        public string ItemID;
        public string Amount;
    }

    /// <summary>
    /// Shop entry that carries three possible payloads by value: a WagnerItem, a WagnerRefitParts
    /// and a Pet. All three exist in every instance, with null strings in any that are never
    /// filled. Copying the entry copies all three.
    /// </summary>
    public struct BlackItemInfo
    {
        public string Black_id;
        public string Black_type;
        public string Buy_type;
        public string Item_id;
        public string Item_amount;
        public string Item_price;
        public string Buy_status;
        public int ItemType;
        public string resType;
        public WagnerItem Item;   //道具
        public WagnerRefitParts RefitItem;   // 改造配件
        public Pet pet;
        public string Item_name;
        public string Item_icon;
        public string Item_desc;
        public bool isPet;
    }

    public struct Stage
    {
        public string stage_id;
        public string stage_star;
        public string is_current_stage;
    }
    public struct Activity
    {
        public string Id;
        public string activityId;
        public string allNums;
        public string WentId;
        public string type;
        public string des;
        public string danwei;
        public string nowNums;
        public string isfinish;
        public string CanGetaward;
    }
    public struct FindGoldEvent
    {
        public string des;
        public string bound_Id;
        public string bound_Amount;
    }
    public struct FindGoldFight
    {
        public string id;
        public string stage_id;
        public string status;
    }
    public struct Mail
    {
        public string msg_id;
        public string flag;
        public string is_done;
        public string msg_type;
        public string sender;
        public string title;
        public string content;
        public string create_time;
    }
    public struct MailBonus
    {
        public string MessageID;
        public string ItemID;
        public string Count;
    }

    public struct GongHuiFightJoin
    {
        public string JoinID;
        public string JoinIcon;
        public string JoinName;
        public string JoinLevel;
        public string JoinTeamNum;
        public string JoinTeamLimit;
        public string JoinFightState;
    }
    public struct MailItem
    {
        public string MessageID;
        public string IsRead;
        public string Type;
        public string Date;
        public string Addresser;
        public string Title;
        public string Body;
    }


    public struct GongHuiFight
    {
        public string GonghuiState;
        public string Self_Join;
        public string EnemyID;
        public string EnemyName;
        public string NoteAwardNum;
        public string NoteAwadItemsNum;
        public string NoteAwadItemsIcon;
    }
    public struct GongHuiFightNote
    {
        public string NoteGonghuiState;
        public string NoteFightResult;
        public string NoteFightTime;
        public string NoteFightGonghiuName;
        public string NoteFightGonghiuLevel;
        public string NoteAwardNum;
        public string NoteAwadItemsNum;
        public string NoteAwadItemsIcon;
    }

    public struct GongHuiFightRank
    {
        public string RankFightState;
        public string RankTeamID;
        public string RankTeamIcon;
        public string RankTeamName;
        public string RankTeamLevel;
        public string RankTeamNum;
        public string RankTeamLimit;
        public string RankAttack;
        public string RankBeAttacked;
    }

    public struct GongHuiFightStart
    {
        public string EnemyGonghuiName;
        public string EnemyGonghuiIcon;
        public string EnemyGonghuiValue;
        public string GonghuiName;
        public string GonghuiIcon;
        public string GonghuiValue;
        public string FightLimitTime;
        public string EnemyShipLv;
        public string EnemyShipName;
        public string EnemyName;
        public string EnemyLevel;
        public string EnemyZhanli;
    }
    //随机关卡奖励
    public struct RandomGuanqia
    {
        public string rand_id;
        public string Stage_id;
        public string StageStar;
        public string randIcon;
    }
    //战船排行
    public struct WarShipBang
    {
        public string Mingci;
        public string NickName;
        public string VIpLevel;
        public string LeaderPetID;
        public string LeaderPetLevel;
        public string StageNums;
    }
    //招财猫奖励
    public struct InviteBonus
    {
        public string BID;
        public string ItemID;
        public string ItemCount;
    }
    public struct ScienceSetIn
    {
        public string Scienceid;
        public string Materialid;
        public string SetInAmount;
        public string BeforeLevel;
        public string AfterLevel;
        public string SetInTime;
    }
}

/*
 * Describes rows of the game's static data tables as nested structs of SystemStruct: pets,
 * monsters, skills, states, evolutions, stages, shop prices, guild tables, VIP levels, server
 * entries and more. Two enums list the guided-tutorial steps and the kinds of battle. The structs
 * carry no logic. Nearly all columns are strings, so any numeric use needs a parse, and a few
 * columns are List or ArrayList values holding several ids. Player-side records reuse these types:
 * PlayerStruct.WagnerPet keeps PetEvolution rows and PlayerPetInfo keeps a Pet row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Stateless container whose constructor sets nothing. The nested types are reached as
/// SystemStruct.Pet, SystemStruct.Stage and so on without creating one.
/// </summary>
public class SystemStruct
{
    public SystemStruct()
    {

    }

    #region 系统表结构

    /// <summary>
    /// Pet table row. The attack, hp, defense, crit and dodge stats each come as three columns
    /// ending in _a, _b and _c. They are strings like every other column, so int.Parse or
    /// float.Parse is needed before use. A null column, the default under new Pet(), makes
    /// int.Parse throw.
    /// </summary>
    public struct Pet
    {
        public string pet_id;
        public string added_level;
        public string leadership;
        public string max_level;
        public string exp_group_id;
        public string main_property;//主属性
        public string secondary_property;
        public string move_direction;//移动方向
        public string speed_move_direction;
        public string is_flyer;
        public string main_skill;
        public string passive_skill;
        public string refit_position_num;
        public string exp_value;
        public string attack_times;
        public string attack_factor_a;
        public string attack_factor_b;
        public string attack_factor_c;
        public string hp_factor_a;
        public string hp_factor_b;
        public string hp_factor_c;
        public string defense_factor_a;
        public string defense_factor_b;
        public string defense_factor_c;
        public string crit_factor_a;
        public string crit_factor_b;
        public string crit_factor_c;
        public string dodge_factor_a;
        public string dodge_factor_b;
        public string dodge_factor_c;
        public string pet_model;
        public string pet_name;
        public string pet_icon;
        public string pet_star;
        public string sell_price;
        public string pet_type;
        public string atk_add_limit;
        public string hp_add_limit;
        public string is_def;
    }

    public struct Monster
    {
        public string monster_id;
        public string monster_name;
        public string monster_type;
        public string monster_size;
        public string main_proprety;
        public string secondery_property;
        public string move_direction;
        public string speed_move_drection;
        public string is_flyer;
        public string attack_times;
        public string monster_atk;
        public string monster_hp;
        public string monster_defense;
        public string crit_rate;
        public string dodge_rate;
        public string coins_value;
        public string exp_value;
        public string monster_ai_id;
        public string monster_model;
        public string is_def;
        /// <summary>
        /// ArrayList stores its elements as object, so every read needs a cast to the element type,
        /// and a wrong cast fails only at run time. It is null until assigned.
        /// </summary>
        public ArrayList self_buffs;
    }

    public struct StateProperty
    {
        public string state_id;
        public string state_name;
        public string state_effect;
        public string state_icon;
        public string state_group;
        public string state_priority;
        public string state_type;
        public string state_duration;
        public string time_gap;
        public string disappear_type;
        public string effect_target;
        public string effect_result;
        public string result_param;
        public string no_harm_property;
        public string not_harm_rate;
        public string change_move_type;
        public string additional_property_id;
        public string event_trigger;
        public string event_trigger_param;
        public string is_halo;
        public string halo_distance;
        public string state_desc;
        public string state_fx;
        public string state_character_hint;
    }

    public struct SkillProperty
    {
        public string skill_id;
        public string skill_name;
        public string froze_time;
        public string effect_target;
        public string effect_area;
        public string effect_distance;
        public string effect_limit;
        public string launch_time;
        public string harm_property;
        public string harm_param;
        public string harm_factor_a;
        public string harm_factor_b;
        public string harm_factor_c;
        public string change_other_cur_hp;
        public string change_other_max_hp;
        public string skill_effect;
        public string effect_param_1;
        public string effect_param_2;
        /// <summary>
        /// The only list column in a skill row, so one skill can name several state ids. It is null
        /// in a fresh SkillProperty.
        /// </summary>
        public List<string> state_ids;
        public string state_hit_rate;
        public string skill_desc;
        public string skill_fx;
        public string skill_type;
        public string skill_character_hint;
    }

    /// <summary>
    /// Used by PlayerStruct.WagnerPet both as a single record (Tupo_Detail) and as a list
    /// (Evolution_list). PetEvolutionMeterial carries the same evolution_id column beside an
    /// item_ids list.
    /// </summary>
    public struct PetEvolution
    {
        public string evolution_id;
        public string pet_id;
        public string target_pet_id;
        public string level_retain;
        public string coins_resume;
        public string type;
    }

    /// <summary>
    /// Keeps only the source and target pet ids, without the cost, level and type columns of
    /// PetEvolution.
    /// </summary>
    public struct PetEvolutionTree
    {
        public string pet_id;
        public string target_pet_id;
    }

    public struct PetEvolutionMeterial
    {
        public string evolution_id;
        public List<string> item_ids;
    }

    public struct MonsterAI
    {
        public string monster_ai_id;
        public string skill_times;
    }

    public struct MonsterAIEvent
    {
        public string monster_ai_id;
        public string skill_event_type;
        public string event_param;
        public string event_rate;
        public string event_times;
        public string event_param_adt;
        public string event_times_round;
    }

    public struct World
    {
        public string map_id;
        public string map_type;
        public string map_name;
        public string pre_map;
        public string bonus_amount;
        public string times_limit;
        public string open_date;
        public string open_time;
        public string time_duration;
        public string open_daily;
        public string is_loop;
        public string world_id;
        public string world_name;
        public string isNeedShow;
        /// <summary>
        /// The only bool column in World, defaulting to false. isNeedShow beside it is a string, so
        /// the two are tested differently.
        /// </summary>
        public bool isHightlight;
    }

    public struct Stage
    {
        public string stage_id;
        public string map_id;
        public string stage_name;
        public string invite_enable;
        public string stage_cate;
        public string pre_stage;
        public string energy;
        public string stage_areas;
        public string weather_effects;
        public string stage_desc;
        public string stage_order;
        public string stage_rest;
    }

    /// <summary>
    /// Unlike the table rows around it, this struct uses typed fields: stageindex and type are ints
    /// and x and y are floats. They can be used directly without parsing.
    /// </summary>
    public struct StageMapConfig
    {
        public int stageindex;
        public float x;
        public float y;
        public string useimage;
        public int type;
    }

    public struct StageArea
    {
        public string area_pos;
        public string is_boss_area;
        public string is_init;
        public string special_events;
        public string res;
        public string pet_pos_limit;
        /// <summary>
        /// Elements come back as object and need a cast; the list is null until assigned.
        /// </summary>
        public ArrayList special_event_pos_limit;
    }

    public struct StageAreaMonsterAndDropItem
    {
        public string monster_id;
        public string item_id;
        public string item_amount;
        public string monster_pos_limit;
    }

    public struct Weather
    {
        public string weather_id;
        public string weather_effect_type;
        public string weather_param;
    }

    public struct SpecialEvent
    {
        public string ID;
        public string Type;
        public string Property;
        public string Resource;
        public string Character_Hint;
    }

    public struct Compose
    {
        public string item_id;
        public string frag_id;
        public string frag_amount;
    }

    /// <summary>
    /// Every field is an int, so a Config made with new Config() reads 0 for every setting until
    /// filled. A zero bag_space or energy_auto_add_times therefore looks the same as a value never
    /// loaded.
    /// </summary>
    public struct Config
    {
        public int init_coins;
        public int init_diamond;
        public int bag_space;
        public int buy_bag_space_onece_add;
        public int energy_auto_add_times;
        public int OpenWarshipLevel;
        public int daily_rand_task_times;//每天可以随机战斗的次数
        public int daily_boss_challenge_times;

    }

    /// <summary>
    /// BlackShopRefresh is a List&lt;int&gt;, so its values need no parsing, unlike the string
    /// prices beside it. It is null until assigned.
    /// </summary>
    public struct Charges
    {
        public string BagExpansion;  //背包
        public string Energy;        //体力
        public string Qiandao;       //签到
        public List<int> BlackShopRefresh;
        public string PveClearCD;   //pve消除CD
        public string PveBuyTimes;  //购买挑战次数
        public string CreateUnion;   //工会创建费
        public string LotteryOnce1;  //罗通单抽
        public string LotteryTen1;   //罗通十连

        public string LotteryOnce2;  //巴鲁克单抽
        public string LotteryTen2;   // 巴鲁克十连

        public string ActivityOpen; //限时活动开启
    }

    public struct GongHuiBasic
    {
        public string Level;
        public string UpgardExp;
        public string MemberLimit;
        public string material_1_rate;
        public string material_2_rate;
        public string material_3_rate;
    }

    public struct GongHuiBouns
    {
        public string level;
        public string ItemId;
        public string ItemAmount;
    }

    //公会科技表
    public struct GongHuiScience
    {
        public string tec_id;
        public string tec_name;
        public string tec_icon;
        public string tec_des;
    }

    //公会科技等级表
    public struct GongHuiScienceLevel
    {
        public string tec_id;
        public string tec_level;
        public string tec_effect;
        public string union_level_need;
        public string upgrade_resume_type;
        public string upgrade_resume_amount;
    }

    /// <summary>
    /// Tutorial steps with no explicit values, so C# numbers them from 0 in declaration order:
    /// PlayMovie is 0, SelectSex 1, PlayStory1 2 and so on. Any conversion to or from an int
    /// depends on this order. Inserting or removing a member shifts the number of every member
    /// after it.
    /// </summary>
    public enum NewbieState
    {
        PlayMovie,                          // 播放动画
        SelectSex,							// 选择性别
        PlayStory1,							// 播放没有图片的对话
        Play4Pic1,							// 播放一大两小图片开始动作
        Play4Pic2,							// 播放两小图片结束为行动作
        StartStage1,						// 第一招第一场战斗
        SelectCaptain,						// 选择出战伙伴 克劳德
        PlayStory2,							// 播放有图片的对话
        AlertTips,							// 弹出恶魔果实的提示
        ForcedMove,							// 强制移动至宝箱
        ForcedEnemyMove,					// 看我操作，强制等攻击海军
        ForcedMove1,						// 强制移动至中间位置
        AlertTipsDoubleClick,				// 弹出提示双击
        DoubleClick,						// 强制双击，群攻中间位置的海军
        ForcedEnemyMove1,					// 强制攻击海军
        FreeMove,							// 开始自由移动的点击，使用克劳德技能
        OpenGenaku,							// 引导打开纸片克劳德头部
        ForcedTapCaptainSkillInfo,			// 强制点击纸片克劳德头部的技能信息
        AlertTipsLinDaoLi,					// 弹出提示林黛莉
        ForcedChangeMember,					// 强制替换出战成员，克劳德替换成林黛莉，林黛莉将用作治愈
        ForcedPressAvatar,					// 强制拖动草帽头像进入出战队列替换克劳德
        ForcedClickLock,					// 强制拖动头像进入出战队列后强制点击开锁
        AlertTipsLock,						// 弹出点击开锁的提示
        ForcedCloseProperty,				// 强制关闭属性界面
        ForcedExitGenaku,					// 强制关闭仓库界面
        PlayStory3,							// 播放有图片的对话理
        OpenMap,							// 强制打开地图界面
        OpenStageList,						// 强制打开关卡列表界面
        ForcedTapStage2,					// 强制点击关卡第二行，进入伯尔玛界面
        ForcedSelectTeam,					// 强制点击选择出战
        PlayStory4,							// 播放有图片的对话鲁夫
        FreeMoveArea,						// 开始自由移动的点击，使用克劳德技能克劳德有大招
        PlayStory5,							// 播放有图片的对话艾斯
        AlertCaptainUseSkill,				// 弹出提示艾斯使用主动技能
        ForcedCaptainSkill,					// 强制使用艾斯的小技能
        PlayStory6,							// 播放有图片的对话
        OpenAward,							// 强制打开奖励界面
        CloseAward,							// 强制关闭奖励界面
        ForcedExitAward,					// 强制关闭奖励界面
        OpenGenaku1,						// 引导打开纸片草帽海贼团头像
        ForcedPressCaptainAvatar,			// 强制拖动草帽海贼团头像至队长带领位
        ForcedLevelUp,						// 强制原地点击升级
        SelectHaLuo,						// 强制点击选择哈洛
        LevelUpSubmit,						// 强制确认升级
        ForcedEvolution,					// 强制原地点击突破
        SelectHaLuoTarget,					// 强制选择哈洛做为送突破
        SelectTarget,						// 强制选择升级目标为艾斯，原为洛罗诺亚·索隆
        ForcedEvolutionSubmit,				// 强制确认突破
        ForcedCloseProperty1,				// 强制关闭属性界面1
        ForcedExitGenaku1,					// 强制关闭仓库界面1
        OpenGenaku2,						// 强制点一次纸片索隆打开仓库界面
        ForcedPressCaptainAvatar1,			// 强制拖动纸片索隆头像至队长带领位
        ForcedEvolution1,					// 强制原地点击突破索隆
        ForcedCloseProperty2,				// 强制关闭属性界面2
        ForcedExitGenaku2,					// 强制关闭纸片索隆仓库界面
        PlayStory7,							// 播放有图片的对话索隆
        OpenMap1,							// 强制打开地图界面
        AlertPropertyDesc,					// 弹出提示红发魔音
        FreeMoveArea1,						// 开始自由移动的点击，使用索隆技能
        AlertCaptainUseSkill1,				// 弹出提示索隆使用主动技能
        ForcedCaptainSkill1,				// 强制使用索隆的小技能
        FreeMoveArea2,						// 开始自由移动的点击
        AlertLottery,						// 弹出抽卡界面提示
        OpenLottery,						// 强制打开抽卡界面 
        DiamondSingel,						// 强制点击钻石十连抽
        OpenNickname,						// 强制打开设置昵称的界面并设置昵称
        OpenGenaku3,						// 引导打开仓库界面
        ForcedChangeCaptain,				// 强制替换出战成员，草帽海贼团替成路飞
        ForcedExitGenaku3,					// 强制关闭仓库界面
        ClickScreen,						// 点击屏幕继续
        SpecialStory,						// 播放静态图片类剧情
        Play4Pic3,							// 播放另外两张小图
        OpenFace,							// 引导打开伙伴界面	
        ForcedOpenSkill,					// 强制打开套装技能界面
        OpenAct,							// 强制拖动草帽到队长，艾斯替换为草帽
        ChangePageToPetList,				// 强制页面转到宠物列表页面
        ChangePageToPetTeam,				// 强制页面转到宠物队伍页面 
        ZidongFight,						// 指引自动战斗
        BuyEnery								// 指引购买体力
    };

    /// <summary>
    /// 新闻表
    /// </summary>
    public struct News
    {
        public string news_id;
        public string news_type;
        public string title;
        public string content;
        public string remarks;
        public string roll_show;
    }

    /// <summary>
    /// VIP特权表
    /// </summary>
    public struct VIP
    {
        public string VIPLevel;
        public string rmb_cost;
        public string buy_arena_times;
        public string buy_coin_times;
        public string buy_energy_times;
        public string stage_raids_times;
        public string stage_exp_get_addition;
        public string stage_coin_get_addition;
        public string black_market_level;
        public string warship_number;
        public string pet_level_up_exp_addition;
        public string black_refresh_times;
        public string vip_award_tools;
        public string free_lottery_tickets;
    }

    /// <summary>
    /// 用户等级属性表
    /// </summary>
    public struct UserLevelProperty
    {
        public string Level;
        public string MaxEnergy;
        public string MaxLeadership;
        public string UpgradeNeedExp;
    }

    //战船表
    public struct Warship
    {
        /// <summary>
        /// Unlock data is flattened into numbered columns rather than lists: two states (state_1,
        /// state_2) and five parts (part_1 to part_5), each with an item and an amount. Code
        /// reading them must address each column by its own name.
        /// </summary>
        public string warship_id;
        public string warship_name;
        public string warship_desc;
        public string warship_res;
        public string open_vip_level;
        public string state_1_id;
        public string state_1_unlock_item;
        public string state_1_unlock_amount;
        public string state_2_id;
        public string state_2_unlock_item;
        public string state_2_unlock_amount;
        public string part_1_type;
        public string part_1_unlock_item;
        public string part_1_unlock_amount;
        public string part_2_type;
        public string part_2_unlock_item;
        public string part_2_unlock_amount;
        public string part_3_type;
        public string part_3_unlock_item;
        public string part_3_unlock_amount;
        public string part_4_type;
        public string part_4_unlock_item;
        public string part_4_unlock_amount;
        public string part_5_type;
        public string part_5_unlock_item;
        public string part_5_unlock_amount;
    }

    /// <summary>
    /// 配件属性加成表
    /// </summary>
    public struct PropertyAddition
    {
        public string additional_property_id;
        public string additional_type;
        public string param_1;
        public string param_value_1;
    }

    /// <summary>
    /// 配件表
    /// </summary>
    public struct RefitParts
    {
        public string part_id;
        public string part_type;
        public string refit_target;
        public string target_pet_id;
        public string additional_property_id;
        public string state_id;
    }

    //配件种类表
    public struct ResourceType
    {
        public string ResID;
        public string Name;
        public string Type;
        public string Star;
        public string Price;
        public string Icon;
        public string Desc;
        public string Dropdesc;
        public string Order;
    }

    /// <summary>
    /// 伙伴等级经验表
    /// </summary>
    public struct PetLevelExp
    {
        /// <summary>
        /// pet_level and upgrade_need_exp are strings, so finding a row by level means comparing
        /// text or parsing. As text, "10" sorts before "9".
        /// </summary>
        public string exp_group_id;
        public string pet_level;
        public string upgrade_need_exp;
    }

    public struct WarshipStatus
    {
        public string warship_id;
        public string team;
        public string count;
        public string fetch;
        public string fail;
    }

    /// <summary>
    /// item_price and amount_limit are strings, so comparing them with a purchase count needs a
    /// parse first.
    /// </summary>
    public struct Recharge
    {
        public string product_id;
        public string product_name;
        public string product_desc;
        public string item_id;
        public string item_amount;
        public string item_price;
        public string amount_limit;
        public string recommend_state;
        public string icon;
    }

    /// <summary>
    /// 记录表
    /// </summary>
    public struct Record
    {
        public string record_id;
        public string record_type;
        public string type_value;
    }

    public struct Box
    {
        public string box_id;
        public string key_id;
        public string key_amount;
    }



    /// <summary>
    /// 关卡星级条件表
    /// </summary>
    public struct StageStar
    {
        /// <summary>
        /// Three star conditions, each stored as a desc, type and param trio in numbered columns
        /// rather than a list.
        /// </summary>
        public string stage_id;
        public string star_1_desc;
        public string star_1_type;
        public string star_1_param;
        public string star_2_desc;
        public string star_2_type;
        public string star_2_param;
        public string star_3_desc;
        public string star_3_type;
        public string star_3_param;
    }

    /// <summary>
    /// 假升天赐表结构
    /// </summary>
    public struct WorldBonus
    {
        public string bonus_1_star;
        public string bonus_1_item;
        public string bonus_1_amount;
    }

    /// <summary>
    /// 服务器列表
    /// </summary>
    public struct ServerList
    {
        /// <summary>
        /// One entry per server. Host, ResVer and ResUrl are plain strings with no format enforced
        /// here.
        /// </summary>
        public string Sid;
        public string Index;
        public string Name;
        public string Host;
        public string State;
        public string Alias;
        public string ResVer;
        public string ResUrl;
    }

    /// <summary>
    /// 玩家宠物缘分效果表结构
    /// </summary>
    public struct PetFriend
    {
        public string fate_id;
        public string fate_name;
        public string fate_type;
        public string fate_des;
        public string fate_fri1;
        public string fate_fri2;
        public string fate_fri3;
        public string fate_fri4;
        /// <summary>
        /// fate_fri1 to fate_fri4 are four fixed columns while state_id is a list, so the former
        /// cap at four entries and the latter does not. The list is null until assigned.
        /// </summary>
        public List<string> state_id;
        public string Pet_index;
    }
    //世界boss挑战难度等级
    public struct BossTiaozhan
    {
        public string Id;
        public string stageid;
        public string StageDes;
        public string Unlock_Type;
        public string Unlick_param;
        public string BossName;
        public string BossModelId;
        public string BossIcon;
    }

    /// <summary>
    /// 阶段剧情表
    /// </summary>
    public struct StorySetp
    {
        /// <summary>
        /// One step of a scripted dialogue. Every column, including timing ones such as
        /// DisplayShockTime and RolePShockTime, is a string.
        /// </summary>
        public string BGMusic;
        public string BGImage;
        public string RoleTpye;
        public string RoleName;
        public string RoleImage;
        public string RolePos;
        public string Body;
        public string IsHide;
        public string Sound;
        public string DisplayShock;
        public string DisplayShockTime;
        public string RolePShock;
        public string RolePShockPos;
        public string RolePShockTime;
        public string Effect;
        public string EffectPos;
    }

    public struct StoryConfig
    {
        public string id;
        public string type;
        public string parma1;
        public string parma2;
    }

    //伙伴拆解所得
    public struct ChaiJieGet
    {
        public string PetId;
        public string ItemId;
        public string ItemNums;
        public string ItemTypes;
    }

    //战舰图标
    public struct ZhanJianIcon
    {
        public string WarShipId;
        public string WarShipPos;
        public string IconId;
    }

    #endregion

    public struct PVEAward
    {
        public string AwardQuJian;
        public string AwardId;
        public string AwardAmount;
    }
    /// <summary>
    /// MyPveRank and PveRank share AllTimes, WinTimes and TeamId but name the placing differently
    /// (RankNum here, Rank there). Code copying between them must map that field by hand.
    /// </summary>
    public struct MyPveRank            //自己排行
    {
        public string RankNum;
        public string AllTimes; //总场次
        public string WinTimes; //胜利场次
        public string TeamId;
        public string BestPaiMIng;
    }
    public struct PveRank              //排行数据
    {
        public string Rank; //rank名次
        public string AllTimes; //总场次
        public string WinTimes; //胜利场次
        public string TeamId;
        public string ZhanDouLi;
        public string LeaderPetId;
        public string LeaderPetLevel;
        public string UserId;
        public string UserName;
        public string UserLevel;
    }
    //pve攻击队列
    public struct PveHistory
    {
        public string pveid;
        public string enemyName;
        public string enemyLevel;
        public string enemyLeaderPetId;
        public string enemyLeaderPetLevel;
        public string Iswin;
        public string ChangeNums;
        public string HappenTimes;
        public string IsHaveLuxiang;
    }
    /// <summary>
    /// The one struct using a Unity type, the Vector3 pos, which is why UnityEngine is imported.
    /// Every member is a value type, so copying a Damage copies everything and shares no
    /// references.
    /// </summary>
    public struct Damage
    {
        public bool isCrit;//暴击
        public bool isMiss;//miss
        public bool isSurmount;//属性克制
        public bool isSelfSurmount;//被属性克制   只用来标识克制
        public int attackerProperty;
        public int damageValue;
        public Vector3 pos;
    }

    public struct LuXiangVideo //录像头上的信息
    {
        public string recordId;
        public string recordType;
        public string TypeValue;
        public string playerName;
        public string playerLevel;
        public string PlayerSex;
        public string FirstTime;
    }

    /// <summary>
    /// TopShow.LoadBoard fills a row from one JSON array: nickname, value, captainPetID, level,
    /// rate and score at positions 0 to 5. rate is shown with "%" appended. score goes through
    /// int.Parse to pick the ladder level, so a non-numeric score throws there.
    /// </summary>
    public struct PvpRank //添加了nickname value
    {
        public string nickname;
        public string value;
        public string captainPetID;
        public string level;
        public string rate;
        public string score;
    }
    /// <summary>
    /// Returned by UIClass.GetCurrentLadderLevel. TopShow appends level to "009_duanwei" to pick a
    /// sprite, so level "3" gives "009_duanwei3", and it shows name as text.
    /// </summary>
    public struct PvpLevel
    {
        public string name;
        public string level;
        public string limit;
    }
    //记录战斗场景
    public enum GameMethod
    {
        /// <summary>
        /// Battle modes numbered from 0 with no explicit values: Stage is 0, Pvp 1, Tower 2 and so
        /// on up to FindGold at 10. Any int stored for a mode changes meaning if members are
        /// reordered or inserted.
        /// </summary>
        Stage, Pvp, Tower, Boss, Pve, FightET,
        QuickFightET, Video, PveVideo,
        BossAndRandom, FindGold
    };
}

/// <summary>
/// The game's UI text tables. Each table is read as Table[UIClass.LanguangType][i]: row 0 is
/// simplified Chinese and row 1 is English, with the same meaning and the same {0} placeholders.
/// A few tables hold sprite names (the art of a caption) instead of texts; those rows are equal.
/// </summary>
public class ChineseConfig
{
	// LoginController: alerts on the login, register and nickname forms (1 empty user name, 2 empty
	// password, 5 user name too short, 6 password too short, 9 empty nickname).
	public static string[][] Login = new string[][] {
		new string[] {
			"登录",
			"请输入用户名",
			"请输入密码",
			"用户名或密码错误",
			"两次输入的密码不一致",
			"用户名不能少于4个字符",
			"密码不能少于6个字符",
			"昵称过长",
			"该昵称已被使用",
			"请输入昵称"
		},
		new string[] {
			"Log in",
			"Please enter a user name",
			"Please enter a password",
			"Wrong user name or password",
			"The two passwords do not match",
			"The user name must be at least 4 characters",
			"The password must be at least 6 characters",
			"The nickname is too long",
			"This nickname is already taken",
			"Please enter a nickname"
		}
	};

	// ServerListItem: 0..5 are the names of the server states "0".."5". LoginController: 6, 7 and 8
	// refuse to start the game on a server in state "1", "4" and "5".
	public static string[][] ServerState = new string[][] {
		new string[] {
			"新服",
			"维护",
			"流畅",
			"繁忙",
			"爆满",
			"关闭",
			"服务器正在维护，请稍后再试",
			"服务器已爆满，请选择其他服务器",
			"服务器已关闭，请选择其他服务器"
		},
		new string[] {
			"New",
			"Maintenance",
			"Smooth",
			"Busy",
			"Full",
			"Closed",
			"The server is under maintenance. Please try again later",
			"The server is full. Please choose another server",
			"The server is closed. Please choose another server"
		}
	};

	// LoginController: the loading bar text (0 resource download step {0} of 4 at {1}, 1 loading
	// the game data at {0}).
	public static string[][] LoadingStr = new string[][] {
		new string[] {
			"正在下载资源（{0}/4）：{1}",
			"正在加载游戏数据：{0}"
		},
		new string[] {
			"Downloading resources ({0}/4): {1}",
			"Loading game data: {0}"
		}
	};

	// AlertController, MainSceneContoller, MusicController: 8 a purchase went through.
	// InitSystemData: 14 the client is older than the server version.
	public static string[][] AlertOneBtn = new string[][] {
		new string[] {
			"操作成功",
			"操作失败",
			"钻石不足",
			"金币不足",
			"体力不足",
			"背包已满",
			"领取成功",
			"物品不足",
			"购买成功",
			"出售成功",
			"使用成功",
			"合成成功",
			"今日次数已用完",
			"等级不足",
			"发现新版本，请下载最新版本后再进入游戏"
		},
		new string[] {
			"Done",
			"Failed",
			"Not enough diamonds",
			"Not enough coins",
			"Not enough stamina",
			"Your bag is full",
			"Claimed",
			"Not enough items",
			"Purchase successful",
			"Sold",
			"Used",
			"Composed",
			"No attempts left today",
			"Your level is too low",
			"A new version is available. Please download the latest version to play"
		}
	};

	// AlertController.BuyEventConfirm: 1 buy stamina (max stamina, price, VIP level, purchases left),
	// 6 buy coins (coins, price, VIP level, purchases left), 8 raid limit and 9 purchase limit (VIP
	// level, its count, next VIP level, its count); 2 not enough diamonds (also AlertController,
	// MainSceneContoller, GongHuiMainControlls, ShipSetting). LotteryController: 16 not enough
	// diamonds for a draw ({0} needed), 20 not enough coins for a draw. UIPetListPanelControlls: 17
	// not enough diamonds to expand the bag ({0} needed).
	public static string[][] AlertTwoBtn = new string[][] {
		new string[] {
			"确定要执行此操作吗？",
			"是否花费{1}钻石将体力恢复至{0}点？（VIP{2}今日还可购买{3}次）",
			"钻石不足，是否前往充值？",
			"确定要购买吗？",
			"确定要出售吗？",
			"确定要使用吗？",
			"是否花费{1}钻石购买{0}金币？（VIP{2}今日还可购买{3}次）",
			"确定要放弃吗？",
			"今日扫荡次数已用完。VIP{0}每日可扫荡{1}次，提升至VIP{2}每日可扫荡{3}次，是否前往充值？",
			"今日购买次数已用完。VIP{0}每日可购买{1}次，提升至VIP{2}每日可购买{3}次，是否前往充值？",
			"确定要刷新吗？",
			"确定要重置吗？",
			"确定要离开吗？",
			"确定要替换吗？",
			"确定要卸下吗？",
			"确定要领取吗？",
			"本次抽奖需要{0}钻石，钻石不足，是否前往充值？",
			"扩充背包需要{0}钻石，钻石不足，是否前往充值？",
			"确定要升级吗？",
			"确定要进化吗？",
			"金币不足，是否购买金币？"
		},
		new string[] {
			"Are you sure?",
			"Spend {1} diamonds to restore your stamina to {0}? (VIP{2}: {3} purchases left today)",
			"Not enough diamonds. Go to recharge?",
			"Buy this?",
			"Sell this?",
			"Use this?",
			"Spend {1} diamonds to buy {0} coins? (VIP{2}: {3} purchases left today)",
			"Give up?",
			"No raids left today. VIP{0} can raid {1} times a day and VIP{2} can raid {3} times. Go to recharge?",
			"No purchases left today. VIP{0} can buy {1} times a day and VIP{2} can buy {3} times. Go to recharge?",
			"Refresh?",
			"Reset?",
			"Leave?",
			"Replace?",
			"Remove?",
			"Claim?",
			"This draw costs {0} diamonds. Not enough diamonds. Go to recharge?",
			"Expanding the bag costs {0} diamonds. Not enough diamonds. Go to recharge?",
			"Upgrade?",
			"Evolve?",
			"Not enough coins. Buy coins?"
		}
	};

	// AlertController: 1 the network error dialog (WebErrorPop), 2 the waiting notice (Waiting).
	public static string[][] AlertNetWorkError = new string[][] {
		new string[] {
			"网络连接失败",
			"网络连接异常，请检查网络后重试",
			"正在连接服务器，请稍候..."
		},
		new string[] {
			"Connection failed",
			"Network error. Please check your connection and try again",
			"Connecting to the server, please wait..."
		}
	};

	// AlertController.WebErrorPop: 1 the hint under the network error text.
	public static string[][] NetInfo = new string[][] {
		new string[] {
			"网络连接中",
			"点击按钮重新连接"
		},
		new string[] {
			"Connecting",
			"Tap the button to reconnect"
		}
	};

	// AlertController.Tips: titles of the help panels (0 PropertyDesc, 1 ObstacleDesc, 2 MoveDesc,
	// 3 EvolutionDesc, 4 TeamDesc, 5 CaptainDesc, 6 MoshiDesc, 7 PVEDesc, 8 XingYunDesc, 9 BossDesc,
	// 10 FightETDesc, 11 WordsDesc). FindGoldSelectTeamControlls: 5 the leader skill caption.
	public static string[][] DesLbl = new string[][] {
		new string[] {
			"属性说明",
			"障碍说明",
			"移动说明",
			"进化说明",
			"队伍说明",
			"队长技能",
			"模式说明",
			"关卡说明",
			"幸运说明",
			"邪神挑战说明",
			"舰队战说明",
			"术语说明"
		},
		new string[] {
			"Attributes",
			"Obstacles",
			"Movement",
			"Evolution",
			"Teams",
			"Leader Skill",
			"Modes",
			"Stages",
			"Luck",
			"Boss Challenge",
			"Fleet Battle",
			"Glossary"
		}
	};

	// AlertController, MusicController: sprite names of alert button captions (0 cancel, 1 confirm,
	// 5 go to recharge, 8 quit the game), given to ChangeLanguageTypeSp01.UispName.
	public static string[][] ErrorBtnName = new string[][] {
		new string[] {
			"002_wenzi1",
			"002_wenzi2",
			"002_wenzi3",
			"002_wenzi4",
			"002_wenzi5",
			"002_wenzi6",
			"002_wenzi7",
			"002_wenzi8",
			"002_wenzi9"
		},
		new string[] {
			"002_wenzi1",
			"002_wenzi2",
			"002_wenzi3",
			"002_wenzi4",
			"002_wenzi5",
			"002_wenzi6",
			"002_wenzi7",
			"002_wenzi8",
			"002_wenzi9"
		}
	};

	// ShopVip: the VIP privilege lines and 14 the recharge needed for the level. AlertController:
	// 10 "unlimited", put in place of a count of -1 (also ShopVip).
	public static string[][] VipDesc = new string[][] {
		new string[] {
			"每日可购买竞技场挑战{0}次",
			"每日可购买金币{0}次",
			"每日可购买体力{0}次",
			"每日可扫荡关卡{0}次",
			"关卡经验获得+{0}%",
			"关卡金币获得+{0}%",
			"开启{0}级黑市",
			"可拥有{0}艘战舰",
			"舰船升级经验+{0}%",
			"VIP特权",
			"无限",
			"黑市每日可刷新{0}次",
			"VIP礼包：{0}",
			"每日赠送抽奖券：{0}",
			"累计充值{0}元即可成为该等级VIP"
		},
		new string[] {
			"Buy arena challenges {0} times a day",
			"Buy coins {0} times a day",
			"Buy stamina {0} times a day",
			"Raid stages {0} times a day",
			"Stage EXP +{0}%",
			"Stage coins +{0}%",
			"Unlocks the level {0} black market",
			"Own up to {0} warships",
			"Ship upgrade EXP +{0}%",
			"VIP privileges",
			"unlimited",
			"Refresh the black market {0} times a day",
			"VIP gift pack: {0}",
			"Free lottery tickets every day: {0}",
			"Recharge a total of {0} RMB to reach this VIP level"
		}
	};

	// ShopVip: sprite names of the VIP privilege icons, read as VipIcon[i] (one row, no language):
	// 0 black market, 1 ship EXP, 2 stage EXP, 3 stage coins, 4 lottery tickets, 5 raids, 6 stamina,
	// 7 gift pack, 8 warships, 9 black market refresh, 10 coins, 11 arena.
	public static string[] VipIcon = new string[] {
		"002_viptubiao1",
		"002_viptubiao2",
		"002_viptubiao3",
		"002_viptubiao4",
		"002_viptubiao5",
		"002_viptubiao6",
		"002_viptubiao7",
		"002_viptubiao8",
		"002_viptubiao9",
		"002_viptubiao10",
		"002_viptubiao11",
		"002_viptubiao12"
	};

	// MainSceneContoller: 2 shown in place of both stamina countdowns once stamina is full.
	public static string[][] StaminaRefresh = new string[][] {
		new string[] {
			"下一点体力恢复：",
			"全部体力恢复：",
			"体力已满"
		},
		new string[] {
			"Next stamina in:",
			"Full stamina in:",
			"Stamina full"
		}
	};

	// MusicController: 10 the title and 11 the text of the local notification for full stamina.
	public static string[][] LocalNotificationInfo = new string[][] {
		new string[] {
			"午间体力",
			"12点到14点可以领取午间体力，快来领取吧！",
			"晚间体力",
			"18点到20点可以领取晚间体力，快来领取吧！",
			"竞技场",
			"竞技场挑战次数已恢复，快来挑战吧！",
			"寻宝",
			"寻宝已经完成，快来领取奖励吧！",
			"免费抽奖",
			"免费抽奖时间到了，快来试试手气吧！",
			"体力已满",
			"您的体力已经恢复满了，快回来继续战斗吧！"
		},
		new string[] {
			"Lunch stamina",
			"Claim your lunch stamina between 12:00 and 14:00!",
			"Evening stamina",
			"Claim your evening stamina between 18:00 and 20:00!",
			"Arena",
			"Your arena challenges are back. Come and fight!",
			"Treasure hunt",
			"Your treasure hunt is finished. Come and claim the rewards!",
			"Free draw",
			"Your free draw is ready. Come and try your luck!",
			"Stamina full",
			"Your stamina is full. Come back and fight on!"
		}
	};

	// MusicController: 0 the quit confirmation on the Android back key.
	public static string[][] AndroidTips = new string[][] {
		new string[] {
			"确定要退出游戏吗？"
		},
		new string[] {
			"Do you want to quit the game?"
		}
	};

	// MusicController.sdkCancelLogin: 1 the channel sign-in was cancelled (confirm signs in again,
	// cancel quits).
	public static string[][] SdkInterface = new string[][] {
		new string[] {
			"登录失败，请重试",
			"您已取消登录，是否重新登录？"
		},
		new string[] {
			"Sign-in failed. Please try again",
			"You cancelled the sign-in. Sign in again?"
		}
	};

	// Mailetail: 1 the attachments caption. UIMailPanel: delete all mail, 3 with {0} mails whose
	// attachments are not claimed yet, 4 with none.
	public static string[][] MailLbl = new string[][] {
		new string[] {
			"邮件",
			"附件",
			"暂无邮件",
			"还有{0}封邮件的附件未领取，确定要全部删除吗？",
			"确定要删除全部邮件吗？"
		},
		new string[] {
			"Mail",
			"Attachments",
			"No mail",
			"{0} mails still have unclaimed attachments. Delete all mail anyway?",
			"Delete all mail?"
		}
	};

	// ActStageContoller, the treasure hunt: 0 hunts left, 1 no ship chosen, 2 free slots left,
	// 3 time left, 5 unfinished fights before claiming, 6 finish now for {0} diamonds, 8 unlock
	// level, 10 no ship can be sent.
	public static string[][] FindGold = new string[][] {
		new string[] {
			"剩余寻宝次数：{0}",
			"请至少选择一艘舰船",
			"还有空余的位置，确定要开始寻宝吗？",
			"剩余时间：{0}",
			"寻宝完成",
			"还有未完成的战斗，确定要领取奖励吗？",
			"是否花费{0}钻石立即完成寻宝？",
			"寻宝已立即完成",
			"{0}级开启寻宝",
			"奖励已领取",
			"没有可以派遣的舰船"
		},
		new string[] {
			"Hunts left: {0}",
			"Please choose at least one ship",
			"Some slots are still empty. Start the hunt anyway?",
			"Time left: {0}",
			"Hunt complete",
			"Some fights are not finished. Claim the rewards anyway?",
			"Spend {0} diamonds to finish the hunt now?",
			"The hunt is finished",
			"The treasure hunt unlocks at level {0}",
			"Rewards claimed",
			"No ships can be sent"
		}
	};

	// ActStageContoller: 0 the random stage attempts caption, 3 the random stage hint.
	// BossTiaoZhanControlls: 1 no boss attempts and no tickets left, 2 the unlock condition caption.
	// MainSceneContoller: 4 no activity open. WarshipItemsControlls: 6 the power caption.
	public static string[][] NewActStage = new string[][] {
		new string[] {
			"今日挑战次数：",
			"今日挑战次数已用完",
			"解锁条件：",
			"随机关卡每天刷新，完成可获得丰厚奖励",
			"当前没有进行中的活动",
			"活动关卡",
			"战斗力："
		},
		new string[] {
			"Attempts today: ",
			"No attempts left today",
			"Unlock condition:",
			"Random stages refresh every day and give rich rewards",
			"There is no activity right now",
			"Event stages",
			"Power: "
		}
	};

	// BossTiaoZhanControlls: 3 use a challenge ticket ({0} owned) when no attempts are left.
	// ActStageContoller: 13 the boss attempts caption.
	public static string[][] ActivityTips = new string[][] {
		new string[] {
			"活动尚未开始",
			"活动已经结束",
			"活动时间：",
			"今日挑战次数已用完，是否使用一张挑战券继续挑战？（当前拥有{0}张）",
			"挑战券不足",
			"挑战成功",
			"挑战失败",
			"奖励已领取",
			"等级不足，无法参加",
			"请先通关前置关卡",
			"活动奖励",
			"活动说明",
			"剩余时间：",
			"今日挑战次数："
		},
		new string[] {
			"The activity has not started",
			"The activity is over",
			"Activity time:",
			"No attempts left today. Use a challenge ticket to fight again? (You have {0})",
			"Not enough challenge tickets",
			"Challenge won",
			"Challenge lost",
			"Rewards claimed",
			"Your level is too low to join",
			"Clear the previous stage first",
			"Activity rewards",
			"About the activity",
			"Time left:",
			"Attempts today: "
		}
	};

	// StoryDemo: 0 the player's name in the story before a nickname is set.
	public static string[][] Story = new string[][] {
		new string[] {
			"指挥官"
		},
		new string[] {
			"Commander"
		}
	};

	// FourPicDemo: 0 the title of the tutorial intro where the player picks a girl.
	public static string[][] FourPic = new string[][] {
		new string[] {
			"选择你的舰娘"
		},
		new string[] {
			"Choose your ship girl"
		}
	};

	// TianTiShow: the ladder rules panel, one text a label in order.
	public static string[][] PvpLbl = new string[][] {
		new string[] {
			"天梯说明",
			"战胜对手可获得积分，战败会扣除积分",
			"积分越高，段位越高",
			"连胜可获得额外积分",
			"每日根据排名发放奖励",
			"每个赛季结束时重置积分"
		},
		new string[] {
			"Ladder Rules",
			"Win to gain points; lose and points are deducted",
			"More points give a higher rank tier",
			"Win streaks earn bonus points",
			"Rewards are sent every day by ranking",
			"Points are reset at the end of each season"
		}
	};

	// BossTiaoZhanControlls, FindGoldSelectTeamControlls: 2 the rewards caption.
	public static string[][] StageLbl = new string[][] {
		new string[] {
			"关卡",
			"扫荡",
			"可能获得的奖励"
		},
		new string[] {
			"Stage",
			"Raid",
			"Possible rewards"
		}
	};

	// UIFightWin: 0 not enough stamina for the next stage, 4 the bag is full (expand for {0}
	// diamonds).
	public static string[][] AlertInfo = new string[][] {
		new string[] {
			"体力不足，是否购买体力？",
			"金币不足",
			"钻石不足",
			"今日次数已用完",
			"背包已满，是否花费{0}钻石扩充背包？"
		},
		new string[] {
			"Not enough stamina. Buy stamina?",
			"Not enough coins",
			"Not enough diamonds",
			"No attempts left today",
			"Your bag is full. Spend {0} diamonds to expand it?"
		}
	};

	// The hangar. ShipSetting: 1 the active skill caption, 2 the leader skill caption. HeChengNum:
	// 4 the compose amount caption. TipItem: 10 onward, the captions of the item tip in order.
	public static string[][] GeNaKuLbl = new string[][] {
		new string[] {
			"舰船",
			"主动技能",
			"队长技能",
			"合成",
			"选择数量",
			"出售",
			"强化",
			"进化",
			"改装",
			"拆解",
			"统帅",
			"生命",
			"攻击",
			"碎片"
		},
		new string[] {
			"Ships",
			"Active Skill",
			"Leader Skill",
			"Compose",
			"Choose amount",
			"Sell",
			"Enhance",
			"Evolve",
			"Refit",
			"Break down",
			"Leadership",
			"HP",
			"Attack",
			"Fragment"
		}
	};

	// BossTiaoZhanControlls: 1 the leader skill caption.
	public static string[][] AlertTitle = new string[][] {
		new string[] {
			"提示",
			"队长技能"
		},
		new string[] {
			"Notice",
			"Leader Skill"
		}
	};

	// AllPaiHangBangItems: 2 shown in place of the player's own rank while the score is 0.
	public static string[][] CompeteBeginTime = new string[][] {
		new string[] {
			"开始时间：",
			"结束时间：",
			"未上榜"
		},
		new string[] {
			"Starts:",
			"Ends:",
			"Unranked"
		}
	};

	// ShipSetting: buying a locked team seat (0 an earlier seat must be bought first, 1 buy for {0}
	// diamonds).
	public static string[][] BuyPos = new string[][] {
		new string[] {
			"请先解锁前面的位置",
			"是否花费{0}钻石解锁该位置？"
		},
		new string[] {
			"Unlock the previous seat first",
			"Spend {0} diamonds to unlock this seat?"
		}
	};

	// UIPetListPanelControlls, breaking ships down: 2 ships chosen, 3 4-star ships {0}, 6 4-star {0}
	// and 5-star {1}, 7 5-star ships {0} in the selection, 8 no ship to break down, 9 none chosen.
	public static string[][] Chaijie = new string[][] {
		new string[] {
			"拆解",
			"快速选择",
			"已选择：{0}/6",
			"选中的舰船中有四星舰船：\n{0}\n确定要拆解吗？",
			"拆解成功",
			"拆解可获得以下材料",
			"选中的舰船中有四星舰船：\n{0}\n五星舰船：\n{1}\n确定要拆解吗？",
			"选中的舰船中有五星舰船：\n{0}\n确定要拆解吗？",
			"没有可以拆解的舰船",
			"请选择要拆解的舰船"
		},
		new string[] {
			"Break down",
			"Quick select",
			"Chosen: {0}/6",
			"The selection has 4-star ships:\n{0}\nBreak them down anyway?",
			"Broken down",
			"Breaking down gives these materials",
			"The selection has 4-star ships:\n{0}\nand 5-star ships:\n{1}\nBreak them down anyway?",
			"The selection has 5-star ships:\n{0}\nBreak them down anyway?",
			"There are no ships to break down",
			"Please choose the ships to break down"
		}
	};

	// UIFightWin: 0 the hint above the star conditions on the victory screen.
	public static string[][] FightWin = new string[][] {
		new string[] {
			"达成以下条件可获得星星"
		},
		new string[] {
			"Meet these conditions to earn stars"
		}
	};

	// The guild panels (GongHuiMain/GuanLi/MemBer/Fight/FightStart, ClubScience, TeamFightNoteItems,
	// JoinGongHuiItems, GiveItemSuccess, ChangeLevelLimit): labels, alerts and history lines;
	// 51..53 are the names of ships 1001..1003.
	public static string[][] GongHuiLbl = new string[][] {
		new string[] {
			"公会列表",
			"公会名称",
			"请输入公会名称",
			"创建公会需要花费100钻石",
			"捐献成功",
			"公会等级",
			"公会经验",
			"公会成员",
			"公会公告",
			"成员管理",
			"入会申请",
			"修改公告",
			"移除成员",
			"退出公会",
			"限制等级：",
			"自动审核",
			"等级限制：{0}级以上",
			"非管理员不可执行此操作",
			"确定要退出公会吗？",
			"公会会长不可退出公会",
			"没有可以捐献的物品",
			"前",
			"未选中可执行人员",
			"不能对自己执行移除操作",
			"公会{0}级开放",
			"是否将会长转让给{0}？",
			"公会名称不能为空",
			"没有找到该公会",
			"{0}秒前，向{1}捐献了{2}个{3}",
			"{0}分钟前，向{1}捐献了{2}个{3}",
			"{0}小时前，向{1}捐献了{2}个{3}",
			"{0}天前，向{1}捐献了{2}个{3}",
			"{0}从{1}级提升到了{2}级",
			"确定要捐献以下物品吗？\n",
			"等级：",
			"人",
			"{0}前，我方战胜了【{1}】",
			"{0}前，我方被【{1}】击败",
			"暂无战斗记录",
			"名称：",
			"等级：",
			"公会：",
			"战斗力：",
			"暂无对手",
			"对手公会",
			"只有会长才能报名公会战",
			"只有在备战阶段才能设置舰队",
			"公会战尚未开始",
			"暂无对手，无法开始战斗",
			"{0}前，我们战胜了{2}级公会【{1}】",
			"{0}前，我们被{2}级公会【{1}】击败",
			"一号战舰",
			"二号战舰",
			"三号战舰",
			"参战公会",
			"公会排名",
			"战斗记录",
			"设置舰队",
			"VIP{0}开启",
			"剩余时间",
			"防守方",
			"开始战斗",
			"刷新对手",
			"会长",
			"请输入加入公会的最低等级"
		},
		new string[] {
			"Guild list",
			"Guild name",
			"Enter a guild name",
			"Creating a guild costs 100 diamonds",
			"Donation successful",
			"Guild level",
			"Guild EXP",
			"Members",
			"Notice",
			"Manage members",
			"Applications",
			"Edit notice",
			"Remove member",
			"Leave guild",
			"Level limit:",
			"Auto-approve",
			"Level limit: {0} and above",
			"Only the guild leader can do this",
			"Leave the guild?",
			"The guild leader cannot leave the guild",
			"You have no items to donate",
			" ago",
			"No member chosen",
			"You cannot remove yourself",
			"Unlocks at guild level {0}",
			"Hand over the leadership to {0}?",
			"The guild name cannot be empty",
			"No guild found",
			"{0} sec ago: {2} {3} donated to {1}",
			"{0} min ago: {2} {3} donated to {1}",
			"{0} h ago: {2} {3} donated to {1}",
			"{0} days ago: {2} {3} donated to {1}",
			"{0} rose from level {1} to level {2}",
			"Donate these items?\n",
			"Level: ",
			" members",
			"{0} ago we defeated [{1}]",
			"{0} ago we were defeated by [{1}]",
			"No battle records yet",
			"Name: ",
			"Level: ",
			"Guild: ",
			"Power: ",
			"No opponent",
			"Opposing guild",
			"Only the guild leader can sign up for the guild war",
			"Fleets can only be set during the preparation phase",
			"The guild war has not started yet",
			"No opponent yet, the battle cannot start",
			"{0} ago we defeated the level {2} guild [{1}]",
			"{0} ago we were defeated by the level {2} guild [{1}]",
			"Warship I",
			"Warship II",
			"Warship III",
			"Entered guilds",
			"Guild ranking",
			"Battle log",
			"Set fleet",
			"Unlocks at VIP{0}",
			"Time left",
			"Defender",
			"Start battle",
			"Refresh opponents",
			"Leader",
			"Enter the minimum level to join"
		}
	};

	// ClubScienceControlls: the effect of a guild technology, at index param_1 - 1 of its property
	// addition, formatted with the value; a text with "%" shows the value divided by 10.
	public static string[][] ItemPluseTips = new string[][] {
		new string[] {
			"攻击+{0}",
			"攻击+{0}%",
			"暴击率+{0}%",
			"生命+{0}",
			"生命+{0}%",
			"伤害减免+{0}%",
			"金币获得+{0}%",
			"经验获得+{0}%",
			"体力上限+{0}",
			"统帅+{0}"
		},
		new string[] {
			"Attack +{0}",
			"Attack +{0}%",
			"Critical rate +{0}%",
			"HP +{0}",
			"HP +{0}%",
			"Damage reduction +{0}%",
			"Coins gained +{0}%",
			"EXP gained +{0}%",
			"Max stamina +{0}",
			"Leadership +{0}"
		}
	};

	// LotteryController: 0 the free draw caption, 1 the ten-draw guarantee ({0} is 2 for the diamond
	// draw or 3 for the refit draw), 4 after the countdown to the next free draw.
	public static string[][] LotteryLbl = new string[][] {
		new string[] {
			"免费",
			"十连抽必得{0}",
			"四星舰船",
			"高级改装配件",
			"后免费"
		},
		new string[] {
			"Free",
			"Ten draws guarantee {0}",
			"a 4-star ship",
			"a rare refit part",
			" until free"
		}
	};

	// LotteryController: use a ticket ({0} owned) for 1 the single draw, 2 the ten-draw.
	public static string[][] LotteryVar = new string[][] {
		new string[] {
			"抽奖券不足",
			"是否使用一张单抽券进行抽奖？（当前拥有{0}张）",
			"是否使用一张十连抽券进行抽奖？（当前拥有{0}张）"
		},
		new string[] {
			"Not enough lottery tickets",
			"Use a single-draw ticket? (You have {0})",
			"Use a ten-draw ticket? (You have {0})"
		}
	};

	// ShipSetting: 9 the leader skill name of a leader that has none.
	public static string[][] PetPropertyVar = new string[][] {
		new string[] {
			"生命",
			"攻击",
			"统帅",
			"等级",
			"星级",
			"经验",
			"攻击次数",
			"移动",
			"技能",
			"无"
		},
		new string[] {
			"HP",
			"Attack",
			"Leadership",
			"Level",
			"Stars",
			"EXP",
			"Attacks",
			"Movement",
			"Skill",
			"None"
		}
	};

	// GongHuiFightStartControlls, GongHuiMemBerControlls: 7..10 a time in seconds, minutes, hours
	// and days (followed by "ago" or part of a battle log line).
	public static string[][] PveChangeEnemy = new string[][] {
		new string[] {
			"更换对手",
			"确定要更换对手吗？",
			"今日更换次数已用完",
			"是否花费{0}钻石更换对手？",
			"对手已更换",
			"暂无对手",
			"刚刚",
			"{0}秒",
			"{0}分钟",
			"{0}小时",
			"{0}天"
		},
		new string[] {
			"Change opponent",
			"Change the opponent?",
			"No changes left today",
			"Spend {0} diamonds to change the opponent?",
			"Opponent changed",
			"No opponent",
			"Just now",
			"{0} sec",
			"{0} min",
			"{0} h",
			"{0} days"
		}
	};

	// GongHuiFightControlls: 5 the first label of the guild war panel.
	public static string[][] PveLbl = new string[][] {
		new string[] {
			"普通",
			"精英",
			"扫荡",
			"星级奖励",
			"剩余次数",
			"出战阵容"
		},
		new string[] {
			"Normal",
			"Elite",
			"Raid",
			"Star rewards",
			"Attempts left",
			"Lineup"
		}
	};

	// UIPetListPanelControlls: 11 expand the bag for {0} diamonds. ShipSetting: 13 the team's
	// leadership would exceed the limit.
	public static string[][] WagnerTipsVar = new string[][] {
		new string[] {
			"舰船库",
			"确定要出售该舰船吗？",
			"出售成功",
			"该舰船正在出战，无法出售",
			"该舰船已上锁",
			"强化成功",
			"进化成功",
			"进化材料不足",
			"舰船已达到最高等级",
			"请选择舰船",
			"背包已满",
			"是否花费{0}钻石扩充背包？",
			"扩充成功",
			"统帅值不足，无法上阵该舰船"
		},
		new string[] {
			"Hangar",
			"Sell this ship?",
			"Sold",
			"This ship is in a team and cannot be sold",
			"This ship is locked",
			"Enhanced",
			"Evolved",
			"Not enough evolution materials",
			"This ship is at the maximum level",
			"Please choose a ship",
			"Your bag is full",
			"Spend {0} diamonds to expand the bag?",
			"Bag expanded",
			"Not enough leadership to add this ship to the team"
		}
	};

	// HeChengNum: 2 nothing to compose (amount 0).
	public static string[][] StoreType = new string[][] {
		new string[] {
			"道具",
			"碎片",
			"碎片不足，无法合成"
		},
		new string[] {
			"Items",
			"Fragments",
			"Not enough fragments to compose"
		}
	};

	// EveryMonthControlls and SevenDaysQianDaoControlls: 0 a day already signed, 1 a day still to
	// come, 2 a day's caption ({0} its number), 3 the mark of a signed day.
	public static string[][] QianDaoLbl = new string[][] {
		new string[] {
			"这一天已经签到过了",
			"还没到这一天，请当天再来签到",
			"第{0}天",
			"已签到"
		},
		new string[] {
			"You have already signed in for this day",
			"This day has not come yet: sign in on the day",
			"Day {0}",
			"Signed"
		}
	};
}

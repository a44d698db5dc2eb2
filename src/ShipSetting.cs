/*
 * Drives a panel for editing one warship's pet squad. It fills four slots from
 * PlayerConfig.FightPetTeamList[warship_id], or from a per-squad cache in PetTeamAutoIds, and
 * keeps running leadership and fight totals. The player can add, replace or remove pets through a
 * sliding replacement list, swap slots by long-press dragging, and move pets between battle
 * stations on an adjust panel whose extra seats are bought. FirstShow must run first: it snapshots
 * the team into Ever_team, clears the cache and picks the squad. Saving posts the shown squad
 * through TeamUpDate and refreshes the snapshot; PanelClose writes the snapshot back, so unsaved
 * edits to the team list are dropped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// Component behind the warship squad panel. All handlers below are wired in Start or assigned onto
/// spawned cards and models, and they share the fields declared here.
/// </summary>
public class ShipSetting : MonoBehaviour {
	/// <summary>
	/// After a successful save, TeamUpDate asks this object to start its DownListFightInfo
	/// coroutine.
	/// </summary>
	public GongHuiFightControlls GongHuiControl;
	public UILabel ZhuDongSkillLbl;
	public UILabel LeaderShowLbl;
	public UIEventListener Btn_ZhanWei; 		//布阵
	public UIEventListener Btn_Close; 			//关闭 
	public UIEventListener[] Btn_ChangeTeam; 	//四个小队
	public UILabel TeamFight; 					//战斗力的值
	public UILabel PlayerLadder; 				//统帅
	public GameObject PetTeamList; 				//宠物队伍列表
	public GameObject UIPetMakeUpTeam; 			//替换宠物界面
	public GameObject UIpetmakeZZ; 				//遮罩
	public GameObject RepacePetLIst; 			//替换宠物列表
	public UILabel LeaderSkillName; 			//队长技能名称
	public UILabel LeaderSkillSec; 				//队长技能描述
	public UIEventListener Btn_showSkill; 		//显示技能按钮
	public UIEventListener Btn_ShowLeader; 		//显示战舰属性加成
	public UIEventListener LeaderSkillShow; 	//显示队长技能描述
	public UIEventListener LeaderShow; 			//显示战舰属性加成描述
	public UIEventListener SaveTeamChange; 		//存储队伍变更按钮
	/// <summary>
	/// Key into PlayerConfig.FightPetTeamList, and sent as "warshipid" when saving; it must be set
	/// before FirstShow runs.
	/// </summary>
	public string warship_id;
	public GameObject UIAdjustPanel; 									//宠物布阵界面
	public UIEventListener[] Btn_CloseAdjust; 							//关闭布阵界面
	public GameObject[] AdjustSeats; 									//布阵站位
	public GameObject[] posLockIcon; 									//位置锁图标
	public GameObject AdjustPetsList; 
	public bool IsChangeTeam;

	public static UIPetTeamControlls Instance;
	private int xiabiao; 
	/// <summary>
	/// Slot card last clicked in ChangeTeamMember. ShowRestTeamMember, ReplacePetTeamMember and
	/// DownPetTeamMember read the pet from it, and the last two destroy or rewrite it.
	/// </summary>
	private GameObject IsChoosePet; 
	/// <summary>
	/// True when the clicked slot is an empty card. This chooses the add path over the replace path
	/// and picks the replacement list layout.
	/// </summary>
	private bool IsNullOrNot;
	/// <summary>
	/// Sums of LeaderValue and FightValue over the shown squad. ShowTeamMessage rebuilds them; add,
	/// replace and remove adjust them in steps, and leaderValue is checked against the level's
	/// MaxLeadership.
	/// </summary>
	private int leaderValue, fightValue;
	/// <summary>
	/// Holds the team entries as they were at FirstShow or at the last successful save. PanelClose
	/// restores FightPetTeamList[warship_id] from it.
	/// </summary>
	private List<PlayerStruct.PetTeam> Ever_team = new List<PlayerStruct.PetTeam>();
	/// <summary>
	/// Keys are squad numbers "1" to "4", and each value is a List&lt;UIMemberDetails&gt;. A key is
	/// added the first time ShowTeamMessage shows that squad, and later renders of that squad read
	/// from the cache.
	/// </summary>
	public Hashtable PetTeamAutoIds = new Hashtable(); 					// 存放四个队伍所有宠物子结点的列表
	private GameObject ShowNowPet;										// 存放当前选择的宠物
	private bool IsSkillShow, IsLeaderShow;
	private GameObject alert;
	private List<UIMemberDetails> Pet_AdJust = new List<UIMemberDetails>();
	private UIMemberAdjust currentAdjustMember; 						// 当前调整的宠物成员
	private Transform initialDragTrans; 								// 初始的dragtrans
	/// <summary>
	/// TeamOrder values used by the shown squad; TeamOrderNum draws only values that are not in
	/// this list.
	/// </summary>
	private List<int> currentTeamOrderList = new List<int>(); 			// 存储当前队伍排序号的列表
	private List<string> PetTeamKeys = new List<string>();
	/// <summary>
	/// Filled in the same order as Pet_AdJust, because both walk the same cached list.
	/// CheckPetsPostion copies orders between them by index.
	/// </summary>
	private List<UIMemberAdjust> currentAdjustList = new List<UIMemberAdjust>();
	private string needMoney;
	/// <summary>
	/// Set once an adjust-panel drag lifts its model off the seat, and cleared on release, so the
	/// lift happens once per drag.
	/// </summary>
	private bool MoveState;
	/// <summary>
	/// Squad number from 1 to 4. Its string form is the PetTeamAutoIds key, and PetsTeamNum - 1
	/// indexes Btn_ChangeTeam and is stored in PlayerPrefs.
	/// </summary>
	private int PetsTeamNum = 1; 										// 标记当前Petsteam[]位置，从0起算
	/// <summary>
	/// Blocks a second opening of the adjust panel until CanCleAdJustPanel sets it back to true.
	/// </summary>
	private bool CanClick = true;
	private bool isShowZhanwei = false; 								// 标记当前是否显示布阵界面
	private GameObject NewBindThings, newBUgThings;
	/// <summary>
	/// Lets PressMembers record the start state only on the first press callback of a gesture; it
	/// is set back to true on release.
	/// </summary>
	private bool IsFirstPress = true;
	private GameObject Leader;											// 战舰队长
	private Vector3 EverPostion; 										// 拖动存储的第一个位置
	private int NowPosIndex; 											// 现在的位置
	/// <summary>
	/// Counted up by PressTimeadd every 0.1 s while a card is held. At 13, CanMove becomes true.
	/// </summary>
	private int PressTimes;												// 长按计数器
	private GameObject PressGame; 										// 长按的对象
	private bool CanMove;												// 可以移动

	/// <summary>
	/// Wires the static buttons. Btn_showSkill is left unwired here because ShowTeamMessage binds
	/// or clears it depending on the leader's skill.
	/// </summary>
	void Start() {
		ZhuDongSkillLbl.text = ChineseConfig.GeNaKuLbl[UIClass.LanguangType][1];
		LeaderShowLbl.text = ChineseConfig.GeNaKuLbl[UIClass.LanguangType][2];
		UIpetmakeZZ.GetComponent<UIEventListener>().onClick = ZZOnClick;
		CanClick = true;
		LeaderSkillShow.onClick = ShowSkillDesc;
		Btn_ShowLeader.onClick = ShowLeaderDesc;
		LeaderShow.onClick = ShowLeaderDesc;
		Btn_ZhanWei.onClick = showZhanwei;
		Btn_Close.onClick = PanelClose;
		foreach (UIEventListener btn in Btn_ChangeTeam) {
			btn.onClick = ChangeTeam;
		}
		foreach (GameObject obj in posLockIcon) {
			obj.GetComponent<UIEventListener>().onClick = BuyLockPos;
		}
		foreach (UIEventListener btn in Btn_CloseAdjust) {
			btn.onClick = CanCleAdJustPanel;
		}
		// 战舰设置
		SaveTeamChange.onClick = TeamUpDates;
	}

	#region 界面操作
	/** 关闭时重新赋值变量*/
	private void PanelClose(GameObject go) {
		// The snapshot goes in as a new list. FirstShow later clears Ever_team, and that would
		// also empty the stored team if both held the same list object.
		List<PlayerStruct.PetTeam> Ever_teams = new List<PlayerStruct.PetTeam>();
		for (int i = 0; i < Ever_team.Count; i++) {
			Ever_teams.Add(Ever_team [i]);
		}
		PlayerConfig.FightPetTeamList [warship_id] = Ever_teams;
		gameObject.transform.parent.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// nums is the squad to show, from 1 to 4; any other value makes Btn_ChangeTeam[nums - 1] go
	/// out of range.
	/// </summary>
	public void FirstShow(int nums) {
		LeaderSkillName.text = string.Empty;
		LeaderSkillSec.text = string.Empty;
		Ever_team.Clear();
		if (PlayerConfig.FightPetTeamList.ContainsKey(warship_id)) {
			List<PlayerStruct.PetTeam> teams = (List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList [warship_id];
			for (int j = 0; j < teams.Count; j++) {
				Ever_team.Add(teams [j]);
			}
		} else {
			List<PlayerStruct.PetTeam> Petteam = new List<PlayerStruct.PetTeam>();
			PlayerConfig.FightPetTeamList.Add(warship_id, Petteam);
		}
		// Clearing the cache makes ShowTeamMessage rebuild this squad from FightPetTeamList
		// instead of from cards of an earlier visit.
		PetTeamAutoIds.Clear();
		SaveTeamChange.gameObject.SetActive(false);
		LeaderSkillShow.gameObject.SetActive(false);
		LeaderShow.gameObject.SetActive(false);
		PetsTeamNum = nums;
		foreach (UIEventListener btn in Btn_ChangeTeam) {
			btn.gameObject.GetComponent<Collider>().enabled = true;
		}
		IsFirstPress = true;
		// The current squad's button loses its collider, so clicking it again does nothing.
		// ChangeTeam re-enables the other buttons the same way.
		Btn_ChangeTeam [PetsTeamNum - 1].gameObject.GetComponent<Collider>().enabled = false;
		IsChangeTeam = false;
		isShowZhanwei = false;
		// Every squad button gets its "_2" sprite, then the switch gives the selected one its "_1"
		// sprite.
		Btn_ChangeTeam [0].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiA_2";
		Btn_ChangeTeam [1].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiB_2";
		Btn_ChangeTeam [2].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiC_2";
		Btn_ChangeTeam [3].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiD_2";
		switch (PetsTeamNum) {
		case 1:
			Btn_ChangeTeam [0].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiA_1";
			break;
		case 2:
			Btn_ChangeTeam [1].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiB_1";
			break;
		case 3:
			Btn_ChangeTeam [2].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiC_1";
			break;
		case 4:
			Btn_ChangeTeam [3].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiD_1";
			break;
		}
		foreach (string key in PlayerConfig.FightPetTeamList.Keys) {
			PetTeamKeys.Add(key);
		}
		ShowTeamMessage();
	}

	private void ZZOnClick(GameObject go) {
		BackToTeamPanel(go);
	}

	/// <summary>
	/// Bound to both the skill button and the description itself, so a click on the open
	/// description closes it.
	/// </summary>
	private void ShowSkillDesc(GameObject go) {
		if (!IsSkillShow) {
			LeaderSkillShow.gameObject.SetActive(true);
			IsSkillShow = true;
		} else {
			LeaderSkillShow.gameObject.SetActive(false);
			IsSkillShow = false;
		}
	}

	private void ShowLeaderDesc(GameObject go) {
		if (!IsLeaderShow) {
			LeaderShow.gameObject.SetActive(true);
			IsLeaderShow = true;
		} else {
			LeaderShow.gameObject.SetActive(false);
			IsLeaderShow = false;
		}
	}
	#endregion

	/// <summary>
	/// 显示队伍中的宠物图标
	/// </summary>
	private void ShowTeamMessage() {
		// Rebuilds the four slots and both totals from scratch, so the running sums start at zero
		// on each call.
		currentTeamOrderList.Clear();
		int num = 0;
		leaderValue = 0;
		fightValue = 0;
		// Unity's Destroy takes effect at the end of the frame, so childCount stays fixed while
		// the loop runs.
		for (int j = 0; j < PetTeamList.transform.childCount; j++) {
			GameObject child = PetTeamList.transform.GetChild(j).gameObject;
			Destroy(child);
		}
		// Cached path: each new card copies its data from the stored UIMemberDetails through
		// SetCurrentReplaceMemberInfo.
		if (PetTeamAutoIds.ContainsKey(PetsTeamNum.ToString())) {
			List<UIMemberDetails> members = (List<UIMemberDetails>)PetTeamAutoIds [PetsTeamNum.ToString()];
			foreach (UIMemberDetails mem in members) {
				GameObject tmpMember = UIClass.GenerateCurrentObj("MemberDetail", PetTeamList.transform);
				// Cards go into a 2x2 grid. num 0 is at (-185, 66), 1 at (248, 66), 2 at (-185,
				// -89) and 3 at (248, -89).
				tmpMember.transform.localPosition = new Vector3(-185 + 433 * (num % 2), 66 - 155 * (num / 2));
				tmpMember.GetComponent<UIMemberDetails>().SetCurrentReplaceMemberInfo(mem);
				fightValue += int.Parse(tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.FightValue);
				leaderValue += int.Parse(tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.LeaderValue);
				tmpMember.GetComponent<UIMemberDetails>().PetIcon.GetComponent<Collider>().enabled = false;
				tmpMember.GetComponent<UIEventListener>().onClick = ChangeTeamMember;
				tmpMember.GetComponent<UIEventListener>().onDrag = DragMembers;
				tmpMember.GetComponent<UIEventListener>().onPress = PressMembers;
				tmpMember.GetComponent<UIMemberDetails>().XiaBiao.spriteName = "004_di2." + PetsTeamNum.ToString();
				// Only the leader card sets the skill labels. SkillID "0" means no skill: a fixed
				// text is shown and the skill button is unbound.
				if (tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.IsLeader == "1") {
					// leader的数据显示
					if (tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.SkillID != "0") {
						SystemStruct.StateProperty skill = (SystemStruct.StateProperty)SystemConfig.StateTable [tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.SkillID];
						LeaderSkillName.text = skill.state_name;
						LeaderSkillSec.text = skill.state_desc;
						Btn_showSkill.onClick = ShowSkillDesc;
					} else {
						LeaderSkillName.text = ChineseConfig.PetPropertyVar [UIClass.LanguangType] [9];
						LeaderSkillSec.text = string.Empty;
						Btn_showSkill.onClick = null;
					}
				}
				// Records each used order, so TeamOrderNum will not hand out a duplicate.
				currentTeamOrderList.Add(int.Parse(tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.TeamOrder));
				num++;
			}
		} else {
			// First render of this squad: cards are built from the warship's team records, and
			// their components become the cache for this squad number.
			List<UIMemberDetails> TeamMembers = new List<UIMemberDetails>();
			if (PlayerConfig.FightPetTeamList.Count > 0) {
				List<PlayerStruct.PetTeam> members = (List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList [warship_id];
				foreach (PlayerStruct.PetTeam mem in members) {
					GameObject tmpMember = UIClass.GenerateCurrentObj("MemberDetail", PetTeamList.transform);
					tmpMember.transform.localPosition = new Vector3(-185 + 433 * (num % 2), 66 - 155 * (num / 2));
					tmpMember.GetComponent<UIMemberDetails>().SetCurrentMemberInfo(mem);
					tmpMember.GetComponent<UIMemberDetails>().XiaBiao.spriteName = "004_di2." + PetsTeamNum.ToString();
					fightValue += int.Parse(tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.FightValue);
					leaderValue += int.Parse(tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.LeaderValue);
					tmpMember.GetComponent<UIMemberDetails>().PetIcon.GetComponent<Collider>().enabled = false;
					TeamMembers.Add(tmpMember.GetComponent<UIMemberDetails>());
					tmpMember.GetComponent<UIEventListener>().onClick = ChangeTeamMember;
					tmpMember.GetComponent<UIEventListener>().onDrag = DragMembers;
					tmpMember.GetComponent<UIEventListener>().onPress = PressMembers;
					if (tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.IsLeader == "1") {
						// Leader is assigned only on this path and is not set on the cached path.
						Leader = tmpMember;
						if (tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.SkillID != "0") {
							SystemStruct.StateProperty skill = (SystemStruct.StateProperty)SystemConfig.StateTable [tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.SkillID];
							LeaderSkillName.text = skill.state_name;
							LeaderSkillSec.text = skill.state_desc;
							Btn_showSkill.onClick = ShowSkillDesc;
						} else {
							LeaderSkillName.text = ChineseConfig.PetPropertyVar [UIClass.LanguangType] [9];
							LeaderSkillSec.text = string.Empty;
							Btn_showSkill.onClick = null;
						}
					}
					currentTeamOrderList.Add(int.Parse(tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.TeamOrder));
					num++;
				}
			}
			
			// Add cannot hit an existing key here, because this branch runs only when ContainsKey
			// was false.
			PetTeamAutoIds.Add(PetsTeamNum.ToString(), TeamMembers);
		}
		// null member
		if (num < 4) {
			for (int j = num; j < 4; j++) {
				GameObject tmpMember = UIClass.GenerateCurrentObj("EmptyMember", PetTeamList.transform);
				tmpMember.transform.localPosition = new Vector3(-185 + 433 * (j % 2), 65 - 155 * (j / 2));
				tmpMember.GetComponent<CHangeXIaBiao>().XiaBiao.spriteName = "004_di2." + PetsTeamNum.ToString();
				tmpMember.GetComponent<UIEventListener>().onClick = ChangeTeamMember;
			}
		}
		// Shows leadership as "used/max"; for example, 35 used of 60 reads "35/60".
		string MaxLeader = ((SystemStruct.UserLevelProperty)SystemConfig.PlayerLevelTable[PlayerConfig.UserBasic.user_level]).MaxLeadership;
		PlayerLadder.text = leaderValue.ToString() + "/" + MaxLeader; 			//统帅消耗
		TeamFight.text = fightValue.ToString(); 								// 战斗力的值
	}

	#region 拖动操作
	/// <summary>
	/// The dragged card follows the mouse, moved to the main camera's world point under the cursor.
	/// </summary>
	private void DragMembers(GameObject go, Vector2 ve) {
		Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		go.transform.position = position;
	}

	/// <summary>
	/// onPress fires both when the card is pressed and when it is released. The first call stores
	/// the start position, raises the panel depth to 35 so the card draws on top, and starts the
	/// hold timer.
	/// </summary>
	private void PressMembers(GameObject go, bool Ispress) {
		if (IsFirstPress) {
			EverPostion = go.transform.position;
			go.GetComponent<UIPanel>().depth = 35;
			IsFirstPress = false;
			PressGame = go;
			PressTimes = 0;
			this.InvokeRepeating("PressTimeadd", 1 * 0, 0.1f);
		}
		// GetMouseButtonUp is true only in the release frame, so this block runs once per gesture.
		if (Input.GetMouseButtonUp(0)) {
			this.CancelInvoke("PressTimeadd");
			// Only a hold that reached CanMove can reorder. A shorter press just puts the card
			// back.
			if (CanMove) {
				#region 设置宠物行为
				// World-space drop boxes match the 2x2 grid. The left column is x in (-1, -0.2),
				// the right is (0, 1.2), the top row is y in (0.1, 0.4) and the bottom is (-0.4,
				// -0.1); 100 means no slot. A drop at (0.5, -0.2) gives slot 3.
				if (go.transform.position.x > -1 && go.transform.position.x < -0.2f && go.transform.position.y < 0.4f && go.transform.position.y > 0.1f)
					NowPosIndex = 0;
				else if (go.transform.position.x > 0 && go.transform.position.x < 1.2f && go.transform.position.y < 0.4f && go.transform.position.y > 0.1f)
					NowPosIndex = 1;
				else if (go.transform.position.x > -1 && go.transform.position.x < -0.2f && go.transform.position.y < -0.1f && go.transform.position.y > -0.4f)
					NowPosIndex = 2;
				else if (go.transform.position.x > 0 && go.transform.position.x < 1.2f && go.transform.position.y < -0.1f && go.transform.position.y > -0.4f)
					NowPosIndex = 3;
				else
					NowPosIndex = 100;

				List<UIMemberDetails> TeamMembers = (List<UIMemberDetails>)PetTeamAutoIds [PetsTeamNum.ToString()];
				Debug.Log(NowPosIndex);
				// A drop on a slot past the last member, an empty card, or no slot sends the card
				// back to EverPostion.
				if (NowPosIndex != 100 && TeamMembers.Count > NowPosIndex) {

					#region 数据操作
					// Cards are told apart by TeamOrder; dropping on a card with the same order
					// counts as dropping on itself.
					if (TeamMembers [NowPosIndex].CurrentActionMember.TeamOrder != go.GetComponent<UIMemberDetails>().CurrentActionMember.TeamOrder) 						// 同队伍不同位置，交换位置
					{
						// Index of the dragged pet in TeamMembers, found by its TeamOrder; if
						// several match, the last one wins.
						int teamorder_Move = 100;
						for (int i = 0; i < TeamMembers.Count; i++) {
							if (TeamMembers [i].CurrentActionMember.TeamOrder == go.GetComponent<UIMemberDetails>().CurrentActionMember.TeamOrder) {
								teamorder_Move = i;
							}
						}
						// leader更换
						if (TeamMembers [teamorder_Move].CurrentActionMember.IsLeader == "1") {
							TeamMembers [teamorder_Move].CurrentActionMember.IsLeader = "0";
							TeamMembers [NowPosIndex].CurrentActionMember.IsLeader = "1";
						} else if (TeamMembers [NowPosIndex].CurrentActionMember.IsLeader == "1") {
							TeamMembers [teamorder_Move].CurrentActionMember.IsLeader = "1";
							TeamMembers [NowPosIndex].CurrentActionMember.IsLeader = "0";
						}
						// 数字交换
						int replaceOrder = int.Parse(TeamMembers [teamorder_Move].CurrentActionMember.TeamOrder);
						int movedOrder = int.Parse(TeamMembers [NowPosIndex].CurrentActionMember.TeamOrder);
						
						UIMemberDetails tmpMoved = TeamMembers [teamorder_Move];
						TeamMembers [teamorder_Move] = TeamMembers [NowPosIndex];
						TeamMembers [NowPosIndex] = tmpMoved;
						TeamMembers [teamorder_Move].CurrentActionMember.TeamOrder = replaceOrder.ToString();
						TeamMembers [NowPosIndex].CurrentActionMember.TeamOrder = movedOrder.ToString();
						TeamMembers [teamorder_Move].CurrentOrder = replaceOrder;
						TeamMembers [NowPosIndex].CurrentOrder = movedOrder;
						PetTeamAutoIds [PetsTeamNum.ToString()] = TeamMembers;
						Debug.Log("change");
						// The redraw reads the cache just changed, so the grid shows the new order
						// and the moved totals.
						ShowTeamMessage();

						// 队伍存储按钮显示
						SaveTeamChange.gameObject.SetActive(true);
					} else
						go.transform.position = EverPostion;
				} else
					go.transform.position = EverPostion;
	
				#endregion

				// Depth goes back to 31 and the flags reset, so the next press starts a new
				// gesture.
				go.GetComponent<UIPanel>().depth = 31;
				IsFirstPress = true;
				CanMove = false;
	
				#endregion
			} else {
				Debug.Log("no");
				go.transform.position = EverPostion;
				go.GetComponent<UIPanel>().depth = 31;
				IsFirstPress = true;
			}
		}
	}

	/// <summary>
	/// The first InvokeRepeating call comes at once, with the rest every 0.1 s, so the 13th tick
	/// comes about 1.2 s after the press.
	/// </summary>
	private void PressTimeadd() {
		PressTimes++;
		if (PressTimes >= 13) {
			this.CancelInvoke("PressTimeadd");
			CanMove = true;
		}
	}
	#endregion

	#region 切换队伍

	/// <summary>
	/// 切换队伍操作
	/// </summary>
	/// <param name="go">Go.</param>
	public void ChangeTeam(GameObject go) {
		// Re-enables every squad button, then disables the clicked one, as FirstShow does for the
		// start squad.
		foreach (UIEventListener btn in Btn_ChangeTeam) {
			btn.gameObject.GetComponent<Collider>().enabled = true;
		}
		go.GetComponent<Collider>().enabled = false;
		Btn_ChangeTeam [0].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiA_2";
		Btn_ChangeTeam [1].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiB_2";
		Btn_ChangeTeam [2].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiC_2";
		Btn_ChangeTeam [3].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiD_2";
		// The squad is taken from the button's name. Any name other than Team1 to Team4 keeps
		// PetsTeamNum but still resets all sprites to "_2".
		switch (go.gameObject.name) {
		case "Team1":
			PetsTeamNum = 1;
			Btn_ChangeTeam [0].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiA_1";
			break;
		case "Team2":
			PetsTeamNum = 2;
			Btn_ChangeTeam [1].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiB_1";
			break;
		case "Team3":
			PetsTeamNum = 3;
			Btn_ChangeTeam [2].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiC_1";
			break;
		case "Team4":
			PetsTeamNum = 4;
			Btn_ChangeTeam [3].gameObject.GetComponent<UISprite>().spriteName = "004_xiaoduiD_1";
			break;
		}
		ShowTeamMessage();
	}
	#endregion

	#region 返回队伍面板
	
	/// <summary>
	/// Slides the replacement panel to x = -700 over 0.5 s and hides the mask after the same 0.5 s.
	/// The outer close button is rebound so that its next press stores the squad choice; the PVE
	/// controller is checked before the ladder one.
	/// </summary>
	public void BackToTeamPanel(GameObject go) {
		Invoke("BackToTeamPanel1", .5f);
		TweenPosition.Begin(UIPetMakeUpTeam, .5f, new Vector3(-700, 0, 0));
		if (PVEContoller.Instance != null) {
			PVEContoller.Instance.btnClose.onClick = UpDateTeamMemberToWWW;
		} else if (LadderMatchController.Instance != null) {
			LadderMatchController.Instance.Btn_close.onClick = UpDateTeamMemberToWWW;
		}
	}

	/// <summary>
	/// Stores the zero-based squad under a key made from the user id plus a suffix, so squad 3 is
	/// stored as 2.
	/// </summary>
	private void UpDateTeamMemberToWWW(GameObject go) {
		// pve当前队伍id赋值
		string mineID, mineID2;
		mineID = PlayerConfig.UserBasic.user_id + "PVESElectTeamNO";
		mineID2 = PlayerConfig.UserBasic.user_id + "LadderTeamID";
		if (PVEContoller.Instance != null) {
			PlayerPrefs.SetInt(mineID, PetsTeamNum - 1);
			PVEContoller.Instance.BindDefaultTeamInfo();
		} else if (LadderMatchController.Instance != null) {
			// For the ladder, the close button is bound again, so the press after this one
			// destroys the ladder controller's object.
			LadderMatchController.Instance.Btn_close.onClick = DestroyLadder;
			PlayerPrefs.SetInt(mineID2, PetsTeamNum - 1);
		}
		gameObject.transform.parent.gameObject.SetActive(false);
	}

	private void DestroyLadder(GameObject go) {
		Destroy(LadderMatchController.Instance.gameObject);
	}

	private void BackToTeamPanel1() {
		UIpetmakeZZ.SetActive(false);
	}
	#endregion

	#region 替换队员操作
	/// <summary>
	/// 替换队伍成员
	/// </summary>
	/// <param name="go">Go.</param>
	public void ChangeTeamMember(GameObject go) {
		IsChoosePet = go;
		if (go.gameObject.name == "EmptyMember(Clone)")
			IsNullOrNot = true;
		else
			IsNullOrNot = false;
		// Clears the previous list and resets its scroll before the panel slides in to x = 20.
		for (int j = 0; j < RepacePetLIst.transform.childCount; j++) {
			GameObject child = RepacePetLIst.transform.GetChild(j).gameObject;
			Destroy(child);
		}
		UIPetMakeUpTeam.transform.FindChild("replaceAncle").gameObject.SetActive(false);
		RepacePetLIst.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
		UIpetmakeZZ.SetActive(true);
		UIPetMakeUpTeam.SetActive(true);
		TweenPosition.Begin(UIPetMakeUpTeam, .5f, new Vector3(20, 0, 0));
		ShowRestTeamMember();
		// The outer close button now closes this subpanel first instead of the whole screen.
		if (PVEContoller.Instance != null)
			PVEContoller.Instance.btnClose.onClick = BackToTeamPanel;
		else if (LadderMatchController.Instance != null) {
			LadderMatchController.Instance.Btn_close.onClick = BackToTeamPanel;
		}
	}

	/// <summary>
	/// Returns false if the pet is in any team list in FightPetTeamList, for any warship, or in the
	/// shown squad's cache; otherwise it returns true. The cache key for PetsTeamNum must already
	/// exist, which ShowTeamMessage ensures.
	/// </summary>
	private bool IsInNowTeam(string PetId) {
		// 当前队伍的id，不显示当前队伍内的宠物
		int index = 0;
		List<UIMemberDetails> members = (List<UIMemberDetails>)PetTeamAutoIds [PetsTeamNum.ToString()];
		foreach (List<PlayerStruct.PetTeam> lists in PlayerConfig.FightPetTeamList.Values) {
			for (int j = 0; j < lists.Count; j++) {
				PlayerStruct.PetTeam singles = lists[j];
				if (singles.AutoPetID == PetId)
					return false;
			}
		}
		if (members != null && members.Count > 0) {
			foreach (UIMemberDetails member in members) {
				if (member.CurrentActionMember.AutoPetID == PetId)
					index++;
			}
			if (index == 0) {
				return true;
			} else {
				return false;
			}
		} else {
			return true;
		}
	}

	public void ShowRestTeamMember() {
		if (ShowNowPet != null) {
			Destroy(ShowNowPet);
		}
		List<PlayerStruct.WagnerPet> members = GlobalPetsController.TurnPlayerPetBeWagnerPet(true);
		int j = 0;
		foreach (PlayerStruct.WagnerPet mem in members) {
			// A pet is listed only when its MaxLevel is not "1", it is in no team, and its
			// AutoPetID is not in PlayerConfig.allFindPet.
			if (mem.MaxLevel != "1" && IsInNowTeam(mem.AutoPetID) && !PlayerConfig.allFindPet.Contains(mem.AutoPetID)) {
				GameObject go = UIClass.GenerateCurrentObj("MemberLongDetail", RepacePetLIst.transform);
				// Adding uses the tall clip region (height 498), with rows from y = 195. Replacing
				// uses a shorter one (318), with rows from y = 117 under the current pet. Rows are
				// 140 apart, so with an empty slot j = 2 sits at -85.
				if (IsNullOrNot) {
					RepacePetLIst.transform.parent.gameObject.GetComponent<UIPanel>().clipOffset = Vector2.zero;
					RepacePetLIst.transform.parent.gameObject.transform.localPosition = new Vector3(-222, -32, 0);
					RepacePetLIst.transform.parent.gameObject.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 17, 534, 498);
					UIPetMakeUpTeam.transform.FindChild("replaceAncle").gameObject.SetActive(false);
					go.transform.localPosition = new Vector3(0, 195 - 140 * j);
				} else {
					RepacePetLIst.transform.parent.gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, 9);
					RepacePetLIst.transform.parent.gameObject.transform.localPosition = new Vector3(-222, -137, 0);
					RepacePetLIst.transform.parent.gameObject.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 22, 540, 318);
					UIPetMakeUpTeam.transform.FindChild("replaceAncle").gameObject.SetActive(true);
					go.transform.localPosition = new Vector3(0, 117 - 140 * j);
				}
				go.GetComponent<UIMemberDetails>().SetCurrentMemberPetInfo(mem);
				go.GetComponent<UIEventListener>().onClick = ReplacePetTeamMember;
				j++;
			}
		}
		// When replacing, the current pet is shown at the top. Only a non-leader gets a click that
		// removes it, so the leader can be swapped but not emptied out.
		if (!IsNullOrNot) {
			UIPetMakeUpTeam.transform.FindChild("replaceAncle").gameObject.SetActive(true);
			ShowNowPet = UIClass.GenerateCurrentObj("MemberLongDetail", UIPetMakeUpTeam.transform);
			ShowNowPet.transform.localPosition = new Vector3(-222, 155, 0);
			ShowNowPet.GetComponent<UIMemberDetails>().SetCurrentMemberPetInfo(IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember);
			ShowNowPet.GetComponent<UIMemberDetails>().BgSprite.UispName = "004_di2";
			if (IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember.IsLeader != "1") {
				ShowNowPet.GetComponent<UIEventListener>().onClick = DownPetTeamMember;
			}
		}
	}
	/// <summary>
	/// 队员替换缺失队员
	/// </summary>
	/// <param name="go">Go.</param>
	public void ReplacePetTeamMember(GameObject go) {
		// A tap made with more than one finger is ignored.
		if (Input.touchCount > 1)
			return;
		// Adding checks leaderValue + new <= max. Replacing checks leaderValue + new - old <= max.
		// With 50 used, max 60, new 15 and old 8, a replace gives 57 and is allowed, while an add
		// gives 65 and shows the tip instead.
		if (IsNullOrNot && leaderValue + int.Parse(go.GetComponent<UIMemberDetails>().CurrentActionMember.LeaderValue) <= int.Parse(((SystemStruct.UserLevelProperty)SystemConfig.PlayerLevelTable[PlayerConfig.UserBasic.user_level]).MaxLeadership)
			|| !IsNullOrNot && leaderValue + int.Parse(go.GetComponent<UIMemberDetails>().CurrentActionMember.LeaderValue) - int.Parse(IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember.LeaderValue) <= int.Parse(((SystemStruct.UserLevelProperty)SystemConfig.PlayerLevelTable[PlayerConfig.UserBasic.user_level]).MaxLeadership)) {
			if (IsNullOrNot) {
				List<UIMemberDetails> TeamMembers = (List<UIMemberDetails>)PetTeamAutoIds [PetsTeamNum.ToString()];
				List<PlayerStruct.PetTeam> FightTeam = (List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList [warship_id];
				// A free order is drawn before the card is built, so the new member gets a
				// TeamOrder that no card in the squad uses.
				go.GetComponent<UIMemberDetails>().CurrentActionMember.TeamOrder = TeamOrderNum().ToString();

				GameObject tmpMember = UIClass.GenerateCurrentObj("MemberDetail", PetTeamList.transform);
				tmpMember.transform.localPosition = IsChoosePet.transform.localPosition;
				UIMemberDetails singleMember = go.GetComponent<UIMemberDetails>();
				// The first record in the warship's team list is made leader, and its skill is
				// shown at once.
				if (FightTeam.Count == 0) {                                    // 第一个队员，自动为队长
					singleMember.CurrentActionMember.IsLeader = "1";
					// 显示技能
					if (singleMember.CurrentActionMember.SkillID != "0") {
						SystemStruct.StateProperty skill = (SystemStruct.StateProperty)SystemConfig.StateTable [singleMember.CurrentActionMember.SkillID];
						LeaderSkillName.text = skill.state_name;
						LeaderSkillSec.text = skill.state_desc;
						Btn_showSkill.onClick = ShowSkillDesc;
					} else {
						LeaderSkillName.text = ChineseConfig.PetPropertyVar [UIClass.LanguangType] [9];
						LeaderSkillSec.text = string.Empty;
						Btn_showSkill.onClick = null;
					}
				}
				tmpMember.GetComponent<UIMemberDetails>().SetCurrentReplaceMemberInfo(singleMember);
				tmpMember.GetComponent<UIMemberDetails>().XiaBiao.spriteName = "004_di2." + PetsTeamNum.ToString();
				tmpMember.GetComponent<UIMemberDetails>().PetIcon.GetComponent<Collider>().enabled = false;
				tmpMember.GetComponent<UIEventListener>().onClick = ChangeTeamMember;
				tmpMember.GetComponent<UIEventListener>().onDrag = DragMembers;
				tmpMember.GetComponent<UIEventListener>().onPress = PressMembers;
				// The new card's component goes into the cache, and a matching PetTeam record is
				// added to the warship's team list, so the two stay in step.
				TeamMembers.Add(tmpMember.GetComponent<UIMemberDetails>());           // 存到 全局队列里面
				PlayerStruct.PetTeam fightMembers = new PlayerStruct.PetTeam();
				fightMembers.AutoPetID = tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.AutoPetID;
				fightMembers.TeamID = warship_id;
				fightMembers.Leader = tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.IsLeader;
				fightMembers.AtkOrder = tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.TeamOrder;
				FightTeam.Add(fightMembers);
				// The empty card is destroyed only after its position has been copied to the new
				// card.
				Destroy(IsChoosePet);

				BackToTeamPanel(go); 						// 返回队伍面板
				fightValue += int.Parse(tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.FightValue);
				leaderValue += int.Parse(tmpMember.GetComponent<UIMemberDetails>().CurrentActionMember.LeaderValue);
				string MaxLeader = ((SystemStruct.UserLevelProperty)SystemConfig.PlayerLevelTable[PlayerConfig.UserBasic.user_level]).MaxLeadership;
				PlayerLadder.text = leaderValue.ToString() + "/" + MaxLeader; 			//统帅消耗
				TeamFight.text = fightValue.ToString(); 								// 战斗力的值
			} else {
				// Replacing updates the totals by the difference between the new pet and the old
				// one.
				BackToTeamPanel(go);
				fightValue += int.Parse(go.GetComponent<UIMemberDetails>().CurrentActionMember.FightValue);
				fightValue -= int.Parse(IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember.FightValue);
				leaderValue += int.Parse(go.GetComponent<UIMemberDetails>().CurrentActionMember.LeaderValue);
				leaderValue -= int.Parse(IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember.LeaderValue);
				string MaxLeader = ((SystemStruct.UserLevelProperty)SystemConfig.PlayerLevelTable[PlayerConfig.UserBasic.user_level]).MaxLeadership;
				PlayerLadder.text = leaderValue.ToString() + "/" + MaxLeader; 			//统帅消耗
				TeamFight.text = fightValue.ToString(); 								// 战斗力的值
				// 显示技能
				if (IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember.IsLeader == "1") {
					if (go.GetComponent<UIMemberDetails>().CurrentActionMember.SkillID != "0") {
						SystemStruct.StateProperty skill = (SystemStruct.StateProperty)SystemConfig.StateTable [go.GetComponent<UIMemberDetails>().CurrentActionMember.SkillID];
						LeaderSkillName.text = skill.state_name;
						LeaderSkillSec.text = skill.state_desc;
						Btn_showSkill.onClick = ShowSkillDesc;
					} else {
						LeaderSkillName.text = ChineseConfig.PetPropertyVar [UIClass.LanguangType] [9];
						LeaderSkillSec.text = string.Empty;
						Btn_showSkill.onClick = null;
					}
					go.GetComponent<UIMemberDetails>().CurrentActionMember.IsLeader = "1";
				} else {
					go.GetComponent<UIMemberDetails>().CurrentActionMember.IsLeader = "0";
				}
				// The new pet takes over the slot's TeamOrder and CurrentOrder, so station and
				// drag order are unchanged.
				go.GetComponent<UIMemberDetails>().CurrentActionMember.TeamOrder = IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember.TeamOrder;
				go.GetComponent<UIMemberDetails>().CurrentOrder = int.Parse(IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember.TeamOrder);
				List<UIMemberDetails> TeamMembers = (List<UIMemberDetails>)PetTeamAutoIds [PetsTeamNum.ToString()];
				List<PlayerStruct.PetTeam> FightTeam = (List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList [warship_id];
				// Matches by AutoPetID in each list, as a drag reorders only TeamMembers.
				for (int i = 0; i < TeamMembers.Count; i++) {
					Debug.Log(TeamMembers [i].CurrentActionMember.AutoPetID);
					if (TeamMembers [i].CurrentActionMember.AutoPetID == IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember.AutoPetID) {
						// The cache now holds the list item's UIMemberDetails. The slot card
						// itself is redrawn from that item further down.
						TeamMembers [i] = go.GetComponent<UIMemberDetails>();
						PlayerStruct.PetTeam fightMembers = new PlayerStruct.PetTeam();
						fightMembers.AutoPetID = go.GetComponent<UIMemberDetails>().CurrentActionMember.AutoPetID;
						fightMembers.TeamID = warship_id;
						fightMembers.Leader = go.GetComponent<UIMemberDetails>().CurrentActionMember.IsLeader;
						fightMembers.AtkOrder = go.GetComponent<UIMemberDetails>().CurrentActionMember.TeamOrder;
						FightTeam [FightTeam.FindIndex(p => p.AutoPetID == IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember.AutoPetID)] = fightMembers;
					}
				}
				PlayerConfig.FightPetTeamList [warship_id] = FightTeam;
				PetTeamAutoIds [PetsTeamNum.ToString()] = TeamMembers;
				IsChoosePet.GetComponent<UIMemberDetails>().SetCurrentReplaceMemberInfo(go.GetComponent<UIMemberDetails>());
				IsChoosePet.GetComponent<UIMemberDetails>().PetIcon.GetComponent<Collider>().enabled = false;
                 
			}
            // 队伍存储按钮显示
			SaveTeamChange.gameObject.SetActive(true);
		} else
			AlertController.ErrorBtn(ChineseConfig.WagnerTipsVar [UIClass.LanguangType] [13], null);
	}

	/// <summary>
	/// Removes the chosen non-leader from the shown squad and leaves an empty card where it was.
	/// </summary>
	private void DownPetTeamMember(GameObject go) {
		if (Input.touchCount > 1)
			return;
		BackToTeamPanel(go);
		List<UIMemberDetails> TeamMembers = (List<UIMemberDetails>)PetTeamAutoIds [PetsTeamNum.ToString()];
		int tmpV1 = -1;
		for (int i = 0; i < TeamMembers.Count; i++) {
			if (IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember.AutoPetID == TeamMembers [i].CurrentActionMember.AutoPetID)
				tmpV1 = i;
		}
		// Removes the pet from the cache and from the warship's team list by AutoPetID; in each
		// list, the last match is the one removed.
		TeamMembers.RemoveAt(tmpV1);
		PetTeamAutoIds [PetsTeamNum.ToString()] = TeamMembers;
		List<PlayerStruct.PetTeam> FightTeam = (List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList [warship_id];
		int tmpV2 = -1;
		for (int i = 0; i < FightTeam.Count; i++) {
			if (IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember.AutoPetID == FightTeam [i].AutoPetID)
				tmpV2 = i;
		}
		FightTeam.RemoveAt(tmpV2);
		PlayerConfig.FightPetTeamList [warship_id] = FightTeam;
		// Frees the pet's order, so TeamOrderNum can hand it out again.
		currentTeamOrderList.Remove(int.Parse(IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember.TeamOrder));
		GameObject tmpMember = UIClass.GenerateCurrentObj("EmptyMember", PetTeamList.transform);
		tmpMember.transform.localPosition = IsChoosePet.transform.localPosition;
		tmpMember.GetComponent<UIEventListener>().onClick = ChangeTeamMember;
		tmpMember.GetComponent<CHangeXIaBiao>().XiaBiao.spriteName = "004_di2." + PetsTeamNum.ToString();
		fightValue -= int.Parse(IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember.FightValue);
		leaderValue -= int.Parse(IsChoosePet.GetComponent<UIMemberDetails>().CurrentActionMember.LeaderValue);
		string MaxLeader = ((SystemStruct.UserLevelProperty)SystemConfig.PlayerLevelTable[PlayerConfig.UserBasic.user_level]).MaxLeadership;
		PlayerLadder.text = leaderValue.ToString() + "/" + MaxLeader; 			//统帅消耗
		TeamFight.text = fightValue.ToString(); 								// 战斗力的值
		// The chosen card is destroyed last, because every step above reads its values.
		Destroy(IsChoosePet);


		// 队伍存储按钮显示
		SaveTeamChange.gameObject.SetActive(true);
	}

	/// <summary>
	/// 获取合适的queue标识号
	/// </summary>
	/// <returns>The order number.</returns>
	private int TeamOrderNum() {
		// Orders 1, 2, 3, 4 and 8 can always be drawn. Each Unlock_times level from 1 to 3 adds
		// one more, in the order 7, 6, 5.
		List<int> allPos = new List<int>(); // 在这些位置中寻找合适的位置
		allPos.Add(1);                // 中路一队
		allPos.Add(2);                // 中路二队
		allPos.Add(3);                // 先锋一队
		allPos.Add(4);                // 先锋二队
		allPos.Add(8);   			// 队长
		// 位置添加
		switch (PlayerConfig.UserBasic.Unlock_times) {
		case 1:
			allPos.Add(7);
			break;
		case 2:
			allPos.Add(7);
			allPos.Add(6);
			break;
		case 3:
			allPos.Add(7);
			allPos.Add(6);
			allPos.Add(5);
			break;
		}

		// Random.Range with ints leaves out the upper bound, so any index in the pool can come up.
		// With the pool {1,2,3,4,8} and 1 and 8 taken, draws repeat until 2, 3 or 4 comes up; that
		// value is then recorded as used.
		int randomOrder = allPos [Random.Range(0, allPos.Count)];
		while (currentTeamOrderList.Contains(randomOrder)) {
			randomOrder = allPos [Random.Range(0, allPos.Count)];
		}
		Debug.Log("randomOrder");
		currentTeamOrderList.Add(randomOrder);
		return randomOrder;
	}
	#endregion

	#region 布阵操作
	/// <summary>
	/// CanClick stops a second tap from building the adjust panel twice; CanCleAdJustPanel sets it
	/// back to true.
	/// </summary>
	private void showZhanwei(GameObject go) {
		if (!CanClick)
			return;
		CanClick = false;
		isShowZhanwei = true;
		ShowAdjustPanel();
	}

	private void ShowAdjustPanel() {
		UIAdjustPanel.SetActive(true);
		// Both builders run 0.2 s after the panel is turned on. Each walks the same cached list,
		// so Pet_AdJust and currentAdjustList end up in matching order.
		Invoke("ShowPetsInNowTeam", .2f);
		Invoke("ShowPetsModels", .2f);
		CheckLockPos();
	}
	
	/// <summary>
	/// "adjust_btn" writes the new stations back; "cancle_btn" drops them. Both then destroy the
	/// models and list items, clear the lists, redraw the grid and show the save button.
	/// </summary>
	private void CanCleAdJustPanel(GameObject go) {
		switch (go.name) {
		case "cancle_btn":
			break;
		case "adjust_btn":
			UpdateZhanwWei();
			break;
		}
		UIAdjustPanel.SetActive(false);
		List<UIMemberDetails> TeamMembers = (List<UIMemberDetails>)PetTeamAutoIds [PetsTeamNum.ToString()];
		for (int i = 0; i < currentAdjustList.Count; i++) {
			Destroy(currentAdjustList [i].gameObject);
		}
		for (int i = 0; i < AdjustPetsList.transform.childCount; i++) {
			GameObject child = AdjustPetsList.transform.GetChild(i).gameObject;
			GameObject.Destroy(child);
		}
		currentAdjustList.Clear();
		Pet_AdJust.Clear();
		isShowZhanwei = false;
		CanClick = true; //打开点击按钮
		ShowTeamMessage();
		// 队伍存储按钮显示
		SaveTeamChange.gameObject.SetActive(true);
	}
	/// <summary>
	/// 更新站位
	/// </summary>
	private void UpdateZhanwWei() {
		// Copies each adjusted order onto the cached member with the same AutoPetID. CreatNewJson
		// reads these cached members, so the new stations reach the server on save.
		List<UIMemberDetails> FightTeam = (List<UIMemberDetails>)PetTeamAutoIds [PetsTeamNum.ToString()];
		
		Debug.Log(Pet_AdJust.Count);
		for (int i = 0; i < FightTeam.Count; i++) {
			for (int j = 0; j < Pet_AdJust.Count; j++) {
				UIMemberDetails singlePet = Pet_AdJust [j];
				if (singlePet.CurrentActionMember.AutoPetID == FightTeam [i].CurrentActionMember.AutoPetID) {
					FightTeam [i].CurrentActionMember.TeamOrder = singlePet.CurrentOrder.ToString();
					FightTeam [i].CurrentOrder = singlePet.CurrentOrder;
					FightTeam [i].StationsController.SetCurrentMemberStations(FightTeam [i].CurrentOrder);
				}
			}
		}
	}

	/// <summary>
	/// 显示调整队形中的宠物介绍
	/// </summary>
	private void ShowPetsInNowTeam() {
		int num = 0;
		List<UIMemberDetails> ShipAutoIDS = (List<UIMemberDetails>)PetTeamAutoIds [PetsTeamNum.ToString()];
		foreach (UIMemberDetails members in ShipAutoIDS) {
			GameObject go = UIClass.GenerateCurrentObj("MemberAdjustDetail", AdjustPetsList.transform);
			// Rows are 135 apart from y = 198. The marker sprite counts from 1, so the second pet
			// gets "004_biaoji2".
			go.transform.localPosition = new Vector3(-144, 198 - 135 * num);
			UIMemberDetails singlePet = go.GetComponent<UIMemberDetails>();
			// 添加位次信息
			singlePet.CurrentOrder = members.CurrentOrder;
			singlePet.StationsController.SetCurrentMemberStations(singlePet.CurrentOrder);
			singlePet.SetCurrentReplaceMemberInfo(members);
			singlePet.TeamOrder.gameObject.SetActive(true);
			singlePet.TeamOrder.spriteName = "004_biaoji" + (num + 1);
			num++;
			Pet_AdJust.Add(singlePet);
		}
	}
	/// <summary>
	/// 初始化宠物布阵站位
	/// </summary>
	private void ShowPetsModels() {
		int i = 0;
		List<UIMemberDetails> ShipAutoIDS = (List<UIMemberDetails>)PetTeamAutoIds [PetsTeamNum.ToString()];
		foreach (UIMemberDetails members in ShipAutoIDS) {
			string prefabname = members.CurrentActionMember.ModleID;
			if (NetworkResources.GetInstance().getPetModelPrefab(prefabname) == null)
				prefabname = "YZ_ZD_000";
			// A model sits under seat CurrentOrder - 1, so orders 1 to 8 map to seats 0 to 7. A
			// missing model prefab falls back to "YZ_ZD_000".
			GameObject newpet = NGUITools.AddChild(AdjustSeats [members.CurrentOrder - 1], NetworkResources.GetInstance().getPetModelPrefab(prefabname));
			newpet.transform.localPosition = new Vector3(15, -30, -500);
			newpet.transform.eulerAngles = new Vector3(30, -151, 17);
			newpet.transform.localScale = new Vector3(2300, 2300, 2300);
			newpet.gameObject.name = "AdjustMember";
			// Layer 5 is Unity's built-in UI layer. Children whose names contain "fx_" or "FX" are
			// switched off.
			newpet.layer = 5;
			foreach (Transform child in newpet.GetComponentsInChildren<Transform>()) {
				child.gameObject.layer = 5;
				if (child.name.Contains("fx_") || child.name.Contains("FX"))
					NGUITools.SetActive(child.gameObject, false);
			}
			string ainame = UIClass.GetModelAnimatorName(prefabname);
			RuntimeAnimatorController ani = Resources.Load("animator/" + ainame) as RuntimeAnimatorController;
			newpet.GetComponent<Animator>().runtimeAnimatorController = ani;
			newpet.GetComponent<Animator>().SetInteger("state", 0);
			GameObject pos = UIClass.GenerateCurrentObj("AdjustModleUI", AdjustSeats [members.CurrentOrder - 1].transform);
			pos.transform.localPosition = Vector3.zero;
			pos.transform.eulerAngles = new Vector3(0, 0, 15);
			pos.transform.localScale = Vector3.one;
			UIDirecter directer = pos.GetComponent<UIDirecter>();
			// The UIDirecter object is moved under the model, so it travels with the model when it
			// is dragged.
			pos.transform.parent = newpet.transform;
			// The collider lets the model receive drag and press events. UIMemberAdjust keeps the
			// order that CheckPetsPostion changes.
			BoxCollider box = newpet.AddComponent<BoxCollider>();   //可点击物体添加碰撞器,拖动事件
			box.center = new Vector3(0, 0.02f, 0);
			box.size = new Vector3(0.04f, 0.04f, 0.04f);
			UIMemberAdjust adjust = newpet.AddComponent<UIMemberAdjust>();
			adjust.CurrentOrder = members.CurrentOrder;
			adjust.AutoID = members.CurrentActionMember.AutoPetID;
			adjust.DirecterController = directer;
			adjust.DirecterController.SetCurrentDirectorTag(members.CurrentActionMember.NomalMove, members.CurrentActionMember.HighMove, i + 1);
			newpet.AddComponent<UIEventListener>().onDrag = AdjustSeatEventFunction;
			newpet.AddComponent<UIEventListener>().onPress = CheckPetsPostion;
			i++;
			currentAdjustList.Add(adjust);
		}
	}
	
	/// <summary>
	/// On the first drag callback that passes the distance test, the model is lifted from its seat
	/// to the seat's parent and initialDragTrans remembers that seat. After that the model follows
	/// the mouse, 0.1 world units higher, at z = 0.
	/// </summary>
	private void AdjustSeatEventFunction(GameObject go, Vector2 positionT) {
		Vector3 pos1 = Camera.main.ScreenToWorldPoint(go.transform.position) + new Vector3(0, .1f, 0);
		if (!MoveState && Vector3.Distance(pos1, new Vector3(positionT.x, positionT.y, 0)) > .1f) {
			MoveState = true;
			currentAdjustMember = go.gameObject.GetComponent<UIMemberAdjust>();
			initialDragTrans = currentAdjustMember.transform.parent.transform;
			currentAdjustMember.transform.parent = currentAdjustMember.transform.parent.parent.transform;
		}
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		currentAdjustMember.gameObject.transform.position = new Vector3(pos.x, pos.y, 0) + new Vector3(0, .1f, 0);
	}

	/// <summary>
	/// Does nothing until a drag has set currentAdjustMember and initialDragTrans. On release, the
	/// model snaps to the first seat within 0.18 world units.
	/// </summary>
	private void CheckPetsPostion(GameObject go, bool iscan) {
		if (initialDragTrans == null || currentAdjustMember == null) return;
		if (Input.GetMouseButtonUp(0)) {
			MoveState = false;
			bool noChanged = false;
			for (int i = 0; i < AdjustSeats.Length; i++) {
				if (Vector3.Distance(AdjustSeats [i].transform.position, currentAdjustMember.gameObject.transform.position) < .18f) {
					noChanged = true;
					// On an occupied seat the two models swap orders, and the occupant moves to
					// the dragged model's starting seat.
					if (AdjustSeats [i].transform.FindChild("AdjustMember")) {
						// 将該位置的宠物切换到开始拖拽的位置上
						UIMemberAdjust orderMovedMembers = AdjustSeats [i].transform.FindChild("AdjustMember").GetComponent<UIMemberAdjust>();
						int orderFlag = orderMovedMembers.CurrentOrder;
						orderMovedMembers.CurrentOrder = currentAdjustMember.CurrentOrder;
						currentAdjustMember.CurrentOrder = orderFlag;
						orderMovedMembers.transform.parent = initialDragTrans;
						orderMovedMembers.transform.localPosition = new Vector3(15, -30, -500);
					} else {
						// 锁位置防止替换
						switch (PlayerConfig.UserBasic.Unlock_times) {
						case 0:
							if (i == 4 || i == 5 || i == 6) {
								noChanged = false;
							} else
								currentAdjustMember.CurrentOrder = i + 1;
							break;
						case 1:
							if (i == 4 || i == 5) {
								noChanged = false;
							} else
								currentAdjustMember.CurrentOrder = i + 1;
							break;
						case 2:
							if (i == 4) {
								noChanged = false;
							} else
								currentAdjustMember.CurrentOrder = i + 1;
							break;
						default:
							currentAdjustMember.CurrentOrder = i + 1;
							break;
						}
					}
					if (noChanged) {
						initialDragTrans = currentAdjustMember.transform.parent.transform;
					}

					currentAdjustMember.transform.parent = AdjustSeats [i].transform;
					currentAdjustMember.transform.localPosition = new Vector3(15, -30, -500);
					break;
				}
			}
			if (!noChanged) {
				currentAdjustMember.transform.parent = initialDragTrans;
				currentAdjustMember.transform.localPosition = new Vector3(15, -30, -500);
			}
			// Pushes the models' orders into the list items by index, which relies on both lists
			// being built in the same order.
			for (int j = 0; j < Pet_AdJust.Count; j++) {
				Pet_AdJust [j].CurrentOrder = currentAdjustList [j].CurrentOrder;
				Pet_AdJust [j].StationsController.SetCurrentMemberStations(Pet_AdJust [j].CurrentOrder);
			}
			Debug.Log(initialDragTrans.name);
		}
	}

	#region 解锁操作
	/// <summary>
	/// 店家锁结点执行购买操作
	/// </summary>
	/// <param name="go">Go.</param>
	private void BuyLockPos(GameObject go) {
		int UnlockNum = PlayerConfig.UserBasic.Unlock_times;
		needMoney = SystemConfig.UnlockPosPriceList[int.Parse(go.name)].ToString();
		string AlertString = string.Empty;
		bool CanBuy = false;
		if (UnlockNum == 0 && (go.name == "1" || go.name == "2")) {
			AlertString = ChineseConfig.BuyPos [UIClass.LanguangType] [0];
		} else if (UnlockNum == 1 && go.name == "2") {
			AlertString = ChineseConfig.BuyPos [UIClass.LanguangType] [0];
		} else {
			AlertString = string.Format(ChineseConfig.BuyPos [UIClass.LanguangType] [1], needMoney);
			CanBuy = true;
		}
		if (CanBuy) {
			alert = AlertController.ErrorTwoBtn(AlertString, BeforeBuyPosCheck);
		} else
			AlertController.ErrorBtn(AlertString, null);

	}

	/// <summary>
	/// The price and the diamond count are both compared as integers. If diamonds run short, a
	/// dialog offers to open the shop.
	/// </summary>
	private void BeforeBuyPosCheck(GameObject go) {
		Destroy(alert);
		if (int.Parse(PlayerConfig.UserBasic.user_diamond) >= int.Parse(needMoney)) {
			StartCoroutine("BuyUnlockPos");
		} else
			UIClass.AlertObj = AlertController.ErrorTwoBtn(ChineseConfig.AlertTwoBtn [UIClass.LanguangType] [2], MainSceneContoller.Instance.openshop);
	}
	// 购买锁住的位置
	private IEnumerator BuyUnlockPos() {
		Debug.Log(PlayerConfig.UserBasic.user_diamond);
		string postString = "userid=" + PlayerConfig.UserID;
		string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientShopApi + "/unlock", postString, false);
		string requestString = string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString [0], (string value) => requestString = value, httpString [1]));
		Debua.WANGHUAN(requestString);
		JSONObject json = HttpClass.WebReturnDelegate(requestString, this, "BuyUnlockPos");
		if (json == null)
			yield break;
		LoadData.LoadBasic(json.GetArray("basic"));
		CheckLockPos();
	}
	// 显示锁住的位置
	private void CheckLockPos() {
		// Bought icons are the first Unlock_times entries and are destroyed. The next locked icon
		// gets "004_jinzhi" and later ones get "004_jinzhi1"; with Unlock_times 1, icon 1 gets
		// "004_jinzhi" and icon 2 gets "004_jinzhi1".
		if (PlayerConfig.UserBasic.Unlock_times > 0) {
			for (int i = 0; i < PlayerConfig.UserBasic.Unlock_times; i++) {
				NGUITools.Destroy(posLockIcon [i]);
			}
		}
		switch (PlayerConfig.UserBasic.Unlock_times) {
		case 0:
			posLockIcon [0].gameObject.GetComponent<UISprite>().spriteName = "004_jinzhi";
			posLockIcon [1].gameObject.GetComponent<UISprite>().spriteName = "004_jinzhi1";
			posLockIcon [2].gameObject.GetComponent<UISprite>().spriteName = "004_jinzhi1";
			break;
		case 1:
			posLockIcon [1].gameObject.GetComponent<UISprite>().spriteName = "004_jinzhi";
			posLockIcon [2].gameObject.GetComponent<UISprite>().spriteName = "004_jinzhi1";
			break;
		case 2:
			posLockIcon [2].gameObject.GetComponent<UISprite>().spriteName = "004_jinzhi";
			break;
		}
	}
	#endregion

	///<summary>
	///创建新的格式化后的字符串
	///</summary>
	private string CreatNewJson() {
		string postString = string.Empty;
		string jsonString = string.Empty;
		JSONArray teamArray = new JSONArray();
		int teamCount = 0;
		string PosString = string.Empty, AutoString = string.Empty;
		foreach (string key in PetTeamAutoIds.Keys) {
			// Every squad is built from this warship's one team: only the shown squad is posted.
			if (key != PetsTeamNum.ToString())
				continue;
			List<UIMemberDetails> members = (List<UIMemberDetails>)PetTeamAutoIds [key];
			JSONArray memberArray = new JSONArray();
			foreach (UIMemberDetails mem in members) {
				JSONArray memberInfo = new JSONArray();
				memberInfo.Add(mem.CurrentActionMember.AutoPetID);
				memberInfo.Add(mem.CurrentActionMember.TeamOrder.ToString());
				// Ids and orders are joined in the cached list's order, so the n-th id and the
				// n-th position belong to the same pet.
				AutoString = AutoString + mem.CurrentActionMember.AutoPetID + "|";
				PosString = PosString + mem.CurrentActionMember.TeamOrder.ToString() + "|";
				if (mem.CurrentActionMember.IsLeader == "1")
					memberInfo.Add("1");
				else
					memberInfo.Add("0");
				memberArray.Add(memberInfo);
			}
			jsonString = key;
			JSONObject teamObject = new JSONObject();
			teamObject.Add("team_id", new JSONValue(jsonString));
			teamObject.Add("team", memberArray);
			teamArray.Add(teamObject);
			teamCount++;
		}
		postString = teamArray.ToString();
		// The pipe-joined strings drop their trailing "|"; an empty team posts empty strings.
		AutoString = AutoString.TrimEnd('|');
		PosString = PosString.TrimEnd('|');
		// Members of the shown squad go into one list. Example: pets 11 (order 1) and 12 (order
		// 8) give "&warshipid=W&team=11|12&pos=1|8". teamArray is built but this string is what is
		// returned.
		postString = "&warshipid=" + warship_id + "&team=" + AutoString + "&pos=" + PosString;
		return postString;
	}

	/// <summary>
	/// 返回前存储之前页面的面板发送战舰队伍更新
	/// </summary>
	/// <param name="go">Go.</param>
	public void TeamUpDates(GameObject go) {
		// Starting by name needs TeamUpDate to be a coroutine on this component. The save button
		// is hidden at once, so it cannot be pressed again while the request runs.
		StartCoroutine("TeamUpDate");
		SaveTeamChange.gameObject.SetActive(false);
	}
	/// <summary>
	/// 上传战舰队伍的比变更
	/// </summary>
	public IEnumerator TeamUpDate() {
		// CreatNewJson is called twice, once for the log and once for the post; each call
		// rebuilds the string from current state.
		Debug.Log("mingyu>>>>>>>>" + CreatNewJson());
		// The body becomes "userid=..." followed by the "&warshipid=...&team=...&pos=..." part
		// from CreatNewJson.
		string postString = "userid=" + PlayerConfig.UserID + CreatNewJson();
		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiFightApi + "/team", postString, false);
		string requsetText = string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame [0], (string value) => requsetText = value, HttpParame [1]));
		UIClass.Yululu("teamUpdate >>>>>>>>> " + requsetText);
		JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "TeamUpDate");
		// A null reply ends the coroutine early: the snapshot is not refreshed and the panel stays
		// open.
		if (getBackJson == null)
			yield break;
		// Refreshes the snapshot from the saved team list, so a later PanelClose keeps what was
		// just saved.
		Ever_team.Clear();
		List<PlayerStruct.PetTeam> Everteams = (List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList [warship_id];
		for (int j = 0; j < Everteams.Count; j++) {
			Ever_team.Add(Everteams [j]);
		}
        Debug.Log("his is be down");
		LoadData.LoadBasic(getBackJson.GetArray("basic"));
		gameObject.transform.parent.transform.gameObject.SetActive(false);
		GongHuiControl.StartCoroutine("DownListFightInfo");
	}
	#endregion
}

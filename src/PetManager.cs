/*
 * Holds every combatant of a grid battle and steps each round through its phases: round start,
 * skills, movement, attacks, buffs, weather, special events, deaths, drops and the win animation.
 * Most phases keep a queue and follow the same loop: a MoveNext method starts the head item, an
 * animation callback removes it and sets a finish flag, and an Empty or IsCurrent...Finish query
 * tells the outside driver when to go on. A round uses petRoundStart or monsterRoundStart, then
 * transitToMovePhase, then transitToAttackPhase. Attacks then alternate beAttackerMoveNext,
 * prepareAttackerMoveNext and attackingStart until the targets run out. The shared NormalATK
 * result is computed once per target group and read by the damage display and HP updates.
 */
using System;
using System.Collections.Generic;
using CSharpLuaVM;
using LitJson;
using UnityEngine;
using iDate;

public class PetManager
{
	/// <summary>
	/// Backing field of RoundCount; assign through the property so the round label is refreshed.
	/// </summary>
	private int roundCount;
	/// <summary>
	/// Shared numeric helper used for standing grids, buff trigger rules and restraint flags.
	/// </summary>
	private NumericalAnalysis analysis = ApplicationBase.analysis;
	/// <summary>
	/// Player side: combatants created with PetType 1.
	/// </summary>
	protected List<Pet> petQueue;
	/// <summary>
	/// Enemy side: combatants created with PetType 2, plus any pet moved over by
	/// ChangePetTypeToMonster.
	/// </summary>
	protected List<Pet> monsterQueue;
	/// <summary>
	/// Every combatant created, of both sides, in creation order; getAll returns this same list.
	/// </summary>
	protected List<Pet> agentQueue;
	/// <summary>
	/// Points at petQueue or monsterQueue itself, not a copy, so removals from that side also show
	/// here.
	/// </summary>
	protected List<Pet> currentRoundQueue;
	/// <summary>
	/// Player pets ordered by ascending teamOrder through insertPet.
	/// </summary>
	private List<Pet> _sortedPets = new List<Pet> ();
	public List<Pet> sortedPets {
		get{ return _sortedPets; }
	}
	
	/// <summary>
	/// Targets of the acting side that have at least one non-boss attacker; the head entry is the
	/// current target.
	/// </summary>
	private List<Pet> beAttackers;
	/// <summary>
	/// Targets with at least one boss attacker; a pet can sit in this list and in beAttackers at
	/// the same time.
	/// </summary>
	private List<Pet> beBossAttackers;
	private List<Pet> attackers;
	/// <summary>
	/// Pets whose HP dropped to zero or below and whose death has not finished; addDeath does not
	/// check for duplicates.
	/// </summary>
	private List<Pet> deathQueue;
	/// <summary>
	/// Attackers of the current target that have not yet finished their prepare animation.
	/// </summary>
	private List<Pet> prepareAttackerQueue;
	/// <summary>
	/// Pets whose entrance animation has not finished; summoned pets are never added.
	/// </summary>
	private List<Pet> admissionQueue;
	private List<Pet> winQueue;
	/// <summary>
	/// Special events waiting for their entrance, started once no pet is left in admissionQueue.
	/// </summary>
	private List<AbstractSpecialEvent> eventAdmissionQueue;
	private List<AbstractSpecialEvent> eventTriggerQueue;
	
	/// <summary>
	/// Weather waiting to run its round-start effect, refilled from weatherQueue at each player
	/// round start.
	/// </summary>
	private List<AbstractWeather> weatherTriggerQueue;
	/// <summary>
	/// Active weather, added with addWeather and emptied by clearWeather.
	/// </summary>
	private List<AbstractWeather> weatherQueue;
	protected List<Drop> dropQueue;

	/// <summary>
	/// Buffs waiting to play, in the order they were queued by round start, movement, attack, being
	/// attacked and death.
	/// </summary>
	protected List<BaseBuff> stateTriggerQueue;

	/// <summary>
	/// Each of these flags is set to false when a phase starts its head item and to true by that
	/// item's callback.
	/// </summary>
	private bool isCurrentSkillFinish = false;
	private bool isCurrentPrepareAttackerFinish;

	private bool isMovePhaseFinish;

	private bool isCurrentBuffFinish;
	private bool isCurrentEventFinsh;
	private bool isCurrentWeatherFinish;

	/// <summary>
	/// Skills waiting to run; the head entry runs first and stays queued until skillFinishCallback
	/// removes it.
	/// </summary>
	protected List<SkillInformation> skillQueue;
	/// <summary>
	/// pet_id of each pet whose death finished since the last player round start.
	/// </summary>
	private List<string> previousRoundDeathQueue;
	/// <summary>
	/// Number of finished attack animations against the current target; reset by
	/// beAttackerMoveNext.
	/// </summary>
	private int attackFinishCount;
	/// <summary>
	/// Damage result for the current target group, read through NormalATK.
	/// </summary>
	private BattleValue.ReturnValue normalATK;

	/// <summary>
	/// setCommunicationDelegate is virtual and is called here, so a subclass override runs before
	/// the subclass constructor body.
	/// </summary>
	public PetManager ()
	{
		// Set through the property so the UI shows round 1 from the start.
		RoundCount = 0;

		petQueue = new List<Pet> ();
		agentQueue = new List<Pet> ();
		monsterQueue = new List<Pet> ();
		winQueue = new List<Pet> ();
		
		beAttackers = new List<Pet> ();
		beBossAttackers = new List<Pet> ();
		deathQueue = new List<Pet> ();

		admissionQueue = new List<Pet> ();
		currentRoundQueue = new List<Pet> ();

		prepareAttackerQueue = new List<Pet> ();
		dropQueue = new List<Drop> ();
		stateTriggerQueue = new List<BaseBuff> ();
		skillQueue = new List<SkillInformation> ();
		
		weatherQueue = new List<AbstractWeather>();
		weatherTriggerQueue = new List<AbstractWeather>();
		
		eventTriggerQueue = new List<AbstractSpecialEvent> ();
		eventAdmissionQueue = new List<AbstractSpecialEvent> ();
		previousRoundDeathQueue = new List<string> ();
		
		isCurrentSkillFinish = false;
		
			GameController.instance.initNet ();
			setCommunicationDelegate ();
	}

	/// <summary>
	/// Creates every combatant first, because the leader lookup and the leader-skill targets come
	/// from the queues that createPet fills.
	/// </summary>
	public void createPets (List<PetInformation> petInformations)
	{
		foreach (PetInformation petInfo in petInformations) {
			createPet (petInfo);
		}
		
		// Leader skills are applied only on the first screen, and only for the side given by the
		// first entry's PetType. The Count check also keeps the index below from failing on an
		// empty list.
		if (Cloud.instance.isFirstScreen () && petInformations.Count != 0) {
			if (petInformations [0].PetType == 1) {
				addLeaderSkill ();
				
				if (UIClass.GameMethod == SystemStruct.GameMethod.FightET) {
					foreach (string state_id in PlayerConfig.WarshipInfo.state_list) {
						addLeaderSkill (EPetType.pet, state_id);
					}
				}
			} else if (petInformations [0].PetType == 2) {
				// Monster leader skills apply only in these fight modes.
				if (GameController.instance.FightMode == EFightMode.PVP || GameController.instance.FightMode == EFightMode.PVE || GameController.instance.FightMode == EFightMode.PVEVIDEO) {
					addLeaderSkill (EPetType.monster);
				}
			}
		}
	}

	/// <summary>
	/// Returns null and logs an error when the chosen grid or its attributes are missing;
	/// createPets ignores the return value.
	/// </summary>
	public Pet createPet (PetInformation petInfo)
    {
        int limitStation = petInfo.LimitStation;
		// LimitStation -1 means no forced station, so initStation is used; a summoned pet
		// overrides both with SummonedStation.
		Grid grid = limitStation == -1 ? GetGrid(petInfo.initStation) : GetGrid(limitStation);
		if (petInfo.isSummoned) {
	        grid = GetGrid (petInfo.SummonedStation);
		}
		if (grid == null || grid.mAttribute == null)
		{
			Debug.LogError ("Grid is Error !! ");
			return null;
		}        
		// Every combatant starts from the same prefab; its look comes from PetModel with
		// pet_model.
		GameObject gameObj = ResourceCenter.create ("pet_pro_10_using");   
        iSimple.setLayer(gameObj, 0);
		Transform trans = gameObj.transform;    
        trans.localScale = Defines.PetScale;
		trans.localPosition = grid.mAttribute.position;

        Pet pet = gameObj.AddComponent<Pet> ();
        pet.mAttribute = petInfo;
        // Gives the static attributes a back reference to the pet and its side.
        pet.mAttribute.staticAttribute.petType = (EPetType)pet.mAttribute.PetType;
        pet.mAttribute.staticAttribute.pet = pet;
        gameObj.AddComponent<PetModel>().setModel(petInfo.staticAttribute.pet_model);

		// The pet and its grid are linked both ways, and the other placement code keeps both links
		// in step.
		pet.grid = grid;
		grid.pet = pet;
		switch (pet.mAttribute.PetType) {
		case 1: // player pet
			petQueue.Add (pet);
			pet.name = "pet" + petInfo.staticAttribute.pet_id;
            insertPet(pet);
			if (!pet.mAttribute.isSummoned) {
				// A non-summoned player pet starts offset by AdmissionPosition so that its
				// entrance animation can move it onto the grid.
				pet.transform.localPosition = grid.transform.localPosition + Defines.AdmissionPosition;		// 渐入渐出效果
			}
			break;
		case 2: // Monster
			// BossType is 2 for monster_size "2" and 1 otherwise, and a monster starts hidden
			// until its admission.
			monsterQueue.Add (pet);
			pet.name = "monster" + petInfo.staticAttribute.pet_id;
			//add boss type
			pet.mAttribute.BossType = pet.mAttribute.staticAttribute.monsterTable.monster_size == "2" ? 2 : 1;
			
			pet.invisible ();
			break;
		}
		
		// A large pet covers several grids, so every grid it stands on is flagged as occupied, not
		// only its anchor grid.
		foreach (Int32 num in analysis.standingGrids(pet, grid.gridNum))
		{
			Grid standingGrid = GetGrid(num);
			standingGrid.mAttribute.flagPet = true;
		}
		
		// Every combatant goes into agentQueue, but only non-summoned ones wait for an entrance
		// animation.
		agentQueue.Add (pet);
		if (!pet.mAttribute.isSummoned) {
			admissionQueue.Add (pet);
		}
		
		return pet;
	}
	
	/// <summary>
	/// With an empty state_id, the side's leader supplies its passive_skill; a missing leader or a
	/// skill of 0 applies nothing. With a state_id, that state is applied to the player side by
	/// default, as the warship states in createPets are, and effectedLeaderSkill is left alone.
	/// </summary>
	public void addLeaderSkill (EPetType petType = EPetType.pet, string state_id = "")
	{
		string stateId = state_id;
		if (stateId == string.Empty) {
			Pet leader = GetLeader (petType);
			// A side without a leader has no leader skill.
			if (leader == null) {
				return;
			}
			stateId = leader.mAttribute.staticAttribute.petTable.passive_skill;
			
			// int.Parse throws if passive_skill is not numeric.
			if (int.Parse (stateId) == 0) {
				return;
			}
		}

		SystemStruct.StateProperty stateProperty = HashCenter.state (stateId);
		
		// This local list hides the field of the same name so the loop below can serve either
		// side.
		List<Pet> petQueue = this.petQueue;
		if (petType == EPetType.monster) {
			petQueue = this.monsterQueue;
		}
		
		foreach (Pet pet in petQueue) {
			// Uses a bit mask: main_property 4 with effect_target 6 gives 4 & 6 = 4, so the buff
			// applies; main_property 1 with effect_target 6 gives 0, so the pet is skipped.
			if ((int.Parse (pet.mAttribute.staticAttribute.main_property) & int.Parse (stateProperty.effect_target)) > 0) {
				// The state's additional property, if any, is recorded on each pet the buff
				// reaches. Null, empty and "0" all count as none.
				Adapter.AddBuff (pet, int.Parse (stateId));
				if (state_id == string.Empty) {
					pet.effectedLeaderSkill = int.Parse (stateId);
				}
				
				//add Additional Property
				if (stateProperty.additional_property_id != null && stateProperty.additional_property_id != "0" && stateProperty.additional_property_id != string.Empty) {
					pet.mAttribute.LeaderSkillAdditionalPropertyId.Add (stateProperty.additional_property_id);
				}
			}
		}
	}
	
	public void addEventAdmission (AbstractSpecialEvent stone)
	{
		eventAdmissionQueue.Add (stone);
	}
	
	/// <summary>
	/// The battle may leave the admission stage only when both the pet and the event entrances are
	/// done.
	/// </summary>
	public bool isAdmissionFinish ()
	{
		return admissionQueue.Count == 0 && eventAdmissionQueue.Count == 0;
	}
	
	/// <summary>
	/// Callbacks for pets not waiting are ignored; otherwise the next admission stage starts from
	/// here, so entrances chain one after another.
	/// </summary>
	public void admissionCallback (Pet pet)
	{
		if (!admissionQueue.Contains (pet))	return;
		
		admissionQueue.Remove (pet);
		
		admissionAnimation ();
	}

	public void admissionCallback (AbstractSpecialEvent e)
	{
		eventAdmissionQueue.Remove (e);
	}
	
	/// <summary>
	/// Picks who enters next from how many pets are still waiting.
	/// </summary>
	public void admissionAnimation ()
	{
		// No pet is waiting, so every queued special event enters.
		if (admissionQueue.Count == 0) {
			foreach (AbstractSpecialEvent e in eventAdmissionQueue) {
				e.admission ();
			}
		} else if (Cloud.instance.isFirstScreen () || Cloud.instance.subLevelInformation ().is_init == "1") {
			// Summoned pets are in petQueue but never in admissionQueue, so this equality only
			// holds when none are on the field.
			if (admissionQueue.Count == (monsterQueue.Count + petQueue.Count)) {
				if (GetLeader (EPetType.pet) != null) {
					GetLeader (EPetType.pet).admission ();
				} else {
					admissionQueue [0].admission ();
				}
			} else if (admissionQueue.Count <= (monsterQueue.Count + petQueue.Count - 1)
				&& admissionQueue.Count > monsterQueue.Count) {
				foreach (Pet p in admissionQueue) {
					if (p.mAttribute.PetType == (int)EPetType.pet) {
						p.admission ();
					}
				}
			} else if (admissionQueue.Count <= monsterQueue.Count) {
				Pet p = admissionQueue [0];
				p.admission ();
			}
		} else {
			// Other screens: every player pet enters at once, then the monsters one at a time.
			if (admissionQueue.Count == petQueue.Count + monsterQueue.Count) {
				foreach (Pet pet in petQueue) {
					pet.admission ();
				}
			} else if (admissionQueue.Count <= monsterQueue.Count) {
				Pet pet = admissionQueue [0];
				pet.admission ();
			}
		}
	}

	/// <summary>
	/// Does nothing once the game is over.
	/// </summary>
	public void petRoundStart ()
	{
		if (GameController.instance.GameState == EGameState.GameOver) {
			return;
		}
		
		skillQueue.Clear ();
			
		// Aliases the player list, so later phases act on the current player pets.
		currentRoundQueue = petQueue;
		// Deaths recorded during the previous round are dropped here, so GetPreviousDeathQueue
		// only covers deaths since this point.
		previousRoundDeathQueue.Clear ();
		
		isMovePhaseFinish = false;
		
		Adapter.pathFinding ();

		// Each player pet advances its round counter and queues its normal buffs.
		foreach (Pet pet in petQueue) {
			pet.round ++;
			pet.roundState = ERoundState.roundStart;
			addBuffsWillTrigger(pet.buffsWillTrigger (EStateTriggerType.Normal, 0));

			//Skill CD
			if (pet.mAttribute.SkillCD > 0 && RoundCount > 0) {
				// Skill cooldown drops only after the first round (RoundCount > 0). For example, a
				// CD of 2 becomes 1 this round and 0 the next, and showSkillOK fires when it
				// reaches 0.
				pet.mAttribute.SkillCD -= 1 ;
				if (pet.mAttribute.SkillCD == 0) {
					pet.showSkillOK ();
				}
			}

		}
		GameUIController.instance.uiHead.updateSkillCD ();

		// In auto-fight, every pet whose skill is ready is queued at once.
		if (GameController.instance.enableAutoFight) {
			searchPetSkills ();
		}
		
		// Only weather of type 3 has a round-start effect queued.
		foreach (AbstractWeather weather in weatherQueue) {
			if (weather.mAttribute.type == 3) {
				addWeatherWillTrigger (weather);
			}
		}

		memoData ();
	}



	/// <summary>
	/// Unlike petRoundStart, this does not check for game over or clear previousRoundDeathQueue.
	/// Monster skills are chosen before the monsters' round state changes.
	/// </summary>
	public void monsterRoundStart ()
	{
		skillQueue.Clear ();
		
		Adapter.pathFinding ();
		
		isMovePhaseFinish = false;
		
		currentRoundQueue = monsterQueue;
		
		// The skill queue is filled from the monster AI's choices before movement happens.
		searchMonsterSkills ();

		foreach (Pet pet in monsterQueue) {
			pet.round ++;
			pet.roundState = ERoundState.roundStart;

			//reset RoundTimes of Skill 
			if(pet.mAttribute.skillTriggerRoundTimes != null)
				pet.mAttribute.skillTriggerRoundTimes.Clear ();

			addBuffsWillTrigger(pet.buffsWillTrigger (EStateTriggerType.Normal, 0));
			
			//reduce skill cd
			if(GameController.instance.FightMode == EFightMode.PVE || GameController.instance.FightMode == EFightMode.PVEVIDEO)
			{
				// Monster cooldown drops only in PVE and PVE video, with no first-round guard and
				// no UI update.
				if(pet.mAttribute.SkillCD > 0)
				{
					pet.mAttribute.SkillCD -- ;
				}
			}
		}
		memoData ();
	}

	/// <summary>
	/// Clears the skill queue and refills it with the AI's choices, each marked for auto-launch.
	/// </summary>
	private List<SkillInformation> searchMonsterSkills ()
	{
		skillQueue.Clear ();
		
		// In PVP, video and PVE video, the AI picks no monster skills and the queue stays empty.
		if (GameController.instance.FightMode == EFightMode.PVP || 
		    GameController.instance.FightMode == EFightMode.VIDEO || 
		    GameController.instance.FightMode == EFightMode.PVEVIDEO) {
			return skillQueue;
		}

		foreach (Pet pet in monsterQueue) {
			List<SystemStruct.SkillProperty> skillList = Adapter.monsterSkillAI (pet);
			
			foreach (SystemStruct.SkillProperty skill in skillList) {
				skillQueue.Add (new SkillInformation (pet, skill, true));
			}
		}

		return skillQueue;
	}
	
	/// <summary>
	/// A pet is queued only when its cooldown is 0 and it is not flagged by a closure buff.
	/// </summary>
	public List<SkillInformation> searchPetSkills ()
	{
		skillQueue.Clear ();
		
		foreach (Pet pet in petQueue) {
			if (pet.mAttribute.SkillCD == 0 && !pet.mAttribute.FlagBuffClosure) {
				skillQueue.Add (new SkillInformation (pet, pet.mAttribute.petSkill, true));
			}
		}
		
		return skillQueue;
	}
	
	/// <summary>
	/// Starts the head skill without dequeuing it; skillFinishCallback removes it once it finishes.
	/// </summary>
	public void skillMoveNext ()
	{
		isCurrentSkillFinish = false;
		if (skillQueue.Count <= 0) {
			return;
		}
		
		//取消移动即可释放技能
		isMovePhaseFinish = false;
		
		// Resetting isMovePhaseFinish above means that using a skill cancels a finished move
		// state.
		SkillInformation skillInfo = skillQueue [0];

		prepareSkill (skillInfo);
		
		// The replay log gets team 2 and the skill id for monsters, and team 1 with id 0 for
		// player pets.
		if(skillInfo.skiller.mAttribute.PetType == 2)
		{
			Video.instance.noteCommand (2, "skill",skillInfo.skiller.grid.gridNum,int.Parse(skillInfo.skillProperty.skill_id));
		}else
		{
			Video.instance.noteCommand (1, "skill", skillInfo.skiller.grid.gridNum, 0);		// 技能, 队伍
		}
	}
	
	public bool IsCurrentSkillFinish {
		get {
			return isCurrentSkillFinish;
		}
		set {
			isCurrentSkillFinish = value;
		}
	}
	
	/// <summary>
	/// The finish flag is cleared after the pet has started, so a later callback can set it.
	/// </summary>
	public void prepareSkill (SkillInformation skillInfo)
	{
		skillInfo.skiller.prepareSkill(skillInfo);
		isCurrentSkillFinish = false;

		// Only an auto-launched player skill in auto-fight starts its cooldown here; manual
		// launches set it in launchPetSkill.
		if (skillInfo.skiller.mAttribute.PetType == 1 && GameController.instance.enableAutoFight && skillInfo.autoLaunch) {
			skillInfo.skiller.mAttribute.SkillCD = int.Parse(skillInfo.skiller.mAttribute.staticAttribute.skill_cd);
			
			GameUIController.instance.uiHead.updateSkillCD ();
		}
	}
	
	/// <summary>
	/// A manual launch queues the skill with autoLaunch false and starts its cooldown from skill_cd
	/// right away.
	/// </summary>
	public void launchPetSkill (Pet pet)
	{
		skillQueue.Add (new SkillInformation (pet, pet.mAttribute.petSkill, false));
		pet.mAttribute.SkillCD = int.Parse(pet.mAttribute.staticAttribute.skill_cd);
		pet.launchSkill ();
	}
	
	public void skillQueueAdd (SkillInformation skillInfo)
	{
		skillQueue.Add (skillInfo);
	}
	
	public List<SkillInformation> getSkillQueue ()
	{
		return skillQueue;
	}
	
	/// <summary>
	/// Issues an automatic move for the acting side when the mode allows it; otherwise the move is
	/// left to player input or a callback.
	/// </summary>
	public void transitToMovePhase ()
	{
		// With nobody on the acting side there is nothing to move.
		if (currentRoundQueue.Count == 0) {
			return;
		}
		AttackDetermine.UpdateAttackInfo ();
		
		Adapter.pathFinding ();
		
		// In video modes this issues no move.
		if (GameController.instance.FightMode == EFightMode.VIDEO || GameController.instance.FightMode == EFightMode.PVEVIDEO) {
			return;
		}
		
		// In PVP, an automatic move happens only while this client controls pets and auto-fight is
		// on.
		if (GameController.instance.FightMode == EFightMode.PVP) {
			if (!GameController.instance.isPetControl) {
				return;
			}
			
			if (!GameController.instance.enableAutoFight) {
				return;
			}
		}
		// In PVP the player's auto-fight goes on to the pets' AI below.
		if (currentRoundQueue [0].mAttribute.PetType == (int)EPetType.monster) {
			// The acting side is read from the first member of currentRoundQueue.
			StructAI ai = Adapter.monsterAI ();
			
			// monsterAI returns an index into monsterQueue and a target grid number; petAI does
			// the same for petQueue in auto-fight.
			Pet pet = monsterQueue [ai.monsterIndex];
			Grid grid = GetGrid (ai.toIndex);
			pet.TargetGrid = grid;
			MonsterMovement movement = pet.GetComponent<MonsterMovement> ();
			
			movement.autoMove (grid);
		} else if (GameController.instance.enableAutoFight) {
			StructAI ai = Adapter.petAI ();
			Pet pet = petQueue [ai.monsterIndex];
			Grid grid = GetGrid (ai.toIndex);
			pet.TargetGrid = grid;
			
			PetMovement movement = pet.GetComponent<PetMovement> ();
			movement.autoMove (grid);
		}
	}
	
	/// <summary>
	/// Any finished move ends the move phase, takes control away from the player, and queues the
	/// moved pet's Move-triggered buffs.
	/// </summary>
	public void moveFinishCallback (Pet pet)
	{
		isMovePhaseFinish = true;
		
		GameController.instance.controlPower = false;
		
		addBuffsWillTrigger(pet.buffsWillTrigger(EStateTriggerType.Move, 0));
	}
	
	public bool isMoveFinish ()
	{
		return isMovePhaseFinish;
	}
	
	/// <summary>
	/// Requires a non-empty currentRoundQueue, because the acting side is read from its first
	/// member.
	/// </summary>
	public void transitToAttackPhase ()
	{
		AttackDetermine.UpdateAttackInfo ();
		searchBeAttackers (currentRoundQueue [0].mAttribute.PetType);
		
		beAttackerMoveNext ();
	}
	
	/// <summary>
	/// Builds the target lists for the acting side from every combatant on the other side.
	/// </summary>
	private void searchBeAttackers (int attakerType)
	{
		beAttackers.Clear ();
		beBossAttackers.Clear ();

		
		// Targets keep the order of agentQueue.
		foreach (Pet pet in getAll()) {
			if (pet.mAttribute.PetType == attakerType) {
				continue;
			}
			
			if (pet.attackList == null || pet.attackList.Count == 0) {
				continue;
			}	

			// Each attack entry files the target under boss or non-boss; the Contains checks keep
			// each target at most once per list.
			foreach (AttackStruct atk in pet.attackList) {		
				if (atk.attacker.isBoss ()) {
					if (!beBossAttackers.Contains (pet)) {
						beBossAttackers.Add (pet);
					}
				} else {
					if (!beAttackers.Contains (pet)) {
						beAttackers.Add (pet);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sets up the next non-boss target: its attackers become the prepare queue, their attack buffs
	/// are queued, and the group's damage is computed once.
	/// </summary>
	public void beAttackerMoveNext ()
	{
		attackFinishCount = 0;
		
		// Pet is a Unity component, so this test is false for a missing target as well as a
		// destroyed one.
		if (currentBeAttacker ()) {
			Pet beAttaker = currentBeAttacker ();

			prepareAttackerQueue = currentBeAttacker ().attackers;
			
			// The combo count comes from the whole attacker group and is passed to each attacker's
			// attack-triggered buffs.
			int comboCount = Adapter.GetCombo (prepareAttackerQueue);

			foreach (Pet attacker in prepareAttackerQueue) {
				addBuffsWillTrigger(attacker.buffsWillTrigger (EStateTriggerType.Attack, comboCount));
			}

			// Read later by statisticsATK, comboPower, showBeAttackerInfo and attackingStart, so
			// it must be set before they run.
			NormalATK = Adapter.GetNormalATK (beAttaker, beAttaker.attackers);
		}
	}
	
	/// <summary>
	/// Returns the head of beAttackers, or null when the list is empty; isCurrentAttackFinish
	/// dequeues it.
	/// </summary>
	private Pet currentBeAttacker ()
	{
		if (beAttackers.Count == 0) {
			return null;
		}
		
		return beAttackers [0];
	}
	
	//	1. boss attack boss , beAttacker=boss
	//	2. boss attack normal pet , beAttacker=boss
	//	3. normal pet attack boss , beAttacker=normal pet
	//	@p1 boss attacker
	private Pet currentBeBossAttacker (Pet p = null)
	{
        // Given an attacker, returns the first boss target whose attackList holds it, and falls
        // back to the head when none does.
        if (beBossAttackers.Count==0)
        {
            return null;
        }
		if (p == null) {
			return beBossAttackers [0];
		} else {
			foreach (Pet atkPet in beBossAttackers) {
				foreach (AttackStruct at in atkPet.attackList) {
					if (at.attacker.Equals (p)) {
						return atkPet;
					}
				}
			}
			
			return beBossAttackers [0];
		}
	}
	
	/// <summary>
	/// Starts the head attacker's prepare animation against the current target;
	/// prepareAttackFinishCallback dequeues it.
	/// </summary>
	public void prepareAttackerMoveNext ()
	{
		if (prepareAttackerQueue.Count <= 0) {
			return;
		}

		Pet attacker = prepareAttackerQueue [0];
		
		isCurrentPrepareAttackerFinish = false;

		attacker.CurrentBeAttacker = currentBeAttacker ();
		attacker.prepareAttack ();

		// Both calls use how many attackers are still queued as their index, so they must run
		// before the head is removed.
		statisticsATK ();
		
		comboPower ();
	}
	
	/// <summary>
	/// Callbacks from pets not in the queue leave the flag alone; the loop removes every copy of
	/// the pet.
	/// </summary>
	public void prepareAttackFinishCallback (Pet pet)
	{
		if (prepareAttackerQueue.Contains (pet)) {
			isCurrentPrepareAttackerFinish = true;
		}

		while (prepareAttackerQueue.Contains(pet)) {
			prepareAttackerQueue.Remove (pet);
		}

	}
	
	public bool isPrepareAttackerEmpty ()
	{
		return prepareAttackerQueue.Count == 0;
	}
	
	/// <summary>
	/// Returns whether no non-boss target is left.
	/// </summary>
	public bool isBeAttackerEmpty ()
	{
		var a = (currentBeAttacker () == null);
		var b = true;

		// When the targets run out, every acting pet queues its attack buffs with combo 0 and
		// returns to normal size and idle. Calling this therefore has side effects each time it
		// finds the list empty.
		if (a) {
			foreach(Pet p in currentRoundQueue){
				addBuffsWillTrigger(p.buffsWillTrigger(EStateTriggerType.Attack, 0));
				p.toNormalSize ();
				p.idleAction ();
			}
		}

		foreach (Pet p in currentRoundQueue){
			if( p.roundState != ERoundState.idle){
				b = false; break;
			}
		}

		return a;
	}
	
	/// <summary>
	/// Same reset as isBeAttackerEmpty, for the boss target list.
	/// </summary>
	public bool isBeBossAttackerEmpty ()
	{
		var a=beBossAttackers.Count<=0;
		if (a) {
			//back to normal size,idle action
			foreach (Pet p in currentRoundQueue)
			{
				addBuffsWillTrigger (p.buffsWillTrigger (EStateTriggerType.Attack, 0));
				p.toNormalSize ();
				p.idleAction ();
			}
		}
		return a;
	}
	
	/// <summary>
	/// The same check without the reset side effects.
	/// </summary>
	public bool checkIsBeBossAttackerEmpty()
	{
        return beBossAttackers.Count <= 0;
	}
		
	/// <summary>
	/// With no boss target, the acting pets go idle. Otherwise the first attacker of the head
	/// target starts its boss attack.
	/// </summary>
	public void bossAttackStart ()
	{
		Pet p =currentBeBossAttacker (null);
		if (p == null) {
			foreach (Pet pp in currentRoundQueue) {
				pp.idleAction ();
			}
			return;
		}
		
		//atk this boss p
		Pet firstGirlAttack = p.attackers [0];
		
		firstGirlAttack.beginBossAttack ();
		// An isPao attacker only plays its action here; the damage comes later, in
		// bossAttackFinishCallback through bossAttackTogether. Any other attacker deals its hit at
		// once.
		if (firstGirlAttack.isPao ()) {
			firstGirlAttack.CurrentBeAttacker = p;
			firstGirlAttack.bossAttackAction ();
		} else { 
			bossAttack (firstGirlAttack);
		}
	}
	
	/// <summary>
	/// Deals one boss-phase hit. The target is the first boss target attacked by atk_p, and
	/// NormalATK is recomputed for all of that target's attackers.
	/// </summary>
	private void bossAttack (Pet atk_p = null)
	{		
		Pet p = currentBeBossAttacker (atk_p);
		
		if (p == null) {
			foreach (Pet pp in currentRoundQueue) {
				pp.idleAction ();
			}
			return;
		}
		Debug.Log ("bossAttack beAttacker" + p.name);
		List<Pet> all_attackers = p.attackers;
		Pet firstGirlAttack = all_attackers [0];
		if (atk_p != null)
			firstGirlAttack = atk_p;
		Debug.Log ("bossAttack attacker:" + firstGirlAttack.name);
		
		firstGirlAttack.CurrentBeAttacker = p;
		
		NormalATK = Adapter.GetNormalATK (p, p.attackers);
		float damage = NormalATK.multply;
		
		showBeAttackerInfo (true, atk_p);
		
		//hp
		p.mAttribute.HP -= (int)damage;
		// HP loses the damage truncated to an int, while the animation receives the float: a
		// multply of 123.7 takes 123 HP and animates 123.7.
		p.HpAnim (damage, 0);
		
		p.beAttackedAction (false, null);
		
		// 横排攻击
		crossBeattack (p);
		
		if (p.mAttribute.HP <= 0) {
			
			addDeath (p);
            //显示死亡特效
            (new DeathPE()).show(p);
		}
	}
	
	/// <summary>
	/// Every boss target takes one hit from its whole attacker group, each with its own NormalATK,
	/// and null entries are skipped.
	/// </summary>
	private void bossAttackTogether ()
	{
		//all atk once
		Debug.Log ("bossAttackTogether"); 
		
		foreach (Pet girl in beBossAttackers) {
			
			if (girl == null)
				continue;
			
			NormalATK = Adapter.GetNormalATK (girl, girl.attackers);
			float damage = NormalATK.multply;
			
			//show info
			showBeAttackerInfoSingle (girl);
			
			//hp
			girl.mAttribute.HP -= (int)damage;
			girl.HpAnim (damage, 0);
			
			girl.beAttackedAction (false, null);
			
			// 横排攻击
			crossBeattack (girl);
			
			if (girl.mAttribute.HP <= 0) {
				addDeath (girl);
                //显示死亡特效
                (new DeathPE()).show(girl);
			}
		}
	}
	
	//横排攻击
	private void crossBeattack (Pet pet)
	{
		
		//质押横排效果 
		foreach (Pet crossPet in pet.petsCanCross) {
			// Each pet in petsCanCross takes a separate hit from its own crossAttacker, scaled to
			// half.
			List<Pet> crossAttackers = new List<Pet> ();
			crossAttackers.Add (crossPet.crossAttacker);
			BattleValue.ReturnValue returnValue = Adapter.GetNormalATK (crossPet, crossAttackers);
			// For example, a multply of 300 becomes 150 here, and the network receives 150 as an
			// int.
			float crossDamge = returnValue.multply * 0.5f;		//横排伤害
			//show info
			showBeCrossAttackerInfo (crossPet, returnValue);
			
			CommunicationBossWar.instance.notifyDamage (crossPet, (int)crossDamge, (int)EAnimationIndexID.Normal);
			
			crossPet.mAttribute.HP -= (int)crossDamge;
			crossPet.HpAnim (crossDamge, 0);
			crossPet.beAttackedAction (true, pet);
			
			if (crossPet.mAttribute.HP <= 0) {
				addDeath (crossPet);
                //显示死亡特效
                (new DeathPE()).show(crossPet);
			}
		}
	}
	
	/// <summary>
	/// Applies the damage prepared by beAttackerMoveNext to the current target, then the cross hits
	/// and the death check. With no target left, the acting pets go idle.
	/// </summary>
	public void attackingStart ()
	{
		Pet beAttacker = currentBeAttacker ();
		
		if (beAttacker == null) {
			foreach (Pet p in currentRoundQueue) {
				p.idleAction ();
			}
			return;
		}

//		combo character 
		beAttacker.releaseComboPower ();
		beAttacker.showComboDisappear ();

		// No new computation here: this relies on NormalATK from beAttackerMoveNext for this same
		// target.
		float damage = NormalATK.multply;

		//show info			
		showBeAttackerInfo ();
		
		// The damage is sent to the network before the local HP changes.
		CommunicationBossWar.instance.notifyDamage (beAttacker, (int)damage, (int)EAnimationIndexID.Normal);
		
		//hp
		beAttacker.mAttribute.HP -= (int)damage;
		beAttacker.HpAnim (damage, 0);
		
		beAttacker.beAttackedAction ();
		
		// 横排攻击
		crossBeattack (beAttacker);
		
		if (beAttacker.mAttribute.HP <= 0) {
			addDeath (beAttacker);
            //显示死亡特效
            (new DeathPE()).show(beAttacker);
		}
		
	}
	
	/// <summary>
	/// Counts one finish per time the pet appears in the current target's attackers; this needs a
	/// current target.
	/// </summary>
	public void attackFinishCallback (Pet pet)
	{
		foreach (Pet attacker in currentBeAttacker().attackers) {
			if (attacker == pet) {
				attackFinishCount++;
			}
		}
	}
	
	/// <summary>
	/// Callback after a boss attack animation. Null is ignored.
	/// </summary>
	public void bossAttackFinishCallback (Pet pet)
	{
		if (pet == null)
			return;
		// An isPao attacker ends the whole boss phase at once: every boss target is hit together
		// and the list is cleared.
		if (pet.isPao ()) {	//all atk 动作打完
			Debug.Log ("boss attck finish all callback");
			//all atk once
			bossAttackTogether ();
			
			pet.endBossAttack ();
			
			//remove boss state
			beBossAttackers.Clear ();
		} else {
			//single atk
			Debug.Log ("boss attck finish callback");			
			// Otherwise exactly one attack entry by this attacker is removed, the first one found
			// across all boss targets.
			bool hasRemove = false;
			
			//remove
			foreach (Pet pp in beBossAttackers) {

				for (int i=pp.attackList.Count-1; i>=0; i--) {
					AttackStruct atkStruct =pp.attackList [i];
					if (atkStruct.attacker.Equals (pet)) { 
						hasRemove = true; 
						pp.attackList.RemoveAt(i);
						break;
					}
				}
				if (hasRemove) break;
			}	
			
			//remove
			for (int i=beBossAttackers.Count-1; i>=0; i--) {
				// Targets with no attack entries left are dropped, iterating backwards so removal
				// does not skip entries.
				if (beBossAttackers[i].attackList.Count == 0) {
					beBossAttackers.RemoveAt(i);
				}
			}
			
			//check
			bool has = false;
			// If the same attacker still has entries on another target, it attacks again. For
			// example, attacker A on targets X and Y: the first finish removes A from X, and
			// bossAttack(A) hits Y; the second finish leaves nothing, so A ends.
			foreach (Pet pp in beBossAttackers) {	//check still has
				foreach (AttackStruct atk in pp.attackList) {		
					if (atk.attacker.Equals (pet)) { 
						has = true; 
						break;
					}
				}
				if (has) break;
			}
			
			if (!has) {
				
				pet.endBossAttack ();
			} else {
				//attack again
				bossAttack (pet);
			}
		}
		
	}
	
	/// <summary>
	/// The pet's BeAtttack buffs are queued with its current combo count.
	/// </summary>
	public void beAttackedFinishCallback (Pet pet)
	{	
		addBuffsWillTrigger(pet.buffsWillTrigger (EStateTriggerType.BeAtttack, pet.ComboCount));
	}
	
	/// <summary>
	/// Needs a current target. Once every attacker has finished, that target is dequeued, so the
	/// next beAttackerMoveNext moves on to the next target.
	/// </summary>
	public bool isCurrentAttackFinish ()
	{
		Pet beAttacker = currentBeAttacker ();
		bool isFinish = false;
		if (beAttacker.attackers.Count <= attackFinishCount) {
			isFinish = true;
			beAttackers.Remove (beAttacker);
		}
		
		return isFinish;
	}
	
	/// <summary>
	/// An empty prepare queue counts as finished, so the driver does not wait for a callback that
	/// cannot come.
	/// </summary>
	public bool IsCurrentPrepareAttackerFinish {
		get {
			if (isPrepareAttackerEmpty ()) {
				return true;
			}
			
			return isCurrentPrepareAttackerFinish;
		}
	}
	
	/// <summary>
	/// Removes the finished buff and marks the current buff step as done.
	/// </summary>
	public void buffFinishCallback (BaseBuff buff)
	{
		stateTriggerQueue.Remove (buff);
		
		isCurrentBuffFinish = true;
	}
	
	/// <summary>
	/// Plays the head buff. The buffs stay queued until their callbacks remove them.
	/// </summary>
	public void buffMoveNext ()
	{
		if (stateTriggerQueue.Count > 0) { 
			BaseBuff buff = stateTriggerQueue [0];
			int effectID = buff.effect.id;
			
			// An effect that canBuffTriggerSkill approves acts on all pets from one buff, so only
			// the head runs. Otherwise every queued buff with the same effect id runs together.
			if (analysis.canBuffTriggerSkill (effectID)) {
				buff.buffResult (); //effect to all pets , only run once
			} else {
				foreach (BaseBuff b in stateTriggerQueue) {
					if (b.effect.id == effectID) {
						b.buffResult ();
					}
				}
			}

			isCurrentBuffFinish = false; 
		}
	}
	
	/// <summary>
	/// Appends in order, so buffs play in the order their triggers happened.
	/// </summary>
	private void addBuffsWillTrigger (List<BaseBuff> buffs)
	{
		foreach (BaseBuff b in buffs) {
			stateTriggerQueue.Add (b);
		}
	}
	
	public bool isBuffEmpty ()
	{
		return stateTriggerQueue.Count == 0;
	}
	
	public void addWeather (AbstractWeather weather)
	{
		weatherQueue.Add (weather);
	}
	
	/// <summary>
	/// Only petRoundStart queues weather, and only weather of type 3.
	/// </summary>
	private void addWeatherWillTrigger (AbstractWeather weather)
	{
		weatherTriggerQueue.Add (weather);
	}
	
	public void clearWeather ()
	{
		weatherQueue.Clear ();
	}
	
	/// <summary>
	/// Starts the head weather effect; weatherFinishCallback removes it and sets the flag.
	/// </summary>
	public void weatherMoveNext ()
	{		
		if (weatherTriggerQueue.Count == 0) {
			return;
		}
		
		isCurrentWeatherFinish = false;
		weatherTriggerQueue [0].effectEachRoundStart ();
	}
	
	/// <summary>
	/// Callbacks for weather not queued are ignored and leave the flag as it was.
	/// </summary>
	public void weatherFinishCallback (AbstractWeather weather)
	{
		if (!weatherTriggerQueue.Contains (weather))
			return;
		
		isCurrentWeatherFinish = true;
		weatherTriggerQueue.Remove (weather);
	}
	
	public bool IsCurrentWeatherFinish ()
	{
		return isCurrentWeatherFinish;
	}
	
	public bool isWeatherEmpty ()
	{
		return weatherTriggerQueue.Count == 0;
	}

	public void addEventsWillTrigger (AbstractSpecialEvent e)
	{
		eventTriggerQueue.Add (e);
	}
	
	/// <summary>
	/// Starts the head event; eventFinishCallback removes it and sets the flag.
	/// </summary>
	public void eventMoveNext ()
	{
		if (eventTriggerQueue.Count == 0) {
			return;
		}
		
		isCurrentEventFinsh = false;
		
		eventTriggerQueue [0].triggerEvent ();
	}
	
	/// <summary>
	/// Callbacks for events not queued are ignored.
	/// </summary>
	public void eventFinishCallback (AbstractSpecialEvent e)
	{
		if (!eventTriggerQueue.Contains (e))
			return;
		
		isCurrentEventFinsh = true;
		eventTriggerQueue.Remove (e);
	}
	
	public bool IsCurrentEventFinish ()
	{
		return isCurrentEventFinsh;
	}
	
	public bool isEventEmpty ()
	{
		return eventTriggerQueue.Count == 0;
	}
	
	/// <summary>
	/// Returns the live list, which is cleared at the next player round start.
	/// </summary>
	public List<string> GetPreviousDeathQueue ()
	{
		return previousRoundDeathQueue;
	}
	
	public void showDrop ()
	{
		foreach (Drop drop in dropQueue) {
		}
	}
	
	/// <summary>
	/// Drops leave the queue through their finish callback.
	/// </summary>
	public void removeDrop (Drop drop)
	{
		dropQueue.Remove (drop);
	}
	
	public bool isDropEmpty ()
	{
		return dropQueue.Count == 0;
	}
	
	public void dropFinishCallback (Drop drop)
	{
		removeDrop (drop);
	}

	/// <summary>
	/// Clears the skill finish flag when the queue is empty, so a stale true does not carry over.
	/// </summary>
	public bool isSkillEmpty ()
	{
		if (skillQueue.Count == 0) {
			isCurrentSkillFinish = false;
		}

		return skillQueue.Count == 0;
	}
	
	/// <summary>
	/// Marks the current skill finished even when the queue is already empty.
	/// </summary>
	public void skillFinishCallback (Pet pet, string skillID)
	{
		IsCurrentSkillFinish = true;
		if (skillQueue.Count <= 0) {
			return;
		}
		
		SkillInformation r = null;
		// Matches on pet and skill id, or on skill id alone when pet is null. The loop does not
		// stop at a match, so the last match is removed, and nothing is removed when none matches.
		foreach (SkillInformation skillInfo in skillQueue) {
			if (skillInfo.skiller == pet && skillInfo.skillProperty.skill_id == skillID) {
				r = skillInfo;
			}else if(pet == null && skillInfo.skillProperty.skill_id == skillID){
                r = skillInfo;
			}
		}
		skillQueue.Remove (r);
	}

	/// <summary>
	/// Queues the pet for its death step and its Death-triggered buffs. The same pet can be queued
	/// more than once.
	/// </summary>
	public void addDeath (Pet pet)
	{
		Debug.Log ("addDeath: " + pet.mAttribute.AutoPetId);
		deathQueue.Add (pet);
		
		List<BaseBuff> list = pet.buffsWillTrigger (EStateTriggerType.Death, 0);
		addBuffsWillTrigger (list);
		
		// A pet with death buffs is kept in the scene by removePet so that those buffs can still
		// play.
		if (list.Count > 0)
			pet.deathWithBuff = true;
	}
	
	public void deathFinishCallback (Pet pet)
	{
		
		// fix death set into next round
		previousRoundDeathQueue.Add (pet.mAttribute.staticAttribute.pet_id);
		// Recorded first, then the pet leaves every queue, paths are recomputed without it, and
		// the weather is updated.
		removePet (pet);
		Adapter.pathFinding ();
		
		GameController.instance.gameManager.weatherController.updateWeather ();
	}
	
	/// <summary>
	/// Takes a dead pet out of the battle and spawns its drop, if any.
	/// </summary>
	private void removePet (Pet pet)
	{
		//drop
		if (pet.mAttribute.monsterDrop != null && pet.mAttribute.monsterDrop.ifDrop ()) {
			// A drop appears only when the pet has drop data and ifDrop reports true; it is placed
			// where the pet stood.
			dropQueue.Add (DropCreater.createDrop (pet.transform.localPosition, pet.mAttribute.monsterDrop));
		}
		
		GameUIController.instance.uiHead.disableUIHeadButton (pet);
		Debug.Log ("deathQueue remove before count: " + deathQueue.Count);
		// Removes every copy, because addDeath allows duplicates and deathFinish counts them.
		while (deathQueue.Contains(pet)) {
			Debug.Log ("deathQueue remove pet: " + pet.mAttribute.AutoPetId);
			deathQueue.Remove (pet);
		}
		Debug.Log ("deathQueue remove after count: " + deathQueue.Count);
		// Removing from a list that does not hold the pet does nothing, so one call covers either
		// side.
		petQueue.Remove (pet);
		agentQueue.Remove (pet);
		monsterQueue.Remove (pet);
		
		// Without death buffs the object is released; with them it only leaves the fight.
		if (!pet.deathWithBuff) {
			// remove display object
			pet.release ();
			pet = null;
		} else {
			
			pet.removeFromFight ();
		}
		
		
	}
	
	//宠物阵亡时 切换至怪物 注意调用该方法的条件
	public void ChangePetTypeToMonster (Pet pet)
	{
		// Moves the pet between the side lists only; agentQueue and PetType stay unchanged.
		GameUIController.instance.uiHead.disableUIHeadButton (pet);
		
		petQueue.Remove (pet);
		monsterQueue.Add (pet);

	}

	/// <summary>
	/// True once every queued death has finished through deathFinishCallback.
	/// </summary>
	public bool deathFinish ()
	{
		return deathQueue.Count == 0;
	}
	
	// 怪物从队列中移除完 算胜利
	public bool isMonsterAllDeath ()
	{
		// An empty monster list counts as a win.
		if (monsterQueue.Count == 0) {
			return true;
		}
		
		// 队列中只剩下“占位”怪物
		foreach (Pet monster in monsterQueue) {
			// ToString on the enum gives its member name, so this compares monster_id with the
			// text "pet"; monsters with that id do not block the win.
			if (monster.mAttribute.staticAttribute.monsterTable.monster_id != EPetType.pet.ToString ()) {
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// True only when no player pet is left.
	/// </summary>
	public bool isPetAllDeath ()
	{
		if (petQueue.Count == 0) {
			return true;
		}
		
		return false;
	}
	
	public bool isMonsterAllDying ()
	{
		// 什么时候调用
		// 1、怪物非占位怪死亡。
		// 2、技能调用之后为判断胜利需要检查一遍。
		
		foreach (Pet p in monsterQueue) {
			// A monster counts as dying when a pet with the same AutoPetId sits in deathQueue. An
			// empty monster list returns true.
			bool find = false;
				
			foreach (Pet m in deathQueue) {
				if (m.mAttribute.AutoPetId == p.mAttribute.AutoPetId) {
					find = true;
					break;
				}
			}
			
			if (!find) {
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Each player pet is tracked until its win animation calls back.
	/// </summary>
	public void winAnimation ()
	{
		foreach (Pet pet in petQueue) {
			winQueue.Add (pet);
			pet.winAction ();
		}
	}
	
	public void winCallback (Pet pet)
	{
		winQueue.Remove (pet);
	}
	
	public bool isWinFinish ()
	{
		return winQueue.Count == 0;
	}
	
	/// <summary>
	/// The UI shows one more than the stored count, so RoundCount 0 is displayed as round 1.
	/// </summary>
	public int RoundCount {
		get {
			return roundCount;
		}
		set {
			roundCount = value;
			if (GameUIController.instance)
				GameUIController.instance.updateRound (roundCount + 1);
		}
	}
	
	/// <summary>
	/// Returns monsterQueue when isPetControl is set, and petQueue otherwise.
	/// </summary>
	public List<Pet> defensePets ()
	{
		if (GameController.instance.isPetControl) {
			return monsterQueue;
		} else {
			return petQueue;
		}
	}

	/// <summary>
	/// Returns the live list, not a copy.
	/// </summary>
	public List<Pet> getAll()
	{
		return agentQueue;
	}
	
	public List<Pet> getPets ()
	{
		return petQueue;
	}
	
	public List<Pet> getMonsters ()
	{
		return monsterQueue;
	}

	public List<Pet> getDeaths()
	{
		return deathQueue;
	}

	/// <summary>
	/// Returns the first pet flagged isLeader on the chosen side, or null.
	/// </summary>
	private Pet GetLeader (EPetType pettype = EPetType.pet)
	{
		List<Pet> petQueue = this.petQueue;
		if (pettype == EPetType.monster) {
			petQueue = this.monsterQueue;
		}
		
		foreach (Pet pet in petQueue) {
			if(pet.mAttribute.isLeader)
			{
				return pet;
			}
		}

		return null;
	}
	
	/// <summary>
	/// Shows the combo marks only while the player is touching, and never during data sync.
	/// </summary>
	public void updateCombo (int attackerType)
	{
		if (GameController.instance.isDataSynchroning) {
			return;
		}
		
		if (GameController.instance.isTouching) {
			showCombo (attackerType);
		}
	}
	
	/// <summary>
	/// The sync check runs again after the attack info is refreshed.
	/// </summary>
	private void showCombo (int attackerType)
	{
		AttackDetermine.UpdateAttackInfo ();
		
		if (GameController.instance.isDataSynchroning) {
			return;
		}
		
		// The attacking side shows swords and the other side shows combo marks.
		foreach (Pet pet in getAll()) {
			if (pet.mAttribute.PetType == attackerType) {
				pet.ShowSword ();
			} else {
				pet.ShowCombo ();
			}
		}
	}
	
	/// <summary>
	/// Clears both kinds of marker from every combatant.
	/// </summary>
	public void clearCombo ()
	{
		foreach (Pet pet in getAll()) {
			pet.ReleaseCombo ();
			pet.releaseAttackersSword ();
		}
	}
	
	/// <summary>
	/// Written by beAttackerMoveNext, bossAttack and bossAttackTogether; read by the damage and
	/// combo display.
	/// </summary>
	private BattleValue.ReturnValue NormalATK {
		get {
			return normalATK;
		}
		
		set {
			normalATK = value;
		}
	}
	
	public bool IsCurrentBuffFinish ()
	{
		return isCurrentBuffFinish;
	}

	/// <summary>
	/// Passes every attacker its position in the group and the hit index that has been reached.
	/// </summary>
	private void statisticsATK ()
	{		
		if (GameController.instance.isDataSynchroning) {
			return;
		}
		
		int lenceIndex = 0;
  
		Pet beAttaker = currentBeAttacker ();
		List<Pet> _attackers = beAttaker.attackers;
		
		foreach (Pet attacker in _attackers) {
			// The hit index is the number of attackers already done. With 3 attackers it is 0
			// while 3 remain and 1 while 2 remain; with 1 left it is the last index of the first
			// entry's i_Atk.
			if (prepareAttackerQueue.Count == 1) {
				attacker.statisticsATK (NormalATK, lenceIndex, NormalATK.AtkList[0].i_Atk.Count-1);
			} else {
				attacker.statisticsATK (NormalATK, lenceIndex, _attackers.Count - prepareAttackerQueue.Count);
			}
			lenceIndex++;
		}
	}
	
	/// <summary>
	/// Uses the same index rule as statisticsATK to choose the combo rate shown on the target.
	/// </summary>
	private void comboPower ()
	{		
		if (GameController.instance.isDataSynchroning) {
			return;
		}
		
		int comboPowerIndex = currentBeAttacker ().attackers.Count - prepareAttackerQueue.Count;
		
		// With one attacker left the last combo rate is used: with 3 attackers the indices go 0,
		// 1, then comboTimes.Count - 1.
		if (prepareAttackerQueue.Count == 1) {
			comboPowerIndex = NormalATK.comboTimes.Count - 1;
		}
		
		float comboPowerRate = NormalATK.comboTimes [comboPowerIndex];
	
		currentBeAttacker ().showComboPower (comboPowerRate);
	}

	//show chracters info
	private void showBeAttackerInfo (bool isBossAttack = false, Pet atk_p = null)
	{
		// For a boss hit, the target is the one attacked by atk_p; otherwise it is the current
		// non-boss target.
		Pet beAttackerPet = isBossAttack ? currentBeBossAttacker (atk_p) : currentBeAttacker ();
		
		// Counts only the attackers actually processed and indexes NormalATK.AtkList with that
		// count.
		int lenceIndex = 0;
		List<bool> isSuppress;
		bool isCri = false, isSupperssed = false, isRestrained = false;
		int listenerCount =0;
		List<SystemStruct.Damage> damagaList = new List<SystemStruct.Damage> ();

		foreach (AttackStruct atkStruct in beAttackerPet.attackList) {
			Pet atackerPet = atkStruct.attacker;
			
			// With atk_p given, only attack entries from an attacker with the same name are shown.
			if (atk_p != null && !atackerPet.name.Equals (atk_p.name)) {
				continue;
			}
			
			if (isBossAttack) {
				atackerPet.bossAttackAction ();
			} else {
				atackerPet.attackAction ();
			}
			
			// During data sync only the attack actions play; no damage numbers are built.
			if (GameController.instance.isDataSynchroning) {
				continue;
			} else {
				
				BattleValue.OutAtkValue atkValue = NormalATK.AtkList [lenceIndex];
				
				isCri = atkValue.isCri;
				if(isCri){
					listenerCount ++;
				}
				
				// The first flag is suppressed and the second is restrained.
				isSuppress = analysis.propertyRestraintConverter (atkValue.f_multply_1);
				isSupperssed = isSuppress [0];
				isRestrained = isSuppress [1];
				
				//攻击次数
				int atk_count = int.Parse (atackerPet.mAttribute.staticAttribute.attack_times);
				
				//显示伤害
				//--------*-  主属性显示 -*------//
				SystemStruct.Damage dmg1 = Adapter.showDamage (atackerPet, 
				                                             beAttackerPet,
				                                             atkValue.i_AtkEnemy_1,
				                                             atackerPet.mAttribute.staticAttribute.main_property,
				                                             isSupperssed,
				                                             isRestrained,
				                                             isCri);
				
				// One main-property damage entry is added per attack in attack_times; for example,
				// 2 attacks add the same entry twice.
				for (int i=0; i<atk_count; i++) {
					damagaList.Add (dmg1);
				}
				
				//次级属性不为空
				if (beAttackerPet.mAttribute.staticAttribute.secondary_property != "0" 
					&& atackerPet.mAttribute.staticAttribute.secondary_property != "0") {
					
					isSuppress = analysis.propertyRestraintConverter (atkValue.f_multply_2);
					isSupperssed = isSuppress [0];
					isRestrained = isSuppress [1];
					
					//--------*-  次级属性显示 -*--------//
					SystemStruct.Damage dmg2 = Adapter.showDamage (atackerPet, 
					                                             beAttackerPet,
					                                             atkValue.i_AtkEnemy_2,
					                                             atackerPet.mAttribute.staticAttribute.secondary_property,
					                                             isSupperssed,
					                                             isRestrained,
					                                             isCri);
					
					for (int i=0; i<atk_count; i++) {
						damagaList.Add (dmg2);
					}
					
				}
				
				// The attacker heals by the heal value of its own entry.
				atackerPet.stealBlood (atkValue.heal);
				
				lenceIndex++;
			}
			
		}
		
		if (GameController.instance.isDataSynchroning) {
			return;
		}
		
		//show damage
		if (damagaList.Count > 0) {
			HItMainContoller.instance.ShowDamage (damagaList);
		}
		
		// Each critical hit adds 0.2 to the shake time, so two critical hits shake for 0.4.
		if(listenerCount > 0){
			GameUIController.instance.uiHead.petHeadShake(beAttackerPet);

			Environments.instance.shakeCameraDelay (0.2f, listenerCount * 0.2f);
		}
	}
	
	//-------boss
	private void showBeAttackerInfoSingle (Pet beAttacker)
	{
		// Used by bossAttackTogether. It plays no attack actions, adds additionalAttackTimes to
		// the hit count, and builds a separate damage entry for each hit.
		int lenceIndex = 0;
		List<bool> isSuppress;
		bool isCri = false, isSupperssed = false, isRestrained = false;
		int listenerCount =0;
		List<SystemStruct.Damage> damagaList = new List<SystemStruct.Damage> ();

		foreach (AttackStruct atkStruct in beAttacker.attackList) {
			Pet atackerPet = atkStruct.attacker;
			
			if (GameController.instance.isDataSynchroning) {
				continue;
			} else {
				
				BattleValue.OutAtkValue atkValue = NormalATK.AtkList [lenceIndex];
				
				isCri = atkValue.isCri;
				if(isCri){
					listenerCount ++;
				}
				
				//boss main
				isSuppress = analysis.propertyRestraintConverter (atkValue.f_multply_1);
				isSupperssed = isSuppress [0];
				isRestrained = isSuppress [1];
				
				//攻击次数
				
				int atk_count = int.Parse(atackerPet.mAttribute.staticAttribute.attack_times) + atackerPet.mAttribute.additionalAttackTimes();
				//显示伤害 每击
				//--------*-  主属性显示 -*------//
				Debug.LogError("atkCount2=" + atk_count);
				// For example, attack_times 2 with one additional attack gives three main-property
				// entries.
				for (int i=0; i<atk_count; i++) {
					SystemStruct.Damage dmg1 = Adapter.showDamage (atackerPet, 
					                                             beAttacker,
					                                             atkValue.i_AtkEnemy_1,
					                                             atackerPet.mAttribute.staticAttribute.main_property,
					                                             isSupperssed,
					                                             isRestrained,
					                                             isCri);
					damagaList.Add (dmg1);
				}
				
				//次级属性不为空
				if (beAttacker.mAttribute.staticAttribute.secondary_property != "0") {
					//boss 次级
					isSuppress = analysis.propertyRestraintConverter (atkValue.f_multply_2);
					isSupperssed = isSuppress [0];
					isRestrained = isSuppress [1];
					
					//--------*-  次级属性显示 -*--------//
					for (int i=0; i<atk_count; i++) {
						SystemStruct.Damage dmg2 = Adapter.showDamage (atackerPet, 
						                                             beAttacker,
						                                             atkValue.i_AtkEnemy_2,
						                                             atackerPet.mAttribute.staticAttribute.secondary_property,
						                                             isSupperssed,
						                                             isRestrained,
						                                             isCri);
					
						damagaList.Add (dmg2);
					}
				}
				
				atackerPet.stealBlood (atkValue.heal);
				
				lenceIndex++;

			}
		}
		
		if (GameController.instance.isDataSynchroning) {
			return;
		}
		
		//show damage
		if (damagaList.Count > 0) {
			HItMainContoller.instance.ShowDamage (damagaList);
		}


		if(listenerCount > 0){
			GameUIController.instance.uiHead.petHeadShake(beAttacker);

			Environments.instance.shakeCameraDelay (0.2f, listenerCount * 0.2f);
		}
	}

	/// <summary>
	/// Shows the cross hit from the target's own crossAttacker using the cross result passed in.
	/// </summary>
	private void showBeCrossAttackerInfo (Pet beAttacker, BattleValue.ReturnValue crossATK)
	{
		int lenceIndex = 0;
		List<bool> isSuppress;
		bool isCri = false, isSupperssed = false, isRestrained = false;
		int listenerCount =0;
		
		List<SystemStruct.Damage> damagaList = new List<SystemStruct.Damage> ();
		
		List<Pet> list = new List<Pet> ();
		list.Add (beAttacker.crossAttacker);
		// The loop runs over exactly one attacker, so lenceIndex stays 0.
		foreach (Pet atackerPet in list) {
			
			if (GameController.instance.isDataSynchroning) {
				continue;
			} else {
				
				//cross ATK
				BattleValue.OutAtkValue atkValue = crossATK.AtkList [lenceIndex];				//横排统计
				//fix 统计数据除2
				atkValue.i_AtkEnemy_1 = (int)(atkValue.i_AtkEnemy_1 * 0.5f);
				// The values are halved before display and lifesteal to match the half damage in
				// crossBeattack; for example, 301 becomes 150 after truncation.
				atkValue.i_AtkEnemy_2 = (int)(atkValue.i_AtkEnemy_2 * 0.5f);
				atkValue.heal = (int)(atkValue.heal * 0.5f);
				
				isCri = atkValue.isCri;
				if(isCri){
					listenerCount ++;
				}
				
				isSuppress = analysis.propertyRestraintConverter (atkValue.f_multply_1);
				isSupperssed = isSuppress [0];
				isRestrained = isSuppress [1];
				
				//攻击次数
				int atk_count = int.Parse(atackerPet.mAttribute.staticAttribute.attack_times) + atackerPet.mAttribute.additionalAttackTimes();
				Debug.LogError("atkCount1=" + atk_count);
				//显示伤害 每击
				//--------*-  主属性显示 -*------//
				for (int i=0; i<atk_count; i++) {
					SystemStruct.Damage dmg1 = Adapter.showDamage (atackerPet, 
					                                               beAttacker,
					                                               atkValue.i_AtkEnemy_1,
					                                               atackerPet.mAttribute.staticAttribute.main_property,
					                                               isSupperssed,
					                                               isRestrained,
					                                               isCri);
					damagaList.Add (dmg1);
				}
				
				//次级属性不为空
				if (beAttacker.mAttribute.staticAttribute.secondary_property != "0") {
					isSuppress = analysis.propertyRestraintConverter (atkValue.f_multply_2);
					isSupperssed = isSuppress [0];
					isRestrained = isSuppress [1];
					
					//--------*-  次级属性显示 -*--------//
					for (int i=0; i<atk_count; i++) {
					SystemStruct.Damage dmg2 = Adapter.showDamage (atackerPet, 
					                                             beAttacker,
					                                             atkValue.i_AtkEnemy_2,
					                                             atackerPet.mAttribute.staticAttribute.secondary_property,
					                                             isSupperssed,
					                                             isRestrained,
					                                             isCri);
						damagaList.Add (dmg2);
					}
					
				}
				
				atackerPet.stealBlood (atkValue.heal);
				
				lenceIndex++;
			}
			
		}
		
		if (GameController.instance.isDataSynchroning) {
			return;
		}
		
		//show damage
		if (damagaList.Count > 0) {
			HItMainContoller.instance.ShowDamage (damagaList);
		}
		
		//add listener
		if(listenerCount > 0){
			GameUIController.instance.uiHead.petHeadShake(beAttacker);
			Environments.instance.shakeCameraDelay (0.2f, listenerCount * 0.2f);
		}
	}
	
	/// <summary>
	/// init with a limited station places pets on LimitStation and replays their entrance; init
	/// alone uses initStation. Otherwise a limited station only moves the grid links, and the last
	/// case only queues the entrance.
	/// </summary>
	public void RestorePetPosition (bool init = false)
	{
		if (init && Cloud.instance.isLimitPetStation) {
			LimitPetPositionAndInit ();
		} else if (init) {
			initPetPosition ();
		} else if (Cloud.instance.isLimitPetStation) {
			LimitPetPosition ();
		} else {
			foreach (Pet pet in petQueue) {
				admissionQueue.Add (pet);
			}
		}
	}
	
	/// <summary>
	/// Every pet's old grid link is cleared before any new link is set. In a single loop, a pet
	/// leaving a grid could clear the link of another pet that had just moved into that grid.
	/// </summary>
	private void initPetPosition ()
	{
		foreach (Pet pet in petQueue) {
			pet.grid.pet = null;
		}
		
		// The pets are placed with the entrance offset, queued for admission and hidden until they
		// enter.
		foreach (Pet pet in petQueue) {
			pet.grid = GetGrid (pet.mAttribute.initStation);
			pet.adjustAngle ();
			pet.grid.pet = pet;
			
			pet.transform.localPosition = pet.grid.mAttribute.position + Defines.AdmissionPosition;		// 渐入渐出效果
			admissionQueue.Add (pet);
			pet.invisible ();
		}
	}
	
	/// <summary>
	/// Only the grid links change here: no position change, no admission.
	/// </summary>
	private void LimitPetPosition ()
	{
		foreach (Pet pet in petQueue) {
			pet.grid.pet = null;
		}
		
		foreach (Pet pet in petQueue) {
			pet.grid = GetGrid (pet.mAttribute.LimitStation);
			pet.adjustAngle ();
			pet.grid.pet = pet;
		}
	}
	
	/// <summary>
	/// Same two-pass relinking as initPetPosition, using LimitStation instead of initStation.
	/// </summary>
	private void LimitPetPositionAndInit ()
	{
		foreach (Pet pet in petQueue) {
			pet.grid.pet = null;
		}
		
		foreach (Pet pet in petQueue) {
			pet.grid = GetGrid (pet.mAttribute.LimitStation);
			pet.adjustAngle ();
			pet.grid.pet = pet;
			pet.transform.localPosition = pet.grid.mAttribute.position + Defines.AdmissionPosition;		// 渐入渐出效果
			admissionQueue.Add (pet);
			pet.invisible ();
		}
	}
	
	protected Grid GetGrid (int num)
	{
		return ApplicationBase.GetGrid(num);		
	}

	// 按照宠物表现顺序字段升序排列
	private void insertPet (Pet petNew)
	{       
		// Counts the pets with a strictly lower teamOrder, so a new pet goes before pets with an
		// equal one: orders 1, 3, 3, 5 with a new 3 give index 1.
		int index = 0;
		foreach (Pet p in sortedPets) {
			if (p.mAttribute.teamOrder < petNew.mAttribute.teamOrder) {
                index++;
			} else break;
		}

        sortedPets.Insert(index, petNew);
	}

//	PVE GuidePvE
	public virtual void updateProcedure ()
	{
	}
	
	/// <summary>
	/// These procedure hooks do nothing here and are meant for subclasses to override.
	/// </summary>
	public virtual void moveToNextProcedure (FightProcedure newProcedure)
	{
		
	}
	
	public virtual void restoreProcedure ()
	{
	}
	
	protected virtual void memo (FightProcedure memoProcedure)
	{
	}
	
	public void memoData ()
	{
	}

	#region 双人对战 
	
	/// <summary>
	/// The two-player command hooks also do nothing here, and setCommunicationDelegate is called
	/// from the constructor.
	/// </summary>
	protected virtual void setCommunicationDelegate ()
	{
	}
	
	protected virtual void commandMove (int from, int to)
	{
	}
	
	protected virtual void commandSkill (int skillpet, int skillID	= 0)
	{
	}
	
	protected virtual void commandEscape ()
	{		
	}
	
	protected virtual void timeOutCommandMove ()
	{		
	}

	protected virtual void oppenentTimeOutCommandMove ()
	{		
	}

	#endregion
	
	/// <summary>
	/// Releases the queued buffs, then every combatant, then empties the side lists; the other
	/// queues keep their contents.
	/// </summary>
	public virtual void release ()
	{
		foreach (BaseBuff buff in stateTriggerQueue) {
			buff.release ();
		}
		
		stateTriggerQueue.Clear ();
		
		for (int i = agentQueue.Count, c = 0; c < i; c++) {
			Pet p = agentQueue [c];
			// Pet is a Unity component, so this skips entries that are missing or already
			// destroyed.
			if (p != null) {
				p.release ();
			}
			p = null;
		}
		
		agentQueue.Clear ();
		
		petQueue.Clear ();
		monsterQueue.Clear ();
	}
}

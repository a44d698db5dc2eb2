/*
 * Drives one combatant on the battle grid, whether a player pet, a monster or a boss. It plays
 * combat phases as animations and tweens, and reports the end of each phase to the pet manager.
 * Start places and hides the pet. Update then polls the current clip name each frame, maps it to a
 * round state, and fires that phase's finish callback when an idle clip follows. Many steps
 * continue through Invoke or through Animation3D, which is passed the name of a method of this
 * class as a string, so renaming those methods breaks the chain. While
 * GameController.instance.isDataSynchroning is set, most actions skip visuals and finish at once.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Pet : AbstractPet
{
	/// <summary>
	/// Set false while a skill or buff clip plays. Set true when an idle clip follows that clip, or
	/// when launchSkill skips the clip for deathWithBuff. sendSkillFinish waits on it for skills
	/// without a closeup.
	/// </summary>
	private bool isSkillFinish = false;
	/// <summary>
	/// Set by beginBossAttack and cleared in bossAttackFinish once the manager has no boss targets
	/// left. updateAction reads it to choose the boss return path, and beAttackedAction reads it on
	/// the attacker to lengthen the hit delay.
	/// </summary>
	public bool isBossAttacking;
	
	private Pet()
    {
		// The attribute object must exist before Start calls mAttribute.init(this).
		mAttribute = new PetAttribute();
    }
	
	void Awake() {
		// Cached so that tweens and position reads avoid repeated property lookups.
		cacheTransform = transform;
		cacheGameObject = gameObject;
	}
	
	void Start() {
		init();
		// The grid number is appended to the name, for example "_7".
		name += "_" + grid.gridNum;
		mAttribute.init(this);
		initAngle();
		initScript();
		initPartState();
		petStateManager.pet = this;
		
		if(mAttribute.PetType == 1 && !mAttribute.isSummoned)
		{
			// A player pet that was not summoned starts away from its grid by the admission
			// offset, and admissionDelay tweens it from there onto the grid.
			transform.localPosition = grid.mAttribute.position + Defines.AdmissionPosition;
		}
		
		// Each grid a boss covers points back to this pet.
		foreach(var item in BossGrids)
		{
			item.pet = this;
		}
		
		// Stays hidden until admissionDelay sets visibility. The admission buffs are applied one
		// frame-delta later through Invoke.
		invisible();
		Invoke("initAdmissionState", Time.deltaTime);
		idleAction();
	}
	
	// Update is called once per frame
	void Update () {
		updateAction();
		updateArrow();
	}
	
	//as the model is created at a time that Buffs hasn't been add to the Petmanager.
	//so after the model is created, Update this model state.
	void updateAction() {
		if (hasDead) {
			return;
		}
		
		if (GameController.instance.isDataSynchroning) {
			return;
		}
		
		// Substring matches widen some cases: "bossAttack2" counts as attack, and "skill1" counts
		// as skill. A clip name matching none of the cases leaves roundState unchanged.
		var animationName = getAnimationName();
		if (animationName == "idle") {
			idleAction();
		}
		
		if (animationName == "attack" || animationName.Contains("bossAttack")) {
			roundState = ERoundState.attack;
		} else if (animationName == "prepareAttack") {
			roundState = ERoundState.prepareAttack;
		} else if (animationName == "beAttacked" || animationName == "Defense1" || animationName == "Defense2") {
			roundState = ERoundState.beAttacked;
		} else if (animationName.Contains("skil") || animationName == "buff") {
			isSkillFinish = false;
			roundState = ERoundState.skill;
		} else if (animationName == "death") {
			roundState = ERoundState.death;
		} else if (animationName == "win" || animationName == "win2") {
			roundState = ERoundState.win;
		}
		
		// An idle clip ends the stored phase. Each branch fires its finish callback once and
		// resets roundState to idle, so the next frame does not fire it again.
		if (animationName == "idle_fly" || animationName == "idle_stand") {
			if (roundState == ERoundState.skill) {
				roundState = ERoundState.idle;
				isSkillFinish = true;
			} else if (roundState == ERoundState.attack) {
				Debug.Log("roundState attack :" + isBossAttacking);
				// A normal attack tweens back and then calls attackFinish. A boss gun attack
				// tweens back before bossAttackFinishCallBack, while other boss attacks report at
				// once.
				if (!isBossAttacking) {
					backFromBeAttacker();
				} else {
					if (isGun()) {
						bossBackFromBeAttacker();
						
					} else {
						bossAttackFinishCallBack();
					}
					Debug.Log("bossAttackFinishCallBack");
				}
				roundState = ERoundState.idle;
			} else if (roundState == ERoundState.beAttacked) {
				// Reported after 0.5 s. beAttackFinish then starts the death if HP is 0 or below.
				Invoke("beAttackFinish", 0.5f);
				roundState = ERoundState.idle;
			} else if (roundState == ERoundState.prepareAttack) {
				roundState = ERoundState.idle;
			} else if (roundState == ERoundState.win) {
				winFinish();
				roundState = ERoundState.idle;
			}
		}
		
		if (animationName == "afterDeath") {
			// deathFinish sets hasDead, so later frames return at the top of this method.
			deathFinish();
		}
		
	}
	
	void initAdmissionState() {
		foreach(SystemStruct.StateProperty item in mAttribute.staticAttribute.admissionStateQueue)
		{
			// State ids are parsed with int.Parse, which throws on a non-numeric id.
			gainNewBuff(int.Parse(item.state_id));
		}
	}
	
	public void HpAnim(float damageValue, float previousHP = 0) {
		hpAnim.Anim(this, damageValue, previousHP);
	}
	
	public void ShowCombo() {
		comboAnim.showCombo(this);
	}
	
	public void ReleaseCombo()
	{
		// Returns at once when comboAnim is null.
		if(comboAnim == null)
			return;
		
		comboAnim.release();
		releaseAttackersSword();
		
		flagArrowRotate = false;
		// Arrows come back only for pets that are alive and visible.
		if (!hasDead && isVisible) {
			recoveryArrows();
		}
	}
	
	public void SetHP(float newHP) {
		// The new HP is truncated to int before subtracting. For example, 100 to 40.2 gives
		// 100 - 40 = 60 damage.
		int damageValue = mAttribute.HP - (int)newHP;
		HpAnim(damageValue);
		mAttribute.HP = (int)newHP;
	}
	
	/// <summary>
	/// Negative damage heals. Damage is truncated toward zero, so 12.7 becomes 12 and -3.9 becomes
	/// -3. Healing is capped at MaxHP: with HP 90, MaxHP 100 and damage -30, HP becomes 100, while
	/// HpAnim and the text still use -30. There is no lower bound on HP.
	/// </summary>
	public void SetDamage(float damage, Grid targetGrid = null) {
		int damageValue = (int)damage;
		float previousHP = mAttribute.HP;
		if (mAttribute.HP - damageValue > mAttribute.MaxHP)
		{
			mAttribute.HP = mAttribute.MaxHP;
		}
		else
		{
			mAttribute.HP = mAttribute.HP - damageValue;
		}		
		
		if (damage < 0) {
			HeartAnimation.create(this);
		}
		
		HpAnim(damageValue, previousHP);
		
		// Every call that leaves HP at 0 or below adds the pet to the manager's deaths and shows
		// the death effect.
		if(mAttribute.HP <= 0)
		{
			GetPetManager().addDeath(this);
			new DeathPE().show(this);
		}
		
		// A negative value is shown with a plus sign, so -30 shows as "+30".
		string damageStr = damageValue < 0 ? "+" + Mathf.Abs(damageValue).ToString() : damageValue.ToString();
		// The number appears over targetGrid when one is given, otherwise over the pet itself.
		Vector3 position = targetGrid == null? cacheTransform.localPosition : targetGrid.mAttribute.position;
		Number.ShowDamage(position, damageStr);
		
	}
	
	/// <summary>
	/// Only BossType 1 grows, to 1.2 times its size. toNormalSize resets every type except BossType
	/// 2, so BossType 2 is never rescaled here.
	/// </summary>
	public void Largen() {
		Transform model = Model.parent.parent;
		if(mAttribute.BossType == 1)
		{
			model.transform.localScale = Vector3.one * 1.2f;
		}
	}
	
	public void toNormalSize() {
		if(mAttribute.BossType == 2)
		{
			return;
		}
		
		Model.parent.parent.localScale = Vector3.one;
	}
	
	public void ShowSword() {
		if (GameController.instance.isDataSynchroning) {
			return;
		}
		
		if(mAttribute.BossType == 2)
		{
			return;
		}

		// Hiding and then showing again rebuilds the swords for the current list of targets.
		// ReleaseCombo clears flagArrowRotate again.
		swordCreator.beattackerList = petStructCanAttack;
		swordCreator.ShowSelf(false);
		swordCreator.ShowSelf(true);
		flagArrowRotate = true;
	}
	
	public override void releaseBuff(int stateID) {
		// State objects are named "state" plus their id, as in showNewState. The attribute effect
		// is removed even when no object is found.
		Transform node = GameBase.sim.search(transform, "state" + stateID.ToString()); 
		removeStateWorkOnAttribute(stateID.ToString());
		
		if (node != null) {
			petStateManager.remove(node.gameObject);
			MemoryManager.release(node.gameObject, false);
		}
	}
	
	public void showBeAttackedPE(bool isCross)
	{
		if (GameController.instance.isDataSynchroning) {
			return; 
		}
		
		// A defense type above 0 uses the Huzhao effect on a new GameObject. A cross hit shows the
		// effect for crossAttacker only; otherwise one effect instance is shown once per attacker.
		if(mAttribute.getDefenseType() > 0)
		{
			HuzhaoBeatenPE pe = new GameObject().AddComponent<HuzhaoBeatenPE>();

			if(isCross)
			{
				pe.show(crossAttacker, this);
			}
			else
			{
				foreach(Pet attacker in attackers)
				{
					pe.show(attacker, this);
				}
			}
		}
		else
		{
			BeatenPE pe = new BeatenPE();

			if(isCross)
			{
				pe.show(crossAttacker, this);
			}
			else
			{
				foreach(Pet attacker in attackers)
				{
					pe.show(attacker, this);
				}
			}
		}
	}
	
	public List<BaseBuff> buffsWillTrigger(EStateTriggerType buffEvent, int combo) {
		return Adapter.BuffsWillTrigger(this, buffEvent, combo);
	}
	
	public void gainNewBuff(int buffID) {
		// The buff is registered first, then its object is shown, and then
		// mAttribute.buff.stateInfo is applied again to the attributes.
		Adapter.AddBuff(this, buffID);
		showNewState(buffID);
		stateWorkOnAttribute(mAttribute.buff.stateInfo);
	}
	
	/// <summary>
	/// Objects are named "stateNN", and Substring(5) strips the five-letter prefix to get the id.
	/// If a shown state has the same id, no object is created. If it shares a group other than "0",
	/// that object is renamed: with state12 shown in group "3", gaining 15 in group "3" renames it
	/// to state15 and drops 12 from statesShowing. Only when neither case applies is a new StatePE
	/// object created and parented to this pet.
	/// </summary>
	private void showNewState(int stateID) {
		if (!statesShowing.Contains(stateID)) {
			statesShowing.Add(stateID);
		}
		string stateGroup = HashCenter.state(stateID.ToString()).state_group;
		
		foreach (GameObject stateObject in petStateManager.GetStates()) {
			Transform child = stateObject.transform;
			string name = child.name.Substring(5, child.name.Length - 5);
			SystemStruct.StateProperty property = HashCenter.state(name);
			if (int.Parse(name) == stateID) { // is the same buff
				return;
			}
			
			if (stateGroup != "0" && property.state_group == stateGroup) { // not normal and group player in the pet, update pet's state.
				statesShowing.Remove(int.Parse(name));
				child.name = "state" + stateID.ToString(); // change the pet's buff name
				return;
			}
		}
		
		GameObject buff = new StatePE().create(this, stateID.ToString());
		petStateManager.add(buff);
		buff.name = "state" + stateID.ToString();
		buff.transform.parent = transform;
	}
	
	/// <summary>
	/// The base is reset to zero, so the model parent moves relative to the pet's own position.
	/// scale is 0.30 for melee, -0.12 with a gun, which steps away from the target, and 0 for pao,
	/// and it is halved for bosses. The model is placed at the offset first. An LSword attacks at
	/// once; other weapons tween from zero to the offset over 0.1 s and then call attackAnim.
	/// </summary>
	protected void runToBeAttacker() {
		modelPositionBeforeAttack = Vector3.zero;
		
		Vector3 offset = Vector3.zero;
		Vector3 mPosi = cacheTransform.localPosition;
		Vector3 tarPosi = currentBeAttacker.cacheTransform.localPosition;
		
		float scale = 0.30f; //boss的离目标有点远了，设小一点
		if (GunTable.isUsingGun(this)) {
			scale = -0.12f;
		}
		
		if (isPao()) {
			scale = 0;
		}
		
		if (isBoss()) {
			scale *= 0.5f;
		}
		
		Vector3 target = GameBase.sim.lerp(mPosi, tarPosi, scale);
		
		offset = target - mPosi + modelPositionBeforeAttack;
		modelParent.localPosition = offset;
		
		if (isLSword()) {
			attackAnim();
		} else {
			Animation3D.create(modelParent, 
				modelPositionBeforeAttack, 
				offset, 
				0.1f, 
				"attackAnim", 
				cacheGameObject
			);
		}

	}
	
	/// <summary>
	/// The base here is the model's current position, so the offset is added to it and
	/// backFromBeAttacker returns to it. A gun uses -0.30 and tweens before bossAttackAnim; every
	/// other weapon plays bossAttackAnim at once.
	/// </summary>
	protected void bossRunToBeAttacker() {
		Debug.Log("boss runToBeAttacker");
		modelPositionBeforeAttack = modelParent.transform.localPosition;
		
		Vector3 offset = Vector3.zero;
		Vector3 mPosi = cacheTransform.localPosition;
		Vector3 tarPosi = currentBeAttacker.cacheTransform.localPosition;
		
		
		
		float scale = 0.3f; //boss的离目标有点远了，设小一点
		bool usingGun = isGun();
		bool usingPao = isPao();
		if (usingGun) {
			scale = -0.30f;
		}
		
		if (usingPao) {
			scale = 0;
		}
		
		if (isBoss()) {
			scale *= 0.5f;
		}
		
		Vector3 target = GameBase.sim.lerp(mPosi, tarPosi, scale);
		
		offset = target - mPosi + modelPositionBeforeAttack;
		modelParent.localPosition = offset;
		
		if (usingGun) {
			Animation3D.create(modelParent, 
				modelPositionBeforeAttack, 
				offset, 
				0.1f, 
				"bossAttackAnim", 
				cacheGameObject
			);
		} else {
			bossAttackAnim();
		}
	}
	
	protected void backFromBeAttacker() {
		// The model snaps to the base and is tweened from its current position over 0.05 s, and
		// then attackFinish runs.
		Vector3 beAttackerPosi = modelParent.transform.localPosition;
		Vector3 target = modelPositionBeforeAttack;
		modelParent.localPosition = target;
		
		Animation3D.create(modelParent, 
			beAttackerPosi, 
			target, 
			0.05f, 
			"attackFinish", 
			cacheGameObject
		);
	}
	
	protected void bossBackFromBeAttacker() {
		Vector3 beAttackerPosi = modelParent.transform.localPosition;
		Vector3 target = modelPositionBeforeAttack;
		modelParent.localPosition = target;
		
		Animation3D.create(modelParent, 
			beAttackerPosi, 
			target, 
			0.05f, 
			"bossAttackFinishCallBack", 
			cacheGameObject
		);
	}
	
	//--for boss 
	public void beginBossAttack() {
		isBossAttacking = true;
		// Stores the start position so that endBossAttack can restore it.
		bossPositionBeforeAttack = modelParent.transform.localPosition;
		resetBossAtk();
	}
	
	public void endBossAttack() {
		Vector3 target = bossPositionBeforeAttack;
		modelParent.localPosition = target;
		
		bossAttackFinish();
	}
	
	private void bossAttackFinish() {
		// When the manager reports no boss targets left, the boss attack ends. Otherwise the
		// manager starts the next boss attack.
		if (GameController.instance.gameManager.petManager.checkIsBeBossAttackerEmpty()) {
			Debug.Log("bosssAttack finish all");
			isBossAttacking = false;
		} else {
			Debug.Log("bossAttack finish");
			GameController.instance.gameManager.petManager.bossAttackStart();
		}
	}
	
	//pet's action.
	public void idleAction() {
		ac.transitToIdleAnimation();
	}
	
	public void attackAction() {
		if (GameController.instance.isDataSynchroning) {
			// In sync mode there is no run, and the finish is still reported after attackFinish's
			// 0.2 s delay.
			attackFinish();
			return;
		}
		runToBeAttacker();
		
		statisticsRelease();
		
	}
	
	public void bossAttackAction() {
		//--release gun with run to beAttacker.
		bossRunToBeAttacker();
		
		statisticsRelease();
	}
	
	void attackAnim() {
		AttackPE attackPE = new AttackPE();
		attackPE.show(this);
		
		playAttackSound();

		// A pao shows its effect and sound at once, and the attack clip follows 0.2 s later.
		if (isPao()) {
			Invoke("attackAnimation", 0.2f);
			
		} else {
			attackAnimation();
		}
	}
	
	void attackAnimation() {
		ac.transitToAttackAnimation();
	}
	
	void bossAttackAnim() {
		Debug.Log("boss attackAnim");
		BossAttackPE attackPE = new BossAttackPE();
		attackPE.show(this);
		
		// Sound timing: a pao waits 0.75 s, a boss with an LGun at bossAtkIndex 2 waits 0.6 s, and
		// every other case plays at once.
		if (!isPao()) {
			
			if (isBoss() && isLGun() && ac.bossAtkIndex == 2) {
				Invoke("playAttackSound", 0.6f);
			} else {
				playAttackSound();
			}
		} else {
			Invoke("playAttackSound", 0.75f);
		}
		
		ac.transitToBossAttackAnimation();
	}
	
	
	private void playAttackSound() {
		FightSound.GetInstance().attackSound(mAttribute.staticAttribute.pet_model);
	}
	
	public void resetBossAtk() {
		ac.resetBossAtk();
	}
	
	public void admission() {
		// Deferred by one frame-delta.
		Invoke("admissionDelay", Time.deltaTime);
	}
	
	void admissionDelay() {
		var duration = 0.5f;
		// An opponent stays hidden under fog or an invisible state. The player's own pets are
		// always shown.
		if (isOpponentPet()) {
			if (isAroundFog || mAttribute.isStateInvisible) {
				invisible();
			} else {
				visible();
			}
		} else {
			visible();
		}
		
		if (mAttribute.PetType == 1) { // player pet
			// A first entrance tweens from the offset start position onto the grid over 0.5 s and
			// then calls admissiionCallback. Both sync branches use the same tween.
			if (Cloud.instance.isFirstScreen() || Cloud.instance.subLevelInformation().is_init == "1") { //first occurred
				if (GameController.instance.isDataSynchroning) {
					Animation3D.create(cacheTransform, 
						cacheTransform.localPosition, 
						grid.mAttribute.position, 
						duration, 
						"admissiionCallback",
						cacheGameObject);
				} else {
					Animation3D.create(cacheTransform, 
						cacheTransform.localPosition, 
						grid.mAttribute.position, 
						duration, 
						"admissiionCallback",
						cacheGameObject);
				} 
				// The leader of a team with more than one pet also notifies the manager: at once
				// in sync mode, otherwise after 0.3 s.
				if (mAttribute.isLeader && GetPetManager().getPets().Count > 1) {
					if (GameController.instance.isDataSynchroning) {
						notifyManagerAdmissionFinish();
					} else {
						Invoke("notifyManagerAdmissionFinish", 0.3f);
					}
				}
				moveAction();
			} else {
				// With no entrance move, the callback comes after 1.2 s.
				admissionWithoutMove();
			}	
		} else if (mAttribute.BossType == 2) { //boss firstly admission
			bossAdmission();
			
			BossName.init(this);
		} else { //monster admission
			// A monster steps 0.744 along z in 0.28 s. monsterNormalAdmission then moves it onto
			// its grid in another 0.28 s. In sync mode the callback runs directly and no tween
			// runs.
			if (GameController.instance.isDataSynchroning) {
				admissiionCallback();
			} else {
				Animation3D.create(cacheTransform, 
					cacheTransform.localPosition, 
					cacheTransform.localPosition + new Vector3(0.0f, 0, 0.744f), 
					0.28f,
					"monsterNormalAdmission",
					cacheGameObject);
			}
		}
	}
	
	void admissionWithoutMove() {
		Invoke("admissiionCallback", 1.2f);
	}
	
	/// <summary>
	/// Grows from 0.2 to 2.2 over 1 s. bossAdmission2 then settles from 2.2 to 2.0 over another 1 s
	/// before admissiionCallback.
	/// </summary>
	void bossAdmission() {
		Animation3D.scale(cacheTransform, 
			new Vector3(0.2f, 0.2f, 0.2f), 
			new Vector3(2.2f, 2.2f, 2.2f), 
			1.0f, 
			"bossAdmission2", 
			cacheGameObject);
	}
	
	void bossAdmission2() {
		Animation3D.scale(cacheTransform, 
			Vector3.one * 2.2f, 
			Vector3.one * 2.0f, 
			1.0f, 
			"admissiionCallback", 
			cacheGameObject);
	}
	
	void admissiionCallback() {
		notifyManagerAdmissionFinish();
		
		// Arrows are shown only for pets not hidden by fog or an invisible state.
		if (!isAroundFog && !mAttribute.isStateInvisible)
			arrowControl.ShowArrowDirection(this);
		
		if(mAttribute.BossType == 2)
		{
			adjustAngle(EDirection.none);
		}
		
		idleAction();
	}
	
	void notifyManagerAdmissionFinish() {
		GetPetManager().admissionCallback(this);
	}
	
	void showSmoke() {
		// Hidden pets get no smoke. The smoke is placed at the grid position, which is where the
		// pet ends up.
		if (isAroundFog || mAttribute.isStateInvisible) {
			return;
		}
		
		var smoke = 
			ResourceCenter.create("fx_012", "smoke");
		
		smoke.transform.localPosition = grid.mAttribute.position;
	}
	
	void monsterNormalAdmission() {
		Animation3D.create(cacheTransform, 
			cacheTransform.localPosition, 
			grid.mAttribute.position, 
			0.28f,
			"admissiionCallback",
			cacheGameObject);
			
		showSmoke();
	}
	
	public void showComboDisappear() {
		ComboDisappearAnimation.init(this);
	}
	
	public void beAttackedAction(bool isCross = false, Pet crossBeAttackedFriend = null) {
		if (GameController.instance.isDataSynchroning) {
			beAttackFinish();
			return; 
		}
		
		// The default hit delay is 0.25 s. It becomes 0.6 s when an attacking boss with an LSword
		// is at bossAtkIndex 0 or 2. That boss is crossAttacker for cross hits, and otherwise must
		// be the only attacker.
		float duration = 0.25f;
		
		if(isCross)
		{
			if(crossAttacker.isBoss() && crossAttacker.isBossAttacking && crossAttacker.isLSword())
			{
				if(crossAttacker.ac.bossAtkIndex == 2)
				{
					duration = 0.6f;
				}
				else if(crossAttacker.ac.bossAtkIndex == 0)
				{
					duration = 0.6f;
				}
			}
		}
		else
		{
			if(attackers.Count == 1 && attackers[0].isBoss() && attackers[0].isBossAttacking)
			{
				Pet attacker = attackers[0];
				
				if(attacker.isLSword())
				{
					if(attacker.ac.bossAtkIndex == 2)
					{
						duration = 0.6f;
					}
					else if(attacker.ac.bossAtkIndex == 0)
					{
						duration = 0.6f;
					}
				}
			}
		}
		
		// A defense type above 0 removes the delay entirely. The effects below start at once, and
		// CrossPE receives the same delay.
		if(mAttribute.getDefenseType() > 0)
		{
			duration = 0f;
		}
		
		Invoke("beAttackedActionDelay", duration);
		
		showBeAttackedPE(isCross);
		
		if(isCross && crossBeAttackedFriend != null)
		{
			new CrossPE().show(crossAttacker, crossBeAttackedFriend, duration);
		}
	}
	
	public void beAttackedActionDelay()
	{
		if(mAttribute.getDefenseType() > 0)
		{
			// Both the defense clips and "beAttacked" map to the beAttacked state in updateAction.
			ac.transitToDefenseAnimation(mAttribute.getDefenseType());
		}
		else
		{
			ac.transitToBeAttackedAnimation();
		}
	}
	
	public void moveAction() {
		if (GameController.instance.isDataSynchroning) {
			return; 
		}
		ac.transitToMoveAnimation();
	}
	
	public void deathAction() {
		if (GameController.instance.isDataSynchroning) {
			// In sync mode, deathFinish runs directly and no clip plays.
			deathFinish();
			return; 
		}
		
		if(mAttribute.getDefenseType() > 0)
		{
			HuzhaoBreakPE huzhaoBreakPE = new GameObject().AddComponent<HuzhaoBreakPE>();
			huzhaoBreakPE.show(this);
		}
		
		ac.transitToDeathAnimation();
        GameUIController.instance.changeCoinNum(this);
		GetComponent<PetModel>().removeTuijinqi();
	}
	
	public void skillAction() {
		if (GameController.instance.isDataSynchroning) {
			return;
		}
		ac.transitToSkillAnimation(currentSkill);
	}
	
	public void winAction() {
		adjustAngle(EDirection.none);
		ac.transitToWinAnimation();
	}
	
	//--for monster skill
	public void prepareSkill(SkillInformation skillInfo) {
		// A player pet with SkillCD below 0 is ignored, and currentSkill stays unchanged.
		if (mAttribute.PetType == 1 && mAttribute.SkillCD < 0) {
			return;
		}
		currentSkill = skillInfo;
		
		if (skillInfo.autoLaunch) {
			launchSkill();
		} else { // player pet skill
			SkillRangeState.GetInstance().Enter(skillInfo);
			SkillHighlightState.GetInstance().Enter(this);
		}
	}
	
	private void skillCloseUp() {
		closeupTransition();
	}
	
	/// <summary>
	/// Closeup chain: this transition, then after 0.3 s plus a frame closeup, whose CloseUp
	/// callback is skillCloseupCallback, then after 0.3 s closeupTransitionCallback. Head clicks
	/// stay disabled from start to end.
	/// </summary>
	void closeupTransition() {
		GameUIController.instance.uiHead.isHeadClickEnable = false;
		CloseupTransition.init().type = CloseupTransition.EAnim.Begin;
		Invoke("closeup", 0.3f + Time.deltaTime);
	}

	void closeup() {
		CloseUp closeup = CloseUp.create(currentSkill.skillProperty.skill_fx);
		closeup.callback = skillCloseupCallback;
		closeup.PetModelName = mAttribute.staticAttribute.pet_model;
		// The enemy model comes from the first defending pet, so an empty list throws here.
		Pet target = GetPetManager().defensePets()[0];
		closeup.EnemyModelName = target.mAttribute.staticAttribute.pet_model;
		closeup.skillInfo = currentSkill;
		Environments.instance.closeCamera();
	}
	
	void skillCloseupCallback() {
		Environments.instance.openCamera();
		CloseupTransition.init().type = CloseupTransition.EAnim.End;
		Invoke("closeupTransitionCallback", 0.3f);
	}
	
	void closeupTransitionCallback() {
		GameUIController.instance.uiHead.isHeadClickEnable = true;
		
		//play fight sound
		if(Cloud.instance.isBossLevel())
		{
			MusicController.Instance.PlayBoss(UIClass.CurrentStageID.ToString());
		}
		else
		{
			MusicController.Instance.PlayFight(UIClass.CurrentStageID.ToString());  
		}
		
		TimeScaleState.GetInstance().Enter(false);
		
		releaseSkillHL();
		
		skillResult();
	}
	
	public void launchSkill() {
		// An opponent in PVE or PVEVIDEO has its cooldown reset from the static skill_cd.
		if (isOpponentPet() && (GameController.instance.FightMode == EFightMode.PVE || GameController.instance.FightMode == EFightMode.PVEVIDEO )) {
			mAttribute.SkillCD = int.Parse(mAttribute.staticAttribute.skill_cd);
		}
		
		// Closeup skills run skillResult at the end of the closeup chain. Other skills play the
		// clip, unless deathWithBuff marks the skill finished at once, and call skillResult now.
		if (GameBase.analysis.isCloseupSkill(currentSkill)) {
			skillCloseUp();
		} else {
			if (!deathWithBuff)
				skillAction();
			else
				isSkillFinish = true;
			
			skillResult();
		}
	}
	
	public void skillFinishCallback() {
		if (GameController.instance == null) {
			return;
		}
		
		// Cancelling first keeps only one polling loop, which checks every 0.1 s starting now.
		CancelInvoke("sendSkillFinish");
		InvokeRepeating("sendSkillFinish", 0, 0.1f);
	}
	
	/// <summary>
	/// Closeup skills continue at the first poll. Others wait until isSkillFinish is set by the
	/// idle clip after the skill clip. A dead pet is released after reporting, and release cancels
	/// every pending Invoke.
	/// </summary>
	void sendSkillFinish() {
		bool bCanContinue = false;
		if(GameBase.analysis.isCloseupSkill(currentSkill))
		{
			bCanContinue = true;
		}
		else if(isSkillFinish)
		{
			bCanContinue = true;
		}
		
		if(bCanContinue == false)
		{
			return;
		}
		
		Debug.Log("123");
				
		GetPetManager().skillFinishCallback(this, currentSkill.skillProperty.skill_id);
		
		if(currentSkill.skillTarget.result == SkillResult.SummonPet || 
			currentSkill.skillTarget.result == SkillResult.SummonWeather || 
			currentSkill.skillTarget.result == SkillResult.SummonEvent ) {
			GameController.instance.gameManager.weatherController.updateWeather();
			Adapter.pathFinding();
		}
		
		//--死亡技能
		if(hasDead) {
			release();
		}
		
		CancelInvoke("sendSkillFinish");
	}
	
	private void noneTargetSkillFinishCallback(){
		if (GameController.instance == null) {
			return;
		}
		
		Debug.Log("none target skill finish callback ");
		
		//--to avoid the beAttacked state failed to finish when the pet is dead
		CancelInvoke("sendSkillFinish");
		// Starts the same polling as skillFinishCallback, without skillResult's 2 s wait.
		InvokeRepeating("sendSkillFinish", 0, 0.1f);
	}
	
	public void releaseSkillHL() {
		SkillHighlightState.GetInstance().Exit();
	}
	
	public void releaseSkillBG() {
		SkillRangeState.GetInstance().Exit();
	}
	
	//--prepare attack
	public void prepareAttack() {
		// In sync mode the finish is reported at once, with no enlarging and no clip.
		if (GameController.instance.isDataSynchroning) {
			prepareAttackFinish();
			return;
		}
		Largen();
		ac.transitToPrepareAttackAnimation();
		// Reported after 0.4 s, whatever the clip's length.
		Invoke("prepareAttackFinish", 0.4f);
	}
	
	void prepareAttackFinish() {
		GetPetManager().prepareAttackFinishCallback(this);
	}
	
	void attackFinish() {
		// The manager is told 0.2 s after the model is back.
		Invoke("attackFinishProtect", 0.2f);
	}
	
	void attackFinishProtect() {
		GetPetManager().attackFinishCallback(this);
	}
	
	void bossAttackFinishCallBack() {
		if (GameController.instance == null) {
			return;
		}
		GetPetManager().bossAttackFinishCallback(this);
	}
	
	void beAttackFinish() {
		GetPetManager().beAttackedFinishCallback(this);
		// The manager hears of the hit before the death starts.
		if (mAttribute.HP <= 0) {
			deathAction();
		}
	}
	
	void deathFinish() {
		// Set before the delayed report, so Update stops at once. The report follows one
		// frame-delta later in sync mode and 0.3 s later otherwise.
		hasDead = true;
		
		if (GameController.instance.isDataSynchroning) {
			Invoke("deathFinishDelay", Time.deltaTime);
			Debug.Log("deathFinishDelay");
		} else {
			Invoke("deathFinishDelay", 0.3f);
			Debug.Log("deathFinishDelay");
		}
	}
	
	void deathFinishDelay() {
		GetPetManager().deathFinishCallback(this);
	}
	
	public void moveFinish() {
		GetPetManager().moveFinishCallback(this);
	}
	
	public void winFinish() {
		GetPetManager().winCallback(this);
	}
	
	public void stealBlood(int bloodValue) {
		// Heals through SetDamage with a negative value. Zero is skipped, so no "0" text appears.
		if(bloodValue != 0)
		{
			SetDamage(-bloodValue);
		}
	}
	
	void skillResult() {
		SkillRangeState.GetInstance().Exit();
		
		SkillResultState.GetInstacne().Enter(currentSkill);
		BossSkillName.init(this, currentSkill);
		// Starts the finish polling 2 s after the result is shown.
		Invoke("skillFinishCallback", 2);
	}
	
	public void restoreBuffShowing(List<int> states) {
		var buffs = petStateManager.GetStates();
		// Every state object shown is released before the listed states are shown again, so
		// none is shown twice.
		while (buffs.Count != 0) {
			var item = buffs[0];
			buffs.RemoveAt(0);
			petStateManager.remove(item);
			GameBase.sim.release(item);
		}
		
		// Each state goes through showNewState, so states of the same non-"0" group merge into one
		// object.
		foreach (int item in states) {
			showNewState(item);
		}
	}
	
	public void release() {
		// Stops every pending Invoke on this component, including the skill polling, before the
		// parts are released.
		CancelInvoke();
		
		comboAnim.release();
		
		grid.pet = null;
		GetComponent<BaseMovement>().release();
		GetComponent<BloodValue>().release();
		comboPower.release();
		atkStatistics.release();
		
		if (swordCreator != null) {
			MemoryManager.release(swordCreator.gameObject, true);
		}
		
		foreach (Grid item in BossGrids)
		{
			item.releaseEdge();
		}
		
		MemoryManager.release(cacheGameObject, true);
	}
	
	/// <summary>
	/// Acts on the given pet, and only if the manager lists it. A monster table is built from that
	/// pet's table and its current ATK, MaxHP, Defense, crit and miss, with zero rewards and no
	/// self buffs.
	/// </summary>
	public void changePetType(Pet pet)
	{
		List<Pet> pets = GameController.instance.gameManager.petManager.getPets();
		if(pets.Contains(pet))
		{
			SystemStruct.Monster monsterTable;
			monsterTable = new SystemStruct.Monster();
			monsterTable.monster_id = "pet";
			monsterTable.monster_name = pet.mAttribute.staticAttribute.petTable.pet_name;
			monsterTable.monster_type = "1"; 
			monsterTable.monster_size = "1"; 
			monsterTable.main_proprety = pet.mAttribute.staticAttribute.petTable.main_property ;
			monsterTable.secondery_property = pet.mAttribute.staticAttribute.petTable.secondary_property ;
			monsterTable.move_direction = pet.mAttribute.staticAttribute.petTable.move_direction ;
			monsterTable.speed_move_drection = pet.mAttribute.staticAttribute.petTable.speed_move_direction ;
			monsterTable.is_flyer = pet.mAttribute.staticAttribute.petTable.is_flyer ;
			monsterTable.attack_times = pet.mAttribute.staticAttribute.petTable.attack_times ;
			monsterTable.monster_atk = pet.mAttribute.ATK.ToString() ;
			monsterTable.monster_hp = pet.mAttribute.MaxHP.ToString() ;
			monsterTable.monster_defense = pet.mAttribute.Defense.ToString() ;
			monsterTable.crit_rate = pet.mAttribute.CritProbability.ToString() ;
			monsterTable.dodge_rate = pet.mAttribute.Miss.ToString() ;
			monsterTable.coins_value = "0" ;
			monsterTable.exp_value = "0" ;
			monsterTable.monster_ai_id = "0" ;
			monsterTable.monster_model = pet.mAttribute.staticAttribute.petTable.pet_model ;
			monsterTable.is_def = "0" ;
			monsterTable.self_buffs = new System.Collections.ArrayList() ;
			
			pet.mAttribute.PetType = 2;
			// BossType 1 means Largen will scale this pet to 1.2 during prepareAttack.
			pet.mAttribute.BossType = 1;
			pet.mAttribute.staticAttribute.monsterTable = monsterTable;
			pet.arrowControl.ShowArrowDirection(pet);
			
			Grid petGrid = pet.grid;
			petGrid.pet = pet;
			pet.gameObject.GetComponent<PetMovement>().disableTouch();
			// Touch is disabled first, because Unity's Destroy removes the component only at the
			// end of the frame. MonsterMovement is added at once.
			Destroy(pet.gameObject.GetComponent<PetMovement>());
			pet.gameObject.AddComponent<MonsterMovement>();
			GameController.instance.gameManager.petManager.ChangePetTypeToMonster(pet);
		}
	}
}

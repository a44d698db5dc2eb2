using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A battle unit's state and parts, which Pet drives: its attributes and grid, what it attacks
/// and who attacks it this phase (AttackDetermine fills them), its round state, and the parts
/// under it: the animation controller ac (whose clips Pet.updateAction polls), the direction
/// arrows, the combo, HP, sword, state, combo-rate and damage-total displays.
/// </summary>
public class AbstractPet : GameBase
{
	public PetAttribute mAttribute;
	[NonSerialized] public Transform cacheTransform;
	[NonSerialized] public GameObject cacheGameObject;
	[NonSerialized] public Grid grid;
	[NonSerialized] public Grid TargetGrid;
	[NonSerialized] public List<Grid> BossGrids = new List<Grid>();
	public List<int> CanStayIndex = new List<int>();
	public List<int> BossMoveHint = new List<int>();

	public int round;
	public ERoundState roundState = ERoundState.idle;
	public bool hasDead;
	public bool isVisible = true;
	public bool isAroundFog;
	public bool deathWithBuff;
	public bool flagArrowRotate;
	public int effectedLeaderSkill;
	public int ComboCount;
	public SkillInformation currentSkill;

	[NonSerialized] public Pet currentBeAttacker;
	[NonSerialized] public List<AttackStruct> attackList = new List<AttackStruct>();
	[NonSerialized] public Pet crossAttacker;
	[NonSerialized] public List<Pet> petsCanCross = new List<Pet>();
	[NonSerialized] public List<Pet> petStructCanAttack = new List<Pet>();
	public List<int> statesShowing = new List<int>();
	/// <summary>The states whose stat addition the unit's additions hold.</summary>
	public List<string> statesOnAttribute = new List<string>();

	[NonSerialized] public Transform modelParent;
	[NonSerialized] public Transform Model;
	public Vector3 modelPositionBeforeAttack;
	public Vector3 bossPositionBeforeAttack;

	[NonSerialized] public PetAnimationController ac;
	[NonSerialized] public ArrowControl arrowControl;
	[NonSerialized] public ComboAnimation comboAnim;
	[NonSerialized] public HPAnimation hpAnim;
	[NonSerialized] public SwordCreator swordCreator;
	[NonSerialized] public PetStateManager petStateManager;
	[NonSerialized] public ComboPower comboPower;
	[NonSerialized] public AttackStatistics atkStatistics;
	[NonSerialized] BloodValue blood;

	public Pet CurrentBeAttacker {
		get { return currentBeAttacker; }
		set { currentBeAttacker = value; }
	}

	/// <summary>The enemies attacking this unit in the coming attack phase, in order (a new list each time).</summary>
	public List<Pet> attackers {
		get {
			List<Pet> list = new List<Pet>();
			if (attackList != null) {
				foreach (AttackStruct a in attackList) {
					list.Add(a.attacker);
				}
			}
			return list;
		}
	}

	/// <summary>Makes the unit's parts, each on a child named after it.</summary>
	public void init()
	{
		ac = part<PetAnimationController>("ac");
		ac.pet = (Pet)this;
		arrowControl = part<ArrowControl>("arrows");
		comboAnim = part<ComboAnimation>("combo");
		hpAnim = part<HPAnimation>("hpAnim");
		swordCreator = part<SwordCreator>("sword");
		petStateManager = part<PetStateManager>("states");
		comboPower = part<ComboPower>("comboPower");
		atkStatistics = part<AttackStatistics>("statistics");
		if (isBoss()) {
			standOnBossGrids(grid);
		}
	}

	/// <summary>A boss takes the grids of its footprint with the grid at its top left; each shows its edge.</summary>
	public void standOnBossGrids(Grid at)
	{
		foreach (Grid g in BossGrids) {
			if (g.pet == this) g.releaseEdge();
		}
		BossGrids = new List<Grid>();
		foreach (int n in analysis.standingGrids((Pet)this, at.gridNum)) {
			Grid g = ApplicationBase.GetGrid(n);
			BossGrids.Add(g);
			g.pet = (Pet)this;
			Transform edge = g.transform.Find("edge");
			if (edge == null) {
				edge = new GameObject("edge").transform;
				edge.parent = g.transform;
			}
			edge.gameObject.SetActive(true);
		}
	}

	T part<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		return go.AddComponent<T>();
	}

	public void initAngle()
	{
		adjustAngle();
	}

	/// <summary>Adds the unit's movement (the player's touch for a pet, the AI for a monster) and its HP bar.</summary>
	public void initScript()
	{
		if (mAttribute.PetType == (int)EPetType.pet) {
			gameObject.AddComponent<PetMovement>();
		} else {
			gameObject.AddComponent<MonsterMovement>();
		}
		blood = gameObject.AddComponent<BloodValue>();
		blood.show((Pet)this);
	}

	public void initPartState()
	{
		comboAnim.release();
		comboPower.release();
		atkStatistics.release();
		swordCreator.ShowSelf(false);
	}

	public void visible()
	{
		isVisible = true;
		showParts(true);
	}

	public void invisible()
	{
		isVisible = false;
		showParts(false);
	}

	void showParts(bool show)
	{
		if (modelParent != null) {
			modelParent.parent.gameObject.SetActive(show);
		}
		if (blood != null) {
			blood.setShown(show);
		}
		if (arrowControl != null) {
			arrowControl.gameObject.SetActive(show);
		}
	}

	/// <summary>Arrows show while the unit is seen and alive, and give way to the swords while it aims.</summary>
	public void updateArrow()
	{
		if (arrowControl != null) {
			bool show = isVisible && !hasDead && !flagArrowRotate;
			if (arrowControl.gameObject.activeSelf != show) {
				arrowControl.gameObject.SetActive(show);
			}
		}
	}

	public string getAnimationName()
	{
		return ac == null ? "" : ac.clip;
	}

	public void recoveryArrows()
	{
		arrowControl.ShowArrowDirection((Pet)this);
	}

	/// <summary>Takes away the swords of this unit and of its attackers.</summary>
	public void releaseAttackersSword()
	{
		if (swordCreator != null) {
			swordCreator.ShowSelf(false);
		}
		foreach (Pet attacker in attackers) {
			if (attacker != null && attacker.swordCreator != null) {
				attacker.swordCreator.ShowSelf(false);
			}
		}
	}

	public virtual void releaseBuff(int stateID)
	{
	}

	/// <summary>
	/// Applies the unit's states to its attributes: each state's stat addition (its
	/// additional_property_id) joins the unit's additions once, and a sealing state stops its skill.
	/// The additions of the leader and warship states came in with the unit (PetAttribute.init)
	/// and are not added again; HP additions count only there, at entry. info.noDmg is kept by
	/// the states themselves (PetBuff).
	/// </summary>
	public void stateWorkOnAttribute(BuffInformation info)
	{
		foreach (MachineBuff b in mAttribute.buff.buffs) {
			SystemStruct.StateProperty state = b.buffStruct.stateProperty;
			string id = state.additional_property_id;
			if (statesOnAttribute.Contains(state.state_id) || id == null || id == "0" || id == string.Empty
				|| mAttribute.LeaderSkillAdditionalPropertyId.Contains(id) || !SystemConfig.AdditionalPropertyTable.ContainsKey(id)) {
				continue;
			}
			statesOnAttribute.Add(state.state_id);
			mAttribute.additionalProperty.Add((SystemStruct.PropertyAddition)SystemConfig.AdditionalPropertyTable[id]);
		}
		mAttribute.FlagBuffClosure = mAttribute.buff.hasResult(PetBuff.ResultSeal);
	}

	/// <summary>Takes an ended state's work off the attributes.</summary>
	public void removeStateWorkOnAttribute(string stateID)
	{
		if (statesOnAttribute.Remove(stateID)) {
			mAttribute.additionalProperty.Remove((SystemStruct.PropertyAddition)SystemConfig.AdditionalPropertyTable[HashCenter.state(stateID).additional_property_id]);
		}
		mAttribute.FlagBuffClosure = mAttribute.buff.hasResult(PetBuff.ResultSeal);
	}

	public bool isGun()
	{
		return GunTable.isUsingGun((Pet)this);
	}

	/// <summary>A boss's big gun.</summary>
	public bool isLGun()
	{
		return isBoss() && isGun();
	}

	/// <summary>A boss's big sword.</summary>
	public bool isLSword()
	{
		return isBoss() && !isGun();
	}

	/// <summary>A cannon, which fires from where it stands.</summary>
	public bool isPao()
	{
		return GunTable.isCannon((Pet)this);
	}

	public bool isBoss()
	{
		return mAttribute.BossType == 2;
	}

	public bool isOpponentPet()
	{
		return mAttribute.PetType == (int)EPetType.monster;
	}

	/// <summary>Faces the unit's way: the player's pets look left at the monsters, the monsters right.</summary>
	public void adjustAngle()
	{
		adjustAngle(EDirection.none);
	}

	public void adjustAngle(EDirection direction)
	{
		float yaw;
		if (direction == EDirection.none) {
			yaw = mAttribute.PetType == (int)EPetType.pet ? -90f : 90f;
		} else {
			int index = 0;
			while ((1 << index) != (int)direction) index++;
			yaw = index * 45f;
		}
		transform.localEulerAngles = new Vector3(0f, yaw, 0f);
	}

	public void statisticsRelease()
	{
		atkStatistics.release();
	}

	public PetManager GetPetManager()
	{
		return ApplicationBase.GetPetManager();
	}

	/// <summary>Marks the unit's skill as ready.</summary>
	public void showSkillOK()
	{
		Transform mark = transform.Find("skillOK");
		if (mark == null) {
			mark = new GameObject("skillOK").transform;
			mark.parent = transform;
		}
		mark.gameObject.SetActive(true);
	}

	public void releaseComboPower()
	{
		comboPower.release();
	}

	public void showComboPower(float rate)
	{
		comboPower.show(rate);
	}

	/// <summary>Shows the damage the attack has piled up on the defender once the attacker at step has struck.</summary>
	public void statisticsATK(BattleValue.ReturnValue value, int attackerIndex, int step)
	{
		List<int> totals = value.AtkList[attackerIndex].i_Atk;
		atkStatistics.show(totals[Mathf.Min(step, totals.Count - 1)]);
	}

	/// <summary>Takes the unit off the board while states still act on its death.</summary>
	public void removeFromFight()
	{
		invisible();
		if (grid != null && grid.pet == this) {
			grid.pet = null;
		}
		foreach (Grid g in BossGrids) {
			if (g.pet == this) g.releaseEdge();
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skill's result on the board, as its row says (SkillValue): where it lands is worked out
/// now, from where the skiller stands; then each unit it reaches (the nearest first, up to
/// effect_limit) takes its damage (and its hit) or its heal, and the states that land; or it
/// summons units onto the free grids of its range nearest the skiller, a weather, or a special
/// event. The skiller's aim light and ready mark go out.
/// </summary>
public class SkillResultState
{
	static SkillResultState instance;
	int summoned;

	public static SkillResultState GetInstacne()
	{
		if (instance == null) instance = new SkillResultState();
		return instance;
	}

	public void Enter(SkillInformation skill)
	{
		Pet skiller = skill.skiller;
		SystemStruct.SkillProperty row = skill.skillProperty;
		skiller.releaseSkillHL();
		Transform mark = skiller.transform.Find("skillOK");
		if (mark != null) {
			mark.gameObject.SetActive(false);
		}
		skill.skillTarget = Adapter.SkillTarget(skiller, row);
		List<int> grids = Adapter.ValidSkillMap(skill);
		switch (skill.skillTarget.result) {
		case SkillResult.SummonPet:
			summonPets(skill, freeGrids(skiller, grids));
			return;
		case SkillResult.SummonWeather:
			Cloud.instance.addWeather(row.effect_param_1);
			return;
		case SkillResult.SummonEvent:
			List<int> free = freeGrids(skiller, grids);
			if (free.Count > 0) {
				Cloud.instance.addEvent(row.effect_param_1, free[0]).admission();
			}
			return;
		}

		foreach (Pet target in targets(skill, grids)) {
			BattleEffect.play(row.skill_fx, target.transform.localPosition);
			SkillBack back = Adapter.SkillCalculate(target, skiller, row);
			if (row.skill_effect == SkillValue.EffectDamage) {
				CommunicationBossWar.instance.notifyDamage(target, back.damage, (int)EAnimationIndexID.Skill);
				target.SetDamage(back.damage);
				target.beAttackedAction();
			} else if (row.skill_effect == SkillValue.EffectHeal) {
				target.SetDamage(-back.heal);
			}
			if (target.mAttribute.HP > 0) {
				foreach (int state in back.states) {
					target.gainNewBuff(state);
				}
			}
		}
	}

	/// <summary>The living units on the grids that the skill aims at, each once, the nearest the skiller first, at most effect_limit.</summary>
	public List<Pet> targets(SkillInformation skill, List<int> grids)
	{
		List<Pet> list = new List<Pet>();
		List<int> standing = ApplicationBase.analysis.standingGrids(skill.skiller, skill.skiller.grid.gridNum);
		foreach (int n in byDistance(standing, grids)) {
			Grid grid = ApplicationBase.GetGrid(n);
			if (ApplicationBase.analysis.isGridSkillTarget(skill.skiller, skill.skillTarget.target, grid) && !list.Contains(grid.pet)) {
				list.Add(grid.pet);
			}
		}
		int limit = int.Parse(skill.skillProperty.effect_limit);
		if (limit > 0 && list.Count > limit) {
			list.RemoveRange(limit, list.Count - limit);
		}
		return list;
	}

	/// <summary>The grids, the nearest first (of equal ones, the lower number).</summary>
	static List<int> byDistance(List<int> from, List<int> grids)
	{
		List<int> sorted = new List<int>();
		foreach (int n in grids) {
			int i = 0;
			while (i < sorted.Count && (SkillValue.steps(from, sorted[i]) < SkillValue.steps(from, n)
				|| (SkillValue.steps(from, sorted[i]) == SkillValue.steps(from, n) && sorted[i] < n))) {
				i++;
			}
			sorted.Insert(i, n);
		}
		return sorted;
	}

	static List<int> freeGrids(Pet skiller, List<int> grids)
	{
		List<int> free = new List<int>();
		foreach (int n in byDistance(ApplicationBase.analysis.standingGrids(skiller, skiller.grid.gridNum), grids)) {
			Grid grid = ApplicationBase.GetGrid(n);
			if (grid.pet == null && !grid.mAttribute.flagPet) {
				free.Add(n);
			}
		}
		return free;
	}

	/// <summary>
	/// effect_param_2 units of effect_param_1 join the skiller's side, each on a free grid: a pet
	/// (at the skiller's level) for the player, a monster of the stage for the monsters. A summoned
	/// unit enters by itself, without holding up the round.
	/// </summary>
	void summonPets(SkillInformation skill, List<int> free)
	{
		Pet skiller = skill.skiller;
		PetManager manager = ApplicationBase.GetPetManager();
		int count = int.Parse(skill.skillProperty.effect_param_2);
		for (int i = 0; i < count && i < free.Count; i++) {
			PetInformation info = new PetInformation();
			info.PetType = skiller.mAttribute.PetType;
			if (skiller.mAttribute.PetType == (int)EPetType.pet) {
				info.staticAttribute.petTable = HashCenter.pet(skill.skillProperty.effect_param_1);
				info.Level = skiller.mAttribute.Level;
				info.teamOrder = manager.getPets().Count + 1;
			} else {
				info.staticAttribute.monsterTable = HashCenter.monster(skill.skillProperty.effect_param_1);
				info.teamOrder = manager.getMonsters().Count + 1;
			}
			info.isSummoned = true;
			info.SummonedStation = free[i];
			info.initStation = free[i];
			// A summoned unit owns no pet: it gets an id of its own, so the death checks tell it apart.
			summoned++;
			info.AutoPetId = -(10000 + summoned);
			manager.createPet(info).admission();
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skills' numbers, as the skill table's rows say. Where a skill lands (MapCalculate): the
/// grids of its effect_area round the skiller, effect_distance grids far (1: straight on in each
/// of its directions, 2: the square round it, 3: the whole board; 0 far is its own grids); what
/// it aims at (effect_target: 1 enemies, 2 its side, 3 itself, 4 the battlefield); what it does
/// (skill_effect: 1 damage, 2 heal, 3 states only, 4 summons effect_param_2 units of
/// effect_param_1 (a pet for the player's side, a stage monster for the monsters'), 5 summons the
/// weather effect_param_1, 6 the special event effect_param_1). The most units it reaches is
/// effect_limit (0: all), the nearest first. What it does to one unit (SkillCalculate): its power
/// is harm_factor_a x level + harm_factor_b x attack + harm_factor_c; damage is that power at
/// harm_param percent, times the property factor of its harm_property (the skiller's main
/// property for "0") against the unit's main property, plus change_other_cur_hp and
/// change_other_max_hp percent of the unit's HP and MaxHP, none for a unit that takes no damage;
/// a heal is the power. Each of its state_ids lands with a chance of state_hit_rate percent.
/// launch_time is the clip's timing, which the battle does not wait for.
/// </summary>
public class SkillValue
{
	public const string EffectDamage = "1";
	public const string EffectHeal = "2";
	public const string EffectSummonPet = "4";
	public const string EffectSummonWeather = "5";
	public const string EffectSummonEvent = "6";
	/// <summary>skill_type of a big skill (1 an attack, 2 a support).</summary>
	public const string TypeBig = "3";

	public SkillTarget MapCalculate(Pet pet, SystemStruct.SkillProperty skill)
	{
		SkillTarget target = new SkillTarget();
		switch (skill.effect_target) {
		case "1": target.target = ESkillTarget.Enemy; break;
		case "2": target.target = ESkillTarget.Friend; break;
		case "3": target.target = ESkillTarget.Self; break;
		case "4": target.target = ESkillTarget.BattleField; break;
		}
		switch (skill.skill_effect) {
		case EffectSummonPet: target.result = SkillResult.SummonPet; break;
		case EffectSummonWeather: target.result = SkillResult.SummonWeather; break;
		case EffectSummonEvent: target.result = SkillResult.SummonEvent; break;
		}

		int distance = int.Parse(skill.effect_distance);
		List<int> standing = ApplicationBase.analysis.standingGrids(pet, pet.grid.gridNum);
		List<int> map = new List<int>(standing);
		foreach (Grid grid in ApplicationBase.GetGrids()) {
			int n = grid.gridNum;
			if (map.Contains(n)) continue;
			if (skill.effect_area == "3" || (skill.effect_area == "2" && steps(standing, n) <= distance)) {
				map.Add(n);
			}
		}
		if (skill.effect_area == "1") {
			foreach (int direction in new DirectionClass().directions(pet.mAttribute.staticAttribute.move_direction)) {
				foreach (int from in standing) {
					int at = from;
					for (int i = 0; i < distance; i++) {
						at = DirectionClass.neighbour(at, direction);
						if (at < 0) break;
						if (!map.Contains(at)) map.Add(at);
					}
				}
			}
		}
		target.mapIndex = map;
		return target;
	}

	public SkillBack SkillCalculate(Pet beSkiller, SystemStruct.SkillProperty skill, int property, Pet skiller)
	{
		SkillBack back = new SkillBack();
		float power = float.Parse(skill.harm_factor_a) * skiller.mAttribute.Level + float.Parse(skill.harm_factor_b) * skiller.mAttribute.ATK + float.Parse(skill.harm_factor_c);
		if (skill.skill_effect == EffectDamage && !beSkiller.mAttribute.buff.stateInfo.noDmg) {
			int harmProperty = skill.harm_property == "0" ? property : int.Parse(skill.harm_property);
			float factor = BattleValue.GetInstance().restraint(harmProperty, int.Parse(beSkiller.mAttribute.staticAttribute.main_property));
			back.damage = Mathf.Max((int)(power * float.Parse(skill.harm_param) * 0.01f * factor), 1)
				+ (int)(beSkiller.mAttribute.HP * float.Parse(skill.change_other_cur_hp) * 0.01f)
				+ (int)(beSkiller.mAttribute.MaxHP * float.Parse(skill.change_other_max_hp) * 0.01f);
		} else if (skill.skill_effect == EffectHeal) {
			back.heal = (int)power;
		}
		if (skill.state_ids != null) {
			foreach (string id in skill.state_ids) {
				if (Random.value * 100f < float.Parse(skill.state_hit_rate)) {
					back.states.Add(int.Parse(id));
				}
			}
		}
		return back;
	}

	/// <summary>The steps (a diagonal one counts as one) from the nearest of the grids to the grid n.</summary>
	public static int steps(List<int> from, int n)
	{
		int best = int.MaxValue;
		foreach (int f in from) {
			int d = Mathf.Max(Mathf.Abs(f / Defines.BoardColumns - n / Defines.BoardColumns), Mathf.Abs(f % Defines.BoardColumns - n % Defines.BoardColumns));
			best = Mathf.Min(best, d);
		}
		return best;
	}
}

using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A battle unit's table rows: its pet row, or its monster row for a monster (and for a pet that
/// changed sides, whose monster row is then set). The getters read the row that applies.
/// </summary>
public class StaticAttribute
{
	public EPetType petType = EPetType.pet;
	public Pet pet;
	public SystemStruct.Pet petTable;
	public SystemStruct.Monster monsterTable;

	/// <summary>True when the unit fights from a monster row.</summary>
	public bool isMonster {
		get { return monsterTable.monster_id != null; }
	}

	public string main_property {
		get { return isMonster ? monsterTable.main_proprety : petTable.main_property; }
	}

	public string secondary_property {
		get { return isMonster ? monsterTable.secondery_property : petTable.secondary_property; }
	}

	public string attack_times {
		get { return isMonster ? monsterTable.attack_times : petTable.attack_times; }
	}

	public string move_direction {
		get { return isMonster ? monsterTable.move_direction : petTable.move_direction; }
	}

	public string speed_move_direction {
		get { return isMonster ? monsterTable.speed_move_drection : petTable.speed_move_direction; }
	}

	public string is_flyer {
		get { return isMonster ? monsterTable.is_flyer : petTable.is_flyer; }
	}

	public string is_def {
		get { return isMonster ? monsterTable.is_def : petTable.is_def; }
	}

	public string pet_model {
		get { return isMonster ? monsterTable.monster_model : petTable.pet_model; }
	}

	public string pet_id {
		get { return isMonster ? monsterTable.monster_id : petTable.pet_id; }
	}

	/// <summary>The unit's skill id: a pet's main_skill, a monster's first skill of the Monsterskill table; null without one.</summary>
	public string skill_id {
		get {
			if (!isMonster) {
				return petTable.main_skill != null && SystemConfig.SkillTable.ContainsKey(petTable.main_skill) ? petTable.main_skill : null;
			}
			List<string> skills = SystemConfig.MonsterSkill[monsterTable.monster_id] as List<string>;
			return skills != null && skills.Count > 0 && SystemConfig.SkillTable.ContainsKey(skills[0]) ? skills[0] : null;
		}
	}

	/// <summary>The rounds between two uses of the skill (its froze_time); "-1" for a unit without a skill.</summary>
	public string skill_cd {
		get { return skill_id == null ? "-1" : HashCenter.skill(skill_id).froze_time; }
	}

	/// <summary>The states a unit enters the battle with: a monster's self_buffs.</summary>
	public List<SystemStruct.StateProperty> admissionStateQueue {
		get {
			List<SystemStruct.StateProperty> list = new List<SystemStruct.StateProperty>();
			if (isMonster && monsterTable.self_buffs != null) {
				foreach (object id in monsterTable.self_buffs) {
					list.Add(HashCenter.state((string)id));
				}
			}
			return list;
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A battle unit's attributes: where it stands, its side, its skill cooldown and its stats.
/// init works the stats out when the unit enters: a pet's from its row's a/b/c factors at its
/// level (Adapter.GetBasisValue) plus its fed additions, a monster's straight from its row; the
/// HP additions of its refit parts and leader skill raise MaxHP (BattleValue applies the others).
/// </summary>
public class PetAttribute
{
	public int PetType;
	public int BossType = 1;
	/// <summary>A grid the unit must start on; -1 for none (then initStation).</summary>
	public int LimitStation = -1;
	public int initStation;
	public bool isSummoned;
	public int SummonedStation;
	public bool isLeader;
	public int teamOrder;
	public int SkillCD = -1;
	public bool FlagBuffClosure;
	public SystemStruct.SkillProperty petSkill;
	public List<int> skillTriggerRoundTimes = new List<int>();

	public int HP;
	public int MaxHP;
	public int ATK;
	public int Defense;
	public float CritProbability;
	public float Miss;
	public int Level;
	public int AutoPetId;
	public bool isStateInvisible;

	public List<SystemStruct.PropertyAddition> additionalProperty = new List<SystemStruct.PropertyAddition>();
	public List<string> LeaderSkillAdditionalPropertyId = new List<string>();
	public DropInformation monsterDrop;
	public List<PlayerStruct.RefitPart> refitParts = new List<PlayerStruct.RefitPart>();
	public int ATK_add;
	public int HP_add;
	public List<PlayerStruct.GongHuiScience> gonghuiKeJi = new List<PlayerStruct.GongHuiScience>();
	public List<string> fateList = new List<string>();

	public StaticAttribute staticAttribute = new StaticAttribute();
	public PetBuff buff = new PetBuff();

	public void init(Pet pet)
	{
		staticAttribute.pet = pet;

		additionalProperty.Clear();
		foreach (PlayerStruct.RefitPart part in refitParts) {
			if (SystemConfig.RefitPartsTable.ContainsKey(part.PartID)) {
				addAdditionalProperty(((SystemStruct.RefitParts)SystemConfig.RefitPartsTable[part.PartID]).additional_property_id);
			}
		}
		foreach (string id in LeaderSkillAdditionalPropertyId) {
			addAdditionalProperty(id);
		}

		if (staticAttribute.isMonster) {
			SystemStruct.Monster row = staticAttribute.monsterTable;
			ATK = int.Parse(row.monster_atk);
			MaxHP = int.Parse(row.monster_hp);
			Defense = int.Parse(row.monster_defense);
			CritProbability = float.Parse(row.crit_rate);
			Miss = float.Parse(row.dodge_rate);
		} else {
			SystemStruct.Pet row = staticAttribute.petTable;
			ATK = (int)value(row.attack_factor_a, row.attack_factor_b, row.attack_factor_c) + ATK_add;
			MaxHP = (int)value(row.hp_factor_a, row.hp_factor_b, row.hp_factor_c) + HP_add;
			Defense = (int)value(row.defense_factor_a, row.defense_factor_b, row.defense_factor_c);
			CritProbability = value(row.crit_factor_a, row.crit_factor_b, row.crit_factor_c);
			Miss = value(row.dodge_factor_a, row.dodge_factor_b, row.dodge_factor_c);
		}

		// HP additions (param 4: +value, param 5: +value per mille), as UIClass.GetPetRefitPart reads them.
		int baseHP = MaxHP;
		foreach (SystemStruct.PropertyAddition addition in additionalProperty) {
			if (addition.additional_type != "1") {
				continue;
			}
			if (addition.param_1 == "4") {
				MaxHP += int.Parse(addition.param_value_1);
			} else if (addition.param_1 == "5") {
				MaxHP += (int)Mathf.Floor(baseHP * float.Parse(addition.param_value_1) * 0.001f);
			}
		}
		HP = MaxHP;

		string skillId = staticAttribute.skill_id;
		if (skillId != null) {
			petSkill = HashCenter.skill(skillId);
		}
		// A skill is ready after its cooldown (froze_time rounds); a unit without one never is.
		SkillCD = int.Parse(staticAttribute.skill_cd);
	}

	float value(string a, string b, string c)
	{
		return Adapter.GetBasisValue(Level, float.Parse(a), float.Parse(b), float.Parse(c));
	}

	void addAdditionalProperty(string id)
	{
		if (id != null && id != "0" && SystemConfig.AdditionalPropertyTable.ContainsKey(id)) {
			additionalProperty.Add((SystemStruct.PropertyAddition)SystemConfig.AdditionalPropertyTable[id]);
		}
	}

	/// <summary>Extra blows that states give the unit's attack: no effect of the state table gives any.</summary>
	public int additionalAttackTimes()
	{
		return 0;
	}

	/// <summary>The unit's shield (is_def of its row): 0 none, 1 or 2 the kind of shield (Defense1/Defense2).</summary>
	public int getDefenseType()
	{
		string def = staticAttribute.is_def;
		return string.IsNullOrEmpty(def) ? 0 : int.Parse(def);
	}
}

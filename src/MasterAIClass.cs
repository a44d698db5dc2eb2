using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skills a monster chooses by its AI in modes other than PVE and PVP: the MonsterAIEvent rows
/// of its monster_ai_id, in order. An event's condition (skill_event_type; 1 is the default):
/// 1 each round, 2 its HP at or under event_param percent of its MaxHP, 3 from its own round
/// event_param on. When it holds, the event fires with a chance of event_rate percent and gives
/// the monster's skill number event_param_adt (from 0, in its Monsterskill list) event_times
/// times; it fires at most event_times_round times a round (0 or none: no limit; counted by event
/// in skillTriggerRoundTimes, which the round start clears). A round gives at most skill_times
/// skills (its MonsterAI row); a sealed monster (FlagBuffClosure) uses none.
/// </summary>
public class MasterAIClass
{
	public static List<string> SetCurrentMasterSkillAI(Pet monster)
	{
		List<string> result = new List<string>();
		PetAttribute attribute = monster.mAttribute;
		string aiID = attribute.staticAttribute.monsterTable.monster_ai_id;
		List<SystemStruct.MonsterAIEvent> events = SystemConfig.MonsterAIEvent[aiID] as List<SystemStruct.MonsterAIEvent>;
		List<string> skills = SystemConfig.MonsterSkill[attribute.staticAttribute.pet_id] as List<string>;
		if (events == null || skills == null || attribute.FlagBuffClosure) {
			return result;
		}
		int most = SystemConfig.MonsterAI.ContainsKey(aiID) ? int.Parse((string)SystemConfig.MonsterAI[aiID]) : 0;

		for (int i = 0; i < events.Count; i++) {
			SystemStruct.MonsterAIEvent e = events[i];
			while (attribute.skillTriggerRoundTimes.Count <= i) {
				attribute.skillTriggerRoundTimes.Add(0);
			}
			int perRound = string.IsNullOrEmpty(e.event_times_round) ? 0 : int.Parse(e.event_times_round);
			if (perRound > 0 && attribute.skillTriggerRoundTimes[i] >= perRound) continue;
			if (!holds(e, monster) || Random.value * 100f >= float.Parse(e.event_rate)) continue;
			int index = int.Parse(e.event_param_adt);
			if (index < 0 || index >= skills.Count) continue;
			attribute.skillTriggerRoundTimes[i]++;
			for (int t = 0; t < int.Parse(e.event_times) && result.Count < most; t++) {
				result.Add(skills[index]);
			}
		}
		return result;
	}

	static bool holds(SystemStruct.MonsterAIEvent e, Pet monster)
	{
		switch (e.skill_event_type) {
		case "1":
			return true;
		case "2":
			return monster.mAttribute.HP * 100 <= monster.mAttribute.MaxHP * int.Parse(e.event_param);
		case "3":
			return monster.round >= int.Parse(e.event_param);
		}
		return false;
	}
}

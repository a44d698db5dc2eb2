using System.Collections.Generic;

/// <summary>
/// The states (buffs) on a battle unit, as the state table's rows say. AddBuff puts a state on;
/// RoundADD is asked on every battle event (round start, move, attack, hit, death) for the states
/// that act on it; roundDel_ID lists the states that ended, for the unit to take off.
/// A state acts on the event of its event_trigger (EStateTriggerType: 0 its unit's round start,
/// 1 a move, 2 an attack, 3 being attacked, 4 death): on its round start every time_gap rounds
/// (0: never, its effect is on the unit's numbers), on the other events each time, when the combo
/// is at least event_trigger_param (an attack counts only with a combo). A round is its unit's
/// round start: there the states grow a round older, and one that goes by its duration
/// (disappear_type 1) ends after state_duration rounds; the others (0) last the battle.
/// What a state does (effect_result) is one of the constants below (1 only changes the unit's
/// numbers, its additional_property_id); result_param is its number.
/// </summary>
public class PetBuff
{
	/// <summary>effect_result: the unit loses result_param HP each time the state acts.</summary>
	public const string ResultLoseHP = "2";
	/// <summary>effect_result: the unit takes no damage while the state lasts.</summary>
	public const string ResultNoDamage = "3";
	/// <summary>effect_result: the unit gains result_param HP each time the state acts.</summary>
	public const string ResultHeal = "4";
	/// <summary>effect_result: the unit uses the skill result_param each time the state acts.</summary>
	public const string ResultSkill = "5";
	/// <summary>effect_result: the unit cannot use its skill while the state lasts (FlagBuffClosure).</summary>
	public const string ResultSeal = "6";

	public BuffInformation stateInfo = new BuffInformation();
	public List<int> roundDel_ID = new List<int>();
	public List<MachineBuff> buffs = new List<MachineBuff>();

	/// <summary>
	/// Puts a state on: the same state again starts afresh; a state of the same group (state_group
	/// other than "0") gives way to it, unless that one's state_priority is higher, and then the new
	/// one does not take. The unit's properties ([main, secondary]) play no part in the table's rules.
	/// </summary>
	public void AddBuff(MachineBuff buff, int[] property)
	{
		SystemStruct.StateProperty state = buff.buffStruct.stateProperty;
		foreach (MachineBuff b in new List<MachineBuff>(buffs)) {
			SystemStruct.StateProperty old = b.buffStruct.stateProperty;
			if (old.state_id == state.state_id) {
				buffs.Remove(b);
			} else if (state.state_group != "0" && old.state_group == state.state_group) {
				if (int.Parse(old.state_priority) > int.Parse(state.state_priority)) {
					return;
				}
				buffs.Remove(b);
				roundDel_ID.Add(b.buffStruct.stateID);
			}
		}
		buffs.Add(buff);
		updateStateInfo();
	}

	public List<BuffResult> RoundADD(int buffEvent, int combo)
	{
		List<BuffResult> results = new List<BuffResult>();
		foreach (MachineBuff b in new List<MachineBuff>(buffs)) {
			SystemStruct.StateProperty state = b.buffStruct.stateProperty;
			int trigger = int.Parse(state.event_trigger);
			bool acts;
			if (buffEvent == (int)EStateTriggerType.Normal) {
				b.round++;
				acts = trigger == buffEvent && b.cycle > 0 && b.round % b.cycle == 0;
			} else {
				acts = trigger == buffEvent && combo >= int.Parse(state.event_trigger_param)
					&& (buffEvent != (int)EStateTriggerType.Attack || combo > 0);
			}
			if (acts) {
				results.Add(new BuffResult() { id = b.buffStruct.stateID, type = int.Parse(state.state_type) });
			}
			if (buffEvent == (int)EStateTriggerType.Normal && state.disappear_type == "1" && b.duration > 0 && b.round >= b.duration) {
				buffs.Remove(b);
				roundDel_ID.Add(b.buffStruct.stateID);
			}
		}
		updateStateInfo();
		return results;
	}

	/// <summary>True while one of the unit's states has that effect_result.</summary>
	public bool hasResult(string effectResult)
	{
		foreach (MachineBuff b in buffs) {
			if (b.buffStruct.stateProperty.effect_result == effectResult) {
				return true;
			}
		}
		return false;
	}

	void updateStateInfo()
	{
		stateInfo.noDmg = hasResult(ResultNoDamage);
	}
}

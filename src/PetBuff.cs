using System.Collections.Generic;

/// <summary>
/// The states (buffs) on a battle unit. AddBuff puts a state on; RoundADD is asked on every
/// battle event (round start, move, attack, hit, death) for the states that act on it, and moves
/// them on by a round; roundDel_ID lists the states that ended, for the unit to take off.
/// The states' effects come with step 13 (skills and buffs): until then none acts or ends.
/// </summary>
public class PetBuff
{
	public BuffInformation stateInfo = new BuffInformation();
	public List<int> roundDel_ID = new List<int>();
	public List<MachineBuff> buffs = new List<MachineBuff>();

	public void AddBuff(MachineBuff buff, int[] property)
	{
		buffs.Add(buff);
	}

	public List<BuffResult> RoundADD(int buffEvent, int combo)
	{
		// Seam for step 13: the states that act on this event, each moved on by a round.
		return new List<BuffResult>();
	}
}

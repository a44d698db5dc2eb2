using System.Collections.Generic;

/// <summary>
/// The board's rules: the grids a unit stands on and can move to, and how an attack's property
/// factor reads. A unit moves one grid in a direction of its move_direction, or on through the
/// empty grids in a straight line in a direction of its speed_move_direction (a dash); it stops
/// before any unit and at the board's edge. A boss stands on 2 x 2 grids.
/// </summary>
public class NumericalAnalysis
{
	DirectionClass directionClass = new DirectionClass();

	public List<int> standingGrids(Pet pet, int gridNum)
	{
		List<int> grids = new List<int>();
		grids.Add(gridNum);
		if (pet.mAttribute.BossType == 2) {
			int right = DirectionClass.neighbour(gridNum, 2);
			int down = DirectionClass.neighbour(gridNum, 4);
			int downRight = DirectionClass.neighbour(gridNum, 3);
			foreach (int n in new int[] { right, down, downRight }) {
				if (n >= 0) grids.Add(n);
			}
		}
		return grids;
	}

	public List<int> possibleGridsCanMove(Pet pet, int gridNum)
	{
		List<int> grids = new List<int>();
		List<int> steps = directionClass.directions(pet.mAttribute.staticAttribute.move_direction);
		List<int> dashes = directionClass.directions(pet.mAttribute.staticAttribute.speed_move_direction);
		for (int direction = 0; direction < 8; direction++) {
			if (!steps.Contains(direction) && !dashes.Contains(direction)) continue;
			int at = gridNum;
			while (true) {
				at = DirectionClass.neighbour(at, direction);
				if (at < 0 || !isFree(at, pet)) break;
				if (!grids.Contains(at)) grids.Add(at);
				if (!dashes.Contains(direction)) break;
			}
		}
		return grids;
	}

	/// <summary>The grids to light for the reachable grids: a boss's whole footprint at each.</summary>
	public List<int> gridsShowMove(Pet pet, List<int> canStay)
	{
		List<int> grids = new List<int>();
		foreach (int n in canStay) {
			foreach (int g in standingGrids(pet, n)) {
				if (!grids.Contains(g)) grids.Add(g);
			}
		}
		return grids;
	}

	bool isFree(int gridNum, Pet mover)
	{
		Grid grid = ApplicationBase.GetGrid(gridNum);
		return grid != null && (grid.pet == null || grid.pet == mover);
	}

	/// <summary>An attack's property factor read as [the attacker's property beats the defender's, the defender's beats the attacker's].</summary>
	public List<bool> propertyRestraintConverter(float multiply)
	{
		return new List<bool>() { multiply > 1f, multiply < 1f };
	}

	/// <summary>A state effect that acts on all units at once (step 13: skills and buffs).</summary>
	public bool canBuffTriggerSkill(int effectID)
	{
		throw new System.NotImplementedException("step 13: skills and buffs");
	}

	public bool isFullScreenSkill(Pet pet, SkillTarget target)
	{
		throw new System.NotImplementedException("step 13: skills and buffs");
	}

	public bool isGridSkillTarget(Pet pet, ESkillTarget target, Grid grid)
	{
		throw new System.NotImplementedException("step 13: skills and buffs");
	}

	/// <summary>A skill shown with a close-up; close-ups come with step 13, until then none is.</summary>
	public bool isCloseupSkill(SkillInformation skill)
	{
		return false;
	}
}

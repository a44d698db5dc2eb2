using System.Collections.Generic;

/// <summary>
/// The board's rules: the grids a unit stands on and can move to, and how an attack's property
/// factor reads. A unit moves one grid in a direction of its move_direction, or on through the
/// empty grids in a straight line in a direction of its speed_move_direction (a dash); it stops
/// before any unit and at the board's edge. A boss stands on 2 x 2 grids, its grid the top left
/// one: it moves only where its whole footprint fits and strikes from all of it. Also the
/// skills' targets and which states act through a skill.
/// </summary>
public class NumericalAnalysis
{
	DirectionClass directionClass = new DirectionClass();

	public List<int> standingGrids(Pet pet, int gridNum)
	{
		return footprint(gridNum, pet.mAttribute.BossType);
	}

	/// <summary>The grids a unit of that BossType (2 a boss) stands on with its grid at gridNum.</summary>
	public List<int> footprint(int gridNum, int bossType)
	{
		List<int> grids = new List<int>();
		grids.Add(gridNum);
		if (bossType == 2) {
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
				if (at < 0 || !canStand(at, pet)) break;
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

	/// <summary>The grids a unit standing at gridNum strikes: the next grid in each of its directions from each grid it stands on (a boss strikes all round its footprint).</summary>
	public List<int> attackGrids(Pet pet, int gridNum)
	{
		List<int> grids = new List<int>();
		List<int> standing = standingGrids(pet, gridNum);
		List<int> directions = directionClass.directions(pet.mAttribute.staticAttribute.move_direction);
		foreach (int at in standing) {
			foreach (int direction in directions) {
				int n = DirectionClass.neighbour(at, direction);
				if (n >= 0 && !standing.Contains(n) && !grids.Contains(n)) grids.Add(n);
			}
		}
		return grids;
	}

	/// <summary>The unit can stand at gridNum: all the grids it would stand on are on the board and free (a boss needs its whole footprint).</summary>
	bool canStand(int gridNum, Pet mover)
	{
		List<int> grids = standingGrids(mover, gridNum);
		if (mover.mAttribute.BossType == 2 && grids.Count < 4) return false;
		foreach (int g in grids) {
			if (!isFree(g, mover)) return false;
		}
		return true;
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

	/// <summary>
	/// A state (by id) that acts through a skill (effect_result 5): the skill hits all its
	/// targets at once, so such states act one at a time rather than together.
	/// </summary>
	public bool canBuffTriggerSkill(int effectID)
	{
		return HashCenter.state(effectID.ToString()).effect_result == PetBuff.ResultSkill;
	}

	/// <summary>A skill whose range covers the whole board.</summary>
	public bool isFullScreenSkill(Pet pet, SkillTarget target)
	{
		if (target.mapIndex == null) return false;
		foreach (Grid grid in ApplicationBase.GetGrids()) {
			if (!target.mapIndex.Contains(grid.gridNum)) return false;
		}
		return true;
	}

	/// <summary>The grid holds a living unit that the skill of the pet aims at (Self: the pet, Friend: its side, Enemy: the other side; the battlefield: any).</summary>
	public bool isGridSkillTarget(Pet pet, ESkillTarget target, Grid grid)
	{
		Pet unit = grid.pet;
		if (unit == null || unit.hasDead || unit.mAttribute.HP <= 0) return false;
		switch (target) {
		case ESkillTarget.Self:
			return unit == pet;
		case ESkillTarget.Friend:
			return unit.mAttribute.PetType == pet.mAttribute.PetType;
		case ESkillTarget.Enemy:
			return unit.mAttribute.PetType != pet.mAttribute.PetType;
		case ESkillTarget.BattleField:
			return true;
		}
		return false;
	}

	/// <summary>A big skill (skill_type 3) is shown with a close-up.</summary>
	public bool isCloseupSkill(SkillInformation skill)
	{
		return skill != null && skill.skillProperty.skill_type == SkillValue.TypeBig;
	}
}

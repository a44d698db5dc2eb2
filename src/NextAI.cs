using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The movement AI of the side whose round it is (the player's pets while they have the round,
/// else the monsters): of every move one of its units can make (to a grid in its CanStayIndex),
/// it picks the one after which its side has the most attacks (an enemy next to a unit in one
/// of its directions); of equal ones, the one that ends nearest an enemy; then the first found.
/// It answers [the unit's index in its queue, the grid], or nothing when no unit can move.
/// </summary>
public class NextAI
{
	public List<int> ai()
	{
		PetManager manager = ApplicationBase.GetPetManager();
		List<Pet> side = GameController.instance.isPetControl ? manager.getPets() : manager.getMonsters();
		List<Pet> enemies = GameController.instance.isPetControl ? manager.getMonsters() : manager.getPets();
		List<int> best = new List<int>();
		int bestAttacks = -1;
		int bestDistance = int.MaxValue;

		for (int i = 0; i < side.Count; i++) {
			Pet unit = side[i];
			if (!fighting(unit)) continue;
			foreach (int gridNum in unit.CanStayIndex) {
				int attacks = attacksWith(side, unit, gridNum);
				int distance = nearest(gridNum, enemies);
				if (attacks > bestAttacks || (attacks == bestAttacks && distance < bestDistance)) {
					bestAttacks = attacks;
					bestDistance = distance;
					best = new List<int>() { i, gridNum };
				}
			}
		}
		return best;
	}

	/// <summary>The attacks the side would have with the unit moved to the grid.</summary>
	int attacksWith(List<Pet> side, Pet moved, int gridNum)
	{
		int count = 0;
		foreach (Pet unit in side) {
			if (!fighting(unit)) continue;
			int at = unit == moved ? gridNum : unit.grid.gridNum;
			foreach (int target in ApplicationBase.analysis.attackGrids(unit, at)) {
				Grid grid = ApplicationBase.GetGrid(target);
				if (grid != null && fighting(grid.pet) && grid.pet.mAttribute.PetType != unit.mAttribute.PetType) {
					count++;
				}
			}
		}
		return count;
	}

	/// <summary>The steps (a diagonal step counts as one) from the grid to the nearest enemy.</summary>
	int nearest(int gridNum, List<Pet> enemies)
	{
		int distance = int.MaxValue;
		foreach (Pet enemy in enemies) {
			if (!fighting(enemy)) continue;
			int d = Mathf.Max(Mathf.Abs(gridNum / Defines.BoardColumns - enemy.grid.gridNum / Defines.BoardColumns),
				Mathf.Abs(gridNum % Defines.BoardColumns - enemy.grid.gridNum % Defines.BoardColumns));
			distance = Mathf.Min(distance, d);
		}
		return distance;
	}

	static bool fighting(Pet pet)
	{
		return pet != null && !pet.hasDead && pet.mAttribute.HP > 0 && pet.grid != null;
	}
}

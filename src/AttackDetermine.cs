using System.Collections.Generic;

/// <summary>
/// Who attacks whom, from the units' grids and directions. A unit attacks the enemy on the grid
/// next to it in each of its directions (move_direction, the arrows it shows); a boss from each
/// grid it stands on, so it attacks every enemy round it. A defender's
/// side-row neighbours (the grids left and right of it in its row, 横排) that are not attacked
/// themselves take cross damage from the defender's first attacker.
/// </summary>
public class AttackDetermine
{
	static readonly int[] rowSides = { 6, 2 };

	public static void UpdateAttackInfo()
	{
		PetManager manager = ApplicationBase.GetPetManager();
		List<Pet> all = manager.getAll();

		foreach (Pet pet in all) {
			if (pet == null) continue;
			pet.attackList = new List<AttackStruct>();
			pet.petsCanCross = new List<Pet>();
			pet.petStructCanAttack = new List<Pet>();
			pet.crossAttacker = null;
		}

		foreach (Pet attacker in all) {
			if (!isFighting(attacker)) continue;
			foreach (int gridNum in ApplicationBase.analysis.attackGrids(attacker, attacker.grid.gridNum)) {
				Pet target = petAt(gridNum);
				if (isFighting(target) && target.mAttribute.PetType != attacker.mAttribute.PetType && !target.attackers.Contains(attacker)) {
					target.attackList.Add(new AttackStruct() { attacker = attacker });
					attacker.petStructCanAttack.Add(target);
				}
			}
		}

		foreach (Pet defender in all) {
			if (!isFighting(defender) || defender.attackList.Count == 0) continue;
			foreach (int side in rowSides) {
				Pet neighbour = petAt(DirectionClass.neighbour(defender.grid.gridNum, side));
				if (isFighting(neighbour) && neighbour != defender && neighbour.mAttribute.PetType == defender.mAttribute.PetType
					&& neighbour.attackList.Count == 0 && neighbour.crossAttacker == null) {
					neighbour.crossAttacker = defender.attackList[0].attacker;
					defender.petsCanCross.Add(neighbour);
				}
			}
		}
	}

	static Pet petAt(int gridNum)
	{
		Grid grid = ApplicationBase.GetGrid(gridNum);
		return grid == null ? null : grid.pet;
	}

	/// <summary>A unit still on the board and alive.</summary>
	static bool isFighting(Pet pet)
	{
		return pet != null && !pet.hasDead && pet.mAttribute.HP > 0 && pet.grid != null;
	}
}

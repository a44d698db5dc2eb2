using System.Collections.Generic;

/// <summary>
/// The monsters' moves a tutorial battle dictates: while the player learns to move, the monsters
/// stand still; the first one on the board takes its own grid (the move of the AI's fallback).
/// </summary>
public class TutorialAI
{
	public List<int> monsterAI()
	{
		List<Pet> monsters = ApplicationBase.GetPetManager().getMonsters();
		for (int i = 0; i < monsters.Count; i++) {
			if (monsters[i] != null && !monsters[i].hasDead && monsters[i].grid != null) {
				return new List<int>() { i, monsters[i].grid.gridNum };
			}
		}
		return new List<int>();
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battlefield of a stage: the board's grids ("grid0".."grid15", made on waking) and the
/// stage's screens, one after another, from SystemConfig.StageArea (LoadData.LoadStageEntry
/// filled it). It builds the PetInformations of the player's team (PlayerConfig.FightList) and
/// of the current screen's monsters (SystemConfig.StageMonsterAndDropItem, keyed by the screen's
/// index): a monster stands on the grid of its monster_pos_limit (or the free grid nearest it) and
/// drops what the entry rolled.
/// </summary>
public class Cloud : MonoBehaviour
{
	public static Cloud instance;

	public int currentScreen;
	Converter converter = new Converter();

	void Awake()
	{
		instance = this;
		currentScreen = 0;
		ApplicationBase.release();
		for (int n = 0; n < Defines.BoardRows * Defines.BoardColumns; n++) {
			GameObject go = new GameObject("grid" + n);
			go.transform.parent = transform;
			Grid grid = go.AddComponent<Grid>();
			grid.gridNum = n;
			grid.mAttribute.position = Defines.GridPosition(n);
			go.transform.localPosition = grid.mAttribute.position;
			ApplicationBase.AddGrid(grid);
		}
	}

	public bool isFirstScreen()
	{
		return currentScreen == 0;
	}

	public SystemStruct.StageArea subLevelInformation()
	{
		return SystemConfig.StageArea[currentScreen];
	}

	public bool isBossLevel()
	{
		return subLevelInformation().is_boss_area == "1";
	}

	/// <summary>The screen puts the player's pets on given grids (its pet_pos_limit: the grids by team slot, "3|7|11|15"; "0" for none).</summary>
	public bool isLimitPetStation {
		get {
			string limit = subLevelInformation().pet_pos_limit;
			return !string.IsNullOrEmpty(limit) && limit != "0";
		}
	}

	public bool hasNextScreen()
	{
		return currentScreen + 1 < SystemConfig.StageArea.Count;
	}

	public void nextScreen()
	{
		currentScreen++;
		if (isLimitPetStation) {
			foreach (Pet pet in ApplicationBase.GetPetManager().getPets()) {
				pet.mAttribute.LimitStation = limitStation(pet.mAttribute.teamOrder);
			}
		}
	}

	public List<PetInformation> playerPets()
	{
		List<PetInformation> list = new List<PetInformation>();
		foreach (PlayerStruct.Fight fight in PlayerConfig.FightList) {
			PetInformation info = converter.convert2pet(fight);
			if (isLimitPetStation) {
				info.LimitStation = limitStation(info.teamOrder);
			}
			list.Add(info);
		}
		return list;
	}

	int limitStation(int teamOrder)
	{
		string[] grids = subLevelInformation().pet_pos_limit.Split('|');
		return teamOrder >= 1 && teamOrder <= grids.Length ? int.Parse(grids[teamOrder - 1]) : -1;
	}

	/// <summary>
	/// The grid, or when a unit already stands there (a pet kept its place from the last screen),
	/// the free grid fewest steps from it (the lowest number of equal ones).
	/// </summary>
	int freeGrid(int gridNum, List<int> taken)
	{
		int best = gridNum;
		int bestSteps = int.MaxValue;
		foreach (Grid grid in ApplicationBase.GetGrids()) {
			if (grid.pet != null || taken.Contains(grid.gridNum)) continue;
			int steps = Mathf.Max(Mathf.Abs(grid.gridNum / Defines.BoardColumns - gridNum / Defines.BoardColumns),
				Mathf.Abs(grid.gridNum % Defines.BoardColumns - gridNum % Defines.BoardColumns));
			if (steps < bestSteps) {
				best = grid.gridNum;
				bestSteps = steps;
			}
		}
		return best;
	}

	public List<PetInformation> screenMonsters()
	{
		List<PetInformation> list = new List<PetInformation>();
		List<int> taken = new List<int>();
		List<SystemStruct.StageAreaMonsterAndDropItem> monsters = SystemConfig.StageMonsterAndDropItem[currentScreen.ToString()] as List<SystemStruct.StageAreaMonsterAndDropItem>;
		if (monsters == null) {
			return list;
		}
		for (int i = 0; i < monsters.Count; i++) {
			SystemStruct.StageAreaMonsterAndDropItem item = monsters[i];
			PetInformation info = converter.getMonsterInfo(item.monster_id);
			info.initStation = freeGrid(int.Parse(item.monster_pos_limit), taken);
			taken.Add(info.initStation);
			info.teamOrder = i + 1;
			// Monsters have no owned-pet id; each gets its own, so the death checks tell them apart.
			info.AutoPetId = -(currentScreen * 100 + i + 1);
			info.monsterDrop = converter.convert2MonsterDrop(item);
			list.Add(info);
		}
		return list;
	}
}

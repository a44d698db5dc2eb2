using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battlefield of a stage: the board's grids ("grid0".."grid15", made on waking) and the
/// stage's screens, one after another, from SystemConfig.StageArea (LoadData.LoadStageEntry
/// filled it). It builds the PetInformations of the player's team (PlayerConfig.FightList) and
/// of the current screen's monsters (SystemConfig.StageMonsterAndDropItem, keyed by the screen's
/// index): a monster stands on the grid of its monster_pos_limit (or the free grid nearest it) and
/// drops what the entry rolled. It brings in the stage's weathers and each screen's special events.
/// A fight against another player's team (the guild war's PVE, the PvP ladder) has no stage: one
/// plain screen, on which that team (PlayerConfig.Player2FightList) stands mirrored on the left.
/// </summary>
public class Cloud : MonoBehaviour
{
	public static Cloud instance;

	public int currentScreen;
	Converter converter = new Converter();
	List<AbstractSpecialEvent> events = new List<AbstractSpecialEvent>();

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
		if (isVersus()) {
			return new SystemStruct.StageArea() { area_pos = "1", is_boss_area = "0", is_init = "1", special_events = "0", pet_pos_limit = "0" };
		}
		return SystemConfig.StageArea[currentScreen];
	}

	/// <summary>The fight is against another player's team, not a stage's monsters.</summary>
	public static bool isVersus()
	{
		return UIClass.GameMethod == SystemStruct.GameMethod.Pve || UIClass.GameMethod == SystemStruct.GameMethod.Pvp;
	}

	public bool isBossLevel()
	{
		return subLevelInformation().is_boss_area == "1";
	}

	/// <summary>The screen's monsters hold a boss (monster_size 2).</summary>
	public bool screenHasBoss()
	{
		List<SystemStruct.StageAreaMonsterAndDropItem> monsters = SystemConfig.StageMonsterAndDropItem[currentScreen.ToString()] as List<SystemStruct.StageAreaMonsterAndDropItem>;
		if (monsters != null) {
			foreach (SystemStruct.StageAreaMonsterAndDropItem item in monsters) {
				if (HashCenter.monster(item.monster_id).monster_size == "2") return true;
			}
		}
		return false;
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
		return !isVersus() && currentScreen + 1 < SystemConfig.StageArea.Count;
	}

	/// <summary>The stage's weathers (its entry's weather list) come over the battlefield.</summary>
	public void addStageWeathers()
	{
		if (isVersus()) return;
		foreach (string id in SystemConfig.StageWeatherList) {
			addWeather(id);
		}
	}

	/// <summary>A weather of the weather table joins the battle (PetManager's round starts and the WeatherController).</summary>
	public AbstractWeather addWeather(string weatherID)
	{
		GameObject go = new GameObject("weather" + weatherID);
		go.transform.parent = transform;
		StageWeather weather = go.AddComponent<StageWeather>();
		weather.mAttribute = converter.convert2WeatherAtt((SystemStruct.Weather)SystemConfig.WeatherTable[weatherID]);
		ApplicationBase.GetPetManager().addWeather(weather);
		GameController.instance.gameManager.weatherController.add(weather);
		return weather;
	}

	/// <summary>
	/// The current screen's special events (its special_event_pos_limit: [event id, grid] each)
	/// wait to come in after its units; those of the screen before that nobody set off go.
	/// </summary>
	public void addScreenEvents()
	{
		foreach (AbstractSpecialEvent e in events) {
			if (e != null) Destroy(e.gameObject);
		}
		events.Clear();
		System.Collections.ArrayList limits = subLevelInformation().special_event_pos_limit;
		if (limits == null) {
			return;
		}
		foreach (string[] e in limits) {
			ApplicationBase.GetPetManager().addEventAdmission(addEvent(e[0], int.Parse(e[1])));
		}
	}

	/// <summary>A special event of the event table on a grid of the board.</summary>
	public AbstractSpecialEvent addEvent(string eventID, int gridNum)
	{
		SystemStruct.SpecialEvent row = (SystemStruct.SpecialEvent)SystemConfig.SpecialEventTable[eventID];
		GameObject go = ResourceCenter.create("specialEvent" + row.Type, "event" + eventID);
		go.transform.parent = transform;
		StageEvent e = go.AddComponent<StageEvent>();
		e.mAttribute = converter.convert2EventAttribute(row);
		e.grid = ApplicationBase.GetGrid(gridNum);
		events.Add(e);
		return e;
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
		if (isVersus()) {
			foreach (PlayerStruct.Fight fight in PlayerConfig.Player2FightList) {
				list.Add(converter.convert2MonsterInfoPVP(fight));
			}
			return list;
		}
		List<int> taken = new List<int>();
		List<SystemStruct.StageAreaMonsterAndDropItem> monsters = SystemConfig.StageMonsterAndDropItem[currentScreen.ToString()] as List<SystemStruct.StageAreaMonsterAndDropItem>;
		if (monsters == null) {
			return list;
		}
		for (int i = 0; i < monsters.Count; i++) {
			SystemStruct.StageAreaMonsterAndDropItem item = monsters[i];
			PetInformation info = converter.getMonsterInfo(item.monster_id);
			info.initStation = freeGrid(int.Parse(item.monster_pos_limit), taken);
			// A boss (monster_size 2) takes its whole footprint.
			taken.AddRange(ApplicationBase.analysis.footprint(info.initStation, info.staticAttribute.monsterTable.monster_size == "2" ? 2 : 1));
			info.teamOrder = i + 1;
			// Monsters have no owned-pet id; each gets its own, so the death checks tell them apart.
			info.AutoPetId = -(currentScreen * 100 + i + 1);
			info.monsterDrop = converter.convert2MonsterDrop(item);
			list.Add(info);
		}
		return list;
	}
}

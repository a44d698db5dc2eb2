using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The battle's controller in the Fight scene (instance is null outside a battle). pvpConnect is
/// the PvP ladder's link to the other player, null in other fights. It runs the battle: PetManager
/// never sequences itself, so the loop here starts each phase of PetManager in order and polls
/// its is...Finish / is...Empty checks before the next: the units enter, then the rounds
/// alternate (the player's side, then the monsters'), each one weather, states, skills, the
/// move, the special events set off, the attacks (defender by defender: each attacker winds up,
/// the blows land), deaths, drops and the end checks; a cleared screen (a boss screen: its boss
/// dead) brings the next one, the last one the win. In the PvP ladder (FightMode PVP) the other
/// player's team stands for the monsters: whoever PvpConfig.Ahead names plays first, and each of
/// the other player's rounds comes through pvpConnect (PvpPetManager plays its commands).
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController instance;

	public EGameState GameState;
	public PvpConnect pvpConnect;

	public EFightMode FightMode = EFightMode.PVE;
	public GameManager gameManager;
	/// <summary>The AI moves the player's pets (the auto-fight button).</summary>
	public bool enableAutoFight;
	/// <summary>The player's side has the round (else the monsters').</summary>
	public bool isPetControl;
	/// <summary>The player may move a pet now.</summary>
	public bool controlPower;
	/// <summary>A PvP catch-up or replay is running: animations are skipped.</summary>
	public bool isDataSynchroning;
	/// <summary>A finger drags a pet.</summary>
	public bool isTouching;

	PetManager manager;
	/// <summary>The last end check brought the next screen: the rounds start again with the player's.</summary>
	bool isNewScreen;
	/// <summary>The battle's start, in battle time (a star condition counts from it).</summary>
	float startTime;

	void Awake()
	{
		instance = this;
		if (UIClass.GameMethod == SystemStruct.GameMethod.Pvp) {
			FightMode = EFightMode.PVP;
		} else if (UIClass.GameMethod != SystemStruct.GameMethod.Pve) {
			FightMode = EFightMode.STAGE;
		}
		// The Main city opens, on the way back, what the fight's mode asks for.
		UIClass.LoginScene = "fight";
	}

	void Start()
	{
		StartCoroutine(battle());
	}

	/// <summary>The link to the other player of a PvP battle; a stage battle has none.</summary>
	public void initNet()
	{
		if (FightMode == EFightMode.PVP) {
			pvpConnect = new PvpConnect();
		}
	}

	/// <summary>Ends the battle and lets go of its state.</summary>
	public void releaseGame()
	{
		GameState = EGameState.GameOver;
		StopAllCoroutines();
		ApplicationBase.release();
	}

	IEnumerator battle()
	{
		GameState = EGameState.Playing;
		Video.instance.clear();
		CommunicationBossWar.instance.totalDamage = 0;
		TimeScaleState.GetInstance().changeState(UIClass.TimeScale);
		if (Cloud.instance.isBossLevel()) {
			MusicController.Instance.PlayBoss(UIClass.CurrentStageID.ToString());
		} else {
			MusicController.Instance.PlayFight(UIClass.CurrentStageID.ToString());
		}

		startTime = Time.time;
		gameManager = new GameManager();
		manager = FightMode == EFightMode.PVP ? new PvpPetManager() : new PetManager();
		gameManager.petManager = manager;
		ApplicationBase.SetPetManager(manager);

		manager.createPets(Cloud.instance.playerPets());
		manager.createPets(Cloud.instance.screenMonsters());
		Cloud.instance.addStageWeathers();
		Cloud.instance.addScreenEvents();
		yield return StartCoroutine(admission());

		bool[] sides = FightMode == EFightMode.PVP && PvpConfig.Ahead == 0 ? new bool[] { false, true } : new bool[] { true, false };
		while (GameState != EGameState.GameOver) {
			bool newScreen = false;
			foreach (bool player in sides) {
				int screen = Cloud.instance.currentScreen;
				yield return StartCoroutine(sideRound(player));
				newScreen = Cloud.instance.currentScreen != screen;
				if (GameState == EGameState.GameOver || newScreen) break;
			}
			manager.RoundCount++;
		}
	}

	/// <summary>The units waiting to enter come in, one after another as PetManager orders them.</summary>
	IEnumerator admission()
	{
		// One frame first, for the new units' Start; then the weathers take in the new units.
		yield return null;
		gameManager.weatherController.updateWeather();
		manager.admissionAnimation();
		while (!manager.isAdmissionFinish()) yield return null;
		// The screen's story (type 1) plays before its rounds; the battle goes on in its callback.
		bool storyEnd = false;
		if (StoryController.Instance.CheckStory(1, "-1", () => storyEnd = true))
			while (!storyEnd) yield return null;
	}

	IEnumerator sideRound(bool player)
	{
		isPetControl = player;
		if (player) {
			manager.petRoundStart();
		} else {
			manager.monsterRoundStart();
			if (pvpConnect != null) {
				// The other player's round: its skills play now, its move in the move phase.
				pvpConnect.waitRoundData();
				while (!pvpConnect.isRoundReady) yield return null;
				pvpConnect.playSkills();
			}
		}

		yield return StartCoroutine(weatherPhase());
		yield return StartCoroutine(buffPhase());
		yield return StartCoroutine(skillPhase());
		yield return StartCoroutine(endCheck());
		if (GameState == EGameState.GameOver || isNewScreen) yield break;

		controlPower = player;
		manager.transitToMovePhase();
		if (pvpConnect != null && !player) {
			pvpConnect.playMove();
		}
		while (!manager.isMoveFinish() && !(pvpConnect != null && !player && pvpConnect.isMoveLost)) yield return null;
		controlPower = false;
		// A skill launched from a head during the move plays out before the round goes on.
		while (!manager.isSkillEmpty()) yield return null;
		gameManager.weatherController.updateWeather();
		yield return StartCoroutine(buffPhase());
		yield return StartCoroutine(eventPhase());

		manager.transitToAttackPhase();
		yield return StartCoroutine(attackPhase());
		yield return StartCoroutine(endCheck());
	}

	IEnumerator weatherPhase() { return queuePhase(manager.isWeatherEmpty, manager.weatherMoveNext, manager.IsCurrentWeatherFinish); }
	IEnumerator buffPhase() { return queuePhase(manager.isBuffEmpty, manager.buffMoveNext, manager.IsCurrentBuffFinish); }
	IEnumerator eventPhase() { return queuePhase(manager.isEventEmpty, manager.eventMoveNext, manager.IsCurrentEventFinish); }

	/// <summary>The queue's items in turn, each played out before the next.</summary>
	IEnumerator queuePhase(Func<bool> isEmpty, Action moveNext, Func<bool> isFinish)
	{
		while (!isEmpty()) {
			moveNext();
			while (!isFinish()) yield return null;
		}
	}

	IEnumerator skillPhase()
	{
		while (!manager.isSkillEmpty()) {
			manager.skillMoveNext();
			while (!manager.IsCurrentSkillFinish) yield return null;
			yield return StartCoroutine(buffPhase());
		}
	}

	/// <summary>Each defender in turn: its attackers wind up one by one, then their blows land; then the boss targets.</summary>
	IEnumerator attackPhase()
	{
		while (!manager.isBeAttackerEmpty()) {
			while (!manager.isPrepareAttackerEmpty()) {
				manager.prepareAttackerMoveNext();
				while (!manager.IsCurrentPrepareAttackerFinish) yield return null;
			}
			manager.attackingStart();
			while (!manager.isCurrentAttackFinish()) yield return null;
			yield return StartCoroutine(buffPhase());
			manager.beAttackerMoveNext();
		}
		if (!manager.isBeBossAttackerEmpty()) {
			manager.bossAttackStart();
			while (!manager.checkIsBeBossAttackerEmpty()) yield return null;
		}
	}

	/// <summary>
	/// After the deaths and drops: all the player's pets dead is a defeat; all the monsters dead
	/// brings the next screen, or after the last one the win.
	/// </summary>
	IEnumerator endCheck()
	{
		isNewScreen = false;
		while (!manager.deathFinish()) yield return null;
		yield return StartCoroutine(buffPhase());
		while (!manager.isDropEmpty()) yield return null;

		if (manager.isPetAllDeath()) {
			GameState = EGameState.GameOver;
			fightLose();
		} else if (manager.isMonsterAllDeath() || isBossDown()) {
			if (Cloud.instance.hasNextScreen()) {
				Cloud.instance.nextScreen();
				isNewScreen = true;
				manager.RestorePetPosition(Cloud.instance.subLevelInformation().is_init == "1");
				manager.createPets(Cloud.instance.screenMonsters());
				Cloud.instance.addScreenEvents();
				yield return StartCoroutine(admission());
			} else {
				GameState = EGameState.GameOver;
				manager.winAnimation();
				while (!manager.isWinFinish()) yield return null;
				fightWin();
			}
		}
	}

	/// <summary>A boss screen is cleared when its boss is dead, whoever else is left.</summary>
	bool isBossDown()
	{
		if (!Cloud.instance.isBossLevel() || !Cloud.instance.screenHasBoss()) return false;
		foreach (Pet monster in manager.getMonsters()) {
			if (monster.isBoss()) return false;
		}
		return true;
	}

	/// <summary>
	/// A won battle, after the win animation. The stage's stars (a map stage's: its star
	/// conditions), the coins and experience of the monsters killed (each level's need reached
	/// raises the level), a map stage's first clear's diamonds (its map's bonus_amount) and the
	/// drops the entry rolled go to the player, a map stage into the stage history with its stars;
	/// then the result screen shows them and offers the map's next stage.
	/// </summary>
	public void fightWin()
	{
		TimeScaleState.GetInstance().changeState(1f);
		bool mapStage = UIClass.GameMethod == SystemStruct.GameMethod.Stage || UIClass.GameMethod == SystemStruct.GameMethod.Boss;
		int stars = mapStage ? starMask() : 0;
		int preExp = int.Parse(PlayerConfig.UserBasic.current_exp);
		int exp = GameUIController.instance.exp;
		PlayerConfig.UserBasic.user_coins = (int.Parse(PlayerConfig.UserBasic.user_coins) + GameUIController.instance.coins).ToString();
		addExp(exp);
		if (mapStage) {
			if (UIClass.CurrentStageFirstClear) {
				SystemStruct.Stage stage = (SystemStruct.Stage)SystemConfig.StageList[UIClass.CurrentStageID.ToString()];
				UIClass.CurrentStageClearDiamondNum = int.Parse(((SystemStruct.World)SystemConfig.WorldTable[stage.map_id]).bonus_amount);
				PlayerConfig.UserBasic.user_diamond = (int.Parse(PlayerConfig.UserBasic.user_diamond) + UIClass.CurrentStageClearDiamondNum).ToString();
			}
			LoadData.LoadStageHistoryAddPlus(UIClass.CurrentStageID.ToString(), stars.ToString());
		}
		LoadData.ClearStageAddRes();

		GameObject result = NGUITools.AddChild(GameUIController.instance.gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("UIFightWin") as GameObject);
		UIFightWin win = result.GetComponent<UIFightWin>();
		win.nextStageID = mapStage ? nextStage() : "0";
		win.ShowWin(preExp, exp, stars);
	}

	/// <summary>
	/// The stars won, one bit a star (1, 2, 4) whose condition holds: type 1 the win, type 2 no
	/// pet of the team lost, type 3 the win within param seconds of battle time.
	/// </summary>
	public int starMask()
	{
		SystemStruct.StageStar row = (SystemStruct.StageStar)SystemConfig.StageStarTable[UIClass.CurrentStageID.ToString()];
		string[][] conditions = {
			new string[] { row.star_1_type, row.star_1_param },
			new string[] { row.star_2_type, row.star_2_param },
			new string[] { row.star_3_type, row.star_3_param }
		};
		int mask = 0;
		for (int i = 0; i < conditions.Length; i++) {
			if (holds(conditions[i][0], conditions[i][1])) mask |= 1 << i;
		}
		return mask;
	}

	bool holds(string type, string param)
	{
		switch (type) {
		case "1":
			return true;
		case "2":
			foreach (PlayerStruct.Fight fight in PlayerConfig.FightList) {
				if (!manager.getPets().Exists(p => p.mAttribute.AutoPetId == int.Parse(fight.autoPetID))) return false;
			}
			return true;
		case "3":
			return Time.time - startTime <= float.Parse(param);
		}
		return false;
	}

	/// <summary>The experience added: each time it reaches the level's need (a level above it in the table), the level rises.</summary>
	static void addExp(int exp)
	{
		int level = int.Parse(PlayerConfig.UserBasic.user_level);
		int current = int.Parse(PlayerConfig.UserBasic.current_exp) + exp;
		while (SystemConfig.PlayerLevelTable.ContainsKey((level + 1).ToString())) {
			int need = int.Parse(((SystemStruct.UserLevelProperty)SystemConfig.PlayerLevelTable[level.ToString()]).UpgradeNeedExp);
			if (current < need) break;
			current -= need;
			level++;
		}
		PlayerConfig.UserBasic.user_level = level.ToString();
		PlayerConfig.UserBasic.current_exp = current.ToString();
	}

	/// <summary>The stage of the same map that opens after this one (its pre_stage), "0" for none.</summary>
	static string nextStage()
	{
		string id = UIClass.CurrentStageID.ToString();
		string map = ((SystemStruct.Stage)SystemConfig.StageList[id]).map_id;
		foreach (SystemStruct.Stage stage in SystemConfig.StageList.Values) {
			if (stage.pre_stage == id && stage.map_id == map) return stage.stage_id;
		}
		return "0";
	}

	/// <summary>A lost battle: the boss challenge shows its result (BossBalance); every other one goes back to the Main city.</summary>
	public void fightLose()
	{
		if (UIClass.GameMethod == SystemStruct.GameMethod.BossAndRandom) {
			TimeScaleState.GetInstance().changeState(1f);
			new BossBalance().balance(3);
			return;
		}
		backToMain();
	}

	void backToMain()
	{
		TimeScaleState.GetInstance().changeState(1f);
		UIClass.LoadingClose(1);
	}

	/// <summary>The PvP link's request for the other player's round, here so that a failed request's retry restarts it by name.</summary>
	IEnumerator pvpRound()
	{
		yield return StartCoroutine(pvpConnect.roundData());
	}
}

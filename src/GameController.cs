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
/// dead) brings the next one, the last one the win.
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

	void Awake()
	{
		instance = this;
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

		gameManager = new GameManager();
		manager = new PetManager();
		gameManager.petManager = manager;
		ApplicationBase.SetPetManager(manager);

		manager.createPets(Cloud.instance.playerPets());
		manager.createPets(Cloud.instance.screenMonsters());
		Cloud.instance.addStageWeathers();
		Cloud.instance.addScreenEvents();
		yield return StartCoroutine(admission());

		while (GameState != EGameState.GameOver) {
			bool newScreen = false;
			foreach (bool player in new bool[] { true, false }) {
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
	}

	IEnumerator sideRound(bool player)
	{
		isPetControl = player;
		if (player) {
			manager.petRoundStart();
		} else {
			manager.monsterRoundStart();
		}

		yield return StartCoroutine(weatherPhase());
		yield return StartCoroutine(buffPhase());
		yield return StartCoroutine(skillPhase());
		yield return StartCoroutine(endCheck());
		if (GameState == EGameState.GameOver || isNewScreen) yield break;

		controlPower = player;
		manager.transitToMovePhase();
		while (!manager.isMoveFinish()) yield return null;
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

	IEnumerator weatherPhase()
	{
		while (!manager.isWeatherEmpty()) {
			manager.weatherMoveNext();
			while (!manager.IsCurrentWeatherFinish()) yield return null;
		}
	}

	IEnumerator buffPhase()
	{
		while (!manager.isBuffEmpty()) {
			manager.buffMoveNext();
			while (!manager.IsCurrentBuffFinish()) yield return null;
		}
	}

	IEnumerator eventPhase()
	{
		while (!manager.isEventEmpty()) {
			manager.eventMoveNext();
			while (!manager.IsCurrentEventFinish()) yield return null;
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
	/// A won battle, after the win animation. Seam for step 14 (the result screen): the result
	/// (UIFightWin.ShowWin with the stage's stars, exp and drops) goes here; until then a win goes
	/// back to the Main city as a defeat does.
	/// </summary>
	public void fightWin()
	{
		backToMain();
	}

	/// <summary>A lost battle: back to the Main city.</summary>
	public void fightLose()
	{
		backToMain();
	}

	void backToMain()
	{
		TimeScaleState.GetInstance().changeState(1f);
		UIClass.LoadingClose(1);
	}
}

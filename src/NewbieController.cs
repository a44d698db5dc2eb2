using UnityEngine;

/// <summary>
/// The tutorial driver of a new player (added to the UIGlobleController object while the
/// player's newbie_state is under 14; it stays across scenes). Step is the tutorial step, the
/// newbie_state that the server keeps; localStep the part of it now shown (a
/// SystemStruct.NewbieState of Steps); FightStep the step last reported to the server.
/// Callback() ends the part shown and reports a new step; the next frame hands the next part to
/// the screen that shows it. A part whose screen is not there yet waits for it; a part that no
/// screen shows is passed.
/// </summary>
public class NewbieController : MonoBehaviour
{
	public static NewbieController Instance;

	public int Step;
	public int localStep;
	public int FightStep;

	/// <summary>
	/// The parts of each step. Steps 2 and 3 are the earlier first battles that LoginController
	/// still enters for them (NewbieStageList[0] and [1]); step 5 is the first battle: its story,
	/// which waits for the Fight scene, then the battle's own parts, which no screen of the game
	/// shows yet; the parts from step 6 on are the Main city's. Reaching step 15 ends the tutorial
	/// for the server, and its last hand ends it here.
	/// </summary>
	static readonly SystemStruct.NewbieState[][] Steps = {
		new [] { SystemStruct.NewbieState.PlayMovie, SystemStruct.NewbieState.Play4Pic1 },
		new [] { SystemStruct.NewbieState.SelectSex },
		new SystemStruct.NewbieState[0],
		new SystemStruct.NewbieState[0],
		new [] { SystemStruct.NewbieState.Play4Pic2, SystemStruct.NewbieState.SelectCaptain },
		new [] { SystemStruct.NewbieState.PlayStory2, SystemStruct.NewbieState.AlertTips, SystemStruct.NewbieState.ForcedMove,
			SystemStruct.NewbieState.ForcedEnemyMove, SystemStruct.NewbieState.ForcedMove1, SystemStruct.NewbieState.AlertTipsDoubleClick,
			SystemStruct.NewbieState.DoubleClick, SystemStruct.NewbieState.ForcedEnemyMove1, SystemStruct.NewbieState.FreeMove },
		new [] { SystemStruct.NewbieState.OpenMap },
		new [] { SystemStruct.NewbieState.PlayStory6, SystemStruct.NewbieState.OpenAward, SystemStruct.NewbieState.CloseAward, SystemStruct.NewbieState.ForcedExitAward },
		new [] { SystemStruct.NewbieState.OpenGenaku, SystemStruct.NewbieState.SelectHaLuo, SystemStruct.NewbieState.ChangePageToPetTeam, SystemStruct.NewbieState.ForcedExitGenaku },
		new SystemStruct.NewbieState[0],
		new [] { SystemStruct.NewbieState.OpenLottery, SystemStruct.NewbieState.DiamondSingel },
		new [] { SystemStruct.NewbieState.OpenAct },
		new SystemStruct.NewbieState[0],
		new SystemStruct.NewbieState[0],
		new SystemStruct.NewbieState[0],
		new [] { SystemStruct.NewbieState.BuyEnery },
	};

	/// <summary>The tutorial's stories: PlayStory1 plays story 1 of Data/Story.xml, and so on.</summary>
	static readonly SystemStruct.NewbieState[] Stories = {
		SystemStruct.NewbieState.PlayStory1, SystemStruct.NewbieState.PlayStory2, SystemStruct.NewbieState.PlayStory3,
		SystemStruct.NewbieState.PlayStory4, SystemStruct.NewbieState.PlayStory5, SystemStruct.NewbieState.PlayStory6,
		SystemStruct.NewbieState.PlayStory7
	};

	bool waiting;

	void Awake()
	{
		// A login again (after a server error) starts a new driver in place of the old one.
		if (Instance != null)
			Destroy(Instance);
		Instance = this;
		DontDestroyOnLoad(gameObject);
		Step = PlayerConfig.UserBasic.newbie_state;
		localStep = -1;
		FightStep = Step;
	}

	void Start()
	{
		// A new player starts here; from a later step the login takes the player on (the
		// create-role panel, a battle or the Main city), and its screen calls Callback.
		if (Step == 0)
			Callback();
	}

	/// <summary>The next part is handed on the next frame, once the scene's screens have started.</summary>
	void Update()
	{
		if (waiting)
			Hand();
	}

	/// <summary>Ends the part shown. A part not handed yet is not ended: it still waits for its screen.</summary>
	public void Callback()
	{
		if (!waiting && Next())
			waiting = true;
	}

	/// <summary>
	/// Moves to the next part, past the steps without parts; the step it lands in is kept as
	/// newbie_state and reported once.
	/// </summary>
	bool Next()
	{
		int from = Step;
		localStep++;
		while (localStep >= Steps[Step].Length)
		{
			if (Step == Steps.Length - 1)
			{
				End();
				return false;
			}
			Step++;
			localStep = 0;
		}
		if (Step != from)
		{
			PlayerConfig.UserBasic.newbie_state = Step;
			MusicController.Instance.CallNewbieStepBack(Step.ToString());
		}
		return true;
	}

	/// <summary>Hands the part to the screen that shows it, or waits while that screen is not there.</summary>
	void Hand()
	{
		SystemStruct.NewbieState state = Steps[Step][localStep];
		waiting = false;
		switch (state)
		{
			case SystemStruct.NewbieState.PlayMovie:
			case SystemStruct.NewbieState.SelectSex:
			case SystemStruct.NewbieState.SelectCaptain:
			case SystemStruct.NewbieState.StartStage1:
				if (LoginController.instance == null)
					waiting = true;
				else
					LoginController.instance.PlayController(state);
				break;
			case SystemStruct.NewbieState.Play4Pic1:
			case SystemStruct.NewbieState.Play4Pic2:
			case SystemStruct.NewbieState.Play4Pic3:
				if (FourPicContoller.Instance == null || !FourPicContoller.Instance.Play(state))
					waiting = true;
				break;
			case SystemStruct.NewbieState.OpenAct:
			case SystemStruct.NewbieState.OpenMap:
			case SystemStruct.NewbieState.OpenAward:
			case SystemStruct.NewbieState.CloseAward:
			case SystemStruct.NewbieState.OpenGenaku:
			case SystemStruct.NewbieState.OpenLottery:
			case SystemStruct.NewbieState.ForcedExitGenaku:
			case SystemStruct.NewbieState.ForcedExitAward:
			case SystemStruct.NewbieState.BuyEnery:
				if (MainSceneContoller.Instance == null)
					waiting = true;
				else
					MainSceneContoller.Instance.MainNewGuide(state);
				break;
			case SystemStruct.NewbieState.SelectHaLuo:
			case SystemStruct.NewbieState.ChangePageToPetTeam:
				if (UIPetListPanelControlls.Instance == null)
					waiting = true;
				else
					UIPetListPanelControlls.Instance.MainNewGuide(state);
				break;
			case SystemStruct.NewbieState.DiamondSingel:
				if (LotteryController.Instance == null)
					waiting = true;
				else
					LotteryController.Instance.LottoerTutorialStepShow(state);
				break;
			default:
				int story = System.Array.IndexOf(Stories, state) + 1;
				if (story == 0)
					Callback();
				else if (StoryController.Instance == null || !StoryController.Instance.PlayerStory(story))
					waiting = true;
				break;
		}
		if (!waiting && Step == Steps.Length - 1 && localStep == Steps[Step].Length - 1)
			End();
	}

	void End()
	{
		Instance = null;
		Destroy(this);
	}
}

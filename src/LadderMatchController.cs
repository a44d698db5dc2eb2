using UnityEngine;

/// <summary>
/// The PvP ladder's match screen (the arena, BattleFrame; Instance while it is open) and its close
/// button. Btn_match looks for an opponent (MusicController.JoinPvpGame), one search at a time
/// (UIClass.LadderPPing); once the match is made (UIClass.LadderPPStationDone) lblCount counts
/// UIClass.LadderPPCountValue seconds down and the fight begins (MusicController.PvpReadyOk).
/// Btn_rule opens the ladder's rules (TianTiShow).
/// </summary>
public class LadderMatchController : MonoBehaviour
{
	public static LadderMatchController Instance;

	public UIEventListener Btn_close;
	public UIEventListener Btn_match;
	public UIEventListener Btn_rule;
	public UILabel lblCount;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		Btn_match.onClick = Match;
		Btn_rule.onClick = ShowRule;
	}

	void ShowRule(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("TianTiShow") as GameObject);
	}

	void Match(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		if (UIClass.LadderPPing)
			return;
		UIClass.LadderPPing = true;
		MusicController.Instance.JoinPvpGame();
	}

	void Update()
	{
		if (UIClass.LadderPPStationDone) {
			UIClass.LadderPPStationDone = false;
			InvokeRepeating("CountDown", 0f, 1f);
		}
	}

	void CountDown()
	{
		lblCount.text = UIClass.LadderPPCountValue.ToString();
		if (UIClass.LadderPPCountValue == 0) {
			CancelInvoke("CountDown");
			MusicController.Instance.PvpReadyOk();
			return;
		}
		UIClass.LadderPPCountValue--;
	}
}

using UnityEngine;

/// <summary>
/// The online reward panel (bundle asset OnlineAwardPanel, opened by the Main city's
/// btnOnlineBouns): its button claims the reward once the Main city counts its wait as over.
/// </summary>
public class OnlineAwardControlls : MonoBehaviour
{
	public static OnlineAwardControlls Instance;

	public UIEventListener btnGet;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		btnGet.onClick = GetAward;
		ReFresh();
	}

	void GetAward(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		if (MainSceneContoller.Instance.isCanGetOnlineBouns)
		{
			MainSceneContoller.Instance.Getzaixianjiangli();
		}
	}

	/// <summary>The claim button stays while a reward is left today (a wait above 0).</summary>
	public void ReFresh()
	{
		NGUITools.SetActive(btnGet.gameObject, int.Parse(PlayerConfig.UserBasic.Online) > 0);
	}
}

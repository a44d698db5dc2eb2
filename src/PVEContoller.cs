using UnityEngine;

/// <summary>
/// The PVE screen (Instance while it is open): its close button, and the team it fights with, the
/// squad last chosen in the team editor (PlayerPrefs user id + "PVESElectTeamNO", from 0).
/// </summary>
public class PVEContoller : MonoBehaviour
{
	public static PVEContoller Instance;

	public UIEventListener btnClose;

	void Awake()
	{
		Instance = this;
	}

	public void BindDefaultTeamInfo()
	{
		LoadData.InitFightTeamPropertyList(PlayerPrefs.GetInt(PlayerConfig.UserBasic.user_id + "PVESElectTeamNO", 0) + 1);
	}
}

using UnityEngine;

/// <summary>
/// The player's own info panel that the Main city's btnPlayerInfo opens (bundle asset
/// PlayerInfo): nickname, id, level, experience toward the next level (as the result screen shows
/// it) and VIP level, from PlayerConfig.UserBasic.
/// </summary>
public class PlayerInfoControlls : MonoBehaviour
{
	public UILabel lblName;
	public UILabel lblID;
	public UILabel lblLevel;
	public UILabel lblExp;
	public UILabel lblVip;

	void Start()
	{
		lblName.text = PlayerConfig.UserBasic.nickname;
		lblID.text = PlayerConfig.UserBasic.user_id;
		lblLevel.text = PlayerConfig.UserBasic.user_level;
		SystemStruct.UserLevelProperty level = (SystemStruct.UserLevelProperty)SystemConfig.PlayerLevelTable[PlayerConfig.UserBasic.user_level];
		lblExp.text = PlayerConfig.UserBasic.current_exp + "/" + level.UpgradeNeedExp;
		lblVip.text = PlayerConfig.UserBasic.vip_level;
	}
}

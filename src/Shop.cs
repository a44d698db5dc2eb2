using UnityEngine;

/// <summary>The shop panel (bundle asset Shop) with its VIP page (ShopVip).</summary>
public class Shop : MonoBehaviour
{
	/// <summary>
	/// After a purchase has arrived: the VIP page turns to the player's VIP level, which the
	/// purchase may have raised (level 0 shows level 1, as the page does when it opens).
	/// </summary>
	public void InitVip()
	{
		ShopVip page = GetComponent<ShopVip>();
		page.level = Mathf.Max(1, int.Parse(PlayerConfig.UserBasic.vip_level));
		page.RefreshBonusLabel();
	}
}

/*
 * Shows the boss challenge result screen. Only type 3 does anything: it opens GameUIBossBalance
 * with the damage and rank read fresh from the GameUIBoss component.
 */
using UnityEngine;
using Net = NetWorkCtrl;
/// <summary>
/// BOSS 挑战结果
/// </summary>
public class BossBalance
{
	GameUIBossBalance balanceUI;
    public BossBalance()
    { }

    public void balance(int type)
    {
        if (type == 3)
        {
            //自己失败显示界面
            balanceUI = GameUIBossBalance.show(type);
            balanceUI.selfDeath(uiboss.selfTotalDamage, uiboss.selfRankInformation);
		}
    }
    private GameUIBoss uiboss
    {
        get
        {
            return GameUIController.instance.UIBoss.GetComponent<GameUIBoss>();
        }
    }
}

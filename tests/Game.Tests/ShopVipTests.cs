/*
 * Opens the Shop on its VIP page and steps through levels with the next and previous buttons,
 * checking the level label, the recharge text and the privilege rows. The player's own level 1
 * comes first, so there is no previous button, and each level has its own number of rows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Shop's VIP page: the privileges of a VIP level, level by level.</summary>
public class ShopVipTests : GameTest
{
    static string[] Rows()
    {
        // Texts in hierarchy order, which is the order the rows are shown in.
        return Host.Find("itemParent").GetComponentsInChildren<ShopVipItem>().Select(r => r.infoLabel.text).ToArray();
    }

    [Fact]
    public void TheVipPageShowsThePlayersLevelThenTheOthers()
    {
        EnterMain();
        Host.Click("btnShop");
        // The page builds its rows after opening, so the test waits for all ten.
        Until(() => Rows().Length == 10);
        Assert.Equal("1", Text("levelLabel"));
        Assert.Equal("Recharge a total of 10 RMB to reach this VIP level", Text("NeedMoney"));
        Assert.Equal(new[] {
            "Buy arena challenges 6 times a day", "Buy coins 5 times a day", "Buy stamina 4 times a day", "Raid stages 10 times a day",
            "Stage EXP +5%", "Stage coins +5%", "Unlocks the level 1 black market", "Ship upgrade EXP +5%",
            "VIP gift pack: Lottery Ticket x1 a day", "Refresh the black market 2 times a day" }, Rows());
        Assert.False(Shows("vip_lastBtn"));

        Host.Click("vip_nextBtn");
        Until(() => Rows().Length == 12);
        Assert.Equal("2", Text("levelLabel"));
        Assert.Contains("Own up to 2 warships", Rows());
        Assert.Contains("Free lottery tickets every day: 1 free diamond draw a day", Rows());

        // a fraction prints as the share it is (0.15 is 15, not 15.000001)
        Host.Run(0.55f);
        Host.Click("vip_nextBtn");
        Until(() => Text("levelLabel") == "3" && Rows().Length == 12);
        Assert.Contains("Stage EXP +15%", Rows());

        Host.Run(0.55f);
        Host.Click("vip_lastBtn");
        Until(() => Text("levelLabel") == "2");
        Assert.Empty(Host.Errors);
    }
}

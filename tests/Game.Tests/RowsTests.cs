/*
 * Drives three panels through the shared GameTest host and checks what they bind: the pet property
 * panel opened from a hangar slot with its fates, the leaderboard's rows and the player's own row,
 * and the ladder rules window. Each test starts with EnterMain, clicks objects by name through
 * Host, polls with Until for results that arrive asynchronously, and ends by asserting that
 * Host.Errors is empty, so any error logged along the way fails the test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The panels that bind rows: the pet property panel and its fates, the leaderboard, the ladder rules.</summary>
public class RowsTests : GameTest
{
    [Fact]
    public void ThePetPropertyPanelShowsThePetAsTheHangarDoesAndItsFates()
    {
        // a third fate: Cloud with Lindy+, whom the player does not own
        string sys = File.ReadAllText(Path.Combine(Data, "system/sysdata.txt"));
        Answer("system/sysdata.txt", sys.Replace("[\"total\",\"338\"]", "[\"total\",\"339\"]").Replace("[\"cmd\",\"Resorigin\"]",
            "[\"3\",\"Healing Winds\",\"2\",\"Cloud with Lindy+: HP +100.\",\"10270\",\"10276\",\"0\",\"0\",[\"80004\"]]\n[\"cmd\",\"Resorigin\"]"));
        EnterMain();
        Until(() => Shows("100002"));
        Host.Click("100002");
        // The panel opens before its labels are filled, so the test waits for a non-empty name.
        Until(() => Shows("PetName") && Text("PetName").Length > 0);
        PetPropertyController panel = Host.Find("PetPropertyPanel(Clone)").GetComponent<PetPropertyController>();
        Assert.Equal(new[] { "Cloud", "12", "315", "1608" }, new[] { panel.lblName.text, panel.lblLevel.text, panel.lblAtk.text, panel.lblHp.text });
        Frienditemcontrolls[] fates = panel.FriendGrid.GetComponentsInChildren<Frienditemcontrolls>();
        Assert.Equal(new[] { "Harlo", "Lindy+" }, fates.Select(f => f.PetName.text));
        // The added fate's partner is not owned, and its IsHve object is the one that is active.
        Assert.Equal(new[] { false, true }, fates.Select(f => f.IsHve.activeSelf));
        // Opening the panel moves createParent to z 1000, and closing it puts it back at zero.
        Assert.Equal(new Vector3(0, 0, 1000), MainSceneContoller.Instance.createParent.transform.localPosition);

        Host.Click("btnClose");
        Assert.False(Shows("PetPropertyPanel(Clone)"));
        Assert.Equal(Vector3.zero, MainSceneContoller.Instance.createParent.transform.localPosition);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Looked up again on every call, so it returns the rows of a grid that has just been rebuilt.
    /// </summary>
    static TopShowItem[] Rows() { return Host.Find("Grid").GetComponentsInChildren<TopShowItem>(); }

    [Fact]
    public void TheLeaderboardPlacesItsRowsFromOneWithTheFirstPlayerAndTheOwnRow()
    {
        // The streak board reuses the rank data with one "420","1" pair changed to "420","0",
        // which gives the player a streak of 0.
        Answer("pvp/rank.top_streak.json", File.ReadAllText(Path.Combine(Data, "pvp/rank.json")).Replace("\"420\",\"1\"", "\"420\",\"0\""));
        EnterMain();
        Host.Click("btnTopShow");
        Until(() => Rows().Length == 5);
        // The first opening asks for the score board.
        Assert.Equal("top_score", Posted("/pvp/rank").Single()["act"]);
        Assert.Equal(new[] { "009_wenzi18", "009_wenzi17", "009_wenzi16", "009_shuzi_14", "009_shuzi_15" }, Rows().Select(r => r.number.spriteName));
        Assert.Equal(new[] { "Gold", "Silver", "Silver", "Bronze", "Bronze" }, Rows().Select(r => r.pvpTitle.text));
        Assert.Equal(new[] { "Oskar", "2600", "64%", "Gold" }, new[] { Text("player_name"), Text("player_jifen"), Text("player_shenglv"), Text("duanwei") });
        AllPaiHangBangItems mine = Host.Find("MyItem").GetComponent<AllPaiHangBangItems>();
        Assert.True(mine.IsYourself);
        Assert.Equal(new[] { "Mira", "420", "009_shuzi_12", "009_shuzi_11" }, new[] { mine.Pet_Name.text, mine.Pvp_Rank.text, mine.GeWei.spriteName, mine.ShiWei.spriteName });

        // a board of values: the player's own streak of 0 is unranked
        Host.Click("top_streak");
        // Switching boards posts again and rebuilds the grid, so the test waits for the second
        // post and for visible value labels.
        Until(() => Posted("/pvp/rank").Length == 2 && Rows().Length == 5 && Rows()[0].lblValue.gameObject.activeSelf);
        Assert.Equal(new[] { "9", "7", "6", "4", "2" }, Rows().Select(r => r.lblValue.text));
        // An unranked own row shows this configured text instead of a number and hides its digit
        // sprite.
        Assert.Equal(ChineseConfig.CompeteBeginTime[UIClass.LanguangType][2], mine.Pvp_Rank.text);
        Assert.False(mine.GeWei.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheLadderRulesOpenFromTheLadderAndClose()
    {
        EnterMain();
        Host.Click("jjcobj");
        Host.Click("Btn_rule");
        // ShowLbl5 appears only once the rule labels are built.
        Until(() => Shows("ShowLbl5"));
        Assert.Equal(ChineseConfig.PvpLbl[UIClass.LanguangType][0], Text("ShowLbl0"));
        Host.Click("betnexit");
        // Closing removes only the rules window; the ladder frame stays open.
        Assert.False(Shows("TianTiShow(Clone)"));
        Assert.True(Shows("BattleFrame(Clone)"));
        Assert.Empty(Host.Errors);
    }
}

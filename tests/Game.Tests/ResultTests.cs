/*
 * Plays real stages to reach the win screen, then checks what that screen shows and what the win
 * changes. Tests edit the default data either with Answer or with Edit, which rewrites the data
 * file on disk. FightStage then walks from the main city map into a stage and turns on auto-fight
 * at four times speed. Assertions read the UIFightWin component, the player's stored data and the
 * requests posted, and every test ends by asserting no errors were logged.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The result screen of a won stage: what the win brings, and replay, next stage and continue.</summary>
public class ResultTests : GameTest
{
    void Edit(string file, string from, string to)
    {
        string path = Path.Combine(Data, file);
        string text = File.ReadAllText(path);
        // Asserting the old text first makes a stale pattern fail; without it, Replace would
        // change nothing and the test would run on the default data.
        Assert.Contains(from, text);
        File.WriteAllText(path, text.Replace(from, to));
    }

    /// <summary>From the Main city's world map into a stage, with auto-fight on.</summary>
    void FightStage(string stage)
    {
        EnterMain();
        // Four times speed shortens the auto-fought battle.
        UIClass.TimeScale = 4f;
        Host.Click("fubenobj");
        Until(() => Shows(stage));
        Host.Click(stage);
        Until(() => Shows("UIActStagePanel(Clone)"));
        Host.Click("Btn_Fight");
        AutoFight();
    }

    static void AutoFight()
    {
        // The auto-fight button must exist in the Fight scene before it can be clicked.
        Until(() => Application.loadedLevelName == "Fight" && Shows("btnAutoFight"));
        Host.Click("btnAutoFight");
    }

    /// <summary>A stage of one screen: one weak guard that drops an Evolution Stone.</summary>
    const string Quick = "{\"error\":\"0\",\"hid\":\"h9\",\"area_list\":[[\"1\",\"0\",\"1\",\"0\",\"fight_bg_harbor\",\"0\",\"\"]],"
        + "\"monster\":[[\"31001\",\"Harbor Guard\",\"1\",\"1\",\"1\",\"0\",\"85\",\"85\",\"0\",\"1\",\"10\",\"50\",\"0\",\"0\",\"0\",\"40\",\"20\",\"0\",\"YZ_GW_101_STD\",\"0\",\"\"]],"
        + "\"area_monster\":[[[\"31001\",\"50001\",\"1\",\"4\"]]],\"weather\":[]}";

    static UIFightWin Win() { return Host.Find("UIFightWin(Clone)").GetComponent<UIFightWin>(); }

    [Fact]
    public void AFirstClearShowsItsBonusThenTheStarsNicknameExperienceCoinsLevelAndDropsFiveToAPage()
    {
        // 1187 not cleared yet; 45 experience short of level 13; six drops
        Answer("user/stage.json", "{\"error\":\"0\",\"list\":[],\"bonus\":[]}");
        // The third star's limit of 90 becomes 900, so a slow auto-fight still earns it.
        Edit("system/sysdata.txt", "[\"1187\",\"Win the stage\",\"1\",\"0\",\"Lose no pet\",\"2\",\"0\",\"Win within 90 seconds\",\"3\",\"90\"]",
            "[\"1187\",\"Win the stage\",\"1\",\"0\",\"Lose no pet\",\"2\",\"0\",\"Win within 90 seconds\",\"3\",\"900\"]");
        Edit("user/basic.json", "\"56000\",\"420\"", "\"56000\",\"2600\"");
        // Each of the two edits adds drops to a wave, for six drops in all.
        Edit("stage/entry.json", "[[\"31001\",\"50001\",\"1\",\"4\"],[\"31001\",\"0\",\"0\",\"8\"]]",
            "[[\"31001\",\"50001\",\"1\",\"4\"],[\"31001\",\"50002\",\"2\",\"8\"],[\"31001\",\"50003\",\"1\",\"12\"]]");
        Edit("stage/entry.json", "[[\"31002\",\"10275\",\"1\",\"4\"],[\"31001\",\"0\",\"0\",\"8\"]]",
            "[[\"31002\",\"10275\",\"1\",\"4\"],[\"31001\",\"50004\",\"1\",\"8\"],[\"31001\",\"50005\",\"3\",\"12\"]]");
        FightStage("1187");

        // The first-clear bonus comes before the result: three items, and diamonds go from 880 to
        // 883.
        Until(() => Shows("FinishStageBounsAlert(Clone)"), 90);
        Assert.Equal("x3", Text("lblCount"));
        Assert.Equal("883", PlayerConfig.UserBasic.user_diamond);
        Host.Click("btnOK");
        Until(() => Shows("getInfoPanel"));
        Assert.Equal("Mira", Text("lblUserNickName"));
        // five guards (40 coins, 20 experience each) and a gunner (50, 25): 2600 + 125 is level 13 and 85 of 2990
        Assert.Equal("+250", Text("lblmoney"));
        Assert.Equal("56250", PlayerConfig.UserBasic.user_coins);
        Assert.Equal("13", Text("lv"));
        Assert.Equal("85/2990", Text("lblNeedEXP"));
        // All three conditions held, so all three stars light.
        Assert.Equal(new[] { "Star1", "Star2", "Star3" }, Win().Stars.Where(s => s.activeSelf).Select(s => s.name));
        Assert.Equal("7", ((PlayerStruct.Stage)PlayerConfig.StageHistory["1187"]).stage_star);
        Assert.Equal("6", ((PlayerStruct.Item)PlayerConfig.UserItemList["50002"]).Amount);

        // six drops: two pages
        Assert.Equal(6, Win().getItemsPanel.GetComponentsInChildren<TipItem>().Length);
        Assert.True(Shows("btnRight") && !Shows("btnLeft"));
        Host.Click("btnRight");
        Host.Run(0.6f);
        Assert.True(Shows("btnLeft") && !Shows("btnRight"));
        // The panel slides left by one page of 500.
        Assert.Equal(-500f, Win().getItemsPanel.transform.localPosition.x);
        Host.Click("btnLeft");
        Host.Run(0.6f);
        Assert.True(Shows("btnRight") && !Shows("btnLeft"));

        // The level-up panel follows, with the new level and maximum energy.
        Until(() => Shows("UIUpdateLV(Clone)"));
        Assert.Equal("13", Text("lblLevel"));
        Assert.Equal("76", Text("lblMaxEnergy"));
        // closed, it plays the new level's story
        Host.Click("btnClose");
        Until(() => Shows("UIStory(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheStarsAreThoseWhoseConditionsHoldAndAStageClearedBeforeBringsNoBonus()
    {
        // star 2: within one second (missed); star 3: no pet lost
        Edit("system/sysdata.txt", "[\"1187\",\"Win the stage\",\"1\",\"0\",\"Lose no pet\",\"2\",\"0\",\"Win within 90 seconds\",\"3\",\"90\"]",
            "[\"1187\",\"Win the stage\",\"1\",\"0\",\"Win within a second\",\"3\",\"1\",\"Lose no pet\",\"2\",\"0\"]");
        // Stage 1187 is marked as cleared before, so no first-clear bonus comes.
        Edit("user/stage.json", "[\"1187\",\"7\",\"0\"]", "[\"1187\",\"3\",\"0\"]");
        Answer("stage/entry.json", Quick);
        FightStage("1187");
        Until(() => Shows("getInfoPanel"), 60);
        // No bonus alert shows, and the diamonds stay at 880.
        Assert.False(Shows("FinishStageBounsAlert(Clone)"));
        Assert.Equal("880", PlayerConfig.UserBasic.user_diamond);
        // Two conditions held, so two stars light, while the descriptions keep the order of the
        // edited data.
        Assert.Equal(new[] { "Star1", "Star2" }, Win().Stars.Where(s => s.activeSelf).Select(s => s.name));
        Assert.Equal("5", ((PlayerStruct.Stage)PlayerConfig.StageHistory["1187"]).stage_star);
        Assert.Equal("Win within a second", Win().StarsDes[1].text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ReplayFightsTheStageAgainNextEntersTheNextStageAndContinueGoesBackToTheCity()
    {
        Answer("stage/entry.json", Quick);
        FightStage("1187");
        Until(() => Shows("getInfoPanel"), 60);
        // The win screen takes the next stage from the data.
        Assert.Equal("1288", Win().nextStageID);

        GameController first = GameController.instance;
        Host.Click("btnReplayer");
        // Replay reloads the fight, so a new GameController appears, and it posts the entry for
        // 1187 again.
        Until(() => GameController.instance != first && Shows("btnAutoFight"));
        Assert.Equal(new[] { "1187", "1187" }, Posted("/stage/entry").Select(r => r["stageid"]));
        Host.Click("btnAutoFight");
        Until(() => Shows("getInfoPanel"), 60);

        GameController second = GameController.instance;
        Host.Click("btnPlayNext");
        // Next enters 1288, posting its entry and setting CurrentStageID.
        Until(() => GameController.instance != second && Shows("btnAutoFight"));
        Assert.Equal("1288", Posted("/stage/entry").Last()["stageid"]);
        Assert.Equal(1288, UIClass.CurrentStageID);
        Host.Click("btnAutoFight");
        Until(() => Shows("getInfoPanel"), 60);
        Assert.Equal("1375", Win().nextStageID);

        Host.Click("btnContinue");
        // Continue returns to the Main scene without posting another entry.
        Until(() => Application.loadedLevelName == "Main" && Shows("lblcoin"));
        Assert.Equal(3, Posted("/stage/entry").Length);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheNextStageWantsItsEnergyThenBagSpace()
    {
        // Energy is lowered to 2 in both answers, short of a stage.
        Edit("user/serversel.json", "\"1\",\"60\",\"180\"", "\"1\",\"2\",\"180\"");
        Edit("user/basic.json", "\"1\",\"60\",\"180\"", "\"1\",\"2\",\"180\"");
        // a bag of 2 + 5 bought for 7 pets: full
        Edit("system/sysdata.txt", "[\"10000\",\"100\",\"50\"", "[\"10000\",\"100\",\"2\"");
        Answer("stage/entry.json", Quick);
        FightStage("1187");
        Until(() => Shows("getInfoPanel"), 60);

        // 2 energy for a stage of 6: buying energy is offered
        Host.Click("btnPlayNext");
        Until(() => Shows("two_btn(Clone)"));
        Assert.Equal(ChineseConfig.AlertInfo[UIClass.LanguangType][0], Text("lblInfo"));
        // The next button keeps its collider enabled, so it can be pressed again.
        Assert.True(Win().btnPlayNext.GetComponent<Collider>().enabled);
        // Two dialogs are confirmed in turn before the energy reads 134.
        Host.Click("spBtn1");
        Until(() => Shows("two_btn(Clone)"));
        Host.Click("spBtn1");
        Until(() => PlayerConfig.UserBasic.energy == "134");

        // With energy bought, the full bag stops the next stage with the bag-expansion message.
        Host.Click("btnPlayNext");
        Until(() => Shows("two_btn(Clone)"));
        Assert.Equal(string.Format(ChineseConfig.AlertInfo[UIClass.LanguangType][4], SystemConfig.ChargesInfo.BagExpansion), Text("lblInfo"));
        Host.Run(0.3f);
        // Only the first entry was posted, and the current stage is still 1187.
        Assert.Single(Posted("/stage/entry"));
        Assert.Equal(1187, UIClass.CurrentStageID);
        Assert.Empty(Host.Errors);
    }
}

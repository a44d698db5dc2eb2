using System.Collections;
using System.Linq;
using Boomlagoon.JSON;
using UnityEngine;
using Xunit;

/// <summary>The battle: a stage entered from the Main city, auto-fight, win, defeat, manual moves.</summary>
public class BattleTests : GameTest
{
    /// <summary>
    /// From the Main city into stage 1187 with team 1. The first commit's Main city reaches a
    /// stage's entry only through its world map (MapContoller, not joined yet), so the entry runs
    /// as LoginController.EntryStage runs it: /stage/entry, LoadStageEntry, the team, UILoadingClose.
    /// </summary>
    void EnterStage(bool autoFight)
    {
        EnterMain();
        UIClass.TimeScale = 4f;
        UIClass.CurrentMapID = 1001;
        UIClass.CurrentStageID = 1187;
        MainSceneContoller.Instance.StartCoroutine(Entry());
        Until(() => Application.loadedLevelName == "Fight" && Shows("btnAutoFight"));
        if (autoFight) Host.Click("btnAutoFight");
    }

    static IEnumerator Entry()
    {
        MonoBehaviour owner = MainSceneContoller.Instance;
        string[] http = HttpClass.FilterPostString(BasicConfig.ClientStageApi + "/entry", "userid=" + PlayerConfig.UserID + "&stageid=" + UIClass.CurrentStageID);
        string answer = null;
        yield return owner.StartCoroutine(WebAsync.CheckForMissingURL(http[0], v => answer = v, http[1]));
        JSONObject json = HttpClass.WebReturnDelegate(answer, owner, "Entry");
        LoadData.LoadStageEntry(json, false);
        LoadData.InitFightTeamPropertyList(1);
        UIClass.LoadingClose(2);
    }

    static PetManager Manager { get { return ApplicationBase.GetPetManager(); } }

    static Pet Unit(string name) { return Manager.getAll().Single(p => p != null && p.name == name); }

    static bool Over() { return GameController.instance != null && GameController.instance.GameState == EGameState.GameOver; }

    [Fact]
    public void StageBattleEntersTheUnitsFightsAndMovesToTheNextScreen()
    {
        EnterStage(true);
        Assert.Equal("1187", Posted("/stage/entry").Single()["stageid"]);
        Until(() => Manager != null && Manager.getAll().Count == 6 && Manager.isAdmissionFinish());

        // team 1 on its slots' grids (right), the first screen's monsters on theirs (left)
        Assert.Equal(new[] { "pet10273_3", "pet10270_7", "pet10277_11", "pet10274_15" }, Manager.getPets().Select(p => p.name));
        Assert.Equal(new[] { "monster31001_4", "monster31001_8" }, Manager.getMonsters().Select(p => p.name));
        Pet cloud = Unit("pet10270_7");
        Assert.Equal(PlayerConfig.CaculateValue("2.0", "60", "600", "12"), cloud.mAttribute.MaxHP);
        Assert.Equal("1608/1608", cloud.GetComponentInChildren<UILabel>().text);
        Assert.Equal(700, Unit("monster31001_4").mAttribute.HP);

        // the first screen cleared: its drop (50001) and coins are the battle's, the second screen's monsters enter
        Until(() => Cloud.instance.currentScreen == 1 && Manager.isAdmissionFinish(), 40);
        Assert.Contains(Video.instance.commands, c => c.side == 1 && c.type == "move");
        Assert.Equal("1", Text("lblDrop"));
        Assert.Equal("80", Text("lblCoin"));
        Assert.Equal(new[] { "monster31002_4", "monster31001_8" }, Manager.getMonsters().Select(p => p.name));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AllMonstersDeadWinsPlaysTheWinAndGoesOn()
    {
        EnterStage(true);
        Until(() => Over(), 60);
        Assert.Equal(1, Cloud.instance.currentScreen);
        Assert.True(Manager.isMonsterAllDeath());
        Assert.All(Manager.getPets(), p => Assert.Equal("win", p.getAnimationName()));
        Assert.Equal("2", Text("lblDrop"));
        Until(() => Application.loadedLevelName == "Main" && Shows("lblcoin"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AllPetsDeadLosesAndGoesBackToMain()
    {
        // a stage far above team 1: one screen of two monsters whose blows kill and whose defence holds
        Answer("stage/entry.json", @"{""error"":""0"",""hid"":""h1187-2"",
            ""area_list"":[[""1"",""0"",""1"",""0"",""fight_bg_harbor"",""0"",""""]],
            ""monster"":[[""31009"",""Sea Giant"",""1"",""1"",""1"",""0"",""255"",""255"",""0"",""2"",""6000"",""90000"",""3000"",""0"",""0"",""90"",""50"",""0"",""YZ_GW_109_STD"",""0"",""""]],
            ""area_monster"":[[[""31009"",""0"",""0"",""4""],[""31009"",""0"",""0"",""8""]]],""weather"":[]}");
        EnterStage(true);
        Until(() => Over(), 60);
        Assert.True(Manager.isPetAllDeath());
        Assert.Equal(2, Manager.getMonsters().Count);
        Assert.All(Manager.getMonsters(), m => Assert.True(m.mAttribute.HP > 80000));
        Until(() => Application.loadedLevelName == "Main" && Shows("lblcoin"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ManualPlayMovesAPetByClickOrDragAndItsAttacksFollow()
    {
        EnterStage(false);
        Until(() => GameController.instance.controlPower);
        Pet rook = Unit("pet10274_15");
        Host.Click("pet10274_15");
        Host.Click("grid5");
        Until(() => Manager.isMoveFinish());
        Assert.Equal(5, rook.grid.gridNum);
        Assert.Same(rook, ApplicationBase.GetGrid(5).pet);
        // from grid 5 it strikes the monsters on its left (4) and down-left (8)
        Until(() => Unit("monster31001_4").mAttribute.HP < 700 && Unit("monster31001_8").mAttribute.HP < 700);

        Until(() => GameController.instance.controlPower && Cloud.instance.currentScreen == 1, 40);
        Pet cloud = Unit("pet10270_7");
        Host.Drag("pet10270_7", -Defines.GridSize * Defines.PixelsPerUnit, 0f);
        Until(() => Manager.isMoveFinish());
        Assert.Equal(6, cloud.grid.gridNum);
        Assert.Null(ApplicationBase.GetGrid(7).pet);
        Assert.Empty(Host.Errors);
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The battle: a stage entered from the Main city, auto-fight, win, defeat, manual moves.</summary>
public class BattleTests : GameTest
{
    /// <summary>
    /// From the Main city's world map into stage 1187 with team 1, as a player enters it; no screen
    /// of the game starts a warship fight (FightET), so a test names that method after the touch.
    /// </summary>
    void EnterStage(bool autoFight, bool inMain = false, SystemStruct.GameMethod method = SystemStruct.GameMethod.Stage)
    {
        if (!inMain) EnterMain();
        UIClass.TimeScale = 4f;
        Host.Click("fubenobj");
        Until(() => Shows("1187"));
        Host.Click("1187");
        Until(() => Shows("UIActStagePanel(Clone)"));
        Host.Click("Btn_Fight");
        UIClass.GameMethod = method;
        Until(() => Application.loadedLevelName == "Fight" && Shows("btnAutoFight"));
        if (autoFight) Host.Click("btnAutoFight");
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
        Until(() => Shows("getInfoPanel"));
        Host.Click("btnContinue");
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
    public void ATeamWithoutALeaderEntersWithNoLeaderSkill()
    {
        Answer("user/pet.json", System.IO.File.ReadAllText(System.IO.Path.Combine(Data, "user", "pet.json")).Replace("[\"1\",\"100001\",\"1\",\"1\"]", "[\"1\",\"100001\",\"1\",\"0\"]"));
        EnterStage(false);
        Until(() => Manager != null && Manager.getAll().Count == 6 && Manager.isAdmissionFinish());
        Assert.All(Manager.getPets(), p => Assert.Equal(0, p.effectedLeaderSkill));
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

    [Fact]
    public void AutoFightTurnedOnInThePlayersMovePhaseTakesThatMove()
    {
        EnterStage(false);
        Until(() => GameController.instance.controlPower);
        Host.Click("btnAutoFight");
        Until(() => Manager.isMoveFinish(), 5);
        Assert.Equal(0, Manager.RoundCount);
        Assert.Contains(Video.instance.commands, c => c.side == 1 && c.type == "move");
        Assert.Empty(Host.Errors);
    }

    /// <summary>Changes a line of the test's system data (before the login reads it).</summary>
    void Sys(string from, string to)
    {
        string path = System.IO.Path.Combine(Data, "system", "sysdata.txt");
        string text = System.IO.File.ReadAllText(path);
        Assert.Contains(from, text);
        System.IO.File.WriteAllText(path, text.Replace(from, to));
    }

    /// <summary>A one-screen stage: its area (boss area or not, special events), its monster rows and where they stand, its weathers.</summary>
    void OneScreen(string boss, string events, string monsters, string stand, string weather = "")
    {
        Answer("stage/entry.json", "{\"error\":\"0\",\"hid\":\"h9\",\"area_list\":[[\"1\",\"" + boss + "\",\"1\",\"0\",\"fight_bg_harbor\",\"0\"," + events + "]],"
            + "\"monster\":[" + monsters + "],\"area_monster\":[[" + stand + "]],\"weather\":[" + weather + "]}");
    }

    static string Monster(string id, string name, string size, string directions, string atk, string hp, string buffs = "\"\"", string model = "YZ_GW_101_STD", string ai = "0")
    {
        return "[\"" + id + "\",\"" + name + "\",\"1\",\"" + size + "\",\"1\",\"0\",\"" + directions + "\",\"0\",\"0\",\"1\",\"" + atk + "\",\"" + hp + "\",\"0\",\"0\",\"0\",\"10\",\"10\",\"" + ai + "\",\"" + model + "\",\"0\"," + buffs + "]";
    }

    static string Stand(string id, int grid) { return "[\"" + id + "\",\"0\",\"0\",\"" + grid + "\"]"; }

    [Fact]
    public void AReadySkillLaunchesFromItsHeadAndHitsAsItsRowSays()
    {
        // Rook's Tidal Storm: ready after one round, a big skill (close-up) over the whole board
        Sys("[\"90005\",\"Tidal Storm\",\"10\"", "[\"90005\",\"Tidal Storm\",\"1\"");
        EnterStage(false);
        Until(() => GameController.instance.controlPower);
        Assert.Equal("CD 1", Text("head100005"));
        // a move that strikes nobody
        Host.Click("pet10273_3");
        Host.Click("grid2");
        Until(() => Manager.RoundCount == 1 && GameController.instance.controlPower, 30);
        Assert.Equal("Ready", Text("head100005"));
        Pet rook = Unit("pet10274_15");
        Assert.Equal(0, rook.mAttribute.SkillCD);
        Pet[] monsters = Manager.getMonsters().ToArray();
        Assert.All(monsters, m => Assert.Equal(700, m.mAttribute.HP));

        Host.Click("head100005");
        Assert.Equal("CD 1", Text("head100005"));
        Until(() => Shows("CloseUp"));
        Assert.False(GameUIController.instance.uiHead.isHeadClickEnable);
        // (1.8 x attack 409 + 50) at 100 %, property 5 beats the monsters' 1: x1.25
        Until(() => monsters.All(m => m.mAttribute.HP == 700 - 982));
        Until(() => GameUIController.instance.uiHead.isHeadClickEnable && !Shows("CloseUp"));
        // the skill cleared the screen: after the pet's move the next one comes
        Pet cloud = Unit("pet10270_7");
        Host.Click("pet10270_7");
        Host.Click("grid" + cloud.CanStayIndex[0]);
        Until(() => Cloud.instance.currentScreen == 1 && Manager.isAdmissionFinish());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AutoFightLaunchesReadySkillsAndMonstersSummonByTheirSkill()
    {
        // Cloud's Cleaving Strike ready after one round; the Guard Caller's AI (1) calls guards each round
        Sys("[\"90001\",\"Cleaving Strike\",\"8\"", "[\"90001\",\"Cleaving Strike\",\"1\"");
        OneScreen("0", "\"\"", Monster("31003", "Guard Caller", "1", "0", "10", "90000", ai: "1") + "," + Monster("31001", "Harbor Guard", "1", "85", "10", "700"),
            Stand("31003", 0));
        EnterStage(true);
        Pet caller = Unit("monster31003_0");
        // the monster's skill by its AI in its first round, before its cooldown (3) is out: a harbor guard on a free grid beside it
        Until(() => Manager.getMonsters().Count == 2, 30);
        Assert.Equal(0, Manager.RoundCount);
        Pet guard = Manager.getMonsters()[1];
        Assert.True(guard.mAttribute.isSummoned);
        Assert.Contains(guard.grid.gridNum, new[] { 1, 4, 5 });
        Assert.Contains(Video.instance.commands, c => c.side == 2 && c.type == "skill" && c.grid == 0 && c.param == 90008);
        Until(() => guard.isVisible && guard.mAttribute.HP == 700);
        // the pets' ready skills went off by themselves, each starting its cooldown again
        Until(() => Video.instance.commands.Any(c => c.side == 1 && c.type == "skill"), 30);
        Assert.Equal(1, Unit("pet10270_7").mAttribute.SkillCD);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABondOfTheSecondKindNeedsEveryPartnerInTheTeam()
    {
        // Cloud's bond asks for Lindy (in team 2) and Harlo+; Blaze's for Rook and Harlo+
        Sys("\"10270\",\"10272;10277\",\"0\"", "\"10270\",\"10271\",\"10277\"");
        Sys("\"1\",\"Blaze and Rook in one team: attack +50.\",\"10273\",\"10274\",\"0\"", "\"2\",\"Blaze and Rook in one team: attack +50.\",\"10273\",\"10274\",\"10277\"");
        EnterStage(false);
        Assert.Empty(PlayerConfig.FightList.Single(f => f.petID == "10270").Petfriend);
        Assert.Equal(new[] { "80004" }, PlayerConfig.FightList.Single(f => f.petID == "10273").Petfriend);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LeaderAndWarshipStatesApplyAndStatesActAtTheirTimesAndGo()
    {
        // a warship fight: the warship's Sworn Bond joins the leader's Captain's Roar; a shielded
        // burning monster, and one that blasts round it as it falls
        OneScreen("0", "\"\"", Monster("31005", "Iron Crab", "1", "0", "0", "5000", "[\"80003\",\"80002\"]") + "," + Monster("31004", "Powder Keg", "1", "0", "0", "100", "[\"80007\"]"),
            Stand("31005", 0) + "," + Stand("31004", 6));
        EnterMain();
        PlayerConfig.WarshipInfo.state_list = new System.Collections.Generic.List<string> { "80004" };
        EnterStage(true, true, SystemStruct.GameMethod.FightET);
        Until(() => Manager.isAdmissionFinish());

        // the states go to the pets whose main property shares a bit with the state's effect_target (1): not to Blaze (4)
        Pet blaze = Unit("pet10273_3"), cloud = Unit("pet10270_7");
        Assert.Equal(0, blaze.effectedLeaderSkill);
        Assert.Equal(80001, cloud.effectedLeaderSkill);
        Assert.Equal(new[] { "80001", "80004" }, cloud.mAttribute.buff.buffs.Select(b => b.buffStruct.stateProperty.state_id));
        Assert.Equal(new[] { "70003", "70001" }, cloud.mAttribute.additionalProperty.Select(a => a.additional_property_id));
        Assert.Empty(blaze.mAttribute.buff.buffs);

        // the keg falls to the pets beside it and its state sets off Last Blast on them
        Pet keg = Unit("monster31004_6");
        Until(() => Shows("fx_blast(Clone)"), 30);
        Until(() => keg == null);

        // the crab takes no damage while shielded, and burns for 30 at each of its round starts: 3 rounds and
        // one more, for the state came while the player had not the round
        Pet crab = Unit("monster31005_0");
        Assert.True(crab.mAttribute.buff.stateInfo.noDmg);
        Until(() => crab.mAttribute.HP == 5000 - 120, 40);
        Assert.DoesNotContain(crab.mAttribute.buff.buffs, b => b.buffStruct.stateProperty.state_id == "80002");
        Assert.Equal(new[] { "state80003" }, crab.petStateManager.GetStates().Select(g => g.name));
        Assert.Equal(5000 - 120, crab.mAttribute.HP);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheStagesWeathersActOnEntryAndAtRoundStartAndAPetSetsOffAnEvent()
    {
        // fog (sight 1), attack +50 for all, 20 HP lost at each player round's start; a chest on grid 10
        OneScreen("0", "[[\"1\",\"10\"]]", Monster("31001", "Harbor Guard", "1", "85", "150", "700"),
            Stand("31001", 4) + "," + Stand("31001", 8), "\"1\",\"2\",\"3\"");
        EnterStage(false);
        Until(() => GameController.instance.controlPower);
        Assert.Equal("chest", Host.Find("event1").GetComponentInChildren<UILabel>().text);
        Pet[] monsters = Manager.getMonsters().ToArray();
        Assert.All(monsters, m => Assert.True(m.isAroundFog && !m.isVisible));
        Assert.True(ApplicationBase.GetGrid(9).mAttribute.flagFog);
        Assert.False(ApplicationBase.GetGrid(10).mAttribute.flagFog);
        Assert.All(Manager.getAll(), u => Assert.Contains(u.mAttribute.additionalProperty, a => a.additional_property_id == "70001"));
        Assert.All(Manager.getAll(), u => Assert.Equal(u.mAttribute.MaxHP - 20, u.mAttribute.HP));

        // the pet that steps on the chest sets it off: its item goes into the loot; the pet now sees grid 9
        Host.Click("pet10277_11");
        Host.Click("grid10");
        Until(() => !Shows("event1"));
        Assert.Equal("1", Text("lblDrop"));
        Assert.Contains(UIClass.CurrentStageDropItem, d => d[0] == "50001" && d[1] == "1");
        Assert.False(ApplicationBase.GetGrid(9).mAttribute.flagFog);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABossStandsOnFourGridsStrikesAllRoundItAndItsDeathEndsTheBattle()
    {
        OneScreen("1", "\"\"", Monster("31010", "Reef Titan", "2", "85", "200", "12000") + "," + Monster("31011", "Reef Polyp", "1", "0", "0", "90000"),
            Stand("31010", 5) + "," + Stand("31011", 12));
        EnterStage(false);
        Until(() => GameController.instance.controlPower);
        Pet boss = Unit("monster31010_5");
        Assert.Equal(new[] { 5, 6, 9, 10 }, boss.BossGrids.Select(g => g.gridNum));
        Assert.All(boss.BossGrids, g => Assert.Same(boss, g.pet));
        Assert.Equal("Reef Titan", Text("BossName"));

        // Blaze steps aside; the boss then moves where its footprint fits and strikes most: down to
        // grid 9, beside the pets on 11 and 15, and strikes both
        Host.Click("pet10273_3");
        Host.Click("grid2");
        Until(() => boss.isBossAttacking, 30);
        Assert.Equal(new[] { 9, 10, 13, 14 }, boss.BossGrids.Select(g => g.gridNum));
        Pet[] targets = boss.petStructCanAttack.ToArray();
        Assert.Equal(new[] { "pet10274_15", "pet10277_11" }, targets.Select(p => p.name).OrderBy(n => n));
        // each takes its blow (a dodge makes it a miss)
        System.Collections.Generic.HashSet<Pet> struck = new System.Collections.Generic.HashSet<Pet>();
        Until(() => { struck.UnionWith(targets.Where(p => p.getAnimationName() == "beAttacked")); return !boss.isBossAttacking && struck.Count == 2; });

        // the pets wear the boss down: its fall ends the battle in a win with the polyp still there
        Host.Click("btnAutoFight");
        Until(() => Over(), 60);
        Assert.True(boss == null || boss.mAttribute.HP <= 0);
        Assert.Equal(new[] { "monster31011_12" }, Manager.getMonsters().Select(m => m.name));
        Assert.All(Manager.getPets(), p => Assert.Equal("win", p.getAnimationName()));
        Assert.Empty(Host.Errors);
    }
}

/*
 * Drives the activity maps of the Main scene with Host clicks and Until waits, then checks the
 * label texts shown, the requests Posted to the game server and static game state in UIClass and
 * PlayerConfig. A test that needs other server data calls Answer before the step that asks for it,
 * often with a stock file from Data with one value replaced. OpenMap, ReturnToTheMaps and
 * ChoosePet are the shared navigation steps. An entry test stops at LoadsTheFight, while the tests
 * that play the fight on go through WinsAndContinuesToTheMaps or write their losing path inline.
 * The longer flows end with Assert.Empty(Host.Errors), so any error Host has collected fails them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The activity maps (Main scene, the city's activity building): themed, gold, material and boss
/// stages, the boss challenge, the random challenge and the treasure hunt. A fight ends here where
/// its entry is posted and the loading screen asks for scene Fight, or, for the boss challenge and
/// the hunt's fights, at its result.
/// </summary>
public class ActStageTests : GameTest
{
    /// <summary>
    /// Every test starts from the Main scene this way, waiting for the map's object to show before
    /// tapping it.
    /// </summary>
    void OpenMap(string mapId)
    {
        EnterMain();
        Host.Click("actfubenobj");
        Until(() => Shows(mapId));
        Host.Click(mapId);
    }

    /// <summary>
    /// Looks the panel up again on each call, so a test reads the current controller after each
    /// step rather than one fetched earlier.
    /// </summary>
    static ActStageContoller Act() { return Host.Find("ActStagePanel(Clone)").GetComponent<ActStageContoller>(); }

    /// <summary>
    /// Returns the texts of the UILabels named label anywhere under parent, in depth-first
    /// hierarchy order. GetComponentsInChildren without includeInactive skips any object below the
    /// top whose activeSelf is false, together with its subtree, so hidden labels are not counted.
    /// No matching labels gives an empty array, which the team 3 check relies on.
    /// </summary>
    static string[] Labels(string parent, string label)
    {
        return Host.Find(parent).GetComponentsInChildren<UILabel>().Where(l => l.name == label).Select(l => l.text).ToArray();
    }

    /// <summary>Waits for the loading screen of the fight: the fight's own scene is not part of these tests.</summary>
    static void LoadsTheFight()
    {
        Until(() => Shows("UILoadingClose(Clone)"));
        Assert.Equal(2, Host.Find("UILoadingClose(Clone)").GetComponent<UILoading>().ScenesID);
        Assert.Empty(Host.Errors);
    }

    /// <summary>The fight (auto-fight) runs to its result: no stars, no replay or next stage; continue reopens the activity maps.</summary>
    static void WinsAndContinuesToTheMaps()
    {
        Until(() => Application.loadedLevelName == "Fight" && Shows("btnAutoFight"));
        Host.Click("btnAutoFight");
        Until(() => Shows("getInfoPanel"), 90);
        UIFightWin win = Host.Find("UIFightWin(Clone)").GetComponent<UIFightWin>();
        Assert.False(win.allThreeStar.activeSelf || win.btnReplayer.gameObject.activeSelf || win.btnPlayNext.gameObject.activeSelf);
        // the entry's two screens: three guards (40 coins each) and a gunner (50)
        Assert.Equal("+170", Text("lblmoney"));
        Host.Click("btnContinue");
        Until(() => Application.loadedLevelName == "Main" && Shows("UIGuanQiaPanelAct(Clone)"));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Leaves the open map with btnReturn and opens mapId again from the map list; callers then
    /// wait for an object of the reopened map.
    /// </summary>
    static void ReturnToTheMaps(string mapId)
    {
        Host.Click("btnReturn");
        Until(() => Shows(mapId));
        Host.Click(mapId);
    }

    [Fact]
    public void ThemedGoldAndBossStagesShowAndAStageEntersWithItsTriesLeft()
    {
        OpenMap("1060");
        // a themed map's only stage opens its panel at once
        Until(() => Shows("lblStageName") && Text("lblStageName") != "");
        Assert.Equal("Lantern Bay(EZ)", Text("lblHalloName"));
        Assert.Equal("003_honghaluojudian1", Host.Find("1601").GetComponent<UISprite>().spriteName);
        Assert.Equal("Lantern Bay(EZ)", Text("lblStageName"));
        Assert.Equal("Attempts today: 3", Text("lblTimes"));

        ReturnToTheMaps("1054");
        Until(() => Shows("1541"));
        // Text is passed as a method group, so the three labels are read in order from name0 to
        // name2.
        Assert.Equal(new[] { "Gold Cove(EZ)", "Gold Cove(NM)", "Gold Cove(HD)" }, new[] { "name0", "name1", "name2" }.Select(Text));
        Assert.Equal("003_jinbiben3", Host.Find("1543").GetComponent<UISprite>().spriteName);
        // The gold map has three stages, so the fourth stage item (index 3) stays hidden while
        // jinbijudian3 is shown.
        Assert.False(Act().allactstageitem[3].activeSelf);
        Assert.True(Act().jinbijudian3.activeSelf);
        Host.Click("1542");
        Until(() => Shows("lblTimes") && Text("lblTimes") != "");
        // The count here differs from the themed stage's 3, which shows that the label follows the
        // stage tapped.
        Assert.Equal("Attempts today: 2", Text("lblTimes"));
        Assert.Equal(new[] { "Evolution Stone", "Breakthrough Crystal" }, Labels("UIActStagePanel(Clone)", "lblName"));
        Host.Click("Btn_quit");

        ReturnToTheMaps("1080");
        Until(() => Shows("1801"));
        Assert.Equal("Kraken-Normal", Text("lblBossStagename"));
        Host.Click("1801");
        Until(() => Shows("UIActStagePanel(Clone)"));
        Host.Click("Btn_Fight");
        LoadsTheFight();
        GameServer.Request entry = Posted("/stage/entry").Single();
        Assert.Equal("1801", entry["stageid"]);
        // A boss stage entered from its map sends no battle_type, while the boss challenge below
        // sends "boss" for the same stage 1801.
        Assert.Null(entry["battle_type"]);
        Assert.Equal(SystemStruct.GameMethod.Boss, UIClass.GameMethod);
        Assert.Equal(1801, UIClass.CurrentStageID);
        // FightList holds four entries here, against the two pets of team 2 in the boss challenge.
        Assert.Equal(4, PlayerConfig.FightList.Count);
        Assert.True(UIClass.atc_close);
    }

    [Fact]
    public void AMaterialStageWithNoTriesLeftIsNotEntered()
    {
        OpenMap("1055");
        Until(() => Shows("1554"));
        // This material map has a fourth stage (name3), so lastcailiaojudian is shown, unlike on
        // the gold map with its three stages.
        Assert.Equal("Timber Isle(HL)", Text("name3"));
        Assert.True(Act().lastcailiaojudian.activeSelf);
        Host.Click("1554");
        Until(() => Shows("lblTimes") && Text("lblTimes") != "");
        Assert.Equal("Attempts today: 0", Text("lblTimes"));
        Host.Click("Btn_Fight");
        // The refusal shows in lblInfo at once, with no wait.
        Assert.Equal("No attempts left today", Text("lblInfo"));
        // The half-second run before the check gives any request the tap might have sent time to
        // be posted.
        Host.Run(0.5f);
        Assert.Empty(Posted("/stage/entry"));
    }

    [Fact]
    public void TheBossChallengeCountsTriesSwitchesTeamsAndEnters()
    {
        // guards of half their HP, so that team 2's two pets win the fight whatever the dice
        Answer("stage/entry.json", File.ReadAllText(Path.Combine(Data, "stage/entry.json")).Replace("\"150\",\"700\"", "\"150\",\"350\""));
        UIClass.TimeScale = 4f;
        OpenMap("1091");
        Until(() => Shows("FightTimes") && Text("FightTimes") != "");
        Assert.Equal("Attempts today: 2/3", Text("FightTimes"));
        // BossRestTimes holds the count as a string, the same 2 shown in 2/3.
        Assert.Equal("2", UIClass.BossRestTimes);
        // boss 1 opens at level 10, boss 2 once stage 1301 is cleared, boss 3 at level 25
        Assert.Equal(new[] { true, true, false }, Act().BossBg.Select(b => b.activeSelf));

        Host.Click("1");
        Until(() => Shows("BossTiaozhanPanel(Clone)"));
        Assert.Equal("Kraken", Text("BossNames"));
        Assert.Equal("9059", Text("Zhandouli"));
        Assert.Equal("Captain's Roar", Text("LadderSkillName"));
        Assert.Equal(new[] { "Rook Fragment" }, Labels("AwardObj", "lblName"));
        // JiesuoObj, which is shown for a locked boss (see ALockedBossCannotBeChallenged), stays
        // hidden for boss 1.
        Assert.False(Host.Find("BossTiaozhanPanel(Clone)").GetComponent<BossTiaoZhanControlls>().JiesuoObj.activeSelf);

        // team 3 has no ships
        Host.Click("3");
        Assert.Equal("0", Text("Zhandouli"));
        Assert.Empty(Labels("TeamPanel", "PetLevel"));
        // Switching teams recomputes the power and skill labels: team 2's two pets give 1815 and
        // no ladder skill, and currentTeamIndex follows the tab tapped.
        Host.Click("2");
        Assert.Equal("1815", Text("Zhandouli"));
        Assert.Equal("", Text("LadderSkillName"));
        Assert.Equal(2, Labels("TeamPanel", "PetLevel").Length);
        Assert.Equal(2, UIClass.currentTeamIndex);

        Host.Click("Btn_Tiaozhan");
        LoadsTheFight();
        GameServer.Request entry = Posted("/stage/entry").Single();
        // tickets is null because attempts were left; in the ticket test it is "1".
        Assert.Equal(new[] { "1801", "boss", "1", null }, new[] { entry["stageid"], entry["battle_type"], entry["battle_id"], entry["tickets"] });
        Assert.Equal(SystemStruct.GameMethod.BossAndRandom, UIClass.GameMethod);
        // OrderBy makes the check independent of the order in which FightList holds the two pets.
        Assert.Equal(new[] { "100004", "100007" }, PlayerConfig.FightList.Select(f => f.autoPetID).OrderBy(s => s));
        // the entry's answer is not taken for system data
        Assert.Empty(InitSystemData.DataList);
        WinsAndContinuesToTheMaps();
    }

    [Fact]
    public void LosingTheBossChallengeShowsTheDamageDealtThenTheMaps()
    {
        // a boss far above the team
        Answer("stage/entry.json", "{\"error\":\"0\",\"hid\":\"h9\",\"area_list\":[[\"1\",\"1\",\"1\",\"0\",\"fight_bg_harbor\",\"0\",\"\"]],"
            + "\"monster\":[[\"31010\",\"Reef Titan\",\"1\",\"2\",\"1\",\"0\",\"255\",\"0\",\"0\",\"1\",\"6000\",\"90000\",\"0\",\"0\",\"0\",\"10\",\"10\",\"0\",\"YZ_GW_101_STD\",\"0\",\"\"]],"
            + "\"area_monster\":[[[\"31010\",\"0\",\"0\",\"5\"]]],\"weather\":[]}");
        UIClass.TimeScale = 4f;
        OpenMap("1091");
        Until(() => Shows("FightTimes") && Text("FightTimes") != "");
        Host.Click("1");
        Until(() => Shows("BossTiaozhanPanel(Clone)"));
        Host.Click("Btn_Tiaozhan");
        Until(() => Application.loadedLevelName == "Fight" && Shows("btnAutoFight"));
        Host.Click("btnAutoFight");
        Until(() => Shows("GameUIBossBalance(Clone)"), 90);
        int damage = CommunicationBossWar.instance.totalDamage;
        Assert.True(damage > 0);
        Assert.Equal(damage.ToString(), Text("lblDamage"));
        // lblRank shows the damage as a whole percent of 90000, the same number that appears in
        // the answered monster row. Integer division truncates it: 4500 damage gives
        // 4500*100/90000 = 5, shown as "5%", and anything under 900 shows "0%".
        Assert.Equal(damage * 100 / 90000 + "%", Text("lblRank"));
        // A lost challenge shows GameUIBossBalance instead of UIFightWin, and its btnOK leads back
        // to the maps.
        Assert.False(Shows("UIFightWin(Clone)"));
        Host.Click("btnOK");
        Until(() => Application.loadedLevelName == "Main" && Shows("UIGuanQiaPanelAct(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALockedBossCannotBeChallenged()
    {
        OpenMap("1091");
        Until(() => Shows("FightTimes") && Text("FightTimes") != "");
        Host.Click("3");
        Until(() => Shows("BossTiaozhanPanel(Clone)"));
        BossTiaoZhanControlls panel = Host.Find("BossTiaozhanPanel(Clone)").GetComponent<BossTiaoZhanControlls>();
        // Boss 3 is below its level requirement here: the condition text replaces the awards, and
        // the challenge button's collider is disabled, so it can't be tapped.
        Assert.True(panel.JiesuoObj.activeSelf);
        Assert.False(panel.AwardObj.activeSelf);
        Assert.Equal("The Kraken in the heart of the storm.", Text("tiaojianLbl"));
        Assert.False(panel.Btn_Tiaozhan.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void WithNoTriesLeftTheBossChallengeOffersATicket()
    {
        Answer("newact/bosschallenge.json", "{\"error\":\"0\",\"list\":[[\"1\",\"2\",\"a\"],[\"2\",\"2\",\"b\"],[\"1\",\"2\",\"c\"]]}");
        OpenMap("1091");
        Until(() => Shows("FightTimes") && Text("FightTimes") != "");
        Assert.Equal("Attempts today: 0/3", Text("FightTimes"));
        Host.Click("1");
        Until(() => Shows("BossTiaozhanPanel(Clone)"));
        // With no attempts left, Btn_Tiaozhan only asks. Nothing is posted until spBtn1 confirms,
        // and the entry then carries tickets "1".
        Host.Click("Btn_Tiaozhan");
        Assert.Equal("No attempts left today. Use a challenge ticket to fight again? (You have 3)", Text("lblInfo"));
        Host.Run(0.5f);
        Assert.Empty(Posted("/stage/entry"));
        Host.Click("spBtn1");
        LoadsTheFight();
        Assert.Equal("1", Posted("/stage/entry").Single()["tickets"]);
    }

    [Fact]
    public void TheRandomChallengeListsTodaysStagesAndTries()
    {
        OpenMap("1090");
        Until(() => Shows("Random_Times") && Text("Random_Times") != "");
        Assert.Equal("Attempts today: 1/5", Text("Random_Times"));
        Assert.Equal(new[] { "Harbor Gate", "Fish Market", "Old Lighthouse" }, Labels("RandomTiaozhanObj", "StageName"));
        Assert.Equal(new[] { "1", "2", "3" }, Labels("RandomTiaozhanObj", "StageStar"));
        // RandomGaunqias follows the list order, so index 1 is Fish Market, the stage that random1
        // opens in the next test.
        Assert.Equal("stage_icon_2", Act().RandomGaunqias[1].StageIcon.spriteName);

        // opened again, the stages fetched before are shown without asking the server
        ReturnToTheMaps("1090");
        Until(() => Shows("Random_Times") && Text("Random_Times") != "");
        Assert.Equal(new[] { "Harbor Gate", "Fish Market", "Old Lighthouse" }, Labels("RandomTiaozhanObj", "StageName"));
        Assert.Single(Posted("/newact/randtask"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ARandomSlotsStageIsEnteredWithItsRandIdAndFoughtAndTheDaysCountFollows()
    {
        UIClass.TimeScale = 4f;
        OpenMap("1090");
        Until(() => Shows("Random_Times") && Text("Random_Times") != "");
        Host.Click("random1");
        Until(() => Shows("lblStageName") && Text("lblStageName") != "");
        Assert.Equal("Fish Market", Text("lblStageName"));
        Assert.Equal("Attempts today: 4", Text("lblTimes"));
        Host.Click("Btn_Fight");
        LoadsTheFight();
        GameServer.Request entry = Posted("/stage/entry").Single();
        Assert.Equal(new[] { "1288", "rand", "2" }, new[] { entry["stageid"], entry["battle_type"], entry["battle_id"] });
        Assert.Equal(SystemStruct.GameMethod.BossAndRandom, UIClass.GameMethod);
        // The answer is changed before the fight ends, so any randtask answer taken after the
        // fight carries daily_times 2. The final Until then waits for the label, which read 1/5 at
        // first, to read 2/5.
        Answer("newact/randtask.json", File.ReadAllText(Path.Combine(Data, "newact/randtask.json")).Replace("\"daily_times\":\"1\"", "\"daily_times\":\"2\""));
        WinsAndContinuesToTheMaps();
        Until(() => Shows("1090"));
        Host.Click("1090");
        Until(() => Shows("Random_Times") && Text("Random_Times") == "Attempts today: 2/5");
    }

    /// <summary>
    /// A hunt answered as already over, with two events and two fights: fight 7 on stage 1288 and
    /// fight 8 on stage 1375. Fight 7 is the one left to play; its button stays enabled, and
    /// AHuntsEventFightEntersWithTheChosenTeam enters it. Fight 8's button is disabled.
    /// </summary>
    const string HuntOver = "{\"error\":\"0\",\"status\":\"1\",\"times\":\"2\",\"time_remain\":\"0\","
        + "\"events\":[[\"Found a chest. \",\"50011\",\"1\"],[\"Calm seas. \",\"0\",\"0\"]],"
        + "\"battle\":[[\"7\",\"1288\",\"0\"],[\"8\",\"1375\",\"1\"]],\"may_drop\":[\"50011\"],\"treasure_pets\":[\"100006\"]}";

    /// <summary>
    /// Taps a slot, waits for the pet picker's item to show and taps it to choose that pet.
    /// </summary>
    static void ChoosePet(string area)
    {
        Host.Click(area);
        Until(() => Shows("PetDetail_newtest2(Clone)"));
        Host.Click("PetDetail_newtest2(Clone)");
    }

    [Fact]
    public void TheHuntStartsCountsDownFinishesAtOnceAndItsRewardsAreCollected()
    {
        OpenMap("1072");
        Until(() => Shows("resetTime") && Text("resetTime") != "");
        Assert.Equal("Hunts left: 3", Text("resetTime"));
        Host.Click("area0");
        Until(() => Shows("PetDetail_newtest2(Clone)"));
        // the pets of a team, with refit parts or of max level 1 stay home
        Assert.Equal(new[] { "100006" }, Act().PetList.GetComponentsInChildren<PetListItems>().Select(p => p.WagnerPet.AutoPetID));
        Host.Click("PetDetail_newtest2(Clone)");
        Assert.False(Shows("PetList"));
        // The chosen pet then shows in the slot's pet child, with level "1".
        Assert.Equal("1", Host.Find("area0").transform.FindChild("pet").GetComponent<UIPetIcon>().Pet.Level);

        // VIP 1 opens a second slot: with one pet chosen the hunt asks first
        Host.Click("btn_StartFind");
        Assert.Equal("Some slots are still empty. Start the hunt anyway?", Text("lblInfo"));
        Host.Click("spBtn1");
        Until(() => Shows("restTimeLbl") && Text("restTimeLbl") != "");
        // ids lists the chosen pet ids: one pet gives no separator, and two are joined by '|' (see
        // the last test).
        Assert.Equal("100006", Posted("/treasure/entry").Single()["ids"]);
        Assert.Equal(new[] { "100006" }, PlayerConfig.allFindPet);
        Assert.Equal("Time left: 1:00:00", Text("restTimeLbl"));
        // The countdown must tick once, from 1:00:00 to 0:59:59, within the wait.
        Until(() => Text("restTimeLbl") == "Time left: 0:59:59", 3);

        // The finished answer is set before the quick finish, so the info fetched after it shows
        // the results.
        Answer("treasure/info.json", HuntOver);
        Host.Click("btn_Quity");
        Assert.Equal("Spend 20 diamonds to finish the hunt now?", Text("lblInfo"));
        Host.Click("spBtn1");
        Until(() => Shows("findOverObj") && Act().AwardList.transform.childCount == 1, 5);
        Assert.Single(Posted("/treasure/quickdo"));
        Assert.Equal("840", PlayerConfig.UserBasic.user_diamond);
        // The first event names its item as Treasure Chest, with NGUI colour tags, and gives its
        // count. The second event, with item "0", adds only its text. Each event ends with a
        // newline.
        Assert.Equal("Found a chest. [FF3239]Treasure Chest[-]x[4EFD9E]1[-]\nCalm seas. \n", Text("HistroyLbl"));
        // Two battles show two enemies, and the third enemy slot stays hidden.
        Assert.Equal(new[] { true, true, false }, Act().Enemys.Select(e => e.activeSelf));
        // Take(2) compares only the first two fight buttons, those of fights 7 and 8.
        Assert.Equal(new[] { true, false }, Act().btn_Fight.Take(2).Select(b => b.GetComponent<Collider>().enabled));

        // fight 7 is not done: collecting asks first
        Host.Click("btn_GetAward");
        Assert.Equal("Some fights are not finished. Claim the rewards anyway?", Text("lblInfo"));
        Host.Click("spBtn1");
        // The coin total and the item count are waited on because they change only after the
        // result's answer arrives.
        Until(() => Posted("/treasure/result").Length == 1 && PlayerConfig.UserBasic.user_coins == "57500");
        Until(() => ((PlayerStruct.Item)PlayerConfig.UserItemList["50011"]).Amount == "2");
        Assert.Equal("10275", ((PlayerStruct.Pet)PlayerConfig.UserPetList["100008"]).PetID);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AHuntsEventFightEntersWithTheChosenTeam()
    {
        UIClass.TimeScale = 4f;
        Answer("treasure/info.json", HuntOver);
        OpenMap("1072");
        // With the hunt already over, the map opens straight on its finished view.
        Until(() => Shows("findOverObj") && Act().AwardList.transform.childCount == 1);
        Host.Click("btn_ShowAward");
        Until(() => Shows("ShowFindGoldAwardPanel(Clone)") && Labels("ShowFindGoldAwardPanel(Clone)", "lblName").Length > 0);
        Assert.Equal(new[] { "Treasure Chest" }, Labels("ShowFindGoldAwardPanel(Clone)", "lblName"));
        Host.Click("Btn_quit");

        // Tapping "0" opens the team choice for the first fight of HuntOver, fight 7 on stage
        // 1288, as the entry's fields below confirm.
        Host.Click("0");
        Until(() => Shows("FindGoldSelectTeam(Clone)"));
        Assert.Equal("stage_icon_2", Host.Find("MapIcon").GetComponent<UISprite>().spriteName);
        // The same 9059 as the boss challenge shows before any team switch.
        Assert.Equal("9059", Text("Zhandouli"));
        // a second tap before the answer sends nothing more
        string answer = Hold("stage/entry.json");
        // The held answer is given back only after both taps, so the second tap lands while the
        // first entry is still unanswered; Single below then proves that only one entry was sent.
        Host.Click("Btn_Tiaozhan");
        Host.Click("Btn_Tiaozhan");
        Answer("stage/entry.json", answer);
        LoadsTheFight();
        GameServer.Request entry = Posted("/stage/entry").Single();
        Assert.Equal(new[] { "1288", "treasure", "7" }, new[] { entry["stageid"], entry["battle_type"], entry["battle_id"] });
        Assert.Equal(SystemStruct.GameMethod.FindGold, UIClass.GameMethod);
        Assert.Equal(4, PlayerConfig.FightList.Count);
        WinsAndContinuesToTheMaps();
    }

    [Fact]
    public void TheHuntOpensAtLevel8()
    {
        // Both files carry the player row, so both are changed: the level goes from 12 to 7, one
        // below the unlock.
        foreach (string file in new[] { "user/serversel.json", "user/basic.json" })
            Answer(file, File.ReadAllText(Path.Combine(Data, file)).Replace("\"Mira\",\"\",\"12\"", "\"Mira\",\"\",\"7\""));
        OpenMap("1072");
        Until(() => Shows("resetTime") && Text("resetTime") != "");
        ChoosePet("area0");
        Host.Click("btn_StartFind");
        Assert.Equal("The treasure hunt unlocks at level 8", Text("lblInfo"));
        Host.Run(0.5f);
        Assert.Empty(Posted("/treasure/entry"));
    }

    [Fact]
    public void TheHuntNeedsAPet()
    {
        OpenMap("1072");
        Until(() => Shows("resetTime") && Text("resetTime") != "");
        // No slot is filled, so the start is refused with the choose-a-ship message before
        // anything else is checked.
        Host.Click("btn_StartFind");
        Assert.Equal("Please choose at least one ship", Text("lblInfo"));
        Host.Run(0.5f);
        Assert.Empty(Posted("/treasure/entry"));
    }

    [Fact]
    public void BackAtTheStartViewAllOpenSlotsFilledStartTheHuntAtOnce()
    {
        // team 2 broken up: 100004 and 100007 can go too
        string pets = File.ReadAllText(Path.Combine(Data, "user/pet.json"));
        // The two team-2 rows are cut out with their line breaks, and the comma after the 100005
        // row is removed, so the array stays valid JSON with that row last.
        Answer("user/pet.json", pets.Replace("  [\"2\",\"100004\",\"1\",\"1\"],\n  [\"2\",\"100007\",\"2\",\"0\"]\n", "").Replace("[\"1\",\"100005\",\"4\",\"0\"],", "[\"1\",\"100005\",\"4\",\"0\"]"));
        OpenMap("1072");
        Until(() => Shows("resetTime") && Text("resetTime") != "");
        ChoosePet("area0");
        ChoosePet("area1");
        Host.Click("btn_StartFind");
        Until(() => Shows("restTimeLbl"));
        // Both chosen ids are sent joined by '|', which gives two parts.
        Assert.Equal(2, Posted("/treasure/entry").Single()["ids"].Split('|').Length);

        // The stock info answer has its "-1" changed to "4" before quitting, after which the test
        // waits for the start view to return.
        Answer("treasure/info.json", File.ReadAllText(Path.Combine(Data, "treasure/info.json")).Replace("\"-1\"", "\"4\""));
        Host.Click("btn_Quity");
        Host.Click("spBtn1");
        Until(() => Shows("resetTime"));
        ChoosePet("area0");
        ChoosePet("area1");
        Host.Click("btn_StartFind");
        // With all open slots filled, no two-button prompt appears and a second entry is posted
        // straight away.
        Assert.False(Shows("two_btn(Clone)"));
        Until(() => Posted("/treasure/entry").Length == 2);
    }
}

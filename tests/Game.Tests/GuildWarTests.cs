/*
 * Drives the guild war screens end to end through the test host. Each test first edits the canned
 * server answers, then opens the lobby from the main scene and clicks, taps and waits on the live
 * UI, checking both the objects shown and the requests posted. The helpers build on one another:
 * Edit rewrites an answer file, War sets the war status in the info answer, and OpenLobby records
 * in Lobbies how many info requests the lobby has made. OpenShip opens ship 1001's team editor
 * from the lobby, and OpenMap opens the battle map. The accessors (Lobby, Editor, Map and what
 * hangs off them) look their panel up again on every call, so they follow panels that reloads
 * rebuild.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The guild war (the guild overview's Btn_Fight): the lobby, sign-up, the ship teams, the battle map, starting a battle.</summary>
public class GuildWarTests : GameTest
{
    /// <summary>Answers with a default answer, its texts replaced in pairs (old, new, ...).</summary>
    void Edit(string file, params string[] pairs)
    {
        // Starts from the answer file in Data and hands the whole edited text to Answer, so the
        // fake server replies with it from then on.
        string text = File.ReadAllText(Path.Combine(Data, file));
        for (int i = 0; i < pairs.Length; i += 2)
        {
            // Fails at once if an old text is missing, so a changed data file cannot silently
            // leave the answer unedited. Replace changes every occurrence. An odd number of pairs
            // throws on pairs[i + 1].
            Assert.Contains(pairs[i], text);
            text = text.Replace(pairs[i], pairs[i + 1]);
        }
        Answer(file, text);
    }

    void War(string status, params string[] pairs)
    {
        // The status pair goes first and the caller's pairs follow, so the data file must hold
        // status "3". For example, War("5") turns "war_status":"3" into "war_status":"5".
        Edit("guildwar/info.json", new[] { "\"war_status\":\"3\"", "\"war_status\":\"" + status + "\"" }.Concat(pairs).ToArray());
    }

    void OpenLobby()
    {
        EnterMain();
        // Counts the union info posts before the click, so the wait can tell the guild overview's
        // own request from earlier ones.
        int asked = Posted("/union/info").Length;
        Host.Click("btnClans");
        Until(() => Shows("GongHuiMainPanel(Clone)") && Posted("/union/info").Length > asked);
        Host.Run(0.2f);
        // Counts the war info requests before Btn_Fight, so the wait below knows when the lobby
        // has asked for its own.
        int lobbies = Infos();
        Host.Click("Btn_Fight");
        // Waits until the lobby's request has arrived and its history rows match
        // PlayerConfig.GonghuiNoteList. The extra Length > 0 check means the default answer must
        // hold at least one note, or this wait never ends.
        Until(() => Infos() > lobbies && Notes().Length == PlayerConfig.GonghuiNoteList.Count && Notes().Length > 0);
        Lobbies = Infos();
        Host.Run(0.3f);
    }

    /// <summary>The lobby's requests for the war's state (the login asks once too).</summary>
    int Infos() { return Posted("/guildwar/info").Length; }

    /// <summary>
    /// Number of /guildwar/info posts once OpenLobby has finished. Tests wait for Lobbies + 1 to
    /// know that the join tab or a save has reloaded the lobby.
    /// </summary>
    int Lobbies;

    /// <summary>
    /// Looks the panel up by its clone name on every call, so it finds the new panel after a
    /// reload.
    /// </summary>
    static GongHuiFightControlls Lobby() { return Host.Find("GonghuiFightPanel(Clone)").GetComponent<GongHuiFightControlls>(); }

    /// <summary>
    /// Grid holds the history rows and, on the join tab, the sign-up rows. It is empty while the
    /// rank tab shows.
    /// </summary>
    static TeamFightNoteItems[] Notes() { return Lobby().Grid.GetComponentsInChildren<TeamFightNoteItems>(); }

    /// <summary>
    /// Grid3 holds the rank tab's rows.
    /// </summary>
    static TeamFightNoteItems[] Ranks() { return Lobby().Grid3.GetComponentsInChildren<TeamFightNoteItems>(); }

    /// <summary>A touch on this very object (several share a name).</summary>
    static void Tap(GameObject go)
    {
        // Sends press, one frame, release and click straight to the given object.
        // DontRequireReceiver keeps objects without a handler from raising an error.
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Host.Frame();
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Host.Run(0.2f);
    }

    /// <summary>
    /// Waits for the one-button alert, checks its text and dismisses it with spBtn0, so later
    /// clicks reach the panel below.
    /// </summary>
    void Alerted(string text)
    {
        Until(() => Shows("one_btn(Clone)"));
        Assert.Equal(text, Text("lblInfo"));
        Host.Click("spBtn0");
        Host.Run(0.1f);
    }

    /// <summary>
    /// Reads guild label i in the current language. The tests compare shown alerts against these
    /// labels.
    /// </summary>
    static string Lbl(int i) { return ChineseConfig.GongHuiLbl[UIClass.LanguangType][i]; }

    [Fact]
    public void TheLobbyShowsTheHistorySignUpAndRankTabsTheCountdownAndTheShipsOpenByVip()
    {
        // Changes the last value of that user data run from 1 to 2; the comment further down reads
        // it as VIP 2.
        Edit("user/basic.json", "\"880\",\"56000\",\"420\",\"5\",\"1\"", "\"880\",\"56000\",\"420\",\"5\",\"2\"");
        // Adds a saved team row for ship 1003 beside the default one for 1001.
        Edit("guildwar/info.json", "[\"1001\",\"100002\",\"2\",\"0\"]", "[\"1001\",\"100002\",\"2\",\"0\"],\n  [\"1003\",\"100005\",\"1\",\"1\"]");
        OpenLobby();
        Assert.False(Shows("noticeParent"));
        Assert.Equal("3", UIClass.War_status);
        // The pattern also accepts 01:29:xx, so a second or more passing before the read does not
        // fail the test.
        Assert.Matches("^01:(30:00|29:[0-5][0-9])$", Text("Timelessen"));
        Assert.Equal("Storm Riders", Text("DefenseName"));
        Assert.Equal(new[] { "1天 ago we defeated the level 4 guild [Storm Riders]", "3天 ago we were defeated by the level 2 guild [Coral Knights]" },
            Notes().Select(n => n.Note_title.text).ToArray());
        // Won and lost rows show different flag sprites, in the same order as the notes.
        Assert.Equal(new[] { "009_qizhi2", "009_qizhi1" }, Notes().Select(n => n.FightResultSp.spriteName).ToArray());
        // the won fight shows its two rewards
        Assert.Equal(new[] { true, false }, Notes().Select(n => n.Award.activeSelf).ToArray());
        Assert.Equal(2, Notes()[0].Award.transform.childCount);

        // VIP 2 opens ships 1001 and 1002; a saved team shows its ship, its power and its button lower
        Assert.True(Shows("btn_1001") && Shows("btn_1002") && Shows("btn_1003"));
        // Ship 1003 has a saved team, so its button sits 15 lower; ship 1002 has none and stays at
        // 0.
        Assert.Equal(-15f, Host.Find("btn_1003").transform.localPosition.y);
        Assert.Equal(0f, Host.Find("btn_1002").transform.localPosition.y);
        Assert.False(Lobby().VipZheZhao[0].activeSelf);
        Assert.True(Lobby().VipZheZhao[1].activeSelf);
        // Ship 1002 has no team, so its power label is empty.
        Assert.Equal(new[] { "4827", "", "2647" }, Lobby().TeamZhandouli.Select(l => l.text).ToArray());
        // Ship 1001's saved team shows its two pets as icons.
        Assert.Equal(2, Lobby().TeamPos[0].GetComponentsInChildren<UIPetIcon>().Length);

        Host.Click("Btn_join");
        // The join tab asks for the war info once more, which makes Infos reach Lobbies + 1.
        Until(() => Notes().Length == 3 && Infos() == Lobbies + 1);
        Assert.Equal(new[] { "Sea Wolves", "Storm Riders", "Coral Knights" }, Notes().Select(n => n.JoinTeamName.text).ToArray());
        Assert.Equal(new[] { "huizhang012", "huizhang007", "huizhang005" }, Notes().Select(n => n.JoinTeamIcon.spriteName).ToArray());
        // signed up already: the own row's button shows it and takes no touch
        Assert.Equal("014_wenzi47", Notes()[0].FightBtn.spriteName);
        // The own row's collider is switched off, so a touch on it does nothing.
        Assert.False(Notes()[0].FightJoinBtn.GetComponent<BoxCollider>().enabled);

        Host.Click("Btn_rank");
        // The rank tab empties Grid, which is why Notes() drops to 0.
        Until(() => Ranks().Length == 3 && Notes().Length == 0);
        Host.Run(0.3f);
        Assert.Equal(new[] { "Deep Divers", "Storm Riders", "Sea Wolves" }, Ranks().Select(n => n.RankTeamName.text).ToArray());
        Assert.Equal(new[] { "009_wenzi18", "009_wenzi17", "009_wenzi16" }, Ranks().Select(n => n.RankNum[0].GetComponent<UISprite>().spriteName).ToArray());
        Assert.Equal("huizhang040", Ranks()[0].RankTeamIcon.spriteName);
        Assert.Equal("12", Ranks()[0].RankTeamAttack.text);
        Assert.True(Ranks()[0].FightNoteShow[2].activeSelf);

        // Closing the lobby brings back the notice that was hidden while it showed.
        Host.Click("CloseBtn");
        Host.Run(0.1f);
        Assert.False(Shows("GonghuiFightPanel(Clone)"));
        Assert.True(Shows("noticeParent"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AManagerSignsTheGuildUpOnlyWhileSignUpIsOpen()
    {
        // Makes the player a manager in the union answer.
        Edit("union/info.json", "\"is_manager\":\"0\"", "\"is_manager\":\"1\"");
        // Keeps the preparation status "3" and marks the guild as not signed up.
        War("3", "\"self_join\":\"1\"", "\"self_join\":\"0\"");
        OpenLobby();
        Host.Click("Btn_join");
        Until(() => Notes().Length == 3);
        Host.Run(0.3f);
        TeamFightNoteItems own = Notes()[0];
        Assert.Equal("Sea Wolves", own.JoinTeamName.text);
        Assert.Equal("014_wenzi46", own.FightBtn.spriteName);
        // In the preparation the sign-up button is shown grey.
        Assert.Equal(Color.grey, own.FightBtn.color);

        // in the preparation the button does nothing; the own row is the first of the sign-up rows
        Host.Click("FightJoinBtn#1");
        Host.Run(0.3f);
        // No entry request is posted while the status is "3".
        Assert.Empty(Posted("/guildwar/entry"));

        // sign-up opens (the join tab reloads the lobby)
        War("1");
        Host.Click("Btn_join");
        Until(() => UIClass.War_status == "1" && Notes().Length == 3);
        own = Notes()[0];
        Host.Run(0.3f);
        Host.Click("FightJoinBtn#1");
        // The sign-up is done once PlayerConfig's Self_Join flag turns "1".
        Until(() => PlayerConfig.GonghuiFight.Self_Join == "1");
        // Exactly one entry request is sent, carrying the player's user id.
        Assert.Equal("10001", Posted("/guildwar/entry").Single()["userid"]);
        Assert.Equal("014_wenzi47", own.FightBtn.spriteName);
        Assert.False(own.FightJoinBtn.GetComponent<BoxCollider>().enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AMemberWhoIsNotAManagerCannotSignUp()
    {
        // Opens sign-up but keeps the default union answer, in which the player is not a manager.
        War("1", "\"self_join\":\"1\"", "\"self_join\":\"0\"");
        OpenLobby();
        Host.Click("Btn_join");
        Until(() => Notes().Length == 3);
        Host.Run(0.3f);
        Host.Click("FightJoinBtn#1");
        // The refusal uses guild label 45, and nothing is posted.
        Alerted(Lbl(45));
        Assert.Empty(Posted("/guildwar/entry"));
        Assert.Equal("0", PlayerConfig.GonghuiFight.Self_Join);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// The ship team editor is the first child of the lobby's ShipChose object.
    /// </summary>
    static ShipSetting Editor() { return Lobby().ShipChose.transform.GetChild(0).GetComponent<ShipSetting>(); }

    /// <summary>
    /// Member cards in the team row, in their shown order.
    /// </summary>
    static UIMemberDetails[] Cards() { return Editor().PetTeamList.GetComponentsInChildren<UIMemberDetails>(); }

    static string[] Team() { return Cards().Select(c => c.CurrentActionMember.AutoPetID).ToArray(); }

    /// <summary>
    /// The list of pets offered for an empty seat or as a replacement.
    /// </summary>
    static UIMemberDetails[] Choices() { return Editor().RepacePetLIst.GetComponentsInChildren<UIMemberDetails>(); }

    /// <summary>
    /// Single also checks that the pet appears exactly once in the team.
    /// </summary>
    static GameObject Card(string autoPetID) { return Cards().Single(c => c.CurrentActionMember.AutoPetID == autoPetID).gameObject; }

    static GameObject Choice(string autoPetID) { return Choices().Single(c => c.CurrentActionMember.AutoPetID == autoPetID).gameObject; }

    void OpenShip()
    {
        OpenLobby();
        Host.Click("btn_1001");
        // The default answer gives ship 1001 a team of two.
        Until(() => Cards().Length == 2);
        Host.Run(0.2f);
    }

    [Fact]
    public void AShipTeamTakesChangesReplacementsAndRemovalsAndSavingReloadsTheLobby()
    {
        OpenShip();
        Assert.Equal(new[] { "100001", "100002" }, Team());
        // Leadership in use out of the player's limit: 30 of 78 for the two default members.
        Assert.Equal("30/78", Text("PlayerLadder"));
        Assert.Equal("4827", Text("TeamFight"));
        Assert.Equal("Captain's Roar", Text("LeaderSkillName"));
        // The save button stays hidden until the team changes.
        Assert.False(Editor().SaveTeamChange.gameObject.activeSelf);

        // an empty seat: the pets in no ship team, strongest first
        Host.Click("EmptyMember(Clone)");
        Until(() => Choices().Length == 5);
        // Only pets that are in no ship team are offered, strongest first.
        Assert.Equal(new[] { "100005", "100003", "100004", "100007", "100006" }, Choices().Select(c => c.CurrentActionMember.AutoPetID).ToArray());
        Tap(Choice("100003"));
        Until(() => Cards().Length == 3);
        // Adding 100003 raises leadership from 30 to 42, so it costs 12, and power goes from 4827
        // to 6412.
        Assert.Equal("42/78", Text("PlayerLadder"));
        Assert.Equal("6412", Text("TeamFight"));
        Assert.True(Editor().SaveTeamChange.gameObject.activeSelf);

        // a member: the pets left to choose from and the member itself, which can be taken off
        Tap(Card("100002"));
        // Waits until the replacement list is filled and the replace marker shows, so the next tap
        // replaces instead of adding.
        Until(() => Choices().Length == 4 && Editor().UIPetMakeUpTeam.transform.Find("replaceAncle").gameObject.activeSelf);
        Tap(Choice("100004"));
        Host.Run(0.6f);
        // The replacement takes the replaced pet's seat, so 100004 stays second.
        Assert.Equal(new[] { "100001", "100004", "100003" }, Team());
        // Leadership stays at 42, so 100004 costs the same 12 as 100002, which it replaced.
        Assert.Equal("42/78", Text("PlayerLadder"));
        Assert.Equal("6252", Text("TeamFight"));
        Assert.Equal("2", Card("100004").GetComponent<UIMemberDetails>().CurrentActionMember.TeamOrder);

        Tap(Card("100003"));
        Until(() => Choices().Length == 4);
        // The member's own entry in the list takes it off the team.
        Host.Click("MemberLongDetail(Clone)");
        Host.Run(0.6f);
        Assert.Equal(new[] { "100001", "100004" }, Team());
        // Removing 100003 frees its 12: 42 − 12 = 30.
        Assert.Equal("30/78", Text("PlayerLadder"));
        Assert.Equal("4667", Text("TeamFight"));
        // The change is already written into PlayerConfig.FightPetTeamList before the save.
        Assert.Equal(new[] { "100001", "100004" }, ((System.Collections.Generic.List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList["1001"]).Select(p => p.AutoPetID).ToArray());

        Host.Click("SaveTeamChange");
        // Saving reloads the lobby (one more info request) and closes the editor.
        Until(() => Infos() == Lobbies + 1 && !Lobby().ShipChose.activeSelf);
        GameServer.Request saved = Posted("/guildwar/team").Single();
        Assert.Equal("10001", saved["userid"]);
        Assert.Equal("1001", saved["warshipid"]);
        // The team is sent as auto pet ids joined by "|", with their seat orders in the same order
        // in pos.
        Assert.Equal("100001|100004", saved["team"]);
        Assert.Equal("1|2", saved["pos"]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AMemberReplacedByAPetInNoTeamLosesItsTeamMark()
    {
        OpenShip();
        // A pet that is in a team shows the mark on its icon.
        Assert.True(Card("100002").GetComponent<UIMemberDetails>().PetIcon.State.activeSelf);
        Tap(Card("100002"));
        Until(() => Choices().Any(c => c.CurrentActionMember.AutoPetID == "100006"));
        Tap(Choice("100006"));
        Host.Run(0.6f);
        Assert.Equal(new[] { "100001", "100006" }, Team());
        // 100006 came from no team, so its card shows no mark.
        Assert.False(Card("100006").GetComponent<UIMemberDetails>().PetIcon.State.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AClosedShipTeamForgetsItsChangesAndTeamsAreSetOnlyInThePreparation()
    {
        OpenShip();
        Tap(Card("100002"));
        Until(() => Choices().Length == 5);
        Host.Click("MemberLongDetail(Clone)");
        Host.Run(0.6f);
        Assert.Equal(new[] { "100001" }, Team());
        // Closing without a save throws away the removal made above.
        Host.Click("Btn_Close");
        Host.Run(0.1f);
        Assert.False(Lobby().ShipChose.activeSelf);
        // The stored team still holds both pets, and reopening the ship shows two cards again.
        Assert.Equal(new[] { "100001", "100002" }, ((System.Collections.Generic.List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList["1001"]).Select(p => p.AutoPetID).ToArray());
        Host.Click("btn_1001");
        Until(() => Cards().Length == 2);

        // the battle has begun (the join tab reloads the lobby)
        War("5");
        Host.Click("Btn_join");
        Until(() => UIClass.War_status == "5");
        Host.Click("btn_1001");
        // The refusal uses guild label 46, and no team request is posted.
        Alerted(Lbl(46));
        Assert.Empty(Posted("/guildwar/team"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASaveSendsTheTeamOnceWhateverSquadsWereViewed()
    {
        OpenShip();
        Host.Click("EmptyMember(Clone)");
        Until(() => Choices().Length == 5);
        Tap(Choice("100003"));
        Until(() => Cards().Length == 3);
        // Keeps the new pet's seat order to compare after the squad switch and in the saved pos.
        string order = Card("100003").GetComponent<UIMemberDetails>().CurrentActionMember.TeamOrder;
        // the second squad shows the same team, the new pet at its order
        Host.Click("Team2");
        Host.Run(0.2f);
        // The second squad shows the same three pets, in the same order.
        Assert.Equal(new[] { "100001", "100002", "100003" }, Team());
        Assert.Equal(order, Card("100003").GetComponent<UIMemberDetails>().CurrentActionMember.TeamOrder);
        Host.Click("SaveTeamChange");
        // Only one team request is sent, however many squads were viewed.
        Until(() => Posted("/guildwar/team").Length == 1);
        Assert.Equal("100001|100002|100003", Posted("/guildwar/team")[0]["team"]);
        Assert.Equal("1|2|" + order, Posted("/guildwar/team")[0]["pos"]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AShipWithoutATeamKeepsNoneAfterAnotherShipWasOpenedAndSavesEmpty()
    {
        // Raises the same value to 2 so that ship 1002 opens as well.
        Edit("user/basic.json", "\"880\",\"56000\",\"420\",\"5\",\"1\"", "\"880\",\"56000\",\"420\",\"5\",\"2\"");
        OpenShip();
        Host.Click("Btn_Close");
        Host.Run(0.1f);
        Host.Click("btn_1002");
        Host.Run(0.2f);
        Assert.Empty(Team());
        Host.Click("Btn_Close");
        Host.Run(0.1f);
        // The ship had no team, and opening 1001 first does not give it one: its list is empty,
        // not missing.
        Assert.Empty((System.Collections.Generic.List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList["1002"]);

        // the formation's cancel offers the save, which sends the empty team
        Host.Click("btn_1002");
        Host.Run(0.2f);
        Assert.Empty(Team());
        // Opening the formation and cancelling it makes the save button appear, even though the
        // team is empty.
        Host.Click("Btn_ZhanWei");
        Host.Run(0.3f);
        Host.Click("cancle_btn");
        Host.Run(0.1f);
        Host.Click("SaveTeamChange");
        Until(() => Posted("/guildwar/team").Length == 1);
        Assert.Equal("1002", Posted("/guildwar/team")[0]["warshipid"]);
        // An empty team is sent as an empty string.
        Assert.Equal("", Posted("/guildwar/team")[0]["team"]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATeamsLeadershipStaysWithinThePlayersLimit()
    {
        // level 3: a leadership of 42
        Edit("user/basic.json", "\"Mira\",\"\",\"12\"", "\"Mira\",\"\",\"3\"");
        OpenShip();
        Assert.Equal("30/42", Text("PlayerLadder"));
        Host.Click("EmptyMember(Clone)");
        Until(() => Choices().Length == 5);
        // 100005 would take 30 past 42, so it is refused with tip 13 and the team keeps two cards.
        Tap(Choice("100005"));
        Alerted(ChineseConfig.WagnerTipsVar[UIClass.LanguangType][13]);
        Assert.Equal(2, Cards().Length);

        Tap(Choice("100003"));
        Until(() => Cards().Length == 3);
        // 100003's 12 fills the limit exactly: 30 + 12 = 42.
        Assert.Equal("42/42", Text("PlayerLadder"));

        // replacing swaps the costs: 12 out, 8 in
        Tap(Card("100002"));
        Until(() => Choices().Length == 4);
        Tap(Choice("100007"));
        Host.Run(0.6f);
        // Swapping 100002 (12) for 100007 (8) gives 42 − 12 + 8 = 38.
        Assert.Equal("38/42", Text("PlayerLadder"));
        Tap(Card("100007"));
        Until(() => Choices().Length == 4);
        // 100005 in place of 100007 would give 38 − 8 + its cost, which is over 42 because its
        // cost is more than 12 (it was refused at 30 above), so it is refused again.
        Tap(Choice("100005"));
        Alerted(ChineseConfig.WagnerTipsVar[UIClass.LanguangType][13]);
        Assert.Equal(new[] { "100001", "100007", "100003" }, Team());
        Assert.Empty(Host.Errors);
    }

    /// <summary>The pet whose model stands on the formation's seat (order i + 1).</summary>
    static string Seated(int i)
    {
        // Null when the seat holds no pet model.
        UIMemberAdjust model = Editor().AdjustSeats[i].GetComponentInChildren<UIMemberAdjust>();
        return model == null ? null : model.AutoID;
    }

    [Fact]
    public void ALongPressMovesACardAndTheFormationSwapsSeatsBeforeTheSave()
    {
        OpenShip();
        // hold the second card 1.5 s, move it onto the first seat's cell and let go: the two change
        // places, the leader's with them
        Host.Press("MemberDetail(Clone)");
        Host.Run(1.5f);
        GameObject held = Card("100002");
        // Puts the pointer over the first seat's cell before the drag, so the release drops the
        // card there.
        Input.mousePosition = new Vector3(400, 450, 0);
        held.SendMessage("OnDrag", new Vector2(-10, 10));
        Host.Release();
        Host.Run(0.1f);
        Assert.Equal(new[] { "100002", "100001" }, Team());
        // The leader flag moves with the pet, and the seat orders follow the new places.
        Assert.Equal(new[] { "1", "0" }, Cards().Select(c => c.CurrentActionMember.IsLeader).ToArray());
        Assert.Equal(new[] { "1", "2" }, Cards().Select(c => c.CurrentActionMember.TeamOrder).ToArray());
        // The leader skill label now reads PetPropertyVar entry 9 in the current language.
        Assert.Equal(ChineseConfig.PetPropertyVar[UIClass.LanguangType][9], Text("LeaderSkillName"));

        // the formation: drag the second pet's model onto the first seat
        Host.Click("Btn_ZhanWei");
        // The formation opens with the models in the current team's order.
        Until(() => Seated(0) == "100002" && Seated(1) == "100001");
        Host.Run(0.1f);
        // Drags the model from the second seat to the first seat's position, swapping the two.
        Host.Drag("AdjustMember", 625, 354);
        Assert.Equal("100001", Seated(0));
        Assert.Equal("100002", Seated(1));
        // The model now in the second seat carries order 2.
        Assert.Equal(2, Editor().AdjustSeats[1].GetComponentInChildren<UIMemberAdjust>().CurrentOrder);
        Host.Click("adjust_btn");
        Host.Run(0.1f);
        Assert.False(Editor().UIAdjustPanel.activeSelf);
        // Confirming writes the swapped orders back to the cards, whose shown order stays the
        // same.
        Assert.Equal(new[] { "2", "1" }, Cards().Select(c => c.CurrentActionMember.TeamOrder).ToArray());

        Host.Click("SaveTeamChange");
        Until(() => Posted("/guildwar/team").Length == 1);
        Assert.Equal("100002|100001", Posted("/guildwar/team")[0]["team"]);
        // The team is sent in card order, each pet with its new seat order.
        Assert.Equal("2|1", Posted("/guildwar/team")[0]["pos"]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ReplacingAMovedCardReplacesThatPet()
    {
        OpenShip();
        Host.Press("MemberDetail(Clone)");
        Host.Run(1.5f);
        Input.mousePosition = new Vector3(400, 450, 0);
        Card("100002").SendMessage("OnDrag", new Vector2(-10, 10));
        Host.Release();
        Host.Run(0.1f);
        // The long press and drag swapped the two cards, as in the test above.
        Assert.Equal(new[] { "100002", "100001" }, Team());
        Tap(Card("100002"));
        Until(() => Choices().Length == 5);
        Tap(Choice("100004"));
        Host.Run(0.6f);
        // The tap hits the moved card, so its pet, 100002, is replaced in the first seat.
        Assert.Equal(new[] { "100004", "100001" }, Team());
        // the ship's team holds the pet kept and the new one, so the old one is free again
        Tap(Host.Find("EmptyMember(Clone)"));
        // Sorted, since only membership matters: 100002 is offered again and 100004 is not.
        Assert.Equal(new[] { "100002", "100003", "100005", "100006", "100007" }, Choices().Select(c => c.CurrentActionMember.AutoPetID).OrderBy(id => id));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APositionIsUnlockedInTurnForDiamonds()
    {
        OpenShip();
        Host.Click("Btn_ZhanWei");
        Until(() => Editor().UIAdjustPanel.activeSelf);
        // The first lock icon differs from the other two, and the lock objects are named "0", "1",
        // "2" by position.
        Assert.Equal(new[] { "004_jinzhi", "004_jinzhi1", "004_jinzhi1" }, Editor().posLockIcon.Select(l => l.GetComponent<UISprite>().spriteName).ToArray());
        Host.Click("1");
        // Position 1 cannot be bought before position 0, so BuyPos message 0 is shown.
        Alerted(ChineseConfig.BuyPos[UIClass.LanguangType][0]);

        Host.Click("0");
        Until(() => Shows("two_btn(Clone)"));
        // The confirmation shows the price of 50 diamonds.
        Assert.Equal(string.Format(ChineseConfig.BuyPos[UIClass.LanguangType][1], "50"), Text("lblInfo"));
        Host.Click("spBtn1");
        Until(() => PlayerConfig.UserBasic.Unlock_times == 1);
        Assert.Equal("10001", Posted("/shop/unlock").Single()["userid"]);
        // Diamonds go from 880 to 830 after paying the 50.
        Assert.Equal("830", PlayerConfig.UserBasic.user_diamond);
        Host.Run(0.1f);
        // The bought lock disappears and the next lock changes its icon.
        Assert.False(Shows("0"));
        Assert.Equal("004_jinzhi", Editor().posLockIcon[1].GetComponent<UISprite>().spriteName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TooFewDiamondsOfferTheShopInsteadOfUnlocking()
    {
        // Replaces every "880" in the user data, which leaves 30 diamonds, fewer than the 50 the
        // unlock costs.
        Edit("user/basic.json", "\"880\"", "\"30\"");
        OpenShip();
        Host.Click("Btn_ZhanWei");
        Until(() => Editor().UIAdjustPanel.activeSelf);
        Host.Click("0");
        Until(() => Shows("two_btn(Clone)"));
        Host.Click("spBtn1");
        // Instead of unlocking, a second two-button alert offers the shop with AlertTwoBtn message
        // 2.
        Until(() => Shows("two_btn(Clone)") && Text("lblInfo") == ChineseConfig.AlertTwoBtn[UIClass.LanguangType][2]);
        Host.Run(0.3f);
        Assert.Empty(Posted("/shop/unlock"));
        // Nothing is posted and the unlock count stays 0.
        Assert.Equal(0, PlayerConfig.UserBasic.Unlock_times);
        Assert.Empty(Host.Errors);
    }

    /// <summary>The battle phase, with VIP 4 (three ships), teams on ships 1001 and 1002, and ship 1002 spent.</summary>
    void OpenMap()
    {
        // Changes the last value of that user data run from 1 to 4; the summary above reads it as
        // VIP 4.
        Edit("user/basic.json", "\"880\",\"56000\",\"420\",\"5\",\"1\"", "\"880\",\"56000\",\"420\",\"5\",\"4\"");
        // Battle status, ship 1002 listed as spent, and a one-pet team added on ship 1002.
        War("5", "\"lost_team\":[]", "\"lost_team\":[\"1002\"]",
            "[\"1001\",\"100002\",\"2\",\"0\"]", "[\"1001\",\"100002\",\"2\",\"0\"],\n  [\"1002\",\"100005\",\"1\",\"1\"]");
        OpenLobby();
        Host.Click("Btn_ShipFight");
        // Waits for the three enemy ships the opponent answer places on the map.
        Until(() => Shows("GonghuiFightStartPanel(Clone)") && Ships().Length == 3);
        Host.Run(0.1f);
    }

    static GongHuiFightStartControlls Map() { return Host.Find("GonghuiFightStartPanel(Clone)").GetComponent<GongHuiFightStartControlls>(); }

    static WarshipItemsControlls[] Ships() { return Map().ShipCreatPos.GetComponentsInChildren<WarshipItemsControlls>(); }

    static GameObject Ship(string name, string ship) { return Ships().Single(s => s.shipOpponent.opponentName == name && s.shipOpponent.opponentShip == ship).gameObject; }

    [Fact]
    public void TheBattleMapShowsTheEnemyShipsTheirTeamsTheSpentShipsAndBothScores()
    {
        OpenMap();
        // The map asks for the opponent once, with the user id.
        Assert.Equal("10001", Posted("/guildwar/opponent").Single()["userid"]);
        Assert.Equal(new[] { "Sea Wolves", "Storm Riders" }, Map().FightName.Select(l => l.text).ToArray());
        Assert.Equal(new[] { "huizhang012", "huizhang007" }, Map().FightTeamIcon.Select(s => s.spriteName).ToArray());
        Assert.Equal("120", Map().MyRank.text);
        Assert.Equal("260", Map().OpponentRank.text);
        Assert.Equal(new[] { 120, 200 }, Map().HpValue.Select(s => s.width).ToArray());
        Assert.Equal(new[] { "4200", "2100", "3900" }, Ships().Select(s => s.zhanli).ToArray());
        // The ship power label joins NewActStage entry 6 in the current language with the value.
        Assert.Equal(ChineseConfig.NewActStage[UIClass.LanguangType][6] + "4200", Ships()[0].Zhandouli.text);
        Assert.Equal("014_feichuan_2", Ship("Kestrel", "1002").GetComponent<WarshipItemsControlls>().Warships.spriteName);
        // One line per fight, each ending in a newline, including the last.
        Assert.Equal("7 min ago we defeated [Kestrel]\n1 h ago we were defeated by [Bramble]\n", Map().FightNoteText.text);

        Tap(Ship("Kestrel", "1002"));
        Assert.True(Map().TeamPanel.activeSelf);
        // Each detail label starts with its guild label (39 to 42), followed by the value.
        Assert.Equal(Lbl(39) + "Kestrel", Text("EnemyName"));
        Assert.Equal(Lbl(40) + "14", Text("EnemyLv"));
        Assert.Equal(Lbl(41) + "Storm Riders", Text("EnemyGonghui"));
        Assert.Equal(Lbl(42) + "3900", Text("EnemyZhanli"));
        Assert.Equal(Lbl(52), Text("EnemyShip"));
        // TeamPos[0] holds the enemy ship's pets, identified by PetID; TeamPos[1] and TeamPos[2]
        // hold the player's ships 1001 and 1002, identified by AutoPetID.
        Assert.Equal(new[] { "10276", "10270" }, Map().TeamPos[0].GetComponentsInChildren<UIPetIcon>().Select(i => i.Pet.PetID).ToArray());
        Assert.Equal(new[] { "100001", "100002" }, Map().TeamPos[1].GetComponentsInChildren<UIPetIcon>().Select(i => i.Pet.AutoPetID).ToArray());
        Assert.Equal("100005", Map().TeamPos[2].GetComponentsInChildren<UIPetIcon>().Single().Pet.AutoPetID);
        // ship 1002 has fought: greyed and closed; ship 1003 has no team
        Assert.True(Shows("Btn_fight1") && Shows("Btn_fight2") && !Shows("Btn_fight3"));
        // The spent ship's button gets another sprite and its collider is switched off, so it
        // cannot be chosen.
        Assert.Equal("004_anniu26", Map().Btn_ship[1].GetComponent<UISprite>().spriteName);
        Assert.False(Map().Btn_ship[1].GetComponent<Collider>().enabled);
        Assert.Equal("004_anniu10", Map().Btn_ship[0].GetComponent<UISprite>().spriteName);
        Assert.True(Map().Btn_ship[0].GetComponent<Collider>().enabled);
        // With VIP 4, both VIP masks on the ship positions are hidden.
        Assert.False(Map().VipPosZhezhao[0].activeSelf || Map().VipPosZhezhao[1].activeSelf);

        // A touch on the mask closes the team panel.
        Tap(Map().zhezhao.gameObject);
        Assert.False(Map().TeamPanel.activeSelf);
        Host.Click("btn_close");
        Host.Run(0.1f);
        Assert.False(Shows("GonghuiFightStartPanel(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheMapOpensOnlyInTheBattleAndAgainstAKnownOpponent()
    {
        OpenLobby();
        Host.Click("Btn_ShipFight");
        // In the preparation the map refuses to open, with guild label 47.
        Alerted(Lbl(47));
        // Battle status with an empty opponent, so UIClass.OpponentMassage ends up empty.
        War("5", "\"opponent\":[\"302\",\"Storm Riders\",\"4\",\"7\"]", "\"opponent\":[]");
        Host.Click("Btn_join");
        Until(() => UIClass.War_status == "5" && UIClass.OpponentMassage.Count == 0);
        Host.Click("Btn_ShipFight");
        // Without an opponent, guild label 48 is shown and no opponent request is sent.
        Alerted(Lbl(48));
        Assert.False(Shows("GonghuiFightStartPanel(Clone)"));
        Assert.Empty(Posted("/guildwar/opponent"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ChoosingAShipAgainstAnEnemyShipStartsTheBattleWithBothSidesLoaded()
    {
        // an opponent that ship 1001's team can beat
        Edit("guildwar/battle.json", "[\"300101\",\"10274\",\"16\"", "[\"300101\",\"10274\",\"2\"", "[\"300102\",\"10271\",\"12\"", "[\"300102\",\"10271\",\"2\"");
        // Runs the game four times faster so the battle ends within the waits.
        UIClass.TimeScale = 4f;
        OpenMap();
        Tap(Ship("Kestrel", "1001"));
        Host.Click("Btn_fight1");
        // The Fight scene is ready once the auto-fight button shows.
        Until(() => Application.loadedLevelName == "Fight" && Shows("btnAutoFight"));
        Assert.Empty(Host.Errors);

        GameServer.Request battle = Posted("/guildwar/battle").Single();
        // The battle names the opponent player, the player's ship and the enemy ship.
        Assert.Equal("10021", battle["opponentid"]);
        Assert.Equal("1001", battle["warshipid"]);
        Assert.Equal("1001", battle["opponentwarship"]);
        Assert.Equal(SystemStruct.GameMethod.Pve, UIClass.GameMethod);
        // The guild battle runs as PVE 5001, marked as a guild war.
        Assert.Equal(5001, PVE.pveID);
        Assert.True(UIClass.IsPVEForUnoinWar);

        // the player's ship team, with each pet's refit parts and the ship's part
        Assert.Equal(new[] { "100001", "100002" }, PlayerConfig.FightList.Select(f => f.autoPetID).ToArray());
        // The first pet carries three refit parts, the second pet one.
        Assert.Equal(new[] { "60003", "60001", "60001" }, PlayerConfig.FightList[0].refitParts.Select(p => p.PartID).ToArray());
        Assert.Equal(new[] { "60001" }, PlayerConfig.FightList[1].refitParts.Select(p => p.PartID).ToArray());

        // the opponent's: pets, refit parts, the ship's parts and the guild's research
        PlayerStruct.Fight leader = PlayerConfig.Player2FightList.Single(f => f.autoPetID == "300101");
        PlayerStruct.Fight other = PlayerConfig.Player2FightList.Single(f => f.autoPetID == "300102");
        Assert.Equal(2, PlayerConfig.Player2FightList.Count);
        Assert.Equal("10274", leader.petID);
        Assert.Equal(1, leader.isLeader);
        Assert.Equal(new[] { "60002", "60001", "60002" }, leader.refitParts.Select(p => p.PartID).ToArray());
        Assert.Equal(new[] { "60001", "60002" }, other.refitParts.Select(p => p.PartID).ToArray());
        // The guild's research is listed as id:level pairs.
        Assert.Equal(new[] { "1:2", "2:1" }, other.GHuiScien.Select(s => s.ScienceId + ":" + s.scienceLevel).ToArray());

        // the opponent's pets stand for the monsters, mirrored on the left; the battle runs to its
        // result (no coins shown), and continue goes back to the guild
        Host.Click("btnAutoFight");
        // The opponent's pets appear as monsters named by pet id and position.
        Until(() => Shows("monster10274_0") && Shows("monster10271_4"));
        // Waits up to 90 for the result panel.
        Until(() => Shows("getInfoPanel"), 90);
        // The result shows no coins, so the money label is empty.
        Assert.Equal("", Text("lblmoney"));
        Host.Click("btnContinue");
        Until(() => Application.loadedLevelName == "Main" && Shows("GongHuiMainPanel(Clone)"));
        Assert.Empty(Host.Errors);
    }
}

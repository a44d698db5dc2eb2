/*
 * Drives the guild screens of the Main scene end to end through the test host and checks both what
 * they show and what they post to the stub server. Each test first stubs answers, usually the
 * union/info.json answer that decides whether the player has a guild. It then opens the guild
 * panel from the main city and clicks buttons by object name. It waits with Until for the UI or
 * the shared UIClass and PlayerConfig state to settle, then asserts on labels, posted requests and
 * the absence of host errors. LeaderInfo rewrites the default info answer so the player is the
 * leader with an extra applicant, and OpenGuild and OpenManagement are the required entry paths.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The guild (Main scene, btnClans): joining, creating, the overview, donation, management, the badge, research.</summary>
public class GuildTests : GameTest
{
    /// <summary>
    /// An info answer with an error of "0" and a bare info array of [0], which the panel treats as
    /// having no guild: the tests that use it expect the NonClub view and a null GongHuiId.
    /// </summary>
    const string NoGuild = "{\"error\":\"0\",\"info\":[0]}";

    /// <summary>The default answer with Mira as the guild's leader, and the guild's level and members as given.</summary>
    string LeaderInfo(string level = "3", string members = null)
    {
        // Each Replace only matches the exact default data, so a change to that file silently
        // leaves the text as is. The first two swaps move the last member field, the manager flag,
        // from the 5200 row to the 3100 row, which is Mira's. is_manager becomes "1", the level is
        // set, and Quill is inserted at the front of apply_list.
        string info = File.ReadAllText(Path.Combine(Data, "union/info.json"))
            .Replace("\"is_manager\":\"0\"", "\"is_manager\":\"1\"")
            .Replace("\"5200\",\"600\",\"1\"", "\"5200\",\"600\",\"0\"").Replace("\"3100\",\"0\",\"0\"", "\"3100\",\"0\",\"1\"")
            .Replace("\"Sea Wolves\",\"3\"", "\"Sea Wolves\",\"" + level + "\"")
            .Replace("\"apply_list\":[", "\"apply_list\":[[\"10005\",\"Quill\",\"13\",\"2\",\"10271\",\"11\",\"1500\",\"120\"],");
        // With no members given, the default roster is kept and only the leader edits above apply.
        if (members == null) return info;
        // The splice keeps everything before "members": and from "apply_list" on, and puts the
        // given JSON array in between. For example, a single Mira row yields a guild whose only
        // member is its leader.
        int from = info.IndexOf("\"members\":"), to = info.IndexOf("\"apply_list\"");
        return info.Substring(0, from) + "\"members\":" + members + ",\n " + info.Substring(to);
    }

    /// <summary>
    /// Stubs the info answer only when one is given; otherwise the default data from the test
    /// folder is served. It then enters the main city and clicks btnClans.
    /// </summary>
    void OpenGuild(string info = null)
    {
        if (info != null) Answer("union/info.json", info);
        EnterMain();
        Host.Click("btnClans");
        // The panel starts with both views in one state; the wait ends once one of HaveClub or
        // NonClub is hidden, meaning the panel has chosen a view. The extra 0.3 seconds lets the
        // lists fill.
        Until(() => Shows("GongHuiMainPanel(Clone)") && (!Home().HaveClub.activeSelf || !Home().NonClub.activeSelf));
        Host.Run(0.3f);
    }

    static JoinGongHuiItems[] GuildRows() { return Home().GongHuiItemList.GetComponentsInChildren<JoinGongHuiItems>(); }

    static GongHuiMainControlls Home() { return Host.Find("GongHuiMainPanel(Clone)").GetComponent<GongHuiMainControlls>(); }

    /// <summary>
    /// Reads the member names in the order the management list shows them. The tests compare this
    /// order, not the order of UIClass.GongHuiMem.
    /// </summary>
    static string[] Members() { return Host.Find("PeopleGuanliList").GetComponentsInChildren<GongHuiMemBerControlls>().Select(m => m.NickName.text).ToArray(); }

    void OpenManagement(string info = null)
    {
        OpenGuild(info);
        Host.Click("Btn_GuanLi");
        // Rows may exist before their names are filled in, so the wait needs both the full count
        // and no empty name before assertions on order are made.
        Until(() => Members().Length == UIClass.GongHuiMem.Count && !Members().Contains(""));
    }

    /// <summary>
    /// Waits for the one-button dialog and checks its text against the GongHuiLbl entry with the
    /// given index for the current language. It then dismisses the dialog with spBtn0 so the next
    /// step starts with no dialog open.
    /// </summary>
    void Alerted(int label)
    {
        Until(() => Shows("one_btn(Clone)"));
        Assert.Equal(ChineseConfig.GongHuiLbl[UIClass.LanguangType][label], Text("lblInfo"));
        Host.Click("spBtn0");
        Host.Run(0.1f);
    }

    [Fact]
    public void WithoutAGuildTheJoinTabListsGuildsAndOnlyOpenOnesCanBeApplied()
    {
        OpenGuild(NoGuild);
        Until(() => GuildRows().Length == 5);
        // The random guild list is asked for with a count of 10, though the stub answers with five
        // guilds.
        Assert.Equal("10", Posted("/union/randunion").Single()["num"]);
        Assert.True(Home().NonClub.activeSelf);
        Assert.False(Home().HaveClub.activeSelf);
        Assert.False(Shows("Btn_GetBuJi") || Shows("Btn_Fight"));
        // highest level first, then most members
        Assert.Equal(new[] { "Deep Divers", "Storm Riders", "Coral Knights", "Gull Wing", "Iron Anchors" }, GuildRows().Select(r => r.GHName.text).ToArray());
        // over the player's level, open, open, applied before, full
        Assert.Equal(new[] { "014_wenzi21", "014_wenzi20", "014_wenzi20", "014_wenzi19", "014_wenzi21" }, GuildRows().Select(r => r.IsCanJoin.UispName).ToArray());
        // The last row, the full guild, shows its members against its cap.
        Assert.Equal("10/10", GuildRows()[4].GHMember.text);
        Assert.Equal("huizhang040", GuildRows()[0].GHIcon.spriteName);

        // the full guild's button does nothing
        Host.Click("Btn_Shengqing");
        // Buttons are clicked by a name the rows share, and the expected results show the click
        // reaches the last row, here the full guild; no apply request may follow.
        Host.Run(0.3f);
        Assert.Empty(Posted("/union/apply"));

        // search, then apply to a guild that approves its members: the row waits
        Host.Click("Btn_FindClub");
        Host.Type("Lbl_FindClunName", "Storm Riders");
        Host.Click("Btn_SureFind");
        Until(() => GuildRows().Length == 1);
        Assert.Equal("Storm Riders", Posted("/union/search").Single()["name"]);
        Host.Click("Btn_Shengqing");
        // The row's state sprite changes to the applied one, and the button's collider is disabled
        // so the same guild cannot be applied to twice. The player still has no guild until
        // approval.
        Until(() => GuildRows()[0].IsCanJoin.transform.GetChild(0).GetComponent<UISprite>().spriteName == "014_wenzi19");
        Assert.Equal("302", Posted("/union/apply").Single()["unionid"]);
        Assert.False(GuildRows()[0].Btn_Shengqing.GetComponent<Collider>().enabled);
        Assert.Null(UIClass.MyGongHui.GongHuiId);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ApplyingToAGuildThatTakesEveryoneJoinsAtOnce()
    {
        OpenGuild(NoGuild);
        // The search answer is a single guild array rather than a list, so exactly one row is
        // shown.
        Answer("union/search.json", "{\"error\":\"0\",\"info\":[\"303\",\"Coral Knights\",\"2\",\"5\",\"8\",\"1\",\"5\",\"0\"]}");
        // An auto_join of "1" in the apply answer makes the client reload the guild info at once.
        // The info stub must therefore be set before the click.
        Answer("union/apply.json", "{\"error\":\"0\",\"auto_join\":\"1\"}");
        Host.Click("Btn_FindClub");
        Host.Type("Lbl_FindClunName", "Coral Knights");
        Host.Click("Btn_SureFind");
        Until(() => GuildRows().Length == 1 && GuildRows()[0].GHName.text == "Coral Knights");

        // The fourth info field, 5, is the badge number and is shown as huizhang005, padded to
        // three digits. Level 2 with 600 experience is shown as 600/1200.
        Answer("union/info.json", "{\"error\":\"0\",\"info\":[\"303\",\"Coral Knights\",\"2\",\"5\",\"9\",\"600\",\"1\",\"5\",\"40\",\"10\",\"0\"],"
            + "\"news\":[\"Hello!\"],\"is_manager\":\"0\",\"members\":[[\"10001\",\"Mira\",\"12\",\"1\",\"10273\",\"15\",\"3100\",\"0\",\"0\"]]}");
        Host.Click("Btn_Shengqing");
        Until(() => UIClass.MyGongHui.GongHuiId == "303");
        Assert.True(Home().HaveClub.activeSelf);
        Assert.Equal("Coral Knights", Text("MyGongHuiName"));
        Assert.Equal("600/1200", Text("MyGongHuiExp"));
        Assert.Equal("huizhang005", UIClass.MyGongHui.GongHuiBadge);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SearchingForAnUnknownNameSaysSoAndAnOverLevelGuildCannotBeApplied()
    {
        OpenGuild(NoGuild);
        // An error of "1" from the search gives the not-found alert, label 27, and shows no rows.
        Answer("union/search.json", "{\"error\":\"1\"}");
        Host.Click("Btn_FindClub");
        Host.Type("Lbl_FindClunName", "Nobody");
        Host.Click("Btn_SureFind");
        Alerted(27);

        Answer("union/search.json", "{\"error\":\"0\",\"info\":[\"305\",\"Deep Divers\",\"5\",\"40\",\"17\",\"1\",\"20\",\"0\"]}");
        Host.Click("Btn_SureFind");
        Until(() => GuildRows().Length == 1 && GuildRows()[0].GHName.text == "Deep Divers");
        Host.Click("Btn_Shengqing");
        // No apply request is posted, and the row's button keeps a different sprite from the open
        // rows, for a guild whose level needs are above the player's.
        Host.Run(0.3f);
        Assert.Empty(Posted("/union/apply"));
        Assert.Equal("004_anniu26", GuildRows()[0].Btn_Shengqing.GetComponent<UISprite>().spriteName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheBadgePickerMarksOneBadgeAndHandsItBack()
    {
        OpenGuild(NoGuild);
        Host.Click("Btn_CreatClub");
        Host.Click("Btn_ChangeIcon");
        // The picker fills asynchronously, so the wait checks for both the list object and all 65
        // cells. Cell i shows huizhang with i+1 padded to three digits, as cells 0 and 9 show.
        Until(() => Host.Find("IconItemList") != null && Host.Find("IconItemList").GetComponentsInChildren<ChangeGHIconItemControlls>().Length == 65);
        ChangeGHIconItemControlls[] cells = Host.Find("IconItemList").GetComponentsInChildren<ChangeGHIconItemControlls>();
        Assert.Equal("huizhang001", cells[0].Icon.spriteName);
        Assert.Equal("huizhang010", cells[9].Icon.spriteName);

        // Clicking by the shared clone name selects the 65th cell. Only that cell's Bg marker may
        // then be active, and the panel's IconId holds its sprite name.
        Host.Click("GHChangeIconItem(Clone)");
        Assert.Equal(new[] { "huizhang065" }, cells.Where(c => c.Bg.activeSelf).Select(c => c.Icon.spriteName).ToArray());
        Assert.Equal("huizhang065", Host.Find("ChangeClubIconPanel(Clone)").GetComponent<GongHuiChangeIconControlls>().IconId);
        Host.Click("Btn_Sure");
        Host.Run(0.1f);
        Assert.False(Shows("ChangeClubIconPanel(Clone)"));
        Assert.Equal("huizhang065", Home().CreatClubIcon.spriteName);

        // closing the picker keeps the badge
        Host.Click("Btn_ChangeIcon");
        Until(() => Shows("GHChangeIconItem(Clone)"));
        // Btn_Quit closes the picker without clearing the badge chosen earlier; the create form
        // still shows huizhang065.
        Host.Click("Btn_Quit");
        Host.Run(0.1f);
        Assert.False(Shows("ChangeClubIconPanel(Clone)"));
        Assert.Equal("huizhang065", Home().CreatClubIcon.spriteName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CreatingNeedsANameThenMakesTheGuildWithTheChosenBadge()
    {
        OpenGuild(NoGuild);
        Host.Click("Btn_CreatClub");
        Host.Click("Btn_SureCreat");
        // An empty name is refused with label 26 before any request is sent.
        Alerted(26);

        Host.Click("Btn_ChangeIcon");
        Until(() => Shows("GHChangeIconItem(Clone)"));
        Host.Click("GHChangeIconItem(Clone)");
        Host.Click("Btn_Sure");
        Host.Type("Lbl_ClunName", "Tide Keepers");
        // The stubbed info makes the player manager of the new guild 307 with badge 65, so the
        // wait on GongHuiId proves the client reloaded the info after creating.
        Answer("union/info.json", "{\"error\":\"0\",\"info\":[\"307\",\"Tide Keepers\",\"1\",\"65\",\"1\",\"0\",\"1\",\"1\",\"0\",\"0\",\"0\"],"
            + "\"news\":[\"\"],\"is_manager\":\"1\",\"members\":[[\"10001\",\"Mira\",\"12\",\"1\",\"10273\",\"15\",\"3100\",\"0\",\"1\"]]}");
        Host.Click("Btn_SureCreat");
        Until(() => UIClass.MyGongHui.GongHuiId == "307");

        GameServer.Request create = Posted("/union/create").Single();
        Assert.Equal("Tide Keepers", create["name"]);
        // The badge is posted as its number without padding: huizhang065 becomes 65.
        Assert.Equal("65", create["badge"]);
        // 880 diamonds at the start minus 780 after shows that creating costs 100.
        Assert.Equal("780", PlayerConfig.UserBasic.user_diamond);
        Assert.True(Home().HaveClub.activeSelf);
        Assert.Equal("Tide Keepers", Text("MyGongHuiName"));
        Assert.Equal("huizhang065", Home().MyGongHuiIcon.spriteName);
        Assert.Equal("1", UIClass.Is_manage);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CreatingWithTheFormsOwnBadgePostsIt()
    {
        OpenGuild(NoGuild);
        Host.Click("Btn_CreatClub");
        Host.Type("Lbl_ClunName", "Tide Keepers");
        Host.Click("Btn_SureCreat");
        Until(() => Posted("/union/create").Length == 1);
        // When no badge is picked, the form's own badge is posted as "1".
        Assert.Equal("1", Posted("/union/create").Single()["badge"]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UnderAHundredDiamondsCreatingOffersTheShop()
    {
        // Lowers the player's 880 diamonds to 60, below the 100 that creating costs.
        Answer("user/basic.json", File.ReadAllText(Path.Combine(Data, "user/basic.json")).Replace("\"880\"", "\"60\""));
        OpenGuild(NoGuild);
        Host.Click("Btn_CreatClub");
        Host.Type("Lbl_ClunName", "Tide Keepers");
        Host.Click("Btn_SureCreat");
        Until(() => Shows("two_btn(Clone)"));
        Assert.Equal(ChineseConfig.AlertTwoBtn[UIClass.LanguangType][2], Text("lblInfo"));
        // The second button of the two-button dialog opens the shop and closes the guild panel;
        // nothing is posted to create.
        Host.Click("spBtn1");
        Until(() => Shows("Shop(Clone)"));
        Assert.False(Shows("GongHuiMainPanel(Clone)"));
        Assert.Empty(Posted("/union/create"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheOverviewShowsTheGuildAndTheSupplyAwardUpdatesThePlayer()
    {
        OpenGuild();
        Assert.True(Home().HaveClub.activeSelf);
        Assert.False(Shows("Btn_FindClub") || Shows("Btn_CreatClub"));
        Assert.Equal("Sea Wolves", Text("MyGongHuiName"));
        Assert.Equal("3", Text("MyGongHuiLevel"));
        // The default guild has 1250 of 2500 experience, half the level; the test expects a bar
        // width of 150 for that.
        Assert.Equal("1250/2500", Text("MyGongHuiExp"));
        Assert.Equal(150, Home().MyGongHuiExpJinDu.width);
        Assert.Equal("huizhang012", Home().MyGongHuiIcon.spriteName);
        Assert.Equal("Welcome aboard! Guild war sign-up closes on Saturday.", UIClass.ClubGonggao);
        Assert.Equal(new[] { "Captain Zed", "Mira", "Tobin" }, UIClass.GongHuiMem.Select(m => m.Name).ToArray());
        Assert.Equal("Pell", UIClass.ApplyList.Single().Name);
        // In the default data the player is an ordinary member, so Is_manage is "0".
        Assert.Equal("0", UIClass.Is_manage);

        Host.Click("Btn_GetBuJi");
        Until(() => Shows("GiftPlane(Clone)"));
        // The award request names the player's own user id. Its answer updates coins, items and
        // pets in PlayerConfig, and the gift panel lists two reward tips.
        Assert.Equal("10001", Posted("/union/award").Single()["userid"]);
        Assert.Equal("56500", Text("lblcoin"));
        Assert.Equal("28", ((PlayerStruct.Item)PlayerConfig.UserItemList["50004"]).Amount);
        Assert.Equal("10275", ((PlayerStruct.Pet)PlayerConfig.UserPetList["100008"]).PetID);
        Assert.Equal(2, Host.Find("GiftPlane(Clone)").GetComponentsInChildren<TipItem>().Length);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DonatingGivesTheHeldMaterialsAndShowsTheGuildsNewLevelBar()
    {
        OpenGuild();
        Host.Click("Btn_GiveItem");
        Until(() => Shows("two_btn(Clone)"));
        // The confirm text starts with label 33, followed by one "name x count" line for each held
        // material.
        Assert.StartsWith(ChineseConfig.GongHuiLbl[UIClass.LanguangType][33], Text("lblInfo"));
        Assert.Contains("Timberx30\n", Text("lblInfo"));
        Assert.Contains("Iron Orex20\n", Text("lblInfo"));
        Assert.Contains("Star Gemx5\n", Text("lblInfo"));
        Host.Click("spBtn1");
        Until(() => Shows("GiveSuccssePanel(Clone)"));

        // The posted items are comma-joined "id|count" pairs; they are sorted here because the
        // client's order is not fixed.
        Assert.Equal(new[] { "50003|30", "50004|20", "50005|5" }, Posted("/union/donation").Single()["items"].Split(',').OrderBy(s => s).ToArray());
        GiveItemSuccessControlls done = Host.Find("GiveSuccssePanel(Clone)").GetComponent<GiveItemSuccessControlls>();
        // The success panel fills its labels after it opens, so time is run before reading them.
        Host.Run(0.1f);
        Assert.Equal("3", done.ClubLevel.text);
        // The experience went from 1250 to 1335 of 2500, so the slider value is 0.534, compared to
        // four decimals.
        Assert.Equal(1335f / 2500f, done.ClubExp.value, 4);
        Assert.Equal(new[] { "20", "30", "5" }, done.ItemAmount.Select(l => l.text).OrderBy(s => s).ToArray());
        Assert.Equal(new[] { "50003", "50004", "50005" }, done.ItemIcons.Where(i => i.gameObject.activeSelf).Select(i => i.spriteName).OrderBy(s => s).ToArray());
        Assert.Equal("1335/2500", Text("MyGongHuiExp"));
        Assert.Equal("150", UIClass.MyGongHui.material_1_rateAmount);
        // Donating gives all of each material, so the three items are removed from the inventory
        // rather than left with zero.
        Assert.False(PlayerConfig.UserItemList.ContainsKey("50003") || PlayerConfig.UserItemList.ContainsKey("50004") || PlayerConfig.UserItemList.ContainsKey("50005"));

        // nothing left to give
        Host.Click("Btn_Quit");
        Host.Click("Btn_GiveItem");
        // With no materials held, label 20 is shown and no second donation is posted.
        Alerted(20);
        Assert.Single(Posted("/union/donation"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheLeaderHandlesApplicationsTheNoticeAndTheJoinRules()
    {
        OpenManagement(LeaderInfo());
        Host.Click("Btn_ApplyGaunli");
        Until(() => Host.Find("ApplyGuanliList").GetComponentsInChildren<JoinClubApplyItems>().Length == 2);
        JoinClubApplyItems[] applicants = Host.Find("ApplyGuanliList").GetComponentsInChildren<JoinClubApplyItems>();
        Until(() => applicants.All(r => r.NickNamel.text != ""));
        // each row shows the applicant's player level, not the VIP level
        Assert.Equal(new[] { "Pell 11", "Quill 13" }, applicants.Select(r => r.NickNamel.text + " " + r.level.text).OrderBy(s => s).ToArray());

        // accept the newest applicant: the answer lists the new member; refuse the other
        Host.Click("Btn_AgreeApply");
        Until(() => UIClass.ApplyList.Count == 1);
        GameServer.Request accept = Posted("/union/applydeal").Single();
        Assert.Equal("10004", accept["applyid"]);
        Assert.Equal("1", accept["state"]);
        Assert.Contains("Pell", UIClass.GongHuiMem.Select(m => m.Name));
        Answer("union/applydeal.json", "{\"error\":\"0\"}");
        Until(() => Host.Find("ApplyGuanliList").GetComponentsInChildren<JoinClubApplyItems>().Length == 1);
        Host.Click("Btn_RelseApply");
        Until(() => UIClass.ApplyList.Count == 0);
        // The refusal is the second applydeal request: Quill's id with state "2", where acceptance
        // used "1".
        Assert.Equal("10005", Posted("/union/applydeal")[1]["applyid"]);
        Assert.Equal("2", Posted("/union/applydeal")[1]["state"]);
        Host.Run(0.1f);
        Assert.Empty(Host.Find("ApplyGuanliList").GetComponentsInChildren<JoinClubApplyItems>());

        Host.Click("Btn_ChangeAllow");
        Until(() => Shows("ChangeAllow"));
        Host.Type("ChangeAllow", "Sail at dawn");
        Host.Click("Btn_Ok");
        Until(() => Text("Gonggao") == "Sail at dawn");
        Assert.Equal("Sail at dawn", Posted("/union/updatenews").Single()["news"]);
        Assert.False(Shows("ChangeGongGaoPanel(Clone)"));

        Host.Click("Btn_ChangeLimit");
        Until(() => Shows("LimitLevel"));
        // The limit field opens with the guild's current level limit, 10 in the default data.
        Assert.Equal("10", Host.Find("LimitLevel").GetComponent<UIInput>().value);
        Host.Type("LimitLevel", "15");
        Host.Click("Btn_Ok");
        Until(() => Text("LimitLevelDes") == string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][16], "15"));
        Assert.Equal("15", Posted("/union/joinedit").Single()["level_limit"]);
        // Changing only the limit still sends the current auto-join setting, "1".
        Assert.Equal("1", Posted("/union/joinedit").Single()["auto"]);

        // auto-join off: sent with the limit, and the toggle rests for a while
        Host.Click("IsZidong");
        Until(() => Posted("/union/joinedit").Length == 2);
        // The toggle sends both values again: auto "0" with the limit already saved, 15. Its
        // collider is disabled so it cannot be tapped again straight away.
        Assert.Equal("0", Posted("/union/joinedit")[1]["auto"]);
        Assert.Equal("15", Posted("/union/joinedit")[1]["level_limit"]);
        Assert.Equal("0", UIClass.MyGongHui.member_auto_join);
        Assert.False(Host.Find("IsZidong").GetComponent<Collider>().enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheLeaderSeesLeadersFirstRemovesAMemberAndHandsOverTheLead()
    {
        OpenManagement(LeaderInfo());
        // Mira, now the leader, is listed first, ahead of the other members.
        Assert.Equal(new[] { "Mira", "Captain Zed", "Tobin" }, Members());

        Host.Click("ChenyuanGuanLiItem(Clone)");
        // The click by shared name selects the last row, Tobin's. Its Bg takes the selected
        // sprite, and removing then posts his id 10003.
        Assert.Equal("006_wanchengkuang2", Host.Find("PeopleGuanliList").GetComponentsInChildren<GongHuiMemBerControlls>()[2].Bg.spriteName);
        Host.Click("Btn_RemovePeople");
        Until(() => UIClass.GongHuiMem.Count == 2);
        Assert.Equal("10003", Posted("/union/remove").Single()["mid"]);
        Host.Run(0.1f);
        Assert.Equal(new[] { "Mira", "Captain Zed" }, Members());

        // After removal, the list is shown again with only two rows before the lead is handed
        // over.
        Host.Click("Btn_SendMess");
        Until(() => Members().Length == 2);
        Host.Click("Btn_GiveMess");
        Until(() => Shows("two_btn(Clone)"));
        // The confirm text is label 25 formatted with the member chosen to take the lead, here
        // Captain Zed.
        Assert.Equal(string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][25], "Captain Zed"), Text("lblInfo"));
        Host.Click("spBtn1");
        Until(() => UIClass.Is_manage == "0");
        // Once the answer arrives, the manager flags are swapped locally: Captain Zed's IsMessge
        // becomes "1" and Mira's "0". The leader-only buttons are hidden and the list re-sorts
        // with the new leader first.
        Assert.Equal("10002", Posted("/union/poweredit").Single()["manager"]);
        Assert.Equal("1", UIClass.GongHuiMem.Single(m => m.Name == "Captain Zed").IsMessge);
        Assert.Equal("0", UIClass.GongHuiMem.Single(m => m.Name == "Mira").IsMessge);
        Host.Run(0.1f);
        Assert.False(Shows("Btn_SendMess") || Shows("Btn_ApplyGaunli") || Shows("two_btn(Clone)"));
        Assert.Equal(new[] { "Captain Zed", "Mira" }, Members());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RemovingNeedsALeaderAChosenMemberAndNotOneselfAndTheLeaderCannotQuit()
    {
        // With the default data the player is not a leader, so removing and editing the notice
        // both give label 17, and the applications button is hidden.
        OpenManagement();
        Host.Click("ChenyuanGuanLiItem(Clone)");
        Host.Click("Btn_RemovePeople");
        Alerted(17);
        Host.Click("Btn_ChangeAllow");
        Alerted(17);
        Assert.False(Shows("Btn_ApplyGaunli"));
        Host.Click("Btn_Quit");
        Host.Click("btnReturn");

        // A guild whose only member is the player, who leads it, for the leader-only refusals that
        // follow.
        Answer("union/info.json", LeaderInfo("3", "[[\"10001\",\"Mira\",\"12\",\"1\",\"10273\",\"15\",\"3100\",\"0\",\"1\"]]"));
        Host.Click("btnClans");
        // The panel is reopened from the main city, so the wait checks that the new info was
        // loaded and the guild view chosen.
        Until(() => UIClass.Is_manage == "1" && Shows("GongHuiMainPanel(Clone)") && !Home().NonClub.activeSelf);
        Host.Click("Btn_GuanLi");
        Until(() => Members().Length == 1);
        Host.Click("Btn_RemovePeople");
        // Label 22 when no member is chosen, label 23 when the chosen member is oneself, and label
        // 19 when the leader tries to quit. None of these posts remove or gone.
        Alerted(22);
        Host.Click("ChenyuanGuanLiItem(Clone)");
        Host.Click("Btn_RemovePeople");
        Alerted(23);
        Host.Click("Btn_QuitClub");
        Alerted(19);
        Assert.Empty(Posted("/union/remove"));
        Assert.Empty(Posted("/union/gone"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void QuittingClearsTheGuildAndGoesBackToTheMainCity()
    {
        OpenManagement();
        Host.Click("Btn_QuitClub");
        Until(() => Shows("two_btn(Clone)"));
        Assert.Equal(ChineseConfig.GongHuiLbl[UIClass.LanguangType][18], Text("lblInfo"));
        Host.Click("spBtn1");
        // After the gone request, every guild field in UIClass is reset and the panel closes back
        // to the main city with no current panel.
        Until(() => Posted("/union/gone").Length == 1 && !Shows("GongHuiMainPanel(Clone)"));
        Host.Run(0.1f);
        Assert.False(Shows("ClubGuanLiPanel(Clone)") || Shows("two_btn(Clone)"));
        Assert.Null(UIClass.MyGongHui.GongHuiId);
        Assert.Empty(UIClass.GongHuiMem);
        Assert.Empty(UIClass.ApplyList);
        Assert.Empty(UIClass.GongHuiScience);
        Assert.Equal("", UIClass.ClubGonggao);
        Assert.True(MainSceneContoller.Instance.currentPanel == null);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Reads the research cells in display order, which is sorted by the guild level each one
    /// needs.
    /// </summary>
    static ClubScienceIconItems[] Cells() { return Host.Find("ItemIconList").GetComponentsInChildren<ClubScienceIconItems>(); }

    [Fact]
    public void ResearchIsSortedByTheLevelItNeedsAndTheLeaderDonatesTheGuildsStockToIt()
    {
        OpenGuild(LeaderInfo());
        Host.Click("Btn_Science");
        // Names are filled after the cells are made, so the wait checks the last cell's name too.
        Until(() => Cells().Length == 3 && Cells()[2].IconName.text != "");
        Assert.Equal(new[] { "Veteran Crew", "Thick Hulls", "Sharp Blades" }, Cells().Select(c => c.IconName.text).ToArray());
        Assert.Equal(new[] { "0", "1", "2" }, Cells().Select(c => c.IconLevel.text).ToArray());
        // the first is shown at once
        Assert.Equal("Veteran Crew", Text("ItemIconName"));
        Assert.StartsWith("[ffff00]Attack +0%[-]\n", Text("ItemIconDes"));
        Assert.Equal("0/50", Text("ItemExpLbl"));
        // The guild's stock of the material that the selected research takes. In the leader data
        // it is 120.
        Assert.Equal("120", Text("Dimond_leftAmount"));
        // The history shows each donation as a relative time, the amount and the research, plus a
        // line when the research rose a level.
        Assert.Equal("2 h ago: 20 Timber donated to Sharp Blades\nSharp Blades rose from level 1 to level 2\n", Text("Donation_Histroy"));

        // The click by shared name selects the last cell, Sharp Blades. Its bar shows 300/400, a
        // slider value of 0.75, and its material icon is 50003.
        Host.Click("ScienceIconListItem(Clone)");
        Assert.Equal("Sharp Blades", Text("ItemIconName"));
        Assert.StartsWith("[ffff00]Attack +40[-]\n", Text("ItemIconDes"));
        Assert.Equal("300/400", Text("ItemExpLbl"));
        Assert.Equal(0.75f, Host.Find("ItemIconExp").GetComponent<UISlider>().value, 4);
        Assert.Equal("50003", Host.Find("ItemNeedDomondIcon").GetComponent<UISprite>().spriteName);

        Host.Click("Btn_SetIn");
        Until(() => Shows("ItemsAmount"));
        Assert.Equal("0/120", Text("ItemsAmount"));
        // Confirming with an amount of 0 does not close the amount panel, so the buttons below
        // still act on it.
        Host.Click("Btn_ok");
        Host.Click("Btn_add");
        Assert.Equal("1/120", Text("ItemsAmount"));
        Host.Click("Btn_Dele");
        // The amount stops at 0: two decrements from 1 leave 0, not -1.
        Host.Click("Btn_Dele");
        Assert.Equal("0/120", Text("ItemsAmount"));
        Host.Click("Btn_Max");
        // Btn_Max sets the amount to the whole stock, 120, and Btn_add cannot go beyond it.
        Host.Click("Btn_add");
        Assert.Equal("120/120", Text("ItemsAmount"));
        // a second tap before the answer sends nothing more
        string answer = Hold("union/uptec.json");
        Host.Click("Btn_ok");
        Host.Click("Btn_ok");
        Answer("union/uptec.json", answer);
        Until(() => !Shows("ZhuRuItemPanel(Clone)"));

        GameServer.Request up = Posted("/union/uptec").Single();
        Assert.Equal("1", up["tec"]);
        Assert.Equal("120", up["amount"]);
        // 120 more experience lifts Sharp Blades from level 2 to 3, and the stock falls from 120
        // to 0. The bar reads 0/0 and the donate button is hidden at the new level.
        Assert.Equal("3", Cells()[2].IconLevel.text);
        Assert.Equal("0/0", Text("ItemExpLbl"));
        Assert.False(Shows("Btn_SetIn"));
        Assert.Equal("0", Text("Dimond_leftAmount"));
        Assert.StartsWith("0 sec ago: 120 Timber donated to Sharp Blades\nSharp Blades rose from level 2 to level 3\n2 h ago", Text("Donation_Histroy"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ResearchAboveTheGuildsLevelIsLockedAndAMemberCannotDonate()
    {
        // Lowers the guild to level 2 while keeping the default data, where the player is an
        // ordinary member.
        Answer("union/info.json", File.ReadAllText(Path.Combine(Data, "union/info.json")).Replace("\"Sea Wolves\",\"3\"", "\"Sea Wolves\",\"2\""));
        OpenGuild();
        Host.Click("Btn_Science");
        Until(() => Cells().Length == 3 && Cells()[2].IconName.text != "");
        // Only the third research needs level 3, so only its Zhezhao cover is shown. Its text is
        // label 24 formatted with that level.
        Assert.Equal(new[] { false, false, true }, Cells().Select(c => c.Zhezhao.activeSelf).ToArray());
        Assert.Equal(string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][24], "3"), Cells()[2].OpenLevelDes.text);
        Assert.False(Shows("Btn_SetIn"));
        // Selecting a cell does not show Btn_SetIn for a player who is not a leader.
        Host.Click("ScienceIconListItem(Clone)");
        Assert.False(Shows("Btn_SetIn"));
        Assert.Empty(Host.Errors);
    }
}

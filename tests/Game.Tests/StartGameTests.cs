/*
 * Runs the start-game flow from the Login scene: the welcome screen, SDK login, the version check,
 * resource bundle downloads, the system data stream, server select and the user data calls, ending
 * in Main with the top bar filled. Other tests swap single server answers to cover a newer or an
 * older server version, a fragment listed twice in the compose table, a player without a guild,
 * and a new start after a session error.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Start game: version check, resources, system data, entering the server, the Main scene.</summary>
public class StartGameTests : GameTest
{
    void ToWelcome()
    {
        // Set before the scene loads so the startup code sees the android platform.
        BasicConfig.Platform = "android";
        Host.LoadScene("Login");
        Until(() => Shows("UIWelcome(Clone)"));
    }

    /// <summary>
    /// Main counts as entered only once lblcoin has text, which means the basic data has been
    /// bound, not merely that the scene has loaded.
    /// </summary>
    static bool InMain() { return Application.loadedLevelName == "Main" && Shows("lblcoin") && Host.Find("lblcoin").GetComponent<UILabel>().text.Length > 0; }

    /// <summary>
    /// Each request as "METHOD /path", in the order sent since the test began.
    /// </summary>
    string[] Paths() { return Server.Requests.Select(r => r.Method + " " + r.Path).ToArray(); }

    [Fact]
    public void StartGameLoadsTheDataEntersTheServerAndOpensMain()
    {
        ToWelcome();
        Host.Click("btnGameStart");
        Until(InMain, 30);

        Assert.Equal("a0.6.0", Posted("/system/vercheck").Single()["ver"]);
        // Only the first 18 requests are compared; later calls such as the activity maps come
        // afterwards and at varying times.
        Assert.Equal(new[] {
            "POST /user/sdklogin", "POST /system/vercheck",
            "GET /res/music.unity3d", "GET /res/model.unity3d", "GET /res/ui.unity3d", "GET /res/scene.unity3d",
            "POST /system/sysdata", "POST /user/serversel", "POST /user/pet", "POST /user/item", "POST /user/petrefit",
            "POST /user/stage", "POST /user/tujian", "POST /treasure/info", "POST /union/info", "POST /guildwar/info",
            "POST /activity/signinfo", "POST /user/mail" }, Paths().Take(18));
        GameServer.Request select = Posted("/user/serversel").Single();
        Assert.Equal("2", select["sid"]);
        Assert.Equal("k10001", select["key"]);
        Assert.Contains("sdkEnterServer(lighthouse)", Host.SdkCalls);

        // every table of the stream, and the tables built from them
        Assert.Equal(-1, InitSystemData.startStep);
        Assert.Equal(8, SystemConfig.PetTable.Count);
        Assert.True(SystemConfig.ResTable.Count > 0 && SystemConfig.SkillTable.Count > 0 && SystemConfig.StageList.Count > 0
            && SystemConfig.VipTable.Count > 0 && SystemConfig.WarshipList.Count > 0 && SystemConfig.allPetFriends.Count > 0
            && SystemConfig.LotteryGetList.Count == 3 && SystemConfig.ConfigInfo.energy_auto_add_times > 0);

        // the top bar shows the `basic` row
        Assert.Equal("56000", Text("lblcoin"));
        Assert.Equal("880", Text("lbljewel"));
        Assert.Equal("12", Text("lblLevel"));
        // Color markup sits between the current and the maximum stamina.
        Assert.Equal("60[FFFFFF]/74", Text("lblstamina"));
        Assert.Equal(4, ((System.Collections.Generic.List<PlayerStruct.PetTeam>)PlayerConfig.UserPetTeamList["1"]).Count);

        // news, the lottery's red dot, then the activity maps
        Until(() => Shows("Label(Clone)"));
        Assert.Equal(SystemConfig.NewsList[0].content, Text("Label(Clone)"));
        Assert.True(Shows("NiuDanHondian"));
        // The activity maps are asked for later than the rest of startup, so this wait gets 8 s.
        Until(() => Posted("/user/activitymap").Length > 0, 8);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AFragmentListedTwiceKeepsItsFirstComposeRow()
    {
        string[] lines = File.ReadAllLines(Path.Combine(Data, "system/sysdata.txt"));
        // The Compose table is marked by this command row; its first data row follows directly
        // after it.
        int compose = System.Array.IndexOf(lines, "[\"cmd\",\"Compose\"]");
        var stream = lines.ToList();
        // Inserted at compose + 2, the duplicate for fragment 20270 comes after the table's first
        // row, and the total is then recounted as every line except itself.
        stream.Insert(compose + 2, "[\"10271\",\"20270\",\"99\"]");
        stream[0] = "[\"total\",\"" + (stream.Count - 1) + "\"]";
        Answer("system/sysdata.txt", string.Join("\n", stream));
        ToWelcome();
        Host.Click("btnGameStart");
        Until(InMain, 30);
        Assert.Equal("10270", ((SystemStruct.Compose)SystemConfig.ComposeTable["20270"]).item_id);
    }

    [Fact]
    public void ANewerServerVersionShowsTheUpdateAlertWhoseButtonQuits()
    {
        // The server answers a0.7.0, newer than the a0.6.0 the client sends.
        Answer("system/vercheck.json", "[\"1\",\"a0.7.0\",[\"1\",\"1\",\"1\",\"1\"],\"0\",\"0\",\"\",\"\"]");
        ToWelcome();
        Host.Click("btnGameStart");
        Until(() => Shows("one_btn(Clone)"));
        Assert.Equal(ChineseConfig.AlertOneBtn[UIClass.LanguangType][14], Text("lblInfo"));
        Host.Run(0.5f);
        // Half a second later not one GET has been sent: no bundle download starts behind the
        // alert.
        Assert.DoesNotContain(Server.Requests, r => r.Method == "GET");
        Host.Click("spBtn0");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void AnOlderServerVersionGoesOnOnTheTestServer()
    {
        // a0.5.9 is older than the client's a0.6.0; startup goes on, but server select then sends
        // sid 9999 instead of 2.
        Answer("system/vercheck.json", "[\"1\",\"a0.5.9\",[\"1\",\"1\",\"1\",\"1\"],\"0\",\"0\",\"\",\"\"]");
        ToWelcome();
        Host.Click("btnGameStart");
        Until(InMain, 30);
        Assert.Equal("9999", Posted("/user/serversel").Single()["sid"]);
        Assert.False(UIClass.IsNeedShowCode);
    }

    [Fact]
    public void APlayerWithoutGuildSkipsTheGuildWarCall()
    {
        // An info list of [0] stands for no guild: the guild war call is skipped, sign info is
        // still asked for once, and no guild id is set.
        Answer("union/info.json", "{\"error\":\"0\",\"info\":[0]}");
        ToWelcome();
        Host.Click("btnGameStart");
        Until(InMain, 30);
        Assert.Empty(Posted("/guildwar/info"));
        Assert.Single(Posted("/activity/signinfo"));
        Assert.Null(UIClass.MyGongHui.GongHuiId);
    }

    [Fact]
    public void BackAtLoginAfterAServerErrorStartingAgainSkipsTheDownloads()
    {
        EnterMain();

        // the session is gone: the next answer says so
        Answer("user/basic.json", "{\"error\":\"2\",\"msg\":\"Your session has ended\"}");
        // Starts updateBasic again by name on the MusicController instance, so that the next basic
        // answer is the session error.
        StartCoroutineOnMain("updateBasic");
        Until(() => Shows("one_btn(Clone)"));
        Assert.Equal("Your session has ended", Text("lblInfo"));
        // Requests sent so far are counted so that later only the ones from the new start are
        // looked at.
        int before = Server.Requests.Count;
        Host.Click("spBtn0");
        Until(() => Application.loadedLevelName == "Login" && Shows("UIWelcome(Clone)"));
        Host.Click("btnGameStart");
        Until(InMain, 30);

        string[] again = Paths().Skip(before).ToArray();
        Assert.Contains("POST /user/serversel", again);
        Assert.DoesNotContain("POST /system/vercheck", again);
        // Neither bundles nor system data are fetched again: what the first start loaded is kept.
        Assert.DoesNotContain(again, p => p.StartsWith("GET") || p == "POST /system/sysdata");
    }

    static void StartCoroutineOnMain(string name) { MusicController.Instance.StartCoroutine(name); }
}

/*
 * Drives the Login scene through the test host. Each test sets BasicConfig.Platform, loads the
 * scene, types into fields and clicks buttons, then checks the panels shown, the requests the fake
 * server received, PlayerConfig and PlayerPrefs. The "test" channel signs in through the account
 * form, while "android" calls the SDK login and posts its uid. StopServer and StartServer make the
 * server unreachable and reachable again, which brings up the retry alert and then lets the retry
 * go through.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Login scene: account login, register, quick register, server choice, SDK login, retry.</summary>
public class LoginTests : GameTest
{
    void StartLogin(string channel)
    {
        // Set before the scene loads, so the scene starts in that channel.
        BasicConfig.Platform = channel;
        Host.LoadScene("Login");
        Host.Run(0.1f);
    }

    void LogIn(string user, string password)
    {
        Host.Type("txtUserName", user);
        Host.Type("txtPassword", password);
        // The login request is sent with whatever the two fields hold at the click.
        Host.Click("btnLogin");
    }

    [Fact]
    public void AccountLoginPostsTheFormAndShowsTheWelcomePanel()
    {
        StartLogin("test");
        LogIn("alice", "secret1");
        Until(() => Shows("UIWelcome(Clone)"));

        GameServer.Request login = Posted("/user/login").Single();
        Assert.Equal("alice", login["uname"]);
        Assert.Equal("secret1", login["pwd"]);
        Assert.Equal("test", login["pt"]);
        Assert.Equal("alice", Text("lblusername"));
        // last_sid 1 of the answer
        Assert.Equal("Harbor", Text("serverName"));
        Assert.Equal("10001", PlayerConfig.UserID);
        // The user id and client key come from the login answer.
        Assert.Equal("k10001", PlayerConfig.ClientKey);
        // not remembered: the password is not kept
        Assert.Equal("", PlayerPrefs.GetString("UserPassWord"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheTestChannelEntersTheChosenServer()
    {
        StartLogin("test");
        LogIn("alice", "secret1");
        Until(() => Shows("UIWelcome(Clone)"));
        Host.Click("btnGameStart");
        // Waits up to 30 for the Main scene to load and show the coin count.
        Until(() => Application.loadedLevelName == "Main" && Shows("lblcoin") && Text("lblcoin").Length > 0, 30);
        Assert.Equal("1", Posted("/user/serversel").Single()["sid"]);
        // The test channel makes no SDK calls.
        Assert.Empty(Host.SdkCalls);
    }

    [Fact]
    public void WithoutALastServerTheLastOfTheListIsChosen()
    {
        // last_sid "0" names no server, so the welcome panel picks the last server in the list,
        // with id 2.
        Answer("user/login.json", System.IO.File.ReadAllText(System.IO.Path.Combine(Data, "user/login.json")).Replace("\"last_sid\":\"1\"", "\"last_sid\":\"0\""));
        StartLogin("test");
        LogIn("alice", "secret1");
        Until(() => Shows("UIWelcome(Clone)"));
        Assert.Equal("Lighthouse", Text("serverName"));
        Assert.Equal("2", PlayerConfig.ServerID);
    }

    [Fact]
    public void RememberedLoginLogsInByItselfOnTheNextStart()
    {
        StartLogin("test");
        // Ticks remember-login before logging in, so the name and password are kept in
        // PlayerPrefs.
        Host.Click("isSaveLoginInfo");
        LogIn("alice", "secret1");
        Until(() => Shows("UIWelcome(Clone)"));

        // The next start logs in with no typing, which shows the remembered values outlived Reset.
        Host.Reset();
        StartLogin("test");
        Until(() => Shows("UIWelcome(Clone)"));
        Assert.Equal(2, Posted("/user/login").Length);
        Assert.Equal("alice", Posted("/user/login")[1]["uname"]);
        Assert.Equal("secret1", Posted("/user/login")[1]["pwd"]);
    }

    [Fact]
    public void AnEmptyNameShowsItsAlertAndPostsNothing()
    {
        StartLogin("test");
        Host.Type("txtPassword", "secret1");
        Host.Click("btnLogin");
        Host.Run(0.3f);
        Assert.True(Shows("one_btn(Clone)"));
        Assert.Equal(ChineseConfig.Login[UIClass.LanguangType][1], Text("lblInfo"));
        // The empty name is caught before any request, so the server receives nothing.
        Assert.Empty(Server.Requests);
    }

    [Fact]
    public void AnUpdateAlertInTheAnswerOpensItsDownloadAddress()
    {
        // Adds the update alert fields right after "error":"0" in the login answer.
        Answer("user/login.json", System.IO.File.ReadAllText(System.IO.Path.Combine(Data, "user/login.json"))
            .Replace("\"error\":\"0\",", "\"error\":\"0\",\"e6_alert\":1,\"e6_url\":\"http:\\/\\/example.invalid\\/game.apk\",\"e6_msg\":\"A new version\",\"e6_down\":\"Download\",\"e6_cancel\":\"Later\",\"e6_title\":\"Update\","));
        StartLogin("test");
        LogIn("alice", "secret1");
        Until(() => Shows("error6(Clone)"));
        Assert.Equal("A new version", Text("lblInfo"));
        // spBtn1 is the download button, which opens the address from the answer.
        Host.Click("spBtn1");
        Assert.Equal("http://example.invalid/game.apk", Host.OpenedUrls.Single());
    }

    [Fact]
    public void RegisterPostsTheFormAndShowsTheWelcomePanel()
    {
        StartLogin("test");
        // The first click opens the register form; the same button name then submits it.
        Host.Click("btnRegister");
        Host.Type("txtUserName", "bobby");
        Host.Type("txtUserPassWord", "secret2");
        Host.Type("txtUserMobile", "5550100");
        Host.Click("btnRegister");
        Until(() => Shows("UIWelcome(Clone)"));

        GameServer.Request register = Posted("/user/register").Single();
        Assert.Equal("bobby", register["uname"]);
        Assert.Equal("secret2", register["pwd"]);
        Assert.Equal("5550100", register["mobile"]);
        Assert.Equal("bobby", Text("lblusername"));
        Assert.False(Shows("UIRegister(Clone)"));
    }

    [Theory]
    [InlineData("bob", "secret2")]
    [InlineData("bobby", "short")]
    public void RegisterRefusesAShortNameOrPassword(string name, string password)
    {
        StartLogin("test");
        Host.Click("btnRegister");
        Host.Type("txtUserName", name);
        Host.Type("txtUserPassWord", password);
        Host.Click("btnRegister");
        Host.Run(0.3f);
        Assert.True(Shows("one_btn(Clone)"));
        Assert.Empty(Server.Requests);
    }

    [Fact]
    public void QuickRegisterStoresTheAccountItWasGiven()
    {
        StartLogin("test");
        Host.Click("btnRushLogin");
        Until(() => Shows("UIWelcome(Clone)"));

        GameServer.Request register = Posted("/user/register").Single();
        // Quick register sends an empty name and password; the account comes back in the answer.
        Assert.Equal("", register["uname"]);
        Assert.Equal("", register["pwd"]);
        Assert.Equal("guest10002", PlayerPrefs.GetString("UserName"));
        Assert.Equal("p10002", PlayerPrefs.GetString("UserPassWord"));
        // The given account is stored with remember-login on, so the next start can log in with
        // it.
        Assert.Equal(1, PlayerPrefs.GetInt("RememberLoginState"));
        Assert.Equal("guest10002", Text("lblusername"));
    }

    [Fact]
    public void AFailedQuickRegisterShowsTheLoginPanelAgainAndItsRetryRegisters()
    {
        string answer = System.IO.File.ReadAllText(System.IO.Path.Combine(Data, "user/register.json"));
        // The first quick register gets an error answer and the login panel stays.
        Answer("user/register.json", "{\"error\":\"1\"}");
        StartLogin("test");
        Host.Click("btnRushLogin");
        Until(() => Posted("/user/register").Length == 1);
        Host.Run(0.2f);
        Assert.True(Shows("btnRushLogin"));

        Answer("user/register.json", answer);
        // With the server stopped, the second try brings up the retry alert over the login panel.
        StopServer();
        Host.Click("btnRushLogin");
        Until(() => Shows("UIIntermitUnkown(Clone)"));
        Assert.True(Shows("btnRushLogin"));
        StartServer();
        // spBtn0 retries once the server is back, and the welcome panel shows the given account.
        Host.Click("spBtn0");
        Until(() => Shows("UIWelcome(Clone)"));
        Assert.Single(Posted("/user/register"));
        Assert.Equal("guest10002", Text("lblusername"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ChangingServerShowsTheChoiceAndAClosedServerRefusesToStart()
    {
        StartLogin("test");
        LogIn("alice", "secret1");
        Until(() => Shows("UIWelcome(Clone)"));
        Host.Click("btnChangeServer");
        // Each server in the list shows as an object named after the server.
        Assert.True(Shows("Harbor") && Shows("Lighthouse") && Shows("Reef"));

        Host.Click("Reef");
        Assert.Equal("Reef", Text("serverName"));
        Assert.Equal("3", PlayerConfig.ServerID);
        // Choosing a server points the user API at the test server's host.
        Assert.StartsWith("http://" + Server.Host + "/", BasicConfig.ClientUserApi);

        Host.Click("btnGameStart");
        // The chosen server is closed, so ServerState message 8 shows and no InitSystemData is
        // added to the UI root.
        Assert.Equal(ChineseConfig.ServerState[UIClass.LanguangType][8], Text("lblInfo"));
        Assert.Empty(Host.Find("UI Root").GetComponents<InitSystemData>());
    }

    [Fact]
    public void ForgotAndResetPasswordPanelsOpenAndClose()
    {
        StartLogin("test");
        Host.Click("forgotPassword");
        Assert.True(Shows("UIForgotPassword(Clone)"));
        Host.Click("btnOK");
        Assert.True(Shows("UIResetPassWord(Clone)"));
        Host.Click("btnResetPWD");
        // Resetting closes both password panels and returns to the login form without any request.
        Assert.False(Shows("UIResetPassWord(Clone)") || Shows("UIForgotPassword(Clone)"));
        Assert.True(Shows("txtUserName"));
        Assert.Empty(Server.Requests);
    }

    [Fact]
    public void SdkLoginSignsInThroughTheChannel()
    {
        // The android channel logs in through the SDK as the scene starts, without a click.
        StartLogin("android");
        Until(() => Shows("UIWelcome(Clone)"));
        Assert.Contains("sdkLogin()", Host.SdkCalls);
        GameServer.Request login = Posted("/user/sdklogin").Single();
        // The uid the SDK returns is posted, together with the channel.
        Assert.Equal(Host.SdkUid, login["uid"]);
        Assert.Equal("android", login["pt"]);
        Assert.Equal("10001", PlayerConfig.UserID);
    }

    [Fact]
    public void AFailedRequestOffersARetryThatRunsItAgain()
    {
        // The server is stopped before the login, so the request fails and the retry alert
        // appears.
        StopServer();
        StartLogin("test");
        LogIn("alice", "secret1");
        Until(() => Shows("UIIntermitUnkown(Clone)"));

        StartServer();
        Host.Click("spBtn0");
        Until(() => Shows("UIWelcome(Clone)"));
        // Only one login post reached the server, the one sent after the retry.
        Assert.Single(Posted("/user/login"));
    }
}

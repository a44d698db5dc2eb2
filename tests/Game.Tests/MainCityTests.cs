/*
 * Drives the Main city with canned answers: the top bar and energy timers, the coin, energy and
 * bag purchase prompts, the gift, sign-in, online and first-recharge panels, the activity panel,
 * the menu, the news ticker, music settings, pause handling, the notice web view and the Android
 * back key. Serversel and Answer rewrite the player's answers, so they run before EnterCity.
 * EnterCity waits until /lottery/info has been posted and UIIntermit is gone, which marks the
 * startup requests as answered. Gift actions all go to /activity/bonus and are told apart by aid
 * and condition. On alerts, spBtn1 confirms and spBtn0 cancels or closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The Main city: top bar, energy, purchases, bag space, gifts, activities, menu, news, music, pause, notice, back key.</summary>
public class MainCityTests : GameTest
{
    static int Lang { get { return UIClass.LanguangType; } }

    /// <summary>Changes the player's answers (/user/serversel, and /user/basic where it holds the text) before the game starts.</summary>
    void Serversel(string from, string to)
    {
        string text = File.ReadAllText(Path.Combine(Data, "user/serversel.json"));
        // This guard fails the test when the serversel data no longer holds the text, rather than
        // letting it silently keep the old value. basic.json gets the same replace without a
        // guard.
        Assert.Contains(from, text);
        Answer("user/serversel.json", text.Replace(from, to));
        Answer("user/basic.json", File.ReadAllText(Path.Combine(Data, "user/basic.json")).Replace(from, to));
    }

    /// <summary>Enters the Main city and waits for its first requests (news, lottery) to be answered.</summary>
    void EnterCity()
    {
        EnterMain();
        Until(() => Posted("/lottery/info").Length > 0 && !Shows("UIIntermit(Clone)"));
    }

    /// <summary>The text of the newest alert of that name.</summary>
    static string Info(string alert) { return Host.Find(alert).GetComponent<UIAlertClass>().lblInfo.text; }

    [Fact]
    public void EnergyTicksUpLocallyAndTheStaminaButtonShowsTheTimers()
    {
        // The pair's second value is the seconds until the next energy point. Setting it to 2
        // makes the first tick come right away, so energy goes from 60 to 61 and AddVal reaches 1.
        Serversel("\"60\",\"180\"", "\"60\",\"2\"");
        EnterCity();
        Until(() => UIClass.AddVal == 1, 5);
        // Energy shows as value, "[FFFFFF]/" and max. A value above the max gets the "[4EFD9E]"
        // prefix, as in the purchase and gift tests.
        Assert.Equal("61[FFFFFF]/74", Text("lblstamina"));

        Assert.False(Shows("ShowTiLiSence"));
        // The timers show only while the button is held, and release hides them again.
        Host.Press("Btn_showTili");
        Assert.StartsWith("00:05:", Text("lblNext"));
        Assert.StartsWith("01:1", Text("lblAll"));
        Host.Release();
        Assert.False(Shows("ShowTiLiSence"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnEnergyTimerOfMoreThanADayCountsTheDayInItsHours()
    {
        // 90000 seconds is 25 hours. After a tick, lblNext reads 24:59:xx, with the day counted
        // into the hours rather than shown as a separate field.
        Serversel("\"60\",\"180\"", "\"60\",\"90000\"");
        EnterCity();
        Host.Press("Btn_showTili");
        Assert.StartsWith("24:59:", Text("lblNext"));
        Host.Release();
    }

    [Fact]
    public void BuyingCoinsAndEnergyPostsAndTheTopBarShowsTheNewBasic()
    {
        EnterCity();
        Host.Click("btnAddCoin");
        // The prompt shows 8000, 45, "1" and "5". Confirming posts /shop/coin, which takes coins
        // from 56000 to 64000 and buy_coin_times to 1.
        Assert.Equal(string.Format(ChineseConfig.AlertTwoBtn[Lang][6], 8000, 45, "1", "5"), Info("two_btn(Clone)"));
        Host.Click("spBtn1");
        Until(() => Shows("one_btn(Clone)"));
        Assert.Single(Posted("/shop/coin"));
        Assert.Equal(ChineseConfig.AlertOneBtn[Lang][8], Info("one_btn(Clone)"));
        Assert.Equal("64000", Text("lblcoin"));
        Assert.Equal(1, PlayerConfig.UserBasic.buy_coin_times);
        Host.Click("spBtn0");

        Host.Click("btnAddStamina");
        // Confirming closes the prompt at once. Diamonds go from 880 to 830, so 50 were taken, the
        // price named in the prompt, and energy goes past the max to 134.
        Assert.Equal(string.Format(ChineseConfig.AlertTwoBtn[Lang][1], "74", "50", "1", "3"), Info("two_btn(Clone)"));
        Host.Click("spBtn1");
        Assert.False(Shows("two_btn(Clone)"));
        Until(() => Text("lblstamina") == "[4EFD9E]134[FFFFFF]/74");
        Assert.Equal("830", Text("lbljewel"));
        Assert.Equal(2, PlayerConfig.UserBasic.buy_energy_times);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OverTheVipLimitOrShortOfDiamondsThePromptOffersTheShop()
    {
        // buy_coin_times 5 reaches the limit "5" shown in the first purchase prompt. Diamonds drop
        // from 880 to 30, too few for an energy purchase.
        Serversel("\"buy_coin_times\":\"0\"", "\"buy_coin_times\":\"5\"");
        Serversel("\"12\",\"880\"", "\"12\",\"30\"");
        EnterCity();
        Host.Click("btnAddCoin");
        // Over the limit, the prompt uses AlertTwoBtn[9], and its confirm opens the shop instead
        // of buying.
        Assert.Equal(string.Format(ChineseConfig.AlertTwoBtn[Lang][9], "1", "5", 2, "8"), Info("two_btn(Clone)"));
        Host.Click("spBtn1");
        Assert.True(Shows("Shop(Clone)"));
        Assert.False(Shows("two_btn(Clone)"));

        Host.Click("btnAddStamina");
        Assert.Equal(ChineseConfig.AlertTwoBtn[Lang][2], Info("two_btn(Clone)"));
        Host.Click("spBtn1");
        Assert.True(Shows("Shop(Clone)"));
        Host.Run(0.3f);
        // Neither purchase is posted in either case.
        Assert.Empty(Posted("/shop/coin"));
        Assert.Empty(Posted("/shop/energy"));
    }

    [Fact]
    public void BuyingBagSpacePostsAndShowsTheSuccessAlert()
    {
        EnterCity();
        // The bag prompt is raised directly, with BuyBag as its confirm action.
        AlertController.ErrorTwoBtn("More bag space?", MainSceneContoller.Instance.BuyBag);
        Host.Click("spBtn1");
        Assert.False(Shows("two_btn(Clone)"));
        Until(() => Shows("one_btn(Clone)"));
        Assert.Single(Posted("/bag/buy"));
        Assert.Equal(ChineseConfig.AlertOneBtn[Lang][8], Info("one_btn(Clone)"));
        // The purchase adds 10 bag spaces and takes 50 diamonds (880 to 830).
        Assert.Equal(10, PlayerConfig.UserBasic.additional_bag_space);
        Assert.Equal("830", Text("lbljewel"));
    }

    [Fact]
    public void TooFewDiamondsForTheBagOfferTheShopAndPostNothing()
    {
        Serversel("\"12\",\"880\"", "\"12\",\"30\"");
        EnterCity();
        AlertController.ErrorTwoBtn("More bag space?", MainSceneContoller.Instance.BuyBag);
        Host.Click("spBtn1");
        // With 30 diamonds, BuyBag replaces the prompt with the short-of-diamonds alert
        // AlertTwoBtn[2]. Its confirm opens the shop, and nothing reaches /bag/buy.
        Assert.Equal(ChineseConfig.AlertTwoBtn[Lang][2], Info("two_btn(Clone)"));
        Host.Click("spBtn1");
        Assert.True(Shows("Shop(Clone)"));
        Assert.False(Shows("two_btn(Clone)"));
        Host.Run(0.3f);
        Assert.Empty(Posted("/bag/buy"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheNewbieGiftUpdatesBasicPetsAndItemsAndShowsWhatWasGot()
    {
        EnterCity();
        // The newbie gift posts aid 6, condition 0. It adds 5000 coins (56000 to 61000), a pet and
        // items, then clears NewbieGift, which hides btnXSLB.
        Host.Click("btnXSLB");
        Until(() => Shows("GiftPlane(Clone)"));
        GameServer.Request gift = Posted("/activity/bonus").Single();
        Assert.Equal("6", gift["aid"]);
        Assert.Equal("0", gift["condition"]);
        Assert.Equal("61000", Text("lblcoin"));
        Assert.Equal("10275", ((PlayerStruct.Pet)PlayerConfig.UserPetList["100008"]).PetID);
        Assert.Equal("14", ((PlayerStruct.Item)PlayerConfig.UserItemList["50001"]).Amount);
        // Only direct children of GiftPlane named GetItem(Clone) are counted.
        Assert.Equal(3, Host.Find("GiftPlane(Clone)").transform.Cast<Transform>().Count(t => t.name == "GetItem(Clone)"));
        Assert.False(PlayerConfig.UserBasic.NewbieGift);
        Assert.False(Shows("btnXSLB"));
        Host.Click("btnOK");
        Assert.False(Shows("GiftPlane(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheEnergyGiftUpdatesBasicAndShowsTheItemGot()
    {
        EnterCity();
        // The energy gift posts aid 21, condition 1, clears ActivityEnergy12 and lifts energy to
        // 90, above the max of 74. Its button's collider is enabled again once the answer is
        // handled.
        Host.Click("btnGetTili");
        Until(() => Shows("TiLIGetPanel(Clone)"));
        GameServer.Request gift = Posted("/activity/bonus").Single();
        Assert.Equal("21", gift["aid"]);
        Assert.Equal("1", gift["condition"]);
        Assert.False(UIClass.ActivityEnergy12);
        Assert.Equal("[4EFD9E]90[FFFFFF]/74", Text("lblstamina"));
        Assert.Equal("x1", Text("lblcount"));
        Assert.True(Host.Find("btnGetTili").GetComponent<Collider>().enabled);
        Host.Click("btnOK");
        Assert.False(Shows("TiLIGetPanel(Clone)"));
        Assert.Empty(Host.Errors);
    }

    /// <summary>Whether the sign-in tile of that day shows its mark.</summary>
    static bool Signed(string day) { return Host.Find(day).transform.FindChild("lblSigned").gameObject.activeSelf; }

    [Fact]
    public void SigningTodayInTheMonthShowsTheAwardAndMarksTheDayOnce()
    {
        EnterCity();
        Assert.True(Shows("MonthqiandaoRed"));
        Host.Click("btnQianDao");
        // Days up to 5 are already signed. Tapping day 7 gives QianDaoLbl[1] and no post; day 6 is
        // the one that can be signed.
        Assert.True(Signed("5"));
        Assert.False(Signed("6"));
        Host.Click("7");
        Assert.Equal(ChineseConfig.QianDaoLbl[Lang][1], Info("one_btn(Clone)"));
        Host.Click("spBtn0");

        Host.Click("6");
        Until(() => Shows("GiftPlane(Clone)"));
        GameServer.Request sign = Posted("/activity/bonus").Single();
        Assert.Equal("2", sign["aid"]);
        // Signing day 6 posts aid 2, condition 6. MonthDays becomes 6 and the red dot hides.
        Assert.Equal("6", sign["condition"]);
        Assert.Equal("5", ((PlayerStruct.Item)PlayerConfig.UserItemList["50002"]).Amount);
        Assert.Equal("x1", Text("lblcount"));
        Assert.True(Signed("6"));
        Assert.Equal(6, PlayerConfig.MonthDays);
        Assert.False(Shows("MonthqiandaoRed"));
        Host.Click("btnOK");

        // a day already signed is not signed again
        Host.Click("6");
        Assert.Equal(ChineseConfig.QianDaoLbl[Lang][0], Info("one_btn(Clone)"));
        Host.Run(0.3f);
        Assert.Single(Posted("/activity/bonus"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheSevenDaysSignInOpensByItselfTillTodayIsSigned()
    {
        // With today unsigned, the seven-day panel opens by itself on entering the city. Day 3
        // shows signed and day 4 is claimed: aid 1, condition 4.
        Answer("activity/signinfo.json", File.ReadAllText(Path.Combine(Data, "activity/signinfo.json")).Replace("\"signed\":\"1\"", "\"signed\":\"0\""));
        EnterCity();
        Assert.True(Shows("SevenDaysQianDaoPanel(Clone)"));
        Assert.True(Signed("3"));
        Host.Click("4");
        Until(() => Shows("GiftPlane(Clone)"));
        GameServer.Request sign = Posted("/activity/bonus").Single();
        Assert.Equal("1", sign["aid"]);
        Assert.Equal("4", sign["condition"]);
        Assert.Equal("30", ((PlayerStruct.Item)PlayerConfig.UserItemList["50004"]).Amount);
        Assert.True(Signed("4"));
        Assert.False(Shows("SevenqiandaoRed"));
        Host.Click("btnOK");
        Host.Click("btnClose");
        Assert.False(Shows("SevenDaysQianDaoPanel(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheFirstRechargeGiftShowsItsItemsAndItsButtonOpensTheShop()
    {
        EnterCity();
        Host.Click("btnShouChong");
        // The first-recharge panel shows three TipItems. btnRecharge closes it and makes Shop the
        // current panel.
        Assert.Equal(3, Host.Find("ShouChouPanel(Clone)").GetComponentsInChildren<TipItem>().Length);
        Assert.Equal("x10", Text("lblcount"));
        Host.Click("btnRecharge");
        Assert.False(Shows("ShouChouPanel(Clone)"));
        Assert.Equal("Shop(Clone)", MainSceneContoller.Instance.currentPanel.name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheOnlineRewardIsClaimedOnceItsWaitIsOverAndTheNextWaitStarts()
    {
        // The key is the user id, today as yyyyMMdd and "OTA". Its value 60 is what lets this test
        // claim at once. Claiming deletes the key and starts the next wait.
        string key = "10001" + DateTime.Now.ToString("yyyyMMdd") + "OTA";
        PlayerPrefs.SetInt(key, 60);
        EnterCity();
        Host.Click("btnOnlineBouns");
        Assert.True(Shows("OnlineAwardPanel(Clone)"));
        Host.Click("btnGet");
        Until(() => Shows("GiftPlane(Clone)"));
        GameServer.Request gift = Posted("/activity/bonus").Single();
        Assert.Equal("13", gift["aid"]);
        Assert.Equal("1", gift["condition"]);
        Assert.Equal("5", PlayerConfig.UserBasic.Online);
        Assert.False(PlayerPrefs.HasKey(key));
        Assert.False(MainSceneContoller.Instance.isCanGetOnlineBouns);
        Assert.Equal("10275", ((PlayerStruct.Pet)PlayerConfig.UserPetList["100008"]).PetID);
        Host.Run(1.1f);
        Assert.StartsWith("0", Text("lblonlineDJS"));
        // An ordinal compare: a countdown such as "04:58" sorts at or after "04:5", so the new
        // wait reads at least 04:50.
        Assert.True(string.CompareOrdinal(Text("lblonlineDJS"), "04:5") >= 0);
        Assert.True(Shows("btnGet"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheOnlineRewardCannotBeClaimedBeforeItsWaitIsOver()
    {
        EnterCity();
        Host.Click("btnOnlineBouns");
        Host.Click("btnGet");
        Host.Run(0.3f);
        Assert.Empty(Posted("/activity/bonus"));
        // the wait goes on and the reward stays to be claimed
        Assert.Matches("^[0-9][0-9]:[0-5][0-9]$", Text("lblonlineDJS"));
        Assert.NotEqual("00:00", Text("lblonlineDJS"));
        Assert.True(Shows("btnGet") && Shows("OnlineAwardPanel(Clone)"));
    }

    [Fact]
    public void TheActivityListFillsTheActivityPanel()
    {
        EnterCity();
        Host.Click("btnActivity");
        Until(() => Shows("ActivityShowPanel(Clone)"));
        // The activity answer fills activityBind with two goals, AllBounds["101"] with two award
        // rows, and the tip texts. btnActivity's collider is enabled again afterwards.
        Assert.Equal(2, UIClass.activityBind.Count);
        Assert.Equal("Draw 5 times in the lottery", UIClass.activityBind[1].des);
        Assert.Equal("1", UIClass.activityBind[1].CanGetaward);
        Assert.Equal(2, ((System.Collections.Generic.List<string[]>)UIClass.AllBounds["101"]).Count);
        Assert.Equal("Spring Voyage:clear stages and draw to win tickets", UIClass.TipDes);
        Assert.Equal("Until the end of the month", UIClass.TipTimeDes);
        Assert.True(Host.Find("btnActivity").GetComponent<Collider>().enabled);
        // the panel shows the title, each goal's progress, the done mark and the awards
        Until(() => Shows("lblNums"));
        Assert.Equal(UIClass.TipDes, Text("lblTitle"));
        Assert.Equal("5/5 draws", Text("lblNums"));
        // The done mark sits under goal row "2", and the awards make three TipItems.
        Assert.Equal("2", Host.Find("spFinish").transform.parent.name);
        Assert.Equal(3, Host.Find("ActivityShowPanel(Clone)").GetComponentsInChildren<TipItem>().Length);
        Host.Click("btnClose");
        Assert.False(Shows("ActivityShowPanel(Clone)"));
    }

    [Fact]
    public void WithNoActivityItsAlertShows()
    {
        // exists "0" gets NewActStage[4] in place of the panel.
        Answer("task/activity.json", "{\"error\":\"0\",\"exists\":\"0\"}");
        EnterCity();
        Host.Click("btnActivity");
        Until(() => Shows("one_btn(Clone)"));
        Assert.Equal(ChineseConfig.NewActStage[Lang][4], Info("one_btn(Clone)"));
        Assert.False(Shows("ActivityShowPanel(Clone)"));
    }

    [Fact]
    public void EachMenuButtonOpensItsPanelAndReturnClosesIt()
    {
        EnterCity();
        // Pairs of button and expected panel. Each panel must become currentPanel and close on
        // btnReturn, and the button name in the assert message names the pair that failed.
        string[][] menu = {
            new[] { "btnGenaku", "WagnerLibraryPanel(Clone)" }, new[] { "btnAward", "AwardPrefab(Clone)" },
            new[] { "btnMail", "MailPanel(Clone)" }, new[] { "btnNiuDan", "UILotteryPanel(Clone)" },
            new[] { "btnSetting", "Setting(Clone)" }, new[] { "btnShop", "Shop(Clone)" },
            new[] { "btnQianDao", "EveryMonthPanel(Clone)" }, new[] { "btnPlayerInfo", "PlayerInfo(Clone)" },
            new[] { "btnOnlineBouns", "OnlineAwardPanel(Clone)" }, new[] { "btnShouChong", "ShouChouPanel(Clone)" },
            new[] { "btnTopShow", "PaiHangBangPanel(Clone)" } };
        foreach (string[] item in menu)
        {
            Host.Click(item[0]);
            Assert.True(Shows(item[1]), item[0]);
            Assert.Equal(item[1], MainSceneContoller.Instance.currentPanel.name);
            Host.Click("btnReturn");
            Assert.False(Shows(item[1]), item[0]);
        }
        Host.Click("btnSevenSign");
        Assert.True(Shows("SevenDaysQianDaoPanel(Clone)"));

        // the team's models turn on a drag; a tap on one opens its property panel
        Until(() => Shows("100001"));
        // A 40 pixel drag turns the models: 100001 moves to index 3 and 100002 to index 0. A tap
        // on 100002 then opens its property panel with PetAutoID set and MainCallBack true.
        Host.Drag("100001", 40, 0);
        Assert.Equal(3, Host.Find("100001").GetComponent<MainPetMove>().currnetindex);
        Assert.Equal(0, Host.Find("100002").GetComponent<MainPetMove>().currnetindex);
        Host.Click("100002");
        PetPropertyController property = Host.Find("PetPropertyPanel(Clone)").GetComponent<PetPropertyController>();
        Assert.Equal("100002", property.PetAutoID);
        Assert.True(property.MainCallBack);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheNewsScrollThroughTheTicker()
    {
        // Each news row holds the title at index 2 and the text at index 3. The ticker shows the
        // text, and NewsList keeps the titles in order.
        Answer("system/news.json", "[[\"7\",\"1\",\"Storm\",\"A storm is coming: stay in port.\",\"\",\"1\"],[\"8\",\"1\",\"Fair\",\"Fair winds.\",\"\",\"1\"]]");
        EnterCity();
        Until(() => Shows("Label(Clone)"));
        Assert.Equal("A storm is coming: stay in port.", Text("Label(Clone)"));
        Assert.Equal(new[] { "Storm", "Fair" }, SystemConfig.NewsList.Select(n => n.title));
        float x = Host.Find("Label(Clone)").transform.localPosition.x;
        Host.Run(0.5f);
        Assert.True(Host.Find("Label(Clone)").transform.localPosition.x < x);
        // once the first has crossed, the next comes
        Time.time += 110;
        Until(() => Text("Label(Clone)") == "Fair winds.");
    }

    [Fact]
    public void TheSettingsMusicSwitchStopsAndPlaysTheMusicAndKeepsTheChoice()
    {
        EnterCity();
        AudioSource music = MusicController.Instance.audioMgr;
        Assert.True(music.isPlaying);
        Host.Click("btnSetting");
        Host.Click("MusicToggle");
        Assert.False(music.isPlaying);
        // Turning music off stops it and saves both MusicActive and AudioActive as 0. Turning it
        // on plays the "main" clip again and saves MusicActive as 1.
        Assert.Equal(0, PlayerPrefs.GetInt("MusicActive"));
        Assert.Equal(0, PlayerPrefs.GetInt("AudioActive"));
        Host.Click("MusicToggle");
        Assert.True(music.isPlaying);
        Assert.Equal("main", music.clip.name);
        Assert.Equal(1, PlayerPrefs.GetInt("MusicActive"));
    }

    [Fact]
    public void BackAfterAMinuteAwayRefreshesBasicAndANewDayResetsTheCounters()
    {
        // The refreshed basic answer carries 57000 coins, so lblcoin shows whether a refresh was
        // applied.
        Answer("user/basic.json", File.ReadAllText(Path.Combine(Data, "user/basic.json")).Replace("\"56000\"", "\"57000\""));
        EnterCity();
        int before = Posted("/user/basic").Length;
        // a pause sent twice is still one pause, and its resume no refresh
        Host.Pause(true);
        Host.Pause(true);
        Host.Pause(false);
        Host.Run(0.3f);
        Assert.Equal(before, Posted("/user/basic").Length);

        Host.Pause(true);
        // Reflection moves pauseEventTime back 61 seconds and sets currentDay to an earlier day.
        // The resume then counts as more than a minute away on a new day: it posts basic with back
        // "1", resets buy_energy_times to 0 and keeps Online at "5".
        FieldInfo at = typeof(MusicController).GetField("pauseEventTime", BindingFlags.Instance | BindingFlags.NonPublic);
        at.SetValue(MusicController.Instance, (int)at.GetValue(MusicController.Instance) - 61);
        typeof(MusicController).GetField("currentDay", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(MusicController.Instance, "2000-01-01");
        Host.Pause(false);
        Until(() => Text("lblcoin") == "57000");
        Assert.Equal("1", Posted("/user/basic").Last()["back"]);
        Assert.Equal(0, PlayerConfig.UserBasic.buy_energy_times);
        Assert.Equal("5", PlayerConfig.UserBasic.Online);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheNoticeOpensTheWebViewWithTheUserId()
    {
        EnterCity();
        Host.Click("btnGG");
        // The notice address gets "?uid=10001" appended. An address that already has a query gets
        // "&uid=10001" instead.
        Assert.Contains("StartWebView(" + BasicConfig.GameDomain + "/init/Notice.php?uid=10001, )", Host.SdkCalls);
        // an address that has a query already gets the user id added to it
        UIClass.ShowWebViewActivity(BasicConfig.GameDomain + "/init/Notice.php?type=open");
        Assert.Contains("StartWebView(" + BasicConfig.GameDomain + "/init/Notice.php?type=open&uid=10001, )", Host.SdkCalls);
    }

    [Fact]
    public void OnAndroidTheBackKeyAsksToQuitCancelClosesAndConfirmLogsOutAndQuits()
    {
        EnterCity();
        // The back key is handled here only with Platform set to Android. spBtn0 cancels and
        // leaves the city up; spBtn1 calls sdkLogout() and asks to quit.
        Host.Platform = RuntimePlatform.Android;
        Host.Key(KeyCode.Escape);
        Assert.Equal(ChineseConfig.AndroidTips[Lang][0], Info("two_btn(Clone)"));
        Host.Click("spBtn0");
        Assert.False(Shows("two_btn(Clone)"));
        Assert.True(Shows("lblcoin"));

        Host.Key(KeyCode.Escape);
        Host.Click("spBtn1");
        Assert.Contains("sdkLogout()", Host.SdkCalls);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void ATapPlaysTheTouchEffectWhereItLands()
    {
        EnterCity();
        Host.Click("lblLevel");
        SkeletonAnimation effect = MusicController.Instance.skeletonAnimation;
        Assert.True(effect.gameObject.activeSelf);
        Assert.Equal("animation", effect.state.Current);
        // The touch effect plays "animation" at the tap's screen point, turned to world space
        // through animationCamera. After 0.6 seconds isPlay is false.
        Assert.Equal(MusicController.Instance.animationCamera.ScreenToWorldPoint(Input.mousePosition), effect.transform.position);
        Host.Run(0.6f);
        Assert.False(MusicController.Instance.isPlay);
    }
}

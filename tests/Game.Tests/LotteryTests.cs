/*
 * Drives the lottery panel from the Main city through the test host, feeding canned server answers
 * and checking what the client posts to /lottery/drop, the labels it shows and the player's pets
 * and items after each draw. Wealth and Answer rewrite answers before the game starts, so they run
 * before OpenLottery. Every draw ends in the results animation: CloseResults waits for its OK
 * button, then for the panel to be gone and LotteryController to accept actions again. Coin and
 * refit draws first show a gift panel, which CloseResultsAfterGift dismisses. The asserts tell
 * draws apart by type (1 for the diamond button, 2 for coin, 3 for refit), by times and by an
 * optional tickets field.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The lottery: its pools, free draws, coin, diamond, ticket and refit draws, the results.</summary>
public class LotteryTests : GameTest
{
	/// <summary>
	/// The language index used to pick expected texts out of the ChineseConfig tables, so the
	/// expected strings follow whatever language the game is set to.
	/// </summary>
	static int L { get { return UIClass.LanguangType; } }

	/// <summary>
	/// An info answer with a countdown under every key "1", "2" and "3", and a rebate of 1 for each
	/// pool, so no pool is free or discounted. The first test shows what happens when a key is
	/// missing: its answer lacks "1", and DimondFree shows instead of a countdown.
	/// </summary>
	const string NotFree = "{\"error\":\"0\",\"list\":{\"1\":\"3600\",\"2\":\"600\",\"3\":\"3600\"},\"rebate\":[\"1\",\"1\",\"1\"],\"price\":[\"10000\",\"2600\",\"1800\"]}";

	/// <summary>Replaces the player's diamonds and coins (880 and 56000) in the `basic` answers.</summary>
	void Wealth(string diamonds, string coins, params string[] files)
	{
		// The extra files are rewritten as well, because a draw answer can also carry the player's
		// wealth. Replace only matches when diamonds and coins appear next to each other as
		// "880","56000"; a file without that exact pair is answered unchanged.
		foreach (string file in files.Concat(new[] { "user/serversel.json", "user/basic.json" }))
			Answer(file, File.ReadAllText(Path.Combine(Data, file)).Replace("\"880\",\"56000\"", "\"" + diamonds + "\",\"" + coins + "\""));
	}

	/// <summary>
	/// Returns only after CoinDaoJiShi has non-empty text, which means the info answer has been
	/// applied. The tests click draw buttons only after that.
	/// </summary>
	void OpenLottery()
	{
		EnterMain();
		Host.Click("btnNiuDan");
		Until(() => Shows("CoinDaoJiShi") && Text("CoinDaoJiShi").Length > 0);
	}

	/// <summary>
	/// Null until a draw instantiates the animation panel, and null again once the panel is
	/// destroyed; callers poll it through Until.
	/// </summary>
	static LotteryAnimationController Animation()
	{
		GameObject go = Host.Find("LotteryAnimationPanel(Clone)");
		return go == null ? null : go.GetComponent<LotteryAnimationController>();
	}

	/// <summary>Waits for the draw's results to be shown, then closes them with OK.</summary>
	static void CloseResults()
	{
		Until(() => Animation() != null && Animation().btnOK.gameObject.activeSelf);
		Host.Click("btnOK");
		// Both conditions matter. actionEvent turning true is what the following draws and swipes
		// in the tests wait for, so a test that draws again depends on this wait.
		Until(() => Animation() == null && LotteryController.Instance.actionEvent);
	}

	/// <summary>
	/// Coin and refit draws show GiftPlane before the animation's OK. GiftPlane's own btnOK has to
	/// be clicked first.
	/// </summary>
	static void CloseResultsAfterGift()
	{
		Until(() => Shows("GiftPlane(Clone)"));
		Host.Click("btnOK");
		CloseResults();
	}

	[Fact]
	public void OpeningTheLotterySetsCountdownsTenDrawPricesAndRebatesAndTheTabsSwitch()
	{
		// Rebates of 0.8 and 0.9 on pools 2 and 3 become "20%off" and "10%off" (1 − 0.8 = 0.2).
		// The missing key "1" makes the diamond pool free. The 600 and 3600 second countdowns read
		// 00:09:5x and 00:59:5x once the game has ticked a few frames.
		Answer("lottery/info.json", "{\"error\":\"0\",\"list\":{\"2\":\"600\",\"3\":\"3600\"},\"rebate\":[\"1\",\"0.8\",\"0.9\"],\"price\":[\"10000\",\"2080\",\"1620\"]}");
		OpenLottery();

		Assert.Equal("10001", Posted("/lottery/info").Last()["userid"]);
		Assert.True(Shows("DimondFree"));
		Assert.False(Shows("DimondDaoJiShi"));
		Assert.False(Shows("GaiZhuangFree"));
		Assert.StartsWith("00:59:5", Text("GaiZhuangDaoJiShi"));
		Assert.StartsWith("00:09:5", Text("CoinDaoJiShi"));
		Assert.Equal("20%off", Text("LotteryPrices4"));
		Assert.Equal("10%off", Text("LotteryPrices5"));
		Assert.Equal("2080", Text("LotteryPrices6"));
		Assert.Equal("1620", Text("LotteryPrices7"));
		Assert.True(Shows("LotteryPricesRebateShow0") && Shows("LotteryPricesRebateShow1"));

		// The active tab gets sprite 004_anniu1 and the others get 004_anniu2, and only the active
		// tab's page shows.
		Host.Click("Btn_GaiZhuang");
		Assert.True(Shows("PageRefit"));
		Assert.False(Shows("PageCoin") || Shows("PageDiamond"));
		Assert.Equal("004_anniu1", Host.Find("Btn_GaiZhuang").GetComponent<UISprite>().spriteName);
		Assert.Equal("004_anniu2", Host.Find("Btn_Med").GetComponent<UISprite>().spriteName);
		Host.Click("Btn_Gold");
		Assert.True(Shows("PageCoin"));
		Assert.False(Shows("PageRefit"));
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// The tests treat an enabled collider on ScrollPanelEvent as the sign that a swipe has
	/// finished.
	/// </summary>
	static bool CanSwipe() { return Host.Find("ScrollPanelEvent").GetComponent<Collider>().enabled; }

	[Fact]
	public void AfterATabASwipeMovesTheTabsPageAndShowsTheNextOne()
	{
		OpenLottery();
		Host.Click("Btn_Gold");
		// From the coin tab, one swipe brings PageDiamond to the front at depth 19 and moves
		// PageCoin to x 145.
		Host.Click("ScrollPanelEvent");
		Until(() => CanSwipe());
		Assert.True(Shows("PageDiamond"));
		Assert.Equal(19, Host.Find("PageDiamond").GetComponent<UIPanel>().depth);
		Assert.Equal(145f, Host.Find("PageCoin").transform.localPosition.x);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ASwipeDuringADrawIsIgnoredAndTheNextSwipePages()
	{
		OpenLottery();
		Host.Click("1w");
		// The swipe arrives while the coin draw started by "1w" is running. After the results
		// close, PageDiamond's depth is still not 19, so that swipe did nothing, and only the next
		// one pages.
		Host.Click("ScrollPanelEvent");
		CloseResultsAfterGift();
		Assert.NotEqual(19, Host.Find("PageDiamond").GetComponent<UIPanel>().depth);
		Host.Click("ScrollPanelEvent");
		Until(() => CanSwipe() && Host.Find("PageDiamond").GetComponent<UIPanel>().depth == 19);
	}

	[Fact]
	public void ACoinDrawPostsTypeAndTimesAndWithTooFewCoinsOffersToBuyCoins()
	{
		// 96000 coins is enough for the ten draw. lblcoin shows 6000 afterwards, which leaves less
		// than the 10000 that one draw costs.
		Wealth("880", "96000");
		OpenLottery();
		Host.Click("9w");
		Until(() => Posted("/lottery/drop").Length == 1);
		GameServer.Request drop = Posted("/lottery/drop").Single();
		Assert.Equal("2", drop["type"]);
		Assert.Equal("10", drop["times"]);
		// A coin draw never carries the tickets field.
		Assert.Null(drop["tickets"]);
		Until(() => Shows("GiftPlane(Clone)"));
		Assert.Equal("6000", Text("lblcoin"));
		Host.Click("btnOK");
		CloseResults();

		// 6000 coins: one draw costs 10000
		Host.Click("1w");
		// With 6000 coins the draw is not posted. The alert offers to buy coins instead, and its
		// confirm opens the coin purchase prompt.
		Assert.Equal(ChineseConfig.AlertTwoBtn[L][20], Text("lblInfo"));
		Host.Click("spBtn1");
		SystemStruct.VIP vip = (SystemStruct.VIP)SystemConfig.VipTable[1];
		// These are the same format arguments the top bar's coin purchase uses. The last argument
		// is read from VipTable[1] rather than written out.
		Until(() => Text("lblInfo") == string.Format(ChineseConfig.AlertTwoBtn[L][6], 8000, 45, "1", vip.buy_coin_times));
		// The half second lets any late request arrive, so the single post proves the short-coin
		// draw sent nothing.
		Host.Run(0.5f);
		Assert.Single(Posted("/lottery/drop"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheDiamondDrawIsFreeWhenItsCountdownIsOverThenTooFewDiamondsLeadToTheShop()
	{
		// The draw answer is rewritten too, so the player still holds 100 diamonds after the free
		// draw and the paid draw falls short.
		Wealth("100", "56000", "lottery/drop.1.1.json");
		// no single-draw ticket left
		Answer("user/item.json", File.ReadAllText(Path.Combine(Data, "user/item.json")).Replace("[\"50008\",\"2\"]", "[\"50008\",\"0\"]"));
		OpenLottery();
		Assert.True(Shows("DimondFree"));

		// the free draw, then the server's new countdown
		Answer("lottery/info.json", NotFree);
		Host.Click("1dimond");
		Until(() => Posted("/lottery/drop").Length == 1);
		Assert.Equal("1", Posted("/lottery/drop")[0]["type"]);
		Assert.Equal("1", Posted("/lottery/drop")[0]["times"]);
		CloseResults();
		Until(() => Shows("DimondDaoJiShi"));
		Assert.False(Shows("DimondFree"));

		// now paid: 280 diamonds, 100 held
		Host.Click("1dimond");
		// The paid single draw needs 280 diamonds. The confirm leaves the lottery for the shop
		// without posting a draw.
		Assert.Equal(string.Format(ChineseConfig.AlertTwoBtn[L][16], 280), Text("lblInfo"));
		Host.Click("spBtn1");
		Until(() => Shows("Shop(Clone)"));
		Assert.False(Shows("UILotteryPanel(Clone)"));
		Assert.Single(Posted("/lottery/drop"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheTutorialsDiamondDrawStillRunsAfterATapOnTheTenDraw()
	{
		// Newbie step 10 instead of 15 starts the tutorial that leads into the lottery. A zero
		// count for 50009 means the ten-draw has no ticket to offer.
		Answer("user/serversel.json", File.ReadAllText(Path.Combine(Data, "user/serversel.json")).Replace("\"newbie\":\"15\"", "\"newbie\":\"10\""));
		Answer("user/item.json", File.ReadAllText(Path.Combine(Data, "user/item.json")).Replace("[\"50009\",\"1\"]", "[\"50009\",\"0\"]"));
		EnterMain();
		Until(() => Shows("NewbieClick(Clone)"));
		Host.Click("HandPos");
		Until(() => LotteryController.Instance != null && Text("CoinDaoJiShi").Length > 0 && Shows("NewbieClick(Clone)"));
		// The tap on 10dimond during the tutorial does not post a ten draw. The hand's click still
		// posts one diamond draw: type 1, times 1.
		Host.Click("10dimond");
		Host.Click("HandPos");
		Until(() => Posted("/lottery/drop").Length == 1);
		Assert.Equal(new[] { "1", "1" }, new[] { Posted("/lottery/drop")[0]["type"], Posted("/lottery/drop")[0]["times"] });
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ATicketDrawPostsTicketsAndSpendsOneAndTheNextDrawPaysAgain()
	{
		Answer("lottery/info.json", NotFree);
		OpenLottery();
		Host.Click("1dimond");
		// The player holds two single-draw tickets (item 50008), so the prompt names 2. Confirming
		// posts tickets 1, and the count drops to 1.
		Assert.Equal(string.Format(ChineseConfig.LotteryVar[L][1], "2"), Text("lblInfo"));
		Host.Click("spBtn1");
		Until(() => Posted("/lottery/drop").Length == 1);
		Assert.Equal("1", Posted("/lottery/drop")[0]["tickets"]);
		CloseResults();
		Assert.Equal("1", ((PlayerStruct.Item)PlayerConfig.UserItemList["50008"]).Amount);

		// A coin draw leaves the ticket count alone and posts no tickets field.
		Host.Click("1w");
		Until(() => Posted("/lottery/drop").Length == 2);
		GameServer.Request coin = Posted("/lottery/drop")[1];
		Assert.Equal("2", coin["type"]);
		Assert.Null(coin["tickets"]);
		CloseResultsAfterGift();
		Assert.Equal("1", ((PlayerStruct.Item)PlayerConfig.UserItemList["50008"]).Amount);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ARefitTenDrawPostsTypeThreeAndItsGiftListsTheItemExperienceGot()
	{
		// 1880 diamonds covers the refit ten draw. lbljewel shows 80 afterwards, so 1880 − 80 =
		// 1800 were taken.
		Wealth("1880", "56000");
		OpenLottery();
		Host.Click("Btn_GaiZhuang");
		Host.Click("10dimond");
		Until(() => Shows("GiftPlane(Clone)"));
		GameServer.Request drop = Posted("/lottery/drop").Single();
		Assert.Equal("3", drop["type"]);
		Assert.Equal("10", drop["times"]);
		Assert.Equal("80", Text("lbljewel"));
		Assert.Equal("4", ((PlayerStruct.Item)PlayerConfig.UserItemList["60001"]).Amount);
		Assert.Equal("6", ((PlayerStruct.Item)PlayerConfig.UserItemList["50002"]).Amount);
		// The gift panel lists the item got, with its name and its count "x2".
		Assert.Equal("Breakthrough Crystal", Text("lblName"));
		Assert.Equal("x2", Text("lblcount"));
		Host.Click("btnOK");
		CloseResults();
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ResultsUpdatePetsAndItemsShowTheNewPetAndThePoolPanelListsWhatCanBeGot()
	{
		Answer("lottery/info.json", NotFree);
		OpenLottery();
		Host.Click("10dimond");
		// With one ten-draw ticket (item 50009), the prompt uses LotteryVar[2]. Confirming spends
		// the ticket, so the count goes from 1 to 0.
		Assert.Equal(string.Format(ChineseConfig.LotteryVar[L][2], "1"), Text("lblInfo"));
		Host.Click("spBtn1");
		Until(() => Shows("GiftPlane(Clone)"));
		Assert.Equal("1", Posted("/lottery/drop").Single()["tickets"]);
		Assert.Equal("10276", ((PlayerStruct.Pet)PlayerConfig.UserPetList["100010"]).PetID);
		Assert.Equal(6, UIClass.petList.Count);
		Assert.Equal("21", ((PlayerStruct.Item)PlayerConfig.UserItemList["20273"]).Amount);
		Assert.Equal("0", ((PlayerStruct.Item)PlayerConfig.UserItemList["50009"]).Amount);
		// the gift: the experience pet got
		Assert.True(PlayerConfig.UserPetList.ContainsKey("100014"));
		Assert.Equal("Sailor Pup", Text("lblPetName"));

		Host.Click("btnOK");
		// After the gift, the new-pet panel shows, waited for with a 5 second limit. The
		// animation's OK stays hidden while it is up, so the first btnOK here closes the new-pet
		// panel and the one in CloseResults ends the draw.
		Until(() => Shows("LotteryNewShowPanel(Clone)"), 5);
		// The ten draw puts ten result items under ItemParent.
		Assert.Equal(10, Animation().ItemParent.transform.childCount);
		Assert.Equal("Lindy+", Text("lblPetName"));
		Assert.Contains("10276", PlayerConfig.PetCountList);
		Assert.False(Animation().btnOK.gameObject.activeSelf);
		Host.Click("btnOK");
		CloseResults();

		// The "1" button opens pool 1's list. It gets one TipItem per entry of
		// LotteryGetList["1"], in list order: pets fill lblPetName and items fill lblName.
		Host.Click("1");
		Until(() => Shows("ShowLotteryCanGetPanel(Clone)"));
		// Gives the panel a frame or so to build its TipItems before they are counted.
		Host.Run(0.1f);
		List<string> pool = (List<string>)SystemConfig.LotteryGetList["1"];
		TipItem[] shown = Host.Find("ShowLotteryCanGetPanel(Clone)").GetComponentsInChildren<TipItem>();
		Assert.Equal(pool.Count, shown.Length);
		Assert.Equal("Cloud", shown[0].lblPetName.text);
		Assert.Equal("Rook Fragment", shown[pool.Count - 1].lblName.text);
		Assert.Empty(Host.Errors);
	}
}

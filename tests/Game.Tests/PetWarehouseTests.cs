/*
 * Exercises the hangar's pet warehouse end to end through the running game. Each test edits the
 * default server answers with Answer, opens the warehouse from the main city, then drives it only
 * by taps and drags. It reads back grid tiles, labels, stored player data and the requests posted.
 * The helpers walk PetListPlace, so they see just the pages the grid keeps live, and they map each
 * tile's position to a slot number. Every test ends by asserting that nothing was logged to
 * Host.Errors.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The hangar's pet warehouse: the grid, paging, sorting, break down, bag slots, the pet icon.</summary>
public class PetWarehouseTests : GameTest
{
    /// <summary>
    /// Needs the main city first, and returns only once the warehouse panel is on screen, so later
    /// taps find its objects.
    /// </summary>
    void OpenWarehouse()
    {
        EnterMain();
        Host.Click("btnGenaku");
        Until(() => Shows("PetDetail_newtest2(Clone)"));
    }

    /// <summary>A click, then the warehouse's 0.3 s guard against a double tap.</summary>
    static void Tap(string name) { Host.Click(name); Host.Run(0.35f); }

    /// <summary>A touch on this very object (several share a name).</summary>
    static void Tap(GameObject go)
    {
        // Press, one frame, release, then click, in the order a touch delivers them;
        // DontRequireReceiver lets objects without a handler pass silently.
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Host.Frame();
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Host.Run(0.35f);
    }

    /// <summary>
    /// A positive dy turns one page forward and a negative one turns back; the 0.3 s wait lets the
    /// grid settle and rebuild its live pages.
    /// </summary>
    static void Page(float dy) { Host.Drag("PetListPanel", 0, dy); Host.Run(0.3f); }

    /// <summary>Three pages down, where a bag of 55 ends.</summary>
    static void ToPageFour() { Page(100); Page(100); Page(100); }

    static List<GameObject> Grid()
    {
        List<GameObject> list = new List<GameObject>();
        // Children come in hierarchy order, which need not match the layout, hence Slot; the bool
        // test on the GameObject skips any that Unity reports as destroyed.
        foreach (Transform t in Host.Find("PetListPlace").transform) if (t.gameObject) list.Add(t.gameObject);
        return list;
    }

    /// <summary>
    /// Tiles without a PetListItems are dropped, while tiles whose pet has no AutoPetID are kept,
    /// which is why the few-pets test filters on the ID.
    /// </summary>
    static List<PetListItems> Pets() { return Grid().Select(g => g.GetComponents<PetListItems>().FirstOrDefault()).Where(p => p != null).ToList(); }

    /// <summary>
    /// Single throws when the ID is on no live tile or on two, so the pet's page must be loaded.
    /// </summary>
    static GameObject Tile(string autoPetID) { return Pets().Single(p => p.WagnerPet.AutoPetID == autoPetID).gameObject; }

    /// <summary>
    /// Columns are 143 apart from x = -352 and rows are 132 apart from y = 50, six to a row: a tile
    /// at (-66, -214) gives 2 + 6 × 2 = 14. Slots count from 0, so the pet numbered n sits in slot
    /// n - 1.
    /// </summary>
    static int Slot(GameObject go) { Vector3 p = go.transform.localPosition; return Mathf.RoundToInt((p.x + 352) / 143) + 6 * Mathf.RoundToInt((50 - p.y) / 132); }

    /// <summary>The player's pets: those of the default data, then the extra rows.</summary>
    void PetList(params string[] extra)
    {
        string pets = File.ReadAllText(Path.Combine(Data, "user/pet.json"));
        string more = string.Concat(extra.Select(r => ",\n  " + r));
        // The extra rows are spliced in after the row of pet 100007; if that exact text is absent,
        // Replace changes nothing and the test runs on the default pets.
        Answer("user/pet.json", pets.Replace("[\"100007\",\"10272\",\"5\",\"300\",\"540\",\"0\",\"0\"]", "[\"100007\",\"10272\",\"5\",\"300\",\"540\",\"0\",\"0\"]" + more));
    }

    [Fact]
    public void TheGridPagesOnADragMarksPetsOverTheBagAndOpensATappedPet()
    {
        // Pets 100008 to 100060, of species 10270 to 10274 and levels 1 to 30, join the default
        // seven: 60 pets in a bag of 55.
        PetList(Enumerable.Range(8, 53).Select(i => "[\"1000" + i.ToString("00") + "\",\"1027" + (i % 5) + "\",\"" + (i % 30 + 1) + "\",\"0\",\"500\",\"0\",\"0\"]").ToArray());
        OpenWarehouse();
        Assert.Equal("60/55", Text("BagPackKongJian"));
        Assert.Equal(36, Pets().Count);
        Assert.False(Shows("EnlargeGrid_newtest(Clone)"));

        Page(100);
        Page(100);
        // pages 2 to 4 live: the pets from the 55th on are past the bag, the enlarge tile follows the last
        List<PetListItems> pets = Pets();
        Assert.Equal(Enumerable.Range(19, 42), pets.Select(p => p.NowInListNum).OrderBy(n => n));
        Assert.Equal(Enumerable.Range(56, 5), pets.Where(p => p.IsHave.activeSelf).Select(p => p.NowInListNum).OrderBy(n => n));
        // Pet 60 sits in slot 59, so the enlarge tile takes slot 60.
        Assert.Equal(60, Slot(Host.Find("EnlargeGrid_newtest(Clone)")));

        Page(-100);
        // Back on page 2, the live pages are 1 to 3, which hold pets 1 to 54.
        Assert.Equal(Enumerable.Range(1, 54), Pets().Select(p => p.NowInListNum).OrderBy(n => n));

        GameObject first = Pets().Single(p => p.NowInListNum == 1).gameObject;
        // The tap goes to this tile's own object rather than to a name, and the property panel
        // must open on its pet.
        Tap(first);
        Assert.True(Shows("PetPropertyPanel(Clone)"));
        Assert.Equal(first.GetComponent<PetListItems>().WagnerPet.AutoPetID, Host.Find("PetPropertyPanel(Clone)").GetComponent<PetPropertyController>().PetAutoID);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PagingABagOfFewPetsShowsEachSlotOnce()
    {
        // 7 pets in a bag of 55: three pages on and two back, the live pages 1 to 3 again
        OpenWarehouse();
        Page(100);
        // Each of the 54 slots of pages 1 to 3 appears exactly once, empty tiles included, so a
        // duplicated or missing tile fails here.
        Assert.Equal(Enumerable.Range(0, 54), Grid().Select(Slot).OrderBy(s => s));
        ToPageFour();
        Page(-100);
        Page(-100);
        Assert.Equal(Enumerable.Range(0, 54), Grid().Select(Slot).OrderBy(s => s));
        // After paging forward and back, the seven pets are all still there and none is shown
        // twice.
        Assert.Equal(7, Pets().Count(p => p.WagnerPet.AutoPetID != null));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheSortPanelOrdersTheGridByAttack()
    {
        OpenWarehouse();
        Assert.Equal("100005", Pets().Single(p => p.NowInListNum == 1).WagnerPet.AutoPetID);
        Tap("Btn_ListPet");
        Tap("atk_btn");
        Assert.False(Shows("PetSortPanel(Clone)"));
        // Ordered by slot, since Grid follows child order rather than the layout.
        List<PetListItems> pets = Pets().OrderBy(p => Slot(p.gameObject)).ToList();
        Assert.Equal(new[] { "100001", "100005", "100002", "100003", "100004", "100007", "100006" }, pets.Select(p => p.WagnerPet.AutoPetID));
        // Blaze at level 15: 525 attack a hit, two hits
        Assert.Equal("1050", pets[0].PetIcon.PetProp.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BreakingDownAChosenPetGivesItsItemsAndCoins()
    {
        OpenWarehouse();
        Tap("Btn_ChaiJie");
        Assert.True(Shows("PetChaiJiePanel"));
        // The empty first slot opens the grid with the candidates only, in place of the whole bag.
        Tap("ChaiJie_KuangPet0");
        // only the pet in no team, unlocked and on the break-down list is offered
        Assert.Equal(new[] { "100006" }, Pets().Select(p => p.WagnerPet.AutoPetID));
        // After this tap the only candidate is chosen: its cover shows, it carries number sprite
        // 1, and the counter reads 1 of 6.
        Tap("PetDetail_newtest2(Clone)");
        PetListItems chosen = Pets().Single();
        Assert.True(chosen.ZZ.activeSelf);
        Assert.Equal("004_xuanze1", chosen.ChaiJieNum.spriteName);
        Assert.Equal("Chosen: 1/6", Text("ChaiJieChooseNum"));

        // Btn_ChaiJie now confirms the choice and returns to the break-down view with the pet in
        // slot 0.
        Tap("Btn_ChaiJie");
        Assert.Equal("100006", Host.Find("ChaiJie_KuangPet0").transform.Find("PetIcon").GetComponent<UIPetIcon>().Pet.AutoPetID);
        Tap("Btn_ChaiJie_ChaiJie");
        // Waits for exactly one decompose post and for the reward icons.
        Until(() => Posted("/bag/decompose").Length == 1 && Shows("GetItemIcons(Clone)"));
        // The chosen AutoPetIDs go in upids; with one pet there is no separator.
        Assert.Equal("100006", Posted("/bag/decompose")[0]["upids"]);
        Assert.False(PlayerConfig.UserPetList.ContainsKey("100006"));
        // The pet leaves the local list, and item 50001 stands at 13 from the answer.
        Assert.Equal("13", ((PlayerStruct.Item)PlayerConfig.UserItemList["50001"]).Amount);

        // the coins fly to the top bar, then `basic` comes in
        Until(() => !Shows("GetItemIcons(Clone)") && Text("lblcoin") == "56300", 5);
        // A further half second, so that the `basic` update has landed before the stored coins are
        // read.
        Host.Run(0.5f);
        Assert.Equal("56300", PlayerConfig.UserBasic.user_coins);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void QuickChosenPetsAreDroppedWhenTheBreakDownIsLeft()
    {
        OpenWarehouse();
        Tap("Btn_ChaiJie");
        // Quick choose fills slot 0 with the only candidate.
        Tap("Btn_ChaiJie_QuitChoose");
        Assert.Equal("100006", Host.Find("ChaiJie_KuangPet0").transform.Find("PetIcon").GetComponent<UIPetIcon>().Pet.AutoPetID);
        // Leaving the break-down view and coming back drops that choice.
        Tap("Btn_back");
        Tap("Btn_ChaiJie");
        Assert.False(Host.Find("ChaiJie_KuangPet0").transform.Find("PetIcon").gameObject.activeSelf);
        // With nothing chosen, breaking down only shows the Chaijie[1][9] message and posts
        // nothing.
        Tap("Btn_ChaiJie_ChaiJie");
        Assert.Equal(ChineseConfig.Chaijie[1][9], Text("lblInfo"));
        Host.Run(0.5f);
        Assert.Empty(Posted("/bag/decompose"));
        Assert.True(PlayerConfig.UserPetList.ContainsKey("100006"));
        Assert.Empty(Host.Errors);
    }

    void SevenToBreakDown()
    {
        string[] lines = File.ReadAllLines(Path.Combine(Data, "system/sysdata.txt"));
        // Only the line that equals the five-species list gains 10276, which makes pet 100013 a
        // candidate; the lines are joined again with \n.
        Answer("system/sysdata.txt", string.Join("\n", lines.Select(l => l == "[\"10275\",\"10272\",\"10270\",\"10271\",\"10277\"]" ? "[\"10275\",\"10272\",\"10270\",\"10271\",\"10277\",\"10276\"]" : l)));
        // Six free pets, 100008 to 100013, join 100006: seven candidates, one more than the six
        // slots.
        PetList("[\"100008\",\"10275\",\"3\",\"0\",\"200\",\"0\",\"0\"]", "[\"100009\",\"10272\",\"2\",\"0\",\"300\",\"0\",\"0\"]",
            "[\"100010\",\"10270\",\"4\",\"0\",\"600\",\"0\",\"0\"]", "[\"100011\",\"10271\",\"6\",\"0\",\"700\",\"0\",\"0\"]",
            "[\"100012\",\"10277\",\"7\",\"0\",\"800\",\"0\",\"0\"]", "[\"100013\",\"10276\",\"9\",\"0\",\"1500\",\"0\",\"0\"]");
        OpenWarehouse();
        Tap("Btn_ChaiJie");
    }

    [Fact]
    public void QuickChooseTakesTheWeakestSixAndAFourStarPetAsksFirst()
    {
        SevenToBreakDown();
        Tap("Btn_ChaiJie_QuitChoose");
        // Reads the pet ID in each of the six slot icons, slot 0 first.
        string[] slots() { return Enumerable.Range(0, 6).Select(i => Host.Find("ChaiJie_KuangPet" + i).transform.Find("PetIcon").GetComponent<UIPetIcon>().Pet.AutoPetID).ToArray(); }
        // The first quick choose takes six of the seven and leaves out 100013.
        Assert.Equal(new[] { "100012", "100011", "100010", "100009", "100008", "100006" }, slots());
        // again: the last six, the 4-star Lindy+ among them
        Tap("Btn_ChaiJie_QuitChoose");
        Assert.Equal(new[] { "100013", "100012", "100011", "100010", "100009", "100008" }, slots());

        // A 4-star pet among those chosen makes the break-down ask first, naming it; nothing is
        // posted until spBtn1 confirms.
        Tap("Btn_ChaiJie_ChaiJie");
        Assert.Equal(string.Format(ChineseConfig.Chaijie[1][3], "[Lindy+],"), Text("lblInfo"));
        Assert.Empty(Posted("/bag/decompose"));
        Host.Click("spBtn1");
        Until(() => Posted("/bag/decompose").Length == 1);
        // upids joins the IDs with '|' in slot order.
        Assert.Equal("100013|100012|100011|100010|100009|100008", Posted("/bag/decompose")[0]["upids"]);
        Until(() => !PlayerConfig.UserPetList.ContainsKey("100013"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASeventhPetChosenByHandIsLeftOut()
    {
        SevenToBreakDown();
        // Opens the candidate grid; every tile is then tapped in child order.
        Tap("ChaiJie_KuangPet0");
        foreach (GameObject tile in Grid()) Tap(tile);
        Assert.Equal("Chosen: 6/6", Text("ChaiJieChooseNum"));
        // Exactly one candidate stays unchosen and uncovered, because the seventh tap is not
        // taken.
        Assert.Equal(1, Pets().Count(p => !p.IsChaijie && !p.ZZ.activeSelf));
        // dropping the second renumbers the ones after it
        Tap(Grid()[1]);
        Assert.Equal(new[] { "004_xuanze1", "004_xuanze2", "004_xuanze3", "004_xuanze4", "004_xuanze5" }, Pets().Where(p => p.IsChaijie).Select(p => p.ChaiJieNum.spriteName));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheEnlargeTileBuysFiveSlots()
    {
        OpenWarehouse();
        ToPageFour();
        // With 7 pets in a bag of 55, the enlarge tile takes slot 55, right after the bag's last
        // slot.
        Assert.Equal(55, Slot(Host.Find("EnlargeGrid_newtest(Clone)")));
        Tap("EnlargeGrid_newtest(Clone)");
        // The offer names its price of 50 through WagnerTipsVar[1][11].
        Assert.Equal(string.Format(ChineseConfig.WagnerTipsVar[1][11], "50"), Text("lblInfo"));
        Host.Click("spBtn1");
        Until(() => Text("BagPackKongJian") == "7/60");
        // The buy request carries the player's userid.
        Assert.Equal("10001", Posted("/bag/buy").Single()["userid"]);
        Assert.Equal(60, Slot(Host.Find("EnlargeGrid_newtest(Clone)")));
        // The five bought slots, 55 to 59, show as empty tiles.
        Assert.Equal(Enumerable.Range(55, 5), Grid().Where(g => g.name == "EmptyGrid_newtest(Clone)").Select(Slot).Where(s => s >= 55).OrderBy(s => s));
        // The diamonds drop by the 50 paid: 880 becomes 830.
        Assert.Equal("830", Text("lbljewel"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BuyingSlotsForPetsPastTheBagTakesTheirMarksOff()
    {
        // Pets 100008 to 100057 make 57 pets, two past the bag of 55.
        PetList(Enumerable.Range(8, 50).Select(i => "[\"1000" + i.ToString("00") + "\",\"10270\",\"" + (i % 30 + 1) + "\",\"0\",\"500\",\"0\",\"0\"]").ToArray());
        OpenWarehouse();
        ToPageFour();
        // Only pets 56 and 57 carry the over-bag mark, and the enlarge tile follows the last pet,
        // in slot 57.
        Assert.Equal(new[] { 56, 57 }, Pets().Where(p => p.IsHave.activeSelf).Select(p => p.NowInListNum).OrderBy(n => n));
        Assert.Equal(57, Slot(Host.Find("EnlargeGrid_newtest(Clone)")));
        Tap("EnlargeGrid_newtest(Clone)");
        Host.Click("spBtn1");
        Until(() => Text("BagPackKongJian") == "57/60");
        // At 57 of 60 every pet is inside the bag, so no mark is left.
        Assert.DoesNotContain(Pets(), p => p.IsHave.activeSelf);
        // the slots after the last pet up to the new size are empty, the enlarge tile after them
        Assert.Equal(new[] { 57, 58, 59 }, Grid().Where(g => g.name == "EmptyGrid_newtest(Clone)").Select(Slot).OrderBy(s => s));
        Assert.Equal(60, Slot(Host.Find("EnlargeGrid_newtest(Clone)")));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WithTooFewDiamondsTheEnlargeTileOffersTheShop()
    {
        foreach (string file in new[] { "user/serversel.json", "user/basic.json" })
            Answer(file, File.ReadAllText(Path.Combine(Data, file)).Replace("\"12\",\"880\"", "\"12\",\"20\""));
        OpenWarehouse();
        ToPageFour();
        Tap("EnlargeGrid_newtest(Clone)");
        // Short of the price, the tile offers the shop through AlertTwoBtn[1][17] and buys
        // nothing.
        Assert.Equal(string.Format(ChineseConfig.AlertTwoBtn[1][17], "50"), Text("lblInfo"));
        Host.Click("spBtn1");
        Until(() => Shows("Shop(Clone)"));
        Assert.Empty(Posted("/bag/buy"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ARefusedPurchaseShowsTheServersMessage()
    {
        // A non-zero error makes the game show msg just as it comes.
        Answer("bag/buy.json", "{\"error\":1,\"msg\":\"The bag is at its largest\"}");
        OpenWarehouse();
        ToPageFour();
        Tap("EnlargeGrid_newtest(Clone)");
        Host.Click("spBtn1");
        Until(() => Shows("one_btn(Clone)"));
        Assert.Equal("The bag is at its largest", Text("lblInfo"));
        Assert.Equal("7/55", Text("BagPackKongJian"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APetIconShowsItsPetAndALongPressOpensItsDetail()
    {
        // The key is the userid followed by the AutoPetID; a 1 here gives 100004 the lock checked
        // below.
        PlayerPrefs.SetInt("10001" + "100004", 1);
        // Listing 100007 in treasure_pets gives its icon the state sprite checked below.
        Answer("treasure/info.json", File.ReadAllText(Path.Combine(Data, "treasure/info.json")).Replace("\"treasure_pets\":[]", "\"treasure_pets\":[\"100007\"]"));
        OpenWarehouse();
        UIPetIcon blaze = Tile("100001").GetComponent<PetListItems>().PetIcon;
        Assert.Equal("003_kuang4", blaze.Border.spriteName);
        Assert.Equal("003_xing4", blaze.PetStar.spriteName);
        Assert.Equal("15", blaze.PetLevel.text);
        Assert.Equal("003_shuxing4", blaze.MainProp.spriteName);
        Assert.Equal("003_shuxing_fu1", blaze.SecdProp.spriteName);
        Assert.False(blaze.TuPoBorder.gameObject.activeSelf);
        Assert.True(blaze.State.activeSelf);
        Assert.False(blaze.LockStation.gameObject.activeSelf);
        Assert.True(Tile("100004").GetComponent<PetListItems>().PetIcon.LockStation.gameObject.activeSelf);
        Assert.Equal("017_wenzi_4", Tile("100007").GetComponent<PetListItems>().PetIcon.State.GetComponent<ChangeLanguageTypeSp01>().UispName);
        Assert.False(Tile("100006").GetComponent<PetListItems>().PetIcon.State.activeSelf);

        // in a break-down slot the icon takes a long press
        Tap("Btn_ChaiJie");
        Tap("Btn_ChaiJie_QuitChoose");
        GameObject press = Host.Find("ChaiJie_KuangPet0").transform.Find("PetIcon").GetComponent<UIPetIcon>().PressEventHandle.gameObject;
        // The press is held: at 0.3 s nothing has opened, and by 0.7 s the detail panel is there
        // for the slot's pet.
        press.SendMessage("OnPress", true);
        Host.Run(0.3f);
        Assert.False(Shows("PetPropertyPanel(Clone)"));
        Host.Run(0.4f);
        press.SendMessage("OnPress", false);
        Assert.Equal("100006", Host.Find("PetPropertyPanel(Clone)").GetComponent<PetPropertyController>().PetAutoID);
        Assert.Empty(Host.Errors);
    }
}

/*
 * Opens the hangar storehouse and makes items from fragment stacks, either one stack at a time
 * through the compose panel or all full stacks at once through quick compose. The tests check the
 * posted fids, the fragment counts left over, the new pet and the result panels. As the HavNum
 * labels show, 20270 needs 20 fragments a compose and 20273 needs 30.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The hangar's storehouse: composing one item from its fragments, and quick compose.</summary>
public class StoreHouseTests : GameTest
{
    void OpenStoreHouse()
    {
        EnterMain();
        Host.Click("btnGenaku");
        Until(() => Shows("btnStoreHouse"));
        Host.Click("btnStoreHouse");
        // Waits for the item and for the loading overlay to go, so the next click reaches the
        // item.
        Until(() => Shows("20270") && !Shows("UIIntermit(Clone)"));
    }

    /// <summary>
    /// The count label of the TipItem named by the item id.
    /// </summary>
    static string Count(string itemID) { return Host.Find(itemID).GetComponent<TipItem>().lblcount.text; }

    [Fact]
    public void ComposingAFragmentStackShowsWhatWasMadeAndTheFateTipOnce()
    {
        OpenStoreHouse();
        Assert.Equal("x25", Count("20270"));
        Assert.False(Shows("PetListPanel"));
        Host.Click("20270");
        // Owned/needed: 25 fragments against 20 allow one compose, hence 1/1 below.
        Assert.Equal("25/20", Text("HavNum"));
        Assert.Equal("Cloud", Text("lblItemName"));
        Assert.Equal("1/1", Text("heChengNum"));
        Host.Click("addNum");
        Host.Click("decletNum");
        Host.Click("maxNum");
        // Adding, lowering and max all stay at the single compose that 25 fragments allow.
        Assert.Equal("1/1", Text("heChengNum"));

        Host.Click("Hecheng");
        Until(() => Shows("HeChengGetPanel(Clone)"));
        // Each stack is posted as id_count.
        Assert.Equal("20270_1", Posted("/bag/compose").Single()["fids"]);
        Assert.False(Shows("HeChengNum(Clone)"));
        Assert.Equal("Cloud", Host.Find("HeChengGetPanel(Clone)").GetComponent<HeChengGetPanel>().composeGetItem.lblPetName.text);
        // 25 − 20 = 5 fragments are left.
        Assert.Equal("5", ((PlayerStruct.Item)PlayerConfig.UserItemList["20270"]).Amount);
        // The new pet is stored under a new key with the composed PetID.
        Assert.Equal("10270", ((PlayerStruct.Pet)PlayerConfig.UserPetList["100008"]).PetID);
        // Cloud has a fate: its tip is seen once
        Assert.True(PlayerPrefs.HasKey("10001firstFate"));

        Host.Click("closeBtn");
        // A short run lets the panel finish closing.
        Host.Run(0.1f);
        Assert.False(Shows("HeChengGetPanel(Clone)"));
        Assert.Equal("x5", Count("20270"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TooFewFragmentsLeaveNothingToCompose()
    {
        OpenStoreHouse();
        Host.Click("20273");
        Assert.Equal("18/30", Text("HavNum"));
        // 18 fragments against 30 allow no compose, so the count stays 0/0 and addNum cannot raise
        // it.
        Assert.Equal("0/0", Text("heChengNum"));
        Host.Click("addNum");
        Assert.Equal("0/0", Text("heChengNum"));
        Host.Click("Hecheng");
        Assert.Equal("Not enough fragments to compose", Text("lblInfo"));
        Host.Run(0.3f);
        Assert.Empty(Posted("/bag/compose"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void QuickComposeComposesEveryFullStackInOneCall()
    {
        // The item answer gives 45, 31 and 7 fragments.
        Answer("user/item.json", "{\"error\":\"0\",\"list\":[[\"50001\",\"12\"],[\"20270\",\"45\"],[\"20273\",\"31\"],[\"20274\",\"7\"]]}");
        OpenStoreHouse();
        Host.Click("Btn_QuickHeCheng");
        Assert.True(Shows("QuickHeCheng(Clone)"));
        QuickHeChengItem[] rows = Host.Find("list").GetComponentsInChildren<QuickHeChengItem>();
        // Only stacks that allow at least one compose get a row, so the 7 of 20274 get none; 45
        // over 20 makes 2 and 31 over 30 makes 1.
        Assert.Equal(new[] { "45/20", "31/30" }, rows.Select(r => r.lblBefore.text));
        Assert.Equal(new[] { "2", "1" }, rows.Select(r => r.lblAfter.text));

        Host.Click("SureHecheng");
        Until(() => Shows("hechengOk(Clone)"));
        // All stacks go in one call, joined by |; 45 − 2 × 20 leaves 5.
        Assert.Equal("20270_2|20273_1", Posted("/bag/compose").Single()["fids"]);
        Assert.False(Shows("QuickHeCheng(Clone)"));
        Assert.Equal("x5", Count("20270"));
        Host.Click("Btn_quit");
        Host.Run(0.1f);
        Assert.False(Shows("hechengOk(Clone)"));
        Assert.Empty(Host.Errors);
    }
}

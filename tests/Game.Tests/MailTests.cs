/*
 * Drives the mail panel against a canned /user/mail endpoint, telling requests apart by their act
 * field: list, view, bonus, allbonus and alldel. Each row is an object named by its mail id. Its
 * MailItem holds the mail's data (mi) and the unread and bonus marks. mi.IsRead is "1" once read
 * and "2" once claimed. OpenMail waits for row 504, the last of the list, so every row exists
 * before a test looks at them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Mail (Main scene): the list, reading, claiming one mail or all, deleting all, closing.</summary>
public class MailTests : GameTest
{
    void OpenMail()
    {
        EnterMain();
        Host.Click("btnMail");
        Until(() => Shows("504"));
    }

    /// <summary>
    /// Filters the posts by act, so each test can count views, claims and deletes separately.
    /// </summary>
    GameServer.Request[] Acts(string act) { return Posted("/user/mail").Where(r => r["act"] == act).ToArray(); }

    static MailItem Row(string id) { return Host.Find(id).GetComponent<MailItem>(); }

    static string[] Labels(string panel, string label)
    {
        // Empty labels are skipped, so unused label slots never appear in the expected arrays.
        // Texts come back in hierarchy order, which is how ordering is asserted.
        return Host.Find(panel).GetComponentsInChildren<UILabel>().Where(l => l.name == label && l.text != "").Select(l => l.text).ToArray();
    }

    [Fact]
    public void TheListShowsUnreadFirstThenNewestFirst()
    {
        OpenMail();
        Assert.Equal("10001", Acts("list").Single()["userid"]);
        // Rows sit 130 apart from y 120, giving 120, −10, −140 and −270. The unread mails 501 and
        // 502 come first, then the read ones.
        string[] order = { "501", "502", "503", "504" };
        for (int i = 0; i < order.Length; i++)
            Assert.Equal(120 - 130 * i, Host.Find(order[i]).transform.localPosition.y);
        Assert.Equal(new[] { "Guild war rewards", "Welcome", "Login gift", "Arena reward" }, Labels("grid", "lblTitle"));
        Assert.True(Row("502").spUnread.activeSelf);
        Assert.False(Row("503").spUnread.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ReadingAnUnreadMailShowsItAndMarksItsRowRead()
    {
        OpenMail();
        Host.Click("501");
        Until(() => Shows("MailDetail(Clone)"));
        Assert.Equal(new[] { "Guild war rewards" }, Labels("MailDetail(Clone)", "lblTitle"));
        Assert.Equal(new[] { "Your guild fought well. Here is your share." }, Labels("MailDetail(Clone)", "lblBody"));
        Assert.Equal(new[] { "Timber", "Boss Ticket" }, Labels("bodytag", "lblName"));
        Assert.Equal(new[] { "Lindy+" }, Labels("bodytag", "lblPetName"));
        // The row turns read only after the view answer arrives, so the test waits for it before
        // counting view posts.
        Until(() => Row("501").mi.IsRead == "1");
        Assert.Equal("501", Acts("view").Single()["msgid"]);
        Assert.False(Row("501").spUnread.activeSelf);

        // one detail at a time; a read mail posts nothing
        Host.Click("503");
        // While a detail is open, tapping another row leaves the open detail as it is. Clicking bg
        // closes it.
        Assert.Equal(new[] { "Guild war rewards" }, Labels("MailDetail(Clone)", "lblTitle"));
        Host.Click("bg");
        // 503 is already read, so opening it posts no view. The half-second run lets a stray
        // request show up before the single view is asserted.
        Host.Click("503");
        Until(() => Shows("MailDetail(Clone)"));
        Host.Run(0.5f);
        Assert.Single(Acts("view"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ClaimingAnAttachmentUpdatesItemsPetsAndBasicAndMarksTheRowClaimed()
    {
        OpenMail();
        Host.Click("501");
        Until(() => Row("501").mi.IsRead == "1");
        // Claiming posts bonus for that msgid and closes the detail. The row's IsRead becomes "2"
        // and its bonus mark hides.
        Host.Click("btnGet");
        Until(() => !Shows("MailDetail(Clone)"));

        Assert.Equal("501", Acts("bonus").Single()["msgid"]);
        Assert.Equal("40", ((PlayerStruct.Item)PlayerConfig.UserItemList["50003"]).Amount);
        Assert.Equal("10276", ((PlayerStruct.Pet)PlayerConfig.UserPetList["100008"]).PetID);
        Assert.Contains("10276", PlayerConfig.PetCountList);
        // NewMsg drops to 1, for the one unread mail left (502).
        Assert.Equal(1, PlayerConfig.UserBasic.NewMsg);
        Assert.Equal("2", Row("501").mi.IsRead);
        Assert.False(Row("501").spBonus.activeSelf);

        // opened again, the claimed mail has no claim button
        Host.Click("501");
        Until(() => Shows("MailDetail(Clone)"));
        Assert.False(Shows("btnGet"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ClaimAllListsWhatCameAndWithNothingLeftPostsNothing()
    {
        OpenMail();
        // after the claim the server lists every attachment claimed; the plain mail stays read
        Answer("user/mail.list.json", "{\"error\":0,\"list\":["
            + "[\"501\",\"2\",\"2\",\"System\",\"Guild war rewards\",\"Here is your share.\",\"2024-05-03 12:00:00\"],"
            + "[\"502\",\"1\",\"1\",\"Captain Zed\",\"Welcome\",\"Welcome!\",\"2024-05-02 09:30:00\"]],\"bonus\":[]}");
        Host.Click("btn_AllGet");
        Until(() => Shows("MailAllGetPanel(Clone)") && Labels("MailAllGetPanel(Clone)", "lblName").Length > 0);

        Assert.Single(Acts("allbonus"));
        // The claimed attachments are gathered into one panel. The ticket from the claim raises
        // item 50008 to 3.
        Assert.Equal(new[] { "Timber", "Boss Ticket", "Lottery Ticket" }, Labels("MailAllGetPanel(Clone)", "lblName"));
        Assert.Equal(new[] { "x10", "x1", "x1" }, Labels("MailAllGetPanel(Clone)", "lblcount"));
        Assert.Equal(new[] { "Lindy+" }, Labels("MailAllGetPanel(Clone)", "lblPetName"));
        Assert.Equal("3", ((PlayerStruct.Item)PlayerConfig.UserItemList["50008"]).Amount);
        Assert.True(PlayerConfig.UserPetList.ContainsKey("100008"));
        Until(() => Acts("list").Length == 2 && !Shows("504"));

        Host.Click("btnOK");
        // No row has anything left to claim, so the second claim-all posts nothing.
        Host.Click("btn_AllGet");
        Host.Run(0.5f);
        Assert.Single(Acts("allbonus"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DeleteAllConfirmsWithTheCountThenPostsAndReloads()
    {
        OpenMail();
        Host.Click("btn_AllDele");
        Until(() => Shows("two_btn(Clone)"));
        // 501 and 503 have attachments to claim; 502 is plain, 504 claimed
        Assert.Equal(string.Format(ChineseConfig.MailLbl[UIClass.LanguangType][3], 2), Text("lblInfo"));
        Assert.Empty(Acts("alldel"));

        // An empty list, so the reload after alldel leaves no rows, no mails and no unread count.
        Answer("user/mail.list.json", "{\"error\":0,\"list\":[],\"bonus\":[]}");
        Host.Click("spBtn1");
        Until(() => Acts("list").Length == 2 && !Shows("501"));
        Assert.Single(Acts("alldel"));
        Assert.Empty(PlayerConfig.UserMailList);
        Assert.Equal(0, PlayerConfig.UserBasic.NewMsg);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ClosingCountsTheUnreadMailForTheRedDot()
    {
        OpenMail();
        // Two unread mails at opening. Reading 502 and closing leaves 1, and the red dot stays
        // shown.
        Assert.Equal("2", Text("MailAmount"));
        Host.Click("502");
        Until(() => Row("502").mi.IsRead == "1");
        Host.Click("bg");
        Host.Click("btnClose");
        Assert.False(Shows("MailPanel(Clone)"));
        Assert.Equal(1, PlayerConfig.UserBasic.NewMsg);
        Assert.Equal("1", Text("MailAmount"));
        Assert.True(Shows("mailRed"));
        Assert.Empty(Host.Errors);
    }
}

/*
 * Checks the Main city's tasks panel: claiming a done task posts its id, grants its items, clears
 * the red dot and moves the task to the end, while a task not yet done posts nothing. Then checks
 * that the player info panel shows the player's own data.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Main city's tasks panel and the player's own info.</summary>
public class TasksAndInfoTests : GameTest
{
    void OpenTasks()
    {
        EnterMain();
        // The tasks button is clicked only after the lottery info call and with no loading overlay
        // left.
        Until(() => Posted("/lottery/info").Length > 0 && !Shows("UIIntermit(Clone)"));
        Host.Click("btnAward");
        Until(() => Shows("lblSchedule"));
    }

    static AwardItems[] Rows() { return AwardControlls.Instance.AwardGrid.GetComponentsInChildren<AwardItems>(); }

    [Fact]
    public void ADoneTaskIsClaimedAndTheListAndItsRedDotFollow()
    {
        OpenTasks();
        // The done task 1003 is listed first, before the ones in progress.
        Assert.Equal(new[] { "1003", "1001", "1002" }, Rows().Select(r => r.award.task_id));
        Assert.Equal("Lucky draw", Rows()[0].lblName.text);
        Assert.Equal("4/10", Rows()[2].lblSchedule.text);
        Assert.Equal(2, Rows()[0].BonusGrid.GetComponentsInChildren<TipItem>().Length);
        Assert.True(Shows("jiangliRed"));

        Host.Click("btnGet#1");
        Until(() => Shows("GiftPlane(Clone)"));
        // Task 1003 is claimed with the id 3.
        Assert.Equal("3", Posted("/task/bonus").Single()["id"]);
        Assert.Equal(2, Host.Find("GiftPlane(Clone)").GetComponentsInChildren<TipItem>().Length);
        Assert.Equal("4", ((PlayerStruct.Item)PlayerConfig.UserItemList["50010"]).Amount);
        Assert.Equal(0, PlayerConfig.UserBasic.NewBonus);
        Assert.False(Shows("jiangliRed"));
        Host.Run(0.1f);
        // After a short run the list is sorted again: the claimed task goes last and its get
        // button is hidden.
        Assert.Equal(new[] { "1001", "1002", "1003" }, Rows().Select(r => r.award.task_id));
        Assert.False(Rows()[2].btnGet.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATaskNotDoneIsNotClaimed()
    {
        OpenTasks();
        Host.Click("btnGet");
        // Given 0.3 s, a task not done still has sent nothing.
        Host.Run(0.3f);
        Assert.Empty(Posted("/task/bonus"));
    }

    [Fact]
    public void ThePlayerInfoShowsThePlayersOwnData()
    {
        EnterMain();
        Host.Click("btnPlayerInfo");
        Host.Run(0.1f);
        PlayerInfoControlls info = Host.Find("PlayerInfo(Clone)").GetComponent<PlayerInfoControlls>();
        // Experience shows as current over the amount needed.
        Assert.Equal(new[] { "Mira", "10001", "12", "420/2640", "1" },
            new[] { info.lblName.text, info.lblID.text, info.lblLevel.text, info.lblExp.text, info.lblVip.text });
    }
}

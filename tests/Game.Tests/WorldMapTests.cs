/*
 * Answers the stage list with two cleared stages, opens the world map and checks that only stages
 * whose previous stage is cleared accept clicks. It then enters a stage's battle and checks the
 * entry post and the fight setup.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The world map of the Main city: its stages, open once the stage before is cleared, and a stage's entry.</summary>
public class WorldMapTests : GameTest
{
    [Fact]
    public void AStageOfTheWorldMapEntersItsBattle()
    {
        // Stages 1187 and 1288 are cleared, so 1375 after them is open and 1301 is not.
        Answer("user/stage.json", "{\"error\":\"0\",\"list\":[[\"1187\",\"7\",\"0\"],[\"1288\",\"3\",\"0\"]],\"bonus\":[]}");
        EnterMain();
        Host.Click("fubenobj");
        Until(() => Shows("1301"));
        Assert.Equal("Harbor Coast", Text("lblMapName"));
        Assert.Equal(new[] { true, true, true, false },
            new[] { "1187", "1288", "1375", "1301" }.Select(s => Host.Find(s).GetComponent<Collider>().enabled));

        Host.Click("1301");
        // 1301's collider is off, so clicking it opens no stage panel.
        Assert.False(Shows("UIActStagePanel(Clone)"));
        Host.Click("1187");
        Until(() => Shows("UIActStagePanel(Clone)"));
        Assert.Equal("Harbor Gate", Text("lblStageName"));
        Host.Click("Btn_Fight");
        Until(() => Application.loadedLevelName == "Fight");
        Assert.Equal("1187", Posted("/stage/entry").Single()["stageid"]);
        Assert.Equal(SystemStruct.GameMethod.Stage, UIClass.GameMethod);
        // The fight is set up with four pets.
        Assert.Equal(4, PlayerConfig.FightList.Count);
    }
}

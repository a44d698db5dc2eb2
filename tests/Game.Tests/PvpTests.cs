using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The PvP ladder: the arena's match, the waiting panel, the fight against the other player's rounds and its result.</summary>
public class PvpTests : GameTest
{
    const string Wait = "{\"error\":\"0\",\"state\":\"wait\",\"first_connect\":\"1\"}";

    void Match()
    {
        EnterMain();
        UIClass.TimeScale = 4f;
        Host.Click("jjcobj");
        Until(() => Shows("BattleFrame(Clone)"));
        Host.Click("Btn_match");
    }

    [Fact]
    public void AMatchWaitsThenJoinsCountsDownAndTheFightAgainstTheOtherPlayersRoundsEndsInTheLadderResult()
    {
        string join = System.IO.File.ReadAllText(System.IO.Path.Combine(Data, "pvp", "match.json"));
        Answer("pvp/match.json", Wait);
        Match();
        Until(() => Shows("LadderFitPanel(Clone)"));
        Assert.Equal("1", Posted("/pvp/match").Single()["team"]);

        // five seconds on, the match is asked for again and joins: the panel goes and the count runs down
        Answer("pvp/match.json", join);
        Until(() => Posted("/pvp/match").Length == 2, 7);
        Until(() => !Shows("LadderFitPanel(Clone)"));
        Assert.Equal(7001, PvpConfig.PvpId);
        Assert.Equal("Bramble", PvpConfig.OpponentName);
        Assert.Equal(new[] { "310101", "310102", "310103" }, PlayerConfig.Player2FightList.Select(f => f.autoPetID).OrderBy(s => s));
        Until(() => Text("lblCount") == "3");
        Assert.Equal("Main", Application.loadedLevelName);

        Until(() => Application.loadedLevelName == "Fight" && Shows("btnAutoFight"), 10);
        Assert.Equal(EFightMode.PVP, GameController.instance.FightMode);
        Assert.Equal(SystemStruct.GameMethod.Pvp, UIClass.GameMethod);
        Host.Click("btnAutoFight");
        Until(() => Shows("monster10277_0") && Shows("monster10270_4") && Shows("monster10272_8"));

        // the other player plays first (ahead 0): in its round 0 Harlo on its grid 11 (here 8) bites,
        // then Harlo+ moves from its grid 3 to 2 (here 0 to 1)
        Until(() => Video.instance.commands.Count(c => c.side == 2) == 2);
        GameServer.Request round = Posted("/pvp/round")[0];
        Assert.Equal(new[] { "7001", "0", "" }, new[] { round["pvpid"], round["act"], round["command"] });
        Assert.Equal(new[] { "skill 8 90006", "move 0 1" }, Video.instance.commands.Where(c => c.side == 2).Select(c => c.type + " " + c.grid + " " + c.param));
        // the next round asked for brings the player's move
        Until(() => Posted("/pvp/round").Length == 2);
        Video.Command own = Video.instance.commands.First(c => c.side == 1);
        Assert.Equal("move," + own.grid + "," + own.param, Posted("/pvp/round")[1]["command"]);

        Until(() => Shows("pvpPanel"), 90);
        Assert.Equal("Bramble", Text("lblOpponentName"));
        Assert.Equal("420", Text("lblExp"));
        // the beaten pets' experience (their pet rows' exp_value): Harlo+ 300, Cloud 300, Harlo 200
        Assert.Equal("+800", Text("lblGetExp"));
        Assert.Equal(Enumerable.Range(0, Posted("/pvp/round").Length).Select(i => i.ToString()), Posted("/pvp/round").Select(r => r["act"]));
        Host.Click("btnOK");
        Until(() => Application.loadedLevelName == "Main" && Shows("BattleFrame(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WaitingCanBeCancelled()
    {
        Answer("pvp/match.json", Wait);
        Match();
        Until(() => Shows("LadderFitPanel(Clone)"));
        Host.Click("Btn_match");
        Host.Click("btnCancel");
        Until(() => Posted("/pvp/out").Length == 1);
        Assert.False(Shows("LadderFitPanel(Clone)"));
        Host.Run(6f);
        Assert.Single(Posted("/pvp/match"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AMoveOfTheOtherPlayerThatCannotBePlayedIsLostAndThePlayersRoundFollows()
    {
        // its grid 0 is the player's grid 3: no unit of the other player's stands there
        Answer("pvp/round.0.json", "{\"error\":\"0\",\"command\":[[\"move\",\"0\",\"1\"]]}");
        Match();
        Until(() => Application.loadedLevelName == "Fight" && Shows("btnAutoFight"), 20);
        Host.Click("btnAutoFight");
        Until(() => Video.instance.commands.Any(c => c.side == 1), 30);
        Assert.DoesNotContain(Video.instance.commands, c => c.side == 2);
        Assert.Single(Posted("/pvp/round"));
        Assert.True(Shows("monster10277_0"));
        Assert.Empty(Host.Errors);
    }
}

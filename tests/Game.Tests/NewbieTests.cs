using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A new player's start: the tutorial's steps, the comic intro, sex and nickname, the captain, the stories, the hands.</summary>
public class NewbieTests : GameTest
{
	/// <summary>The server's player at tutorial step newbie: a new player (level 1, no nickname) without or with a sex.</summary>
	void Player(int newbie, string sex = "0")
	{
		string select = System.IO.File.ReadAllText(System.IO.Path.Combine(Data, "user/serversel.json"));
		if (sex == "0")
			select = select.Replace("\"Mira\",\"\",\"12\"", "\"\",\"\",\"1\"").Replace("\"180\",\"2\"", "\"180\",\"0\"");
		Answer("user/serversel.json", select.Replace("\"newbie\":\"15\"", "\"newbie\":\"" + newbie + "\""));
	}

	void StartGame()
	{
		BasicConfig.Platform = "android";
		Host.LoadScene("Login");
		Until(() => Shows("UIWelcome(Clone)"));
		Host.Click("btnGameStart");
	}

	static string Nickname() { return Host.Find("inputNickName").GetComponent<UIInput>().value; }

	string[] Reported() { return Posted("/user/newbie").Select(r => r["step"]).ToArray(); }

	[Fact]
	public void ANewPlayerSeesTheIntroPicksSexNicknameAndCaptainAndEntersTheFirstStage()
	{
		Player(0);
		StartGame();
		Until(() => Shows("Play4Pic1"), 30);
		Assert.Equal(0, NewbieController.Instance.Step);
		Assert.False(Shows("UILogin"));
		Assert.Empty(Posted("/user/pet"));

		// the comic: the first skip puts every panel in place, the second closes it
		Host.Click("btnSkip");
		Assert.Equal(Vector3.one, Host.Find("pic4").transform.localScale);
		Host.Click("btnSkip");
		Until(() => Shows("UISetSex(Clone)"));
		Assert.False(Shows("Play4Pic1"));

		// a random name for each sex, from its own list
		Host.Click("woman");
		Host.Click("btnRandomName");
		Until(() => Nickname() == "Tamsin");
		Host.Click("man");
		Host.Click("btnRandomName");
		Until(() => Nickname() == "Tamsin" && SystemConfig.MaleNicknameList.Count == 4);
		Host.Click("btnRandomName");
		Assert.Equal("Corvin", Nickname());
		Assert.Equal(new[] { "2", "1" }, Posted("/user/nickname").Select(r => r["gender"]));
		Assert.Equal(4, SystemConfig.FemaleNicknameList.Count);

		Host.Click("btnSumbit");
		Until(() => Shows("Play4Pic2"));
		GameServer.Request name = Posted("/user/nickname").Last();
		Assert.Equal("Corvin", name["nname"]);
		Assert.Null(name["act"]);
		Assert.Equal("Corvin", PlayerConfig.UserBasic.nickname);
		Assert.Equal("1", PlayerConfig.UserBasic.sex);

		Host.Click("btnSkip");
		Until(() => Shows("UISelectGirl(Clone)"));
		Host.Click("btnSelect");
		Until(() => Application.loadedLevelName == "Fight", 30);
		Assert.Single(Posted("/user/choose"));
		Assert.Equal(3, PlayerConfig.UserPetList.Count);
		Assert.Equal(3, ((System.Collections.Generic.List<PlayerStruct.PetTeam>)PlayerConfig.UserPetTeamList["1"]).Count);
		Assert.Equal("1375", Posted("/stage/entry").Single()["stageid"]);

		// each step reported once, in order (steps 2 and 3 have no parts); the first battle's
		// story waited for the battle
		Assert.Equal(new[] { "1", "4", "5" }, Reported());
		Assert.Equal(5, PlayerConfig.UserBasic.newbie_state);
		Until(() => Shows("UIStory(Clone)"));

		// the story's end reports the next step, whose hand waits for the Main city
		Host.Click("btnSkip");
		Until(() => Reported().Length == 4);
		Assert.Equal("6", Reported()[3]);
		Assert.False(Shows("NewbieClick(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void APlayerWithoutSexPastTheIntroGetsTheCreateRolePanelAndGoesOnToTheCaptain()
	{
		Player(1);
		StartGame();
		Until(() => Shows("UISetSex(Clone)"), 30);
		Assert.Equal(1, NewbieController.Instance.Step);
		Assert.Single(Posted("/user/pet"));
		Assert.Empty(Posted("/user/item"));

		Host.Click("woman");
		Host.Type("inputNickName", "Wren");
		Host.Click("btnSumbit");
		Until(() => Shows("Play4Pic2"));
		Assert.Equal("2", Posted("/user/nickname").Single()["gender"]);
		Assert.Equal("2", PlayerConfig.UserBasic.sex);
		Until(() => Reported().Length > 0);
		Assert.Equal(new[] { "4" }, Reported());
		Assert.Empty(Host.Errors);
	}

	/// <summary>Follows the tutorial's hand that comes next.</summary>
	static void Hand()
	{
		Until(() => Shows("NewbieClick(Clone)"));
		Host.Click("HandPos");
	}

	[Fact]
	public void InTheMainCityTheTutorialsHandsLeadEachScreenToTheTutorialsEnd()
	{
		Player(6, "2");
		string tasks = System.IO.File.ReadAllText(System.IO.Path.Combine(Data, "task/list.json"));
		Answer("task/list.json", tasks.Replace("\"Clear the first stage\",\"1\"", "\"Clear the first stage\",\"0\""));
		StartGame();
		// step 6: the harbor's hand opens the world map, the return ends it
		Until(() => Application.loadedLevelName == "Main" && Shows("NewbieClick(Clone)"), 30);
		Hand();
		Until(() => Shows("WorldMapPanelTest(Clone)"));
		Host.Click("btnReturn");

		// step 7: a story, then the tasks' hand; claiming the newbie task plays its story, whose end
		// brings the return's hand
		Until(() => Shows("UIStory(Clone)"));
		Host.Click("btnSkip");
		Hand();
		Until(() => Shows("btnGet"));
		Assert.False(MainSceneContoller.Instance.btnMail.GetComponent<BoxCollider>().enabled);
		Host.Click("btnGet#1");
		Until(() => Shows("UIStory(Clone)"));
		Assert.Equal("1", Posted("/task/bonus").Single()["id"]);
		Host.Click("btnSkip");
		Hand();

		// step 8: the hangar, a pet's details, its first tab, the return
		Until(() => Reported().Length == 2);
		Hand();
		Until(() => Shows("WagnerLibraryPanel(Clone)"));
		Hand();
		Until(() => Shows("PetPropertyPanel(Clone)"));
		Hand();
		Hand();
		Until(() => !Shows("WagnerLibraryPanel(Clone)"));

		// step 10: the lottery, its single diamond draw (once the pools' state is in)
		Hand();
		Until(() => Text("CoinDaoJiShi").Length > 0);
		Hand();
		Until(() => Reported().Length == 4);
		GameServer.Request draw = Posted("/lottery/drop").Single();
		Assert.Equal(new[] { "1", "1" }, new[] { draw["type"], draw["times"] });

		// step 11: the activity maps, left with the return; step 15: the last hand ends the tutorial
		Hand();
		Until(() => Shows("UIGuanQiaPanelAct(Clone)"));
		Host.Click("btnReturn");
		Until(() => Reported().Length == 5 && Shows("NewbieClick(Clone)"));
		Assert.Equal(new[] { "7", "8", "10", "11", "15" }, Reported());
		Assert.Null(NewbieController.Instance);
		Assert.True(MainSceneContoller.Instance.btnMail.GetComponent<BoxCollider>().enabled);
		Host.Click("HandPos");
		Until(() => Shows("two_btn(Clone)"));
		// the pet's panel, left open over the closed hangar, closes
		Host.Click("btnClose");
		Assert.False(Shows("PetPropertyPanel(Clone)"));
		Assert.Empty(Host.Errors);
	}

	/// <summary>Into stage 1301's battle from the world map, as a player enters it.</summary>
	void EnterStage1301()
	{
		EnterMain();
		Host.Click("fubenobj");
		Until(() => Shows("1301"));
		Host.Click("1301");
		Until(() => Shows("UIActStagePanel(Clone)"));
		Host.Click("Btn_Fight");
		Until(() => Application.loadedLevelName == "Fight" && Shows("btnAutoFight") && StoryController.Instance != null);
	}

	[Fact]
	public void AStageStoryPlaysOnceAtItsScreenAndTheBattleGoesOnAfterIt()
	{
		EnterStage1301();
		Until(() => Shows("UIStory(Clone)") && Text("lblbody").Length > 0);

		Assert.Equal("Engineer Brandt", Text("lblRoleName"));
		Assert.StartsWith(Text("lblbody"), "Enemy gunners ahead. Keep your line together.");
		Assert.NotEqual("Enemy gunners ahead. Keep your line together.", Text("lblbody"));
		Assert.Equal("004_zhanwei", Host.Find("bgSkip").GetComponent<UISprite>().spriteName);

		// fast shows the whole line and goes on: the player speaks under the nickname
		Host.Click("btnFast");
		Assert.Equal("Mira", Text("lblRoleName"));
		Until(() => Text("lblbody") == "Understood.");
		// the battle waits for the story's end
		Host.Run(0.5f);
		Assert.False(GameController.instance.controlPower);
		Host.Click("bgSkip");
		Until(() => !Shows("UIStory(Clone)"));
		Until(() => GameController.instance.controlPower);

		// played once for this player
		Assert.Equal(1, PlayerPrefs.GetInt("sotry10110001"));
		Assert.False(StoryController.Instance.CheckStory(1));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AStoryMatchesOnlyItsOwnTypeAndValueAndPlaysOnceForEachPlayer()
	{
		EnterMain();
		StoryController story = StoryController.Instance;
		// level 12: the level-13 story waits; the task story answers its task only
		Assert.False(story.CheckStory(3));
		Assert.False(story.CheckStory(4, "1002"));
		Assert.False(story.CheckStory(2));
		PlayerConfig.UserBasic.user_level = "13";
		Assert.True(story.CheckStory(3));
		Host.Run(0.2f);
		Assert.Equal("Your fleet has grown. New waters are open to you.".Substring(0, Text("lblbody").Length), Text("lblbody"));
		Host.Click("btnSkip");
		Until(() => !Shows("UIStory(Clone)"));

		// (the Main city's answers refresh the level)
		PlayerConfig.UserBasic.user_level = "13";
		Assert.False(story.CheckStory(3));
		PlayerConfig.UserBasic.user_id = "10002";
		Assert.True(story.CheckStory(3));
		Assert.Empty(Host.Errors);
	}

	static float Shown(string portrait) { return Host.Find(portrait).GetComponent<UISprite>().color.a; }

	[Fact]
	public void EachSpeakerOfAStoryShowsItsOwnPortrait()
	{
		EnterMain();
		PlayerConfig.UserBasic.user_level = "13";
		Assert.True(StoryController.Instance.CheckStory(3));
		Host.Click("btnFast");
		Until(() => Text("lblRoleName") == "Engineer Brandt");
		Assert.Equal(1f, Shown("RoleKaiwen(Clone)"));
		Host.Click("btnFast");
		Until(() => Text("lblRoleName") == "The Black Flag");
		Assert.Equal(0f, Shown("RoleKaiwen(Clone)"));
		Assert.Equal(1f, Shown("RoleKaiwenBlack(Clone)"));
		Assert.Empty(Host.Errors);
	}
}

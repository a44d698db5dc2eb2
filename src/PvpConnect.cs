using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// The PvP ladder's link to the other player during a battle. At each of the other player's
/// rounds it posts /pvp/round with the match (pvpid), the round's number (act, PvpConfig.actIndex)
/// and this player's commands since the last post ("move,15,5|skill,7,0": type, grid, target grid
/// or skill id); the answer's "command" rows (["move", from, to], ["skill", grid, skill id]) are the
/// other player's round, on its own board, mirrored here and handed to the battle's PetManager
/// (onMove, onSkill).
/// </summary>
public class PvpConnect
{
	public System.Action<int, int> onMove;
	public System.Action<int, int> onSkill;
	/// <summary>The other player's round has come.</summary>
	public bool isRoundReady;
	/// <summary>The other player's round brought no move that can be played: its move phase ends without one.</summary>
	public bool isMoveLost;

	List<string[]> commands = new List<string[]>();
	int sentCommands;
	Converter converter = new Converter();

	/// <summary>Asks for the other player's round (again, when this one was away).</summary>
	public void waitRoundData()
	{
		isRoundReady = false;
		GameController.instance.StartCoroutine("pvpRound");
	}

	public IEnumerator roundData()
	{
		string postString = "userid=" + PlayerConfig.UserID + "&pvpid=" + PvpConfig.PvpId + "&act=" + PvpConfig.actIndex + "&command=" + ownCommands();
		string[] httpString = HttpClass.FilterPostString(BasicConfig.PvpApi + "/round", postString, false);
		string requestString = string.Empty;
		yield return GameController.instance.StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], value => requestString = value, httpString[1], true));
		JSONObject json = HttpClass.WebReturnDelegate(requestString, GameController.instance, "pvpRound");
		if (json == null)
			yield break;
		commands.Clear();
		foreach (JSONValue row in json.GetArray("command")) {
			JSONArray t = row.Array;
			commands.Add(new string[] { t[0].Str, t[1].Str, t[2].Str });
		}
		isRoundReady = true;
	}

	/// <summary>The player's own commands (Video's record, side 1) not posted yet.</summary>
	string ownCommands()
	{
		List<string> own = new List<string>();
		List<Video.Command> all = Video.instance.commands;
		for (; sentCommands < all.Count; sentCommands++) {
			Video.Command c = all[sentCommands];
			if (c.side == (int)EPetType.pet) {
				own.Add(c.type + "," + c.grid + "," + c.param);
			}
		}
		return string.Join("|", own.ToArray());
	}

	/// <summary>The round's skills, launched by the other player's units on their grids.</summary>
	public void playSkills()
	{
		foreach (string[] c in commands) {
			if (c[0] == "skill") onSkill(converter.mirrorGrid(int.Parse(c[1])), int.Parse(c[2]));
		}
	}

	/// <summary>The round's move; the round is played, and the next one is asked for next.</summary>
	public void playMove()
	{
		isMoveLost = true;
		PvpConfig.actIndex++;
		foreach (string[] c in commands) {
			if (c[0] == "move") {
				isMoveLost = false;
				onMove(converter.mirrorGrid(int.Parse(c[1])), converter.mirrorGrid(int.Parse(c[2])));
				return;
			}
		}
	}
}

using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// The PvP ladder match that /pvp/match joined: its id, the player's role and turn (Ahead 1: the
/// player's round comes first), the round played (actIndex), the opponent.
/// </summary>
public class PvpConfig
{
	public static int actIndex;
	public static int PvpId;
	public static int Role;
	public static int Ahead;
	public static string WinRate;
	public static List<int> RandNumber = new List<int>();

	public static string OpponentName;
	public static string OpponentLevel;

	/// <summary>The match's "opponent": [user id, nickname, level].</summary>
	public static void LoadOpponentData(JSONArray opponent)
	{
		OpponentName = opponent[1].Str;
		OpponentLevel = opponent[2].Str;
	}
}

using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>The PvP ladder match that /pvp/match joined: its id, the player's role and turn, the opponent.</summary>
public class PvpConfig
{
	public static int actIndex;
	public static int PvpId;
	public static int Role;
	public static int Ahead;
	public static string WinRate;
	public static List<int> RandNumber = new List<int>();

	public static void LoadOpponentData(JSONArray opponent)
	{
		throw new System.NotImplementedException("step 14: the PvP ladder");
	}
}

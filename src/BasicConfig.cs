using System;

/// <summary>
/// Where the game's server is and which channel the build is for. The login and system address
/// comes from the GAME_SERVER setting (host:port, this machine by default); the per-server API
/// roots come from the server the player picks (InitAPIServer). The channel comes from
/// GAME_PLATFORM: "test" uses the game's own account forms, any other channel signs in through
/// the channel SDK.
/// </summary>
public class BasicConfig
{
	public static string Server = Setting("GAME_SERVER", "127.0.0.1:8080");

	public static string Platform = Setting("GAME_PLATFORM", "android");

	public static string LoginDomain = "http://" + Server;
	public static string SystemApi = "http://" + Server + "/system";
	public static string GameDomain = "http://" + Server;
	//the host of the test server (sid 9999) that an old client is sent to
	public static string TestGameDomain = Server;
	//resource lines: [1] checks, [2] downloads; /vercheck may replace them
	public static string ResVersionDomain1 = "http://" + Server + "/res";
	public static string ResVersionDomain2 = "http://" + Server + "/res";
	public static string UmengChannelId = string.Empty;

	public static string ClientUserApi;
	public static string ClientStageApi;
	public static string ClientBagApi;
	public static string ClientShopApi;
	public static string ClientActivityApi;
	public static string ClientLotteryApi;
	public static string ClientTaskApi;
	public static string ClientChargeApi;
	public static string GongHuiApi;
	public static string GongHuiFightApi;
	public static string FindGoldApi;
	public static string PvpApi;
	public static string NewActApi;

	static string Setting(string name, string fallback)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? fallback : value;
	}

	/// <summary>
	/// Points every per-server API at the chosen server's host, and makes it the player's server.
	/// </summary>
	public static void InitAPIServer(SystemStruct.ServerList sl)
	{
		string root = "http://" + sl.Host;
		ClientUserApi = root + "/user";
		ClientStageApi = root + "/stage";
		ClientBagApi = root + "/bag";
		ClientShopApi = root + "/shop";
		ClientActivityApi = root + "/activity";
		ClientLotteryApi = root + "/lottery";
		ClientTaskApi = root + "/task";
		ClientChargeApi = root + "/charge";
		GongHuiApi = root + "/union";
		GongHuiFightApi = root + "/guildwar";
		FindGoldApi = root + "/treasure";
		PvpApi = root + "/pvp";
		NewActApi = root + "/newact";
		PlayerConfig.ServerID = sl.Sid;
		PlayerConfig.ServerName = sl.Name;
		PlayerConfig.ServerHost = sl.Host;
	}
}

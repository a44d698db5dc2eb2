using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// Builds the game's requests and reads their answers. A request that gets no answer, or one
/// that is not JSON, shows the network-error alert, whose button restarts the named coroutine of
/// the caller. An answer's error code is kept in UIClass.ErrorCode: 1, a refusal, goes back to
/// the caller, who decides; above 1 the player's session is gone, and the server-error alert
/// takes the player back to the Login scene (MusicController.ServerError).
/// </summary>
public class HttpClass
{
	/// <summary>
	/// The address and the form body of a POST: { url, body }. Callers pass a third argument
	/// (false for most game calls); the body is sent as given either way.
	/// </summary>
	public static string[] FilterPostString(string url, string post, bool flag = true)
	{
		return new string[] { url, post };
	}

	/// <summary>
	/// The answer as a JSON object, or null after a failed request has shown its retry alert.
	/// </summary>
	public static JSONObject WebReturnDelegate(string text, MonoBehaviour caller, string coroutineName)
	{
		JSONObject json = string.IsNullOrEmpty(text) ? null : JSONObject.Parse(text);
		if (json == null)
		{
			Failed(text, caller, coroutineName);
			return null;
		}
		if (json.ContainsKey("error"))
		{
			JSONValue error = json["error"];
			int code = 0;
			if (error.Type == JSONValueType.Number) code = (int)error.Number;
			else int.TryParse(error.Str, out code);
			if (code > 1)
			{
				UIClass.ErrorCode = code;
				string msg = json.GetString("msg");
				AlertController.ErrorBtn(string.IsNullOrEmpty(msg) ? ChineseConfig.AlertNetWorkError[UIClass.LanguangType][0] : msg, MusicController.Instance.ServerError);
				return null;
			}
		}
		return json;
	}

	/// <summary>
	/// The answer's text when it is JSON (the literal null included), or null after a failed
	/// request has shown its retry alert.
	/// </summary>
	public static string WebReturnDelegateString(string text, MonoBehaviour caller, string coroutineName)
	{
		if (string.IsNullOrEmpty(text) || (JSONArray.Parse(text) == null && JSONObject.Parse(text) == null && text.Trim() != "null"))
		{
			Failed(text, caller, coroutineName);
			return null;
		}
		return text;
	}

	static void Failed(string text, MonoBehaviour caller, string coroutineName)
	{
		Debug.LogError("request " + coroutineName + " failed: " + (string.IsNullOrEmpty(text) ? "no answer" : text));
		AlertController.WebErrorPop(caller, coroutineName);
	}
}

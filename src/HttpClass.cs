using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// Builds the game's requests and reads their answers. A request that gets no answer, or one
/// that is not JSON, shows the network-error alert, whose button restarts the named coroutine of
/// the caller; answers that carry an error code go back to the caller, who decides.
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
			int code;
			if (error.Type == JSONValueType.Number) UIClass.ErrorCode = (int)error.Number;
			else if (int.TryParse(error.Str, out code)) UIClass.ErrorCode = code;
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

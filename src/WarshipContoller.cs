using System.Collections;
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// The warship (expedition) screen; Instance is the open one, null for a new account. Its tab
/// (currentSelectTab) picks the ship (1000 + tab); userHistoryStageCount is the expedition's stages
/// cleared, lastStageCount the count its screen last showed; ReLoadWarShipInfo asks the server for
/// the warship's state again (/stage/warship).
/// </summary>
public class WarshipContoller : MonoBehaviour
{
	public static WarshipContoller Instance;

	public int currentSelectTab;
	public int userHistoryStageCount;
	public int lastStageCount;

	void Awake()
	{
		Instance = this;
	}

	public void ReLoadWarShipInfo()
	{
		StartCoroutine("DownWarship");
	}

	IEnumerator DownWarship()
	{
		string postString = "userid=" + PlayerConfig.UserID;
		string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientStageApi + "/warship", postString);
		string requestString = string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1]));
		JSONObject json = HttpClass.WebReturnDelegate(requestString, this, "DownWarship");
		if (json == null)
			yield break;
		LoadData.LoadWarship(json);
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// The stage panel of an activity map (bundle asset UIActStagePanel, opened by
/// ActStageContoller.showactstageinfo or showrandomstageinfo): the stage's name, text, energy and
/// rewards, and the tries left today (ResetTimes, empty when the map has no limit). The fight
/// button enters the stage, a fight of map type "5" as a boss fight, as LoginController.EntryStage
/// does; a random challenge's stage (randID, its slot's rand_id) as the boss challenge enters its
/// boss, and the day's count is then asked for again.
/// </summary>
public class UIActStagePanel : MonoBehaviour
{
	public UIEventListener Btn_quit, Btn_Fight;
	public UILabel lblStageName;
	public UILabel lblStageDes;
	public UILabel lblEnergy;
	public UILabel lblTimes;
	public GameObject AwardObj;

	public string stageID;
	public string ActivityWorldType;
	public string ResetTimes;
	public string randID;

	void Start()
	{
		Btn_quit.onClick = Quit;
		Btn_Fight.onClick = Fight;
		SystemStruct.Stage stage = (SystemStruct.Stage)SystemConfig.StageList[stageID];
		lblStageName.text = stage.stage_name;
		lblStageDes.text = stage.stage_desc;
		lblEnergy.text = stage.energy;
		if (string.IsNullOrEmpty(ResetTimes))
		{
			NGUITools.SetActive(lblTimes.gameObject, false);
		}
		else
		{
			lblTimes.text = ChineseConfig.NewActStage[UIClass.LanguangType][0] + ResetTimes;
		}
		AddAward();
	}

	void Quit(GameObject go)
	{
		Destroy(gameObject);
	}

	/// <summary>At most 6 rewards of the stage's drop table, 4 to a row, as the boss panel shows them.</summary>
	void AddAward()
	{
		List<string> ItemList = SystemConfig.StageDropTable[stageID] as List<string>;
		if (ItemList == null)
			return;
		for (int i = 0; i < ItemList.Count && i < 6; i++)
		{
			GameObject _item = NGUITools.AddChild(AwardObj, NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
			_item.GetComponent<TipItem>().BindIcon(ItemList[i], 0);
			_item.transform.localPosition = new Vector3(-80 + i % 4 * 60, 15 - i / 4 * 60, 0);
		}
	}

	void Fight(GameObject go)
	{
		if (ResetTimes == "0")
		{
			AlertController.ErrorBtn(ChineseConfig.AlertInfo[UIClass.LanguangType][3]);
			return;
		}
		Btn_Fight.GetComponent<Collider>().enabled = false;
		StartCoroutine("EntryStage");
	}

	IEnumerator EntryStage()
	{
		UIClass.CurrentStageID = int.Parse(stageID);
		UIClass.CurrentMapID = int.Parse(((SystemStruct.Stage)SystemConfig.StageList[stageID]).map_id);
		UIClass.GameMethod = ActivityWorldType == "5" ? SystemStruct.GameMethod.Boss : SystemStruct.GameMethod.Stage;
		string postString = "userid=" + PlayerConfig.UserID + "&stageid=" + stageID;
		if (!string.IsNullOrEmpty(randID)) {
			UIClass.GameMethod = SystemStruct.GameMethod.BossAndRandom;
			UIClass.NewActFresh = true;
			postString += "&battle_type=rand&battle_id=" + randID;
		}
		string[] httpString = HttpClass.FilterPostString(BasicConfig.ClientStageApi + "/entry", postString);
		string requestString = string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => requestString = value, httpString[1], true));
		Btn_Fight.GetComponent<Collider>().enabled = true;
		JSONObject json = HttpClass.WebReturnDelegate(requestString, this, "EntryStage");
		if (json == null)
			yield break;
		UIClass.CurrentMoney = int.Parse(PlayerConfig.UserBasic.user_coins);
		UIClass.CurrentEXP = int.Parse(PlayerConfig.UserBasic.current_exp);
		UIClass.CurrentUserLV = int.Parse(PlayerConfig.UserBasic.user_level);
		LoadData.LoadStageEntry(json);
		LoadData.InitFightTeamPropertyList(UIClass.currentTeamIndex);
		UIClass.LoadingClose(2);
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// The tasks panel that the Main city's btnAward opens (bundle asset AwardPrefab): a row
/// (AwardItems) for each task of /task/list in LoadData.LoadAwardList's order, the done and
/// unclaimed first. A row's claim posts /task/bonus for a done task not yet claimed, shows what
/// was got and lists the tasks anew from the answer. The award red dot (NewBonus) counts the done
/// and unclaimed tasks.
/// </summary>
public class AwardControlls : MonoBehaviour
{
	public static AwardControlls Instance;

	public GameObject AwardGrid;		//任务容器
	public GameObject AwardItem;		//任务模板

	PlayerStruct.Award getAward;		//领取中的任务

	void Start()
	{
		Instance = this;
		StartCoroutine("LoadAward");
		// Opened by the tutorial's hand, it ends the OpenAward part.
		if (NewbieController.Instance != null)
			NewbieController.Instance.Callback();
	}

	IEnumerator LoadAward()
	{
		string postString = "userid=" + PlayerConfig.UserID;
		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.ClientTaskApi + "/list", postString, false);
		string requsetText = string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1], true));
		JSONObject json = HttpClass.WebReturnDelegate(requsetText, this, "LoadAward");
		if (json == null)
			yield break;
		BindAward(json);
	}

	void BindAward(JSONObject json)
	{
		LoadData.LoadAwardList(json.GetArray("list"));
		LoadData.LoadAwardBonusList(json.GetArray("bonus"));
		for (int j = 0; j < AwardGrid.transform.childCount; j++)
		{
			Destroy(AwardGrid.transform.GetChild(j).gameObject);
		}
		PlayerConfig.UserBasic.NewBonus = 0;
		for (int i = 0; i < PlayerConfig.AwardList.Count; i++)
		{
			PlayerStruct.Award award = PlayerConfig.AwardList[i];
			GameObject row = NGUITools.AddChild(AwardGrid, AwardItem);
			row.name = award.AutoTaskID;
			row.transform.localPosition = new Vector3(0, -130 * i, 0);
			row.GetComponent<AwardItems>().Bind(award);
			if (award.is_done == "1" && award.get_bonus == "0")
				PlayerConfig.UserBasic.NewBonus++;
		}
		MainSceneContoller.Instance.CheckRedIcon();
	}

	/// <summary>Only a done task whose award is not claimed yet posts.</summary>
	public void GetAward(PlayerStruct.Award award)
	{
		MusicCtrl.PlayEffect("button");
		if (award.is_done != "1" || award.get_bonus != "0")
			return;
		getAward = award;
		StartCoroutine("GetAwardBonus");
	}

	IEnumerator GetAwardBonus()
	{
		string postString = "userid=" + PlayerConfig.UserID + "&id=" + getAward.AutoTaskID;
		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.ClientTaskApi + "/bonus", postString, false);
		string requsetText = string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1], true));
		JSONObject json = HttpClass.WebReturnDelegate(requsetText, this, "GetAwardBonus");
		if (json == null)
			yield break;
		LoadData.LoadBasic(json.GetArray("basic"));
		if (json.ContainsKey("pet") && json.GetArray("pet") != null)
			LoadData.ReLoadPetList(json.GetArray("pet"));
		if (json.ContainsKey("item") && json.GetArray("item") != null)
			LoadData.ReLoadItemList(json.GetArray("item"));
		List<string[]> getBouns = new List<string[]>();
		foreach (JSONValue jo in json.GetArray("get_bonus"))
		{
			getBouns.Add(new string[] { jo.Array[0].Str, jo.Array[1].Str });
		}
		GameObject gift = NGUITools.AddChild(GameObject.FindWithTag("UIParent"), NetworkResources.GetInstance().UIBundle.LoadAsset("GiftPlane") as GameObject);
		gift.transform.localPosition = new Vector3(0, 0, -1500);
		gift.GetComponent<GiftAlert>().Bind(getBouns);
		BindAward(json);
		// The task's story plays; in the tutorial its end hands on, as does the newbie task's
		// claim without one (CloseAward).
		if (!StoryController.Instance.CheckStory(4, getAward.task_id) && getAward.task_id == "1001" && NewbieController.Instance != null)
			NewbieController.Instance.Callback();
	}
}

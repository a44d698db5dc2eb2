using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// The seven days' sign-in panel (bundle asset SevenDaysQianDaoPanel, opened by the Main city's
/// btnSevenSign, and by itself while today is not signed): a tile for each day of
/// PlayerConfig.SevenDaysQiandaoAward ({ day, item id, count } rows), named after its day, with
/// the day's award; the first SevenDays days are signed. While SevenMonthQiandao says today is not
/// signed, a touch on the next day signs it (activity 1 of /activity/bonus, the day as its
/// condition); the answer is read as the Main city's gifts read theirs. btnClose closes it.
/// </summary>
public class SevenDaysQianDaoControlls : MonoBehaviour
{
	public GameObject DayGrid;		//日期容器
	public GameObject DayItem;		//日期模板
	public UIEventListener btnClose;

	GameObject signDay;

	void Start()
	{
		btnClose.onClick = Close;
		Hashtable awards = new Hashtable();
		List<string> days = new List<string>();
		foreach (string[] item in PlayerConfig.SevenDaysQiandaoAward)
		{
			if (!awards.ContainsKey(item[0]))
			{
				awards[item[0]] = new List<string[]>();
				days.Add(item[0]);
			}
			((List<string[]>)awards[item[0]]).Add(new string[] { item[1], item[2] });
		}
		for (int d = 0; d < days.Count; d++)
		{
			GameObject row = NGUITools.AddChild(DayGrid, DayItem);
			row.name = days[d];
			row.transform.localPosition = new Vector3(-300 + 100 * d, 0, 0);
			NGUITools.SetActive(row, true);
			row.transform.FindChild("lblDay").GetComponent<UILabel>().text = string.Format(ChineseConfig.QianDaoLbl[UIClass.LanguangType][2], row.name);
			List<string[]> award = (List<string[]>)awards[row.name];
			for (int i = 0; i < award.Count; i++)
			{
				GameObject icon = NGUITools.AddChild(row, NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
				icon.transform.localPosition = new Vector3(0, -40 * i, 0);
				icon.GetComponent<TipItem>().BindIcon(award[i][0], int.Parse(award[i][1]));
			}
			Mark(row, int.Parse(row.name) <= PlayerConfig.SevenDays);
			UIEventListener.Get(row).onClick = SignDay;
		}
	}

	void Mark(GameObject row, bool signed)
	{
		UILabel mark = row.transform.FindChild("lblSigned").GetComponent<UILabel>();
		mark.text = ChineseConfig.QianDaoLbl[UIClass.LanguangType][3];
		NGUITools.SetActive(mark.gameObject, signed);
	}

	void SignDay(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		int day = int.Parse(go.name);
		if (day <= PlayerConfig.SevenDays)
		{
			AlertController.ErrorBtn(ChineseConfig.QianDaoLbl[UIClass.LanguangType][0]);
		}
		else if (day > PlayerConfig.SevenDays + 1 || !PlayerConfig.SevenMonthQiandao)
		{
			AlertController.ErrorBtn(ChineseConfig.QianDaoLbl[UIClass.LanguangType][1]);
		}
		else
		{
			// The tile takes no touch while its request is out.
			signDay = go;
			go.GetComponent<Collider>().enabled = false;
			StartCoroutine("SevenQianDao");
		}
	}

	IEnumerator SevenQianDao()
	{
		string postString = "userid=" + PlayerConfig.UserID + "&aid=1&condition=" + signDay.name;
		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.ClientActivityApi + "/bonus", postString, false);
		string requsetText = string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1], true));
		JSONObject json = HttpClass.WebReturnDelegate(requsetText, this, "SevenQianDao");
		signDay.GetComponent<Collider>().enabled = true;
		if (json == null)
			yield break;
		LoadData.LoadBasic(json.GetArray("basic"));
		if (json.ContainsKey("pet"))
			LoadData.ReLoadPetList(json.GetArray("pet"));
		if (json.ContainsKey("item"))
			LoadData.ReLoadItemList(json.GetArray("item"));
		List<string[]> getBouns = new List<string[]>();
		foreach (JSONValue jo in json.GetArray("get_bonus"))
		{
			getBouns.Add(new string[] { jo.Array[0].Str, jo.Array[1].Str });
		}
		AlertController.GiftPop(getBouns);

		PlayerConfig.SevenDays++;
		PlayerConfig.SevenMonthQiandao = false;
		Mark(signDay, true);
		MainSceneContoller.Instance.CheckRedIcon();
	}

	void Close(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		Destroy(gameObject);
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// The month's sign-in panel (bundle asset EveryMonthPanel, opened by the Main city's btnQianDao):
/// a tile for each day of PlayerConfig.EveryMongthQiandaoAward, named after its day, with the
/// day's award; the first MonthDays days are signed. While EvertMonthqiandao says today is not
/// signed, a touch on the next day signs it (activity 2 of /activity/bonus, the day as its
/// condition); the answer is read as the Main city's gifts read theirs. The seven days' panel
/// (SevenDaysQianDaoControlls) is the same with its own days.
/// </summary>
public class EveryMonthControlls : MonoBehaviour
{
	public GameObject DayGrid;		//日期容器
	public GameObject DayItem;		//日期模板

	GameObject signDay;

	protected virtual void Start()
	{
		Hashtable awards = Awards();
		for (int day = 1; day <= awards.Count; day++)
		{
			GameObject row = NGUITools.AddChild(DayGrid, DayItem);
			row.name = day.ToString();
			row.transform.localPosition = new Vector3(-300 + 100 * ((day - 1) % 7), -130 * ((day - 1) / 7), 0);
			NGUITools.SetActive(row, true);
			row.transform.FindChild("lblDay").GetComponent<UILabel>().text = string.Format(ChineseConfig.QianDaoLbl[UIClass.LanguangType][2], day);
			List<string[]> award = (List<string[]>)awards[row.name];
			for (int i = 0; i < award.Count; i++)
			{
				GameObject icon = NGUITools.AddChild(row, NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
				icon.transform.localPosition = new Vector3(0, -40 * i, 0);
				icon.GetComponent<TipItem>().BindIcon(award[i][0], int.Parse(award[i][1]));
			}
			Mark(row, day <= Signed);
			UIEventListener.Get(row).onClick = SignDay;
		}
	}

	/// <summary>Each day's award ({ item id, count } rows) by the day's number.</summary>
	protected virtual Hashtable Awards() { return PlayerConfig.EveryMongthQiandaoAward; }
	/// <summary>The days signed so far.</summary>
	protected virtual int Signed { get { return PlayerConfig.MonthDays; } set { PlayerConfig.MonthDays = value; } }
	/// <summary>Today is not signed yet.</summary>
	protected virtual bool Open { get { return PlayerConfig.EvertMonthqiandao; } set { PlayerConfig.EvertMonthqiandao = value; } }
	/// <summary>The sign-in's activity of /activity/bonus.</summary>
	protected virtual string Aid { get { return "2"; } }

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
		if (day <= Signed)
		{
			AlertController.ErrorBtn(ChineseConfig.QianDaoLbl[UIClass.LanguangType][0]);
		}
		else if (day > Signed + 1 || !Open)
		{
			AlertController.ErrorBtn(ChineseConfig.QianDaoLbl[UIClass.LanguangType][1]);
		}
		else
		{
			// The tile takes no touch while its request is out.
			signDay = go;
			go.GetComponent<Collider>().enabled = false;
			StartCoroutine("MonthQianDao");
		}
	}

	protected IEnumerator MonthQianDao()
	{
		string postString = "userid=" + PlayerConfig.UserID + "&aid=" + Aid + "&condition=" + signDay.name;
		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.ClientActivityApi + "/bonus", postString, false);
		string requsetText = string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1], true));
		JSONObject json = HttpClass.WebReturnDelegate(requsetText, this, "MonthQianDao");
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

		Signed++;
		Open = false;
		Mark(signDay, true);
		MainSceneContoller.Instance.CheckRedIcon();
	}
}

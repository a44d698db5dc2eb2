using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The seven days' sign-in panel (bundle asset SevenDaysQianDaoPanel, opened by the Main city's
/// btnSevenSign, and by itself while today is not signed): the month's panel (EveryMonthControlls)
/// with the days of PlayerConfig.SevenDaysQiandaoAward ({ day, item id, count } rows), SevenDays
/// signed, SevenMonthQiandao for today and activity 1 of /activity/bonus. btnClose closes it.
/// </summary>
public class SevenDaysQianDaoControlls : EveryMonthControlls
{
	public UIEventListener btnClose;

	protected override void Start()
	{
		btnClose.onClick = Close;
		base.Start();
	}

	protected override Hashtable Awards()
	{
		Hashtable awards = new Hashtable();
		foreach (string[] item in PlayerConfig.SevenDaysQiandaoAward)
		{
			if (!awards.ContainsKey(item[0]))
				awards[item[0]] = new List<string[]>();
			((List<string[]>)awards[item[0]]).Add(new string[] { item[1], item[2] });
		}
		return awards;
	}

	protected override int Signed { get { return PlayerConfig.SevenDays; } set { PlayerConfig.SevenDays = value; } }
	protected override bool Open { get { return PlayerConfig.SevenMonthQiandao; } set { PlayerConfig.SevenMonthQiandao = value; } }
	protected override string Aid { get { return "1"; } }

	void Close(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		Destroy(gameObject);
	}
}

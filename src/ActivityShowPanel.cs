using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The running activity's panel that the Main city's btnActivity opens (bundle asset
/// ActivityShowPanel, UIClass.activityObj) once BindActivityInfo has loaded it: its title and time
/// (UIClass.TipDes, TipTimeDes) and a row for each of its goals (UIClass.activityBind) with the
/// progress, a mark when done and the awards grouped under its activity id (UIClass.AllBounds).
/// btnClose closes it.
/// </summary>
public class ActivityShowPanel : MonoBehaviour
{
	public UILabel lblTitle;
	public UILabel lblTime;
	public GameObject ActivityGrid;		//活动条目容器
	public GameObject ActivityItem;		//活动条目模板
	public UIEventListener btnClose;

	void Start()
	{
		btnClose.onClick = Close;
		lblTitle.text = UIClass.TipDes;
		lblTime.text = UIClass.TipTimeDes;
		for (int i = 0; i < UIClass.activityBind.Count; i++)
		{
			PlayerStruct.Activity activity = UIClass.activityBind[i];
			GameObject row = NGUITools.AddChild(ActivityGrid, ActivityItem);
			row.name = activity.Id;
			row.transform.localPosition = new Vector3(0, -120 * i, 0);
			row.transform.FindChild("lblDes").GetComponent<UILabel>().text = activity.des;
			row.transform.FindChild("lblNums").GetComponent<UILabel>().text = activity.nowNums + "/" + activity.allNums + " " + activity.danwei;
			NGUITools.SetActive(row.transform.FindChild("spFinish").gameObject, activity.isfinish == "1");
			List<string[]> bounds = (List<string[]>)UIClass.AllBounds[activity.activityId];
			for (int j = 0; bounds != null && j < bounds.Count; j++)
			{
				GameObject icon = NGUITools.AddChild(row, NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
				icon.transform.localPosition = new Vector3(100 * j, -40, 0);
				icon.GetComponent<TipItem>().BindIcon(bounds[j][0], int.Parse(bounds[j][1]));
			}
		}
	}

	void Close(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		Destroy(gameObject);
	}
}

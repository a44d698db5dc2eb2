using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The lottery's "what can I get" panel: one icon for each thing the pool of ShowType
/// (SystemConfig.LotteryGetList "1" diamond, "2" coin, "3" refit) can give.
/// </summary>
public class LotteryShowCanGetControlls : MonoBehaviour {

	public string ShowType;
	public GameObject ItemParent;
	public UIEventListener btnClose;

	// ShowType is set by LotteryController right after the panel is made, so the pool is read here.
	void Start () {
		btnClose.onClick = Close;
		List<string> pool = (List<string>)SystemConfig.LotteryGetList[ShowType];
		for (int i = 0; i < pool.Count; i++)
		{
			GameObject obj = NGUITools.AddChild(ItemParent, NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
			// Five icons a row, 110 apart.
			obj.transform.localPosition = new Vector3(-220 + 110 * (i % 5), -110 * (i / 5), 0);
			obj.GetComponent<TipItem>().BindIcon(pool[i]);
		}
	}

	void Close(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		Destroy(gameObject);
	}
}

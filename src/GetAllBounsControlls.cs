using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The panel that lists what claiming all mail brought (prefab MailAllGetPanel): ShowGet holds
/// { item id, count } entries, set before Start; one icon each, rows of five.
/// </summary>
public class GetAllBounsControlls : MonoBehaviour {

	public UIEventListener btnOK;				//确定
	public GameObject grid;						//物品存放目录
	public List<string[]> ShowGet;				//获得的物品

	void Start () {
		btnOK.onClick = Close;
		for (int i = 0; i < ShowGet.Count; i++) {
			GameObject o = NGUITools.AddChild(grid, NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
			o.transform.localPosition = new Vector3(-200 + 100 * (i % 5), -100 * (i / 5), 0);
			o.GetComponent<TipItem>().BindIcon(ShowGet[i][0], int.Parse(ShowGet[i][1]));
		}
	}

	void Close(GameObject go){
		MusicCtrl.PlayEffect("button");
		Destroy(gameObject);
	}
}

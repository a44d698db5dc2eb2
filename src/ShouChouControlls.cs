using UnityEngine;

/// <summary>
/// The first recharge gift's panel (bundle asset ShouChouPanel, opened by the Main city's
/// btnShouChong): the items of PlayerConfig.UserBasic.FirstBlood ({ item id, count }), and
/// btnRecharge, which opens the shop as the other recharge prompts do.
/// </summary>
public class ShouChouControlls : MonoBehaviour
{
	public GameObject grid;						//奖励物品
	public UIEventListener btnRecharge;			//充值

	void Start()
	{
		btnRecharge.onClick = MainSceneContoller.Instance.openshop;
		for (int i = 0; i < PlayerConfig.UserBasic.FirstBlood.Count; i++)
		{
			string[] item = PlayerConfig.UserBasic.FirstBlood[i];
			GameObject icon = NGUITools.AddChild(grid, NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
			icon.transform.localPosition = new Vector3(-50 * (PlayerConfig.UserBasic.FirstBlood.Count - 1) + 100 * i, 0, 0);
			icon.GetComponent<TipItem>().BindIcon(item[0], int.Parse(item[1]));
		}
	}
}

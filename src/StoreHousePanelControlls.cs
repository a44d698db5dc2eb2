using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The storehouse page of the hangar: a tile (bundle asset GetItem, named after the item) for
/// each item the player has, in the resource table's order. A fragment's tile opens the compose
/// dialog (HeChengNum); the quick-compose button opens QuickHeCheng with every fragment stack
/// that makes at least one item.
/// </summary>
public class StoreHousePanelControlls : MonoBehaviour
{
	public static StoreHousePanelControlls Instance;

	public GameObject ItemList;
	public UIEventListener Btn_QuickHeCheng;

	void Start()
	{
		Instance = this;
		Btn_QuickHeCheng.onClick = ShowQuickHeCheng;
		DataInitialFunction();
	}

	/// <summary>Lays the tiles out again from PlayerConfig.UserItemList.</summary>
	public void DataInitialFunction()
	{
		Instance = this;
		foreach(Transform child in ItemList.transform)
			Destroy(child.gameObject);
		List<PlayerStruct.Item> items = OwnedItems();
		for(int i = 0; i < items.Count; i++)
		{
			GameObject tile = UIClass.GenerateCurrentObj("GetItem", ItemList.transform);
			tile.name = items[i].ItemID;
			tile.transform.localPosition = new Vector3(-300 + 120 * (i % 6), 150 - 120 * (i / 6), 0);
			tile.GetComponent<TipItem>().BindIcon(items[i].ItemID, int.Parse(items[i].Amount));
			if(SystemConfig.ComposeTable.ContainsKey(items[i].ItemID))
				tile.GetComponent<UIEventListener>().onClick = ShowHeChengNum;
		}
	}

	/// <summary>The items the player has (amount above 0), in the resource table's order.</summary>
	List<PlayerStruct.Item> OwnedItems()
	{
		List<PlayerStruct.Item> items = new List<PlayerStruct.Item>();
		foreach(PlayerStruct.Item item in PlayerConfig.UserItemList.Values)
		{
			if(int.Parse(item.Amount) > 0)
				items.Add(item);
		}
		items.Sort(delegate (PlayerStruct.Item a, PlayerStruct.Item b) {
			int orderA = int.Parse(((SystemStruct.ResourceType)SystemConfig.ResTable[a.ItemID]).Order);
			int orderB = int.Parse(((SystemStruct.ResourceType)SystemConfig.ResTable[b.ItemID]).Order);
			return orderA.CompareTo(orderB);
		});
		return items;
	}

	void ShowHeChengNum(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		GameObject panel = UIClass.GenerateCurrentObj("HeChengNum", transform);
		panel.GetComponent<HeChengNum>().SetComposeInfo(go.name, int.Parse(((PlayerStruct.Item)PlayerConfig.UserItemList[go.name]).Amount));
	}

	void ShowQuickHeCheng(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		List<PlayerStruct.Item> canCompose = new List<PlayerStruct.Item>();
		foreach(PlayerStruct.Item item in OwnedItems())
		{
			if(SystemConfig.ComposeTable.ContainsKey(item.ItemID)
				&& int.Parse(item.Amount) >= int.Parse(((SystemStruct.Compose)SystemConfig.ComposeTable[item.ItemID]).frag_amount))
				canCompose.Add(item);
		}
		if(canCompose.Count == 0)
		{
			AlertController.ErrorBtn(ChineseConfig.StoreType[UIClass.LanguangType][2], null);
			return;
		}
		GameObject panel = UIClass.GenerateCurrentObj("QuickHeCheng", transform);
		panel.GetComponent<QuickHeCheng>().Bind(canCompose);
	}

	/// <summary>After a quick compose: its dialog (the parent of the button that composed) closes and the success popup shows.</summary>
	public void ShowComposeSucceed(GameObject go)
	{
		Destroy(go.transform.parent.gameObject);
		UIClass.GenerateCurrentObj("hechengOk", transform);
	}
}

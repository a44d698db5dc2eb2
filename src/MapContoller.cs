using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The world map panel (bundle asset WorldMapPanelTest, opened by MainSceneContoller.showfuben):
/// the stages of a world map (map_type "1"), each a button named by its stage id and placed where
/// Data/StageConfig.xml puts its stage_order. A stage opens once its pre_stage is cleared; a tap
/// on it opens its stage panel (UIActStagePanel), whose fight button enters the battle.
/// </summary>
public class MapContoller : MonoBehaviour
{
	public UILabel lblMapName;
	public GameObject StageList;
	public GameObject StageItem;

	string shownMap;

	void Start()
	{
		if (shownMap == null)
			ShowMap(FirstWorldMap());
	}

	/// <summary>Shows the map of the stage that go is named after (a link to a stage).</summary>
	public void ShowStage(GameObject go)
	{
		ShowMap(((SystemStruct.Stage)SystemConfig.StageList[go.name]).map_id);
	}

	/// <summary>The player's current map when it is a world map, else the world map of the lowest id.</summary>
	static string FirstWorldMap()
	{
		SystemStruct.World current = (SystemStruct.World)SystemConfig.WorldTable[UIClass.CurrentMapID.ToString()];
		if (current.map_type == "1")
			return current.map_id;
		string first = null;
		foreach (SystemStruct.World world in SystemConfig.WorldTable.Values)
			if (world.map_type == "1" && (first == null || int.Parse(world.map_id) < int.Parse(first)))
				first = world.map_id;
		return first;
	}

	void ShowMap(string mapId)
	{
		shownMap = mapId;
		foreach (Transform old in StageList.transform)
			NGUITools.Destroy(old.gameObject);
		lblMapName.text = ((SystemStruct.World)SystemConfig.WorldTable[mapId]).map_name;
		foreach (SystemStruct.Stage stage in (List<SystemStruct.Stage>)SystemConfig.StageTable[mapId])
		{
			GameObject item = NGUITools.AddChild(StageList, StageItem);
			item.name = stage.stage_id;
			item.transform.Find("lblName").GetComponent<UILabel>().text = stage.stage_name;
			foreach (SystemStruct.StageMapConfig place in MusicController.Instance.stageconfiglist)
				if (place.stageindex.ToString() == stage.stage_order)
					item.transform.localPosition = new Vector3(place.x, place.y, 0);
			bool open = stage.pre_stage == "0" || PlayerConfig.StageHistory.ContainsKey(stage.pre_stage);
			item.GetComponent<Collider>().enabled = open;
			item.GetComponent<UISprite>().color = open ? Color.white : Color.grey;
			UIEventListener.Get(item).onClick = OpenStage;
			NGUITools.SetActive(item, true);
		}
	}

	void OpenStage(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		GameObject panel = NGUITools.AddChild(GameObject.FindWithTag("UIParent"), NetworkResources.GetInstance().UIBundle.LoadAsset("UIActStagePanel") as GameObject);
		UIActStagePanel stagePanel = panel.GetComponent<UIActStagePanel>();
		stagePanel.stageID = go.name;
		stagePanel.ActivityWorldType = ((SystemStruct.World)SystemConfig.WorldTable[shownMap]).map_type;
	}
}

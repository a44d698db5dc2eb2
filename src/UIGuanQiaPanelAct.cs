using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;

/// <summary>
/// The activity maps panel that the Main city opens (bundle asset UIGuanQiaPanelAct): one button
/// for each map of /user/activitymap, named after its map id; the one chosen opens its activity
/// screen (ActStageContoller, bundle asset ActStagePanel).
/// </summary>
public class UIGuanQiaPanelAct : MonoBehaviour
{
	public GameObject MapGrid;		//地图按钮容器
	public GameObject MapItem;		//地图按钮模板

	Hashtable acitivtyWorldTable = new Hashtable();
	JSONObject daily = new JSONObject();

	void Start()
	{
		StartCoroutine("GetActivityMap");
	}

	IEnumerator GetActivityMap()
	{
		string postString = "userid=" + PlayerConfig.UserID;
		string[] HttpParame = HttpClass.FilterPostString(BasicConfig.ClientUserApi + "/activitymap", postString, false);
		string requsetText = string.Empty;
		yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1], true));
		JSONObject request = HttpClass.WebReturnDelegate(requsetText, this, "GetActivityMap");
		if (request == null)
			yield break;
		if (request.ContainsKey("daily"))
			daily = request.GetObject("daily");
		int index = 0;
		if (request.ContainsKey("list"))
		{
			foreach (JSONValue jo in request.GetArray("list"))
			{
				JSONArray jsonarray1 = JSONArray.Parse(jo.ToString());
				SystemStruct.World _world = MainSceneContoller.ReadActivityWorld(jsonarray1);
				acitivtyWorldTable[_world.map_id] = _world;

				GameObject row = NGUITools.AddChild(MapGrid, MapItem);
				row.name = _world.map_id;
				row.transform.localPosition = new Vector3(0, -100 * index, 0);
				row.transform.FindChild("Label").GetComponent<UILabel>().text = _world.map_name;
				UIEventListener.Get(row).onClick = OpenMap;
				NGUITools.SetActive(row, true);
				index++;
			}
		}
		if (index == 0)
		{
			AlertController.ErrorBtn(ChineseConfig.NewActStage[UIClass.LanguangType][4]);
		}
	}

	/// <summary>
	/// RestTime is what is left of the map's daily tries: times_limit less today's count in
	/// "daily", not below 0; times_limit "0" means no limit and gives an empty RestTime.
	/// </summary>
	void OpenMap(GameObject go)
	{
		SystemStruct.World world = (SystemStruct.World)acitivtyWorldTable[go.name];
		string restTime = string.Empty;
		if (world.times_limit != "0")
		{
			int used = daily.ContainsKey(world.map_id) ? int.Parse(daily[world.map_id].Str) : 0;
			restTime = Mathf.Max(int.Parse(world.times_limit) - used, 0).ToString();
		}
		NGUITools.SetActive(MapGrid, false);
		GameObject act = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("ActStagePanel") as GameObject);
		ActStageContoller stage = act.GetComponent<ActStageContoller>();
		stage.actmapID = world.map_id;
		stage.ActivityWorldType = world.map_type;
		stage.acitivtyWorldTable = acitivtyWorldTable;
		stage.RestTime = restTime;
	}
}

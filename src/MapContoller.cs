using UnityEngine;

/// <summary>The world map panel (WorldMapPanelTest) and the stages of its maps.</summary>
public class MapContoller : MonoBehaviour
{
	public void ShowStage(GameObject go)
	{
		throw new System.NotImplementedException("step 4: the Main city's panels");
	}
}

using UnityEngine;

/// <summary>
/// The hangar (bundle asset WagnerLibraryPanel) that the Main menu's btnGenaku opens: its tabs
/// (btn_biaoqian, in the order of its pages: the pet warehouse, the storehouse) and its back
/// button, which returns to the Main city.
/// </summary>
public class WargnerLibraryPanelControlls : MonoBehaviour
{
	public static WargnerLibraryPanelControlls Instance;

	public UIEventListener Btn_back;
	public UIEventListener[] btn_biaoqian;
	public UIPetListPanelControlls PetListPanel;
	public StoreHousePanelControlls StoreHousePanel;

	GameObject[] pages;

	void Awake()
	{
		Instance = this;
		pages = new GameObject[] { PetListPanel.gameObject, StoreHousePanel.gameObject };
	}

	void Start()
	{
		Btn_back.onClick = BackToMainControlls;
		foreach(UIEventListener tab in btn_biaoqian)
			tab.onClick = ChangeBiaoQian;
		ChangeBiaoQian(btn_biaoqian[0].gameObject);
	}

	public void BackToMainControlls(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		MainSceneContoller.Instance.MainReturn();
	}

	/// <summary>Shows the page of the tab; the pet warehouse opens as a fresh list.</summary>
	public void ChangeBiaoQian(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		for(int i = 0; i < btn_biaoqian.Length; i++)
			NGUITools.SetActive(pages[i], btn_biaoqian[i].gameObject == go);
		Btn_back.onClick = BackToMainControlls;
		if(PetListPanel.gameObject.activeSelf)
			PetListPanel.Reset();
		// The tutorial's parts that open the hangar (OpenGenaku) and turn to its first tab
		// (ChangePageToPetTeam) end here.
		if(NewbieController.Instance != null)
			NewbieController.Instance.Callback();
	}
}

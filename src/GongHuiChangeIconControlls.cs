/*
 * Lets the user pick a new club emblem. Bind creates 65 icon items in a three-column grid, each
 * named "huizhang" plus a three-digit number from 001 to 065. A click highlights one item and
 * clears the others. It also stores the sprite name of the chosen item in IconId for other code to
 * read.
 */
using UnityEngine;
using System.Collections.Generic;

public class GongHuiChangeIconControlls : MonoBehaviour {
	public UIEventListener Btn_Quit;				//关闭
	public UIEventListener Btn_Sure;				//确认
	public GameObject IconItemList;					//选择头像列表栏

	public string IconId;

	private List<GameObject> AllIcon = new List<GameObject>();
	// Use this for initialization
	void Start () {
		Btn_Quit.onClick = Quit;
		Bind();
	}
	void Quit(GameObject go){
		Destroy(this.gameObject);
	}

	void Bind(){
		// Columns sit at x = -100, 0 and 100, and rows step down 100 from y = 115; for example i =
		// 5 lands at (100, 15).
		for (int i = 0; i < 65; i ++) {
			GameObject icon = NGUITools.AddChild(IconItemList,NetworkResources.GetInstance().UIBundle.LoadAsset("GHChangeIconItem") as GameObject);
			icon.transform.localPosition = new Vector3(-100+100*(i%3),115-100*(i/3),0);
			icon.GetComponent<UIEventListener>().onClick = ChooseNewIcon;
			// Pads the 1-based number to three digits: i = 8 gives "huizhang009" and i = 9 gives
			// "huizhang010".
			if(i < 9){
				icon.GetComponent<ChangeGHIconItemControlls>().Icon.spriteName = "huizhang00"+(i+1).ToString();
			}
			else if(i<99){
				icon.GetComponent<ChangeGHIconItemControlls>().Icon.spriteName = "huizhang0"+(i+1).ToString();
			}
			else{
				icon.GetComponent<ChangeGHIconItemControlls>().Icon.spriteName = "huizhang"+(i+1).ToString();
			}

			AllIcon.Add(icon);
		}
	}

	/// <summary>
	/// Clearing every Bg first leaves exactly one item highlighted.
	/// </summary>
	void ChooseNewIcon(GameObject go){
		for (int i =0; i < AllIcon.Count; i ++) {
			AllIcon[i].GetComponent<ChangeGHIconItemControlls>().Bg.SetActive(false);
		}
		go.GetComponent<ChangeGHIconItemControlls>().Bg.SetActive(true);
		IconId = go.GetComponent<ChangeGHIconItemControlls>().Icon.spriteName;
	}
}

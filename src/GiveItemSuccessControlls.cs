/*
 * Shows the rewards after a donation. ItemList and Level must be set before Start. Bind writes
 * each entry's sprite name (index 0) and amount (index 1) into the matching icon and label. It
 * also fills the club level and an experience bar sized against that level's upgrade experience.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiveItemSuccessControlls : MonoBehaviour {
	public UIEventListener Btn_Quit;			//关闭
	public UISprite[] ItemIcons;				//物品7大资源图标
	public UILabel[] ItemAmount;				//资源对应数目
	public UILabel ClubLevel;					//俱乐部等级
	public UISlider ClubExp;					//俱乐部经验

	public List<string[]> ItemList;				//资源列表

	public string Level;

	public UILabel changelbl;

	// Use this for initialization
	void Start () {
		changelbl.text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][4];
		Btn_Quit.onClick = Quit;
		Bind ();
	}

	void Quit(GameObject go){
		Destroy(this.gameObject);
	}

	/// <summary>
	/// 绑定
	/// </summary>
	void Bind(){
		SystemStruct.GongHuiBasic GHB = (SystemStruct.GongHuiBasic)SystemConfig.GongHuiBasic[Level];
		ClubLevel.text = Level;
		// Current club experience over the level's threshold; for example 450 of 900 gives 0.5.
		ClubExp.value = float.Parse(UIClass.MyGongHui.GongHuiExp)/float.Parse(GHB.UpgardExp);
		// Slots are filled in order; slots beyond ItemList.Count stay as the prefab left them, and
		// ItemList must not be longer than either array.
		for (int i = 0; i < ItemList.Count; i ++) {
			ItemIcons[i].gameObject.SetActive(true);
			ItemIcons[i].spriteName = ItemList[i][0];
			ItemAmount[i].text = ItemList[i][1];
		}
	}
}

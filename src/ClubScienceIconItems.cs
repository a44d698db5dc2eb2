/*
 * Draws one science icon in the grid. Its data fields are set by the panel that creates it, and
 * its Start then looks up the row for that science and level. The row gives the icon, name and
 * level, and a text with the required club level. The mask object is hidden once the club's level
 * reaches that requirement.
 */
using UnityEngine;

public class ClubScienceIconItems : MonoBehaviour {
	public GameObject Zhezhao;						//遮罩界面
	public UILabel IconName;						//图标名称
	public UISprite Icon;							//图标贴图
	public UILabel IconLevel;						//图标等级数
	public UILabel OpenLevelDes;					//图标精通度描述	

	public SystemStruct.GongHuiScience GongHuiscience;		//图标属性

	public string ScienceLevel;								//图标等级

	/// <summary>
	/// Filled in Bind; ShowItemsDes in the panel overwrites it with the row for the live level.
	/// </summary>
	public SystemStruct.GongHuiScienceLevel GongHuiScienceLevel;	//图标等级属性

	void Start () {
		Bind ();
	}

	void Bind(){
		GongHuiScienceLevel = (SystemStruct.GongHuiScienceLevel)SystemConfig.GongHuiScienceLevel[GongHuiscience.tec_id + "+" + ScienceLevel];
		IconName.text = GongHuiscience.tec_name;
		Icon.spriteName = GongHuiscience.tec_icon;
		OpenLevelDes.text = string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][24],GongHuiScienceLevel.union_level_need);
		IconLevel.text = ScienceLevel;
		// Both values are parsed as ints; the mask stays active when the club is below the
		// requirement.
		if(int.Parse(UIClass.MyGongHui.GongHuiLevel) >= int.Parse(GongHuiScienceLevel.union_level_need)){
			Zhezhao.SetActive(false);
		}
	}
}

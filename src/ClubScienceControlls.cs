/*
 * Builds the club science panel. It shows the three material balances, a history of donations, and
 * a three-column grid of science icons sorted by required club level. It also shows the detail of
 * whichever icon is selected. Start stores the instance, wires the back and donate buttons, and
 * calls Bind, which fills everything and selects the first icon. ReFreshMess re-reads the same
 * shared UIClass and SystemConfig data to update the open panel in place. It relies on ChooseItems
 * having been set by that first selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubScienceControlls : MonoBehaviour {
	/// <summary>
	/// Assigned in Start so that other code can reach the open panel, for example to call
	/// ReFreshMess.
	/// </summary>
	public static ClubScienceControlls Instance;
	public UIEventListener Btn_Back;				//返回
	public UILabel Dimond_leftAmount;				//素材1剩余量
	public UILabel Dimond_rightAmount;				//素材3剩余量
	public UILabel Dimond_MidAmount;				//素材2剩余量
	public GameObject ItemIconList;					//图标列表
	public UILabel ItemIconDes;						//图标描述
	public UILabel ItemIconName;					//图标名称
	public UISprite ItemIcon;						//图标贴图
	public UIEventListener Btn_SetIn;				//升级按键
	public UISlider ItemIconExp;					//图标经验
	public UISprite ItemNeedDomondIcon;				//需求素材图标
	public UILabel ItemExpLbl;						//经验文字
	public UILabel Donation_Histroy;				//投入记录

	private GameObject FirstShow;					//首次选中
	/// <summary>
	/// Every icon component created by Bind, kept so that ReFreshMess can update their levels
	/// without rebuilding the grid.
	/// </summary>
	private List<ClubScienceIconItems> AllScienItem = new List<ClubScienceIconItems>();

	/// <summary>
	/// The icon whose details are shown, and the target of the donate button; ShowItemsDes sets it.
	/// </summary>
	private ClubScienceIconItems ChooseItems;


	/// <summary>
	/// Bind runs after both handlers are wired, so the first icon's details (and the button's
	/// visibility) are set with live handlers.
	/// </summary>
	void Start () {
		Instance = this;
		Btn_Back.onClick = Quit;
		Btn_SetIn.onClick = SetItemInScience;
		Bind();
	}

	void Quit(GameObject go){
		Destroy(this.gameObject);
	}
	/// <summary>
	/// 绑定
	/// </summary>
	void Bind(){
		Dimond_leftAmount.text = UIClass.MyGongHui.material_1_rateAmount;
		Dimond_MidAmount.text = UIClass.MyGongHui.material_2_rateAmount;
		Dimond_rightAmount.text = UIClass.MyGongHui.material_3_rateAmount;

		string MessText = string.Empty;
		for (int i = 0; i <UIClass.ScienceSetIn.Count; i ++) {
			PlayerStruct.ScienceSetIn ss = UIClass.ScienceSetIn[i];
			SystemStruct.GongHuiScience ghs = (SystemStruct.GongHuiScience)SystemConfig.GongHuiScience[ss.Scienceid];
			// The "+0" key takes the level-0 row only to learn which resource type the science
			// consumes, for the resource name in the log line.
			SystemStruct.GongHuiScienceLevel ghsl = (SystemStruct.GongHuiScienceLevel)SystemConfig.GongHuiScienceLevel[ss.Scienceid + "+0"];
			SystemStruct.ResourceType rs = (SystemStruct.ResourceType)SystemConfig.ResTable[ghsl.upgrade_resume_type];
			// SetInTime is treated as elapsed seconds and picks one of four templates (28 to 31)
			// by unit; integer division truncates, so 125 seconds shows as 2 minutes and 7199 as 1
			// hour.
			int dt = int.Parse(ss.SetInTime);
			if(dt < 60){
				MessText = MessText + string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][28], dt.ToString(),ghs.tec_name,ss.SetInAmount,rs.Name) + "\n";
			}
			else if(dt < 3600)
			{
				MessText = MessText + string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][29], (dt/60).ToString(),ghs.tec_name,ss.SetInAmount,rs.Name) + "\n";
			}
			else if(dt < 86400)
			{
				MessText = MessText + string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][30], (dt/3600).ToString(),ghs.tec_name,ss.SetInAmount,rs.Name) + "\n";
			}
			else{
				MessText = MessText + string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][31], (dt/86400).ToString(),ghs.tec_name,ss.SetInAmount,rs.Name) + "\n";
			}
			// A second line, from template 32, is added only when the donation changed the science
			// level.
			if(ss.AfterLevel != ss.BeforeLevel){
				MessText = MessText + string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][32], ghs.tec_name,ss.BeforeLevel,ss.AfterLevel) + "\n";
			}
		}
		Donation_Histroy.text = MessText;
		// The label height is read after the text is set, so the collider grows with the log:
		// width 390, center y at minus half the height, so the box runs downward from the label's
		// origin over its whole text.
		int childHeigth = Donation_Histroy.height;
		BoxCollider childCollider = Donation_Histroy.GetComponent<BoxCollider>();
		childCollider.center = new Vector3(190,-childHeigth/2,0);
		childCollider.size = new Vector3(390,childHeigth,1);
		// Only a value of "1" shows the donate button; any other value hides it.
		if(UIClass.Is_manage == "1"){
            Btn_SetIn.gameObject.SetActive(true);
		}
		else{
            Btn_SetIn.gameObject.SetActive(false);
		}
		// Destroy is deferred to the end of the frame, so childCount does not shrink during this
		// loop and every old icon is removed.
		for (int i =0; i <ItemIconList.transform.childCount; i ++) {
			GameObject Child = ItemIconList.transform.GetChild(i).gameObject;
			Destroy(Child);
		}
		// Orders ids by the club level needed at each science's current level (level "0" when the
		// club does not own it), then by current level; both values are parsed as ints, so "10"
		// sorts after "9".
		SystemConfig.GonghuiAllScienceId.Sort(delegate(string x, string y) {
			string level1 = string.Empty;
			string level2 = string.Empty;
			if(UIClass.GongHuiScience.ContainsKey(x)){
				PlayerStruct.GongHuiScience ghs = (PlayerStruct.GongHuiScience)UIClass.GongHuiScience[x];
				level1 = ghs.scienceLevel;

			}
			else{
				level1 = "0";
			}
			if(UIClass.GongHuiScience.ContainsKey(y)){
				PlayerStruct.GongHuiScience ghs = (PlayerStruct.GongHuiScience)UIClass.GongHuiScience[y];
				level2 = ghs.scienceLevel;			
			}
			else{
				level2 = "0";
			}
			// Level rows are keyed "id+level", for example "12+3"; a missing key gives a null row
			// and the parse below throws.
			SystemStruct.GongHuiScienceLevel sghs1 = (SystemStruct.GongHuiScienceLevel)SystemConfig.GongHuiScienceLevel[x + "+" + level1];
			SystemStruct.GongHuiScienceLevel sghs2 = (SystemStruct.GongHuiScienceLevel)SystemConfig.GongHuiScienceLevel[y + "+" + level2];
			int need1 = int.Parse(sghs1.union_level_need);
			int need2 = int.Parse(sghs2.union_level_need);
			if(need1 != need2){
				return need1.CompareTo(need2);
			}
			else{
				return int.Parse(level1).CompareTo(int.Parse(level2));
			}
		});
		for (int i = 0; i <SystemConfig.GonghuiAllScienceId.Count; i ++) {
			SystemStruct.GongHuiScience GHSid  = (SystemStruct.GongHuiScience)SystemConfig.GongHuiScience[SystemConfig.GonghuiAllScienceId[i]];
			GameObject ScienIconItem = NGUITools.AddChild(ItemIconList,NetworkResources.GetInstance().UIBundle.LoadAsset("ScienceIconListItem") as GameObject);
			// Three columns 140 apart and rows 150 apart, starting at (-135, 85); for example i =
			// 4 gives column 1, row 1, at (5, -65).
			ScienIconItem.transform.localPosition = new Vector3(-135+140*(i%3),85-150*(i/3),0);
			ScienIconItem.GetComponent<ClubScienceIconItems>().GongHuiscience = GHSid;
			ScienIconItem.GetComponent<UIEventListener>().onClick = ShowItemsDes;
			// The level is stored on the icon before its own Start runs, because its Bind reads it
			// to choose the level row.
			if(UIClass.GongHuiScience.ContainsKey(ScienIconItem.GetComponent<ClubScienceIconItems>().GongHuiscience.tec_id)){
				PlayerStruct.GongHuiScience ghs = (PlayerStruct.GongHuiScience)UIClass.GongHuiScience[ScienIconItem.GetComponent<ClubScienceIconItems>().GongHuiscience.tec_id];
				ScienIconItem.GetComponent<ClubScienceIconItems>().ScienceLevel = ghs.scienceLevel;
			}
			else{
				ScienIconItem.GetComponent<ClubScienceIconItems>().ScienceLevel = "0";
			}
			// Selecting the first sorted icon sets ChooseItems, which ReFreshMess and the donate
			// button depend on.
			if(i ==0){
				ShowItemsDes(ScienIconItem);
			}
			AllScienItem.Add(ScienIconItem.GetComponent<ClubScienceIconItems>());
		}
	}

	/// <summary>
	/// Re-reads the selected science's level from the live table, so the same call also refreshes
	/// after a donation, then fills the description, icon and progress bar from the row for that
	/// level.
	/// </summary>
	void ShowItemsDes(GameObject go){
		ChooseItems = go.GetComponent<ClubScienceIconItems>();
		if(UIClass.GongHuiScience.ContainsKey(ChooseItems.GongHuiscience.tec_id)){
			PlayerStruct.GongHuiScience ghs = (PlayerStruct.GongHuiScience)UIClass.GongHuiScience[ChooseItems.GongHuiscience.tec_id];
			ChooseItems.ScienceLevel = ghs.scienceLevel;
		}
		else{
			ChooseItems.ScienceLevel = "0";
		}
		ChooseItems.GongHuiScienceLevel = (SystemStruct.GongHuiScienceLevel)SystemConfig.GongHuiScienceLevel[ChooseItems.GongHuiscience.tec_id + "+" + ChooseItems.ScienceLevel];
		string PluseNum = string.Empty;
		SystemStruct.PropertyAddition pa =(SystemStruct.PropertyAddition)SystemConfig.AdditionalPropertyTable[ChooseItems.GongHuiScienceLevel.tec_effect];
		// param_1 is a 1-based index into the tip templates.
		string PluseString = ChineseConfig.ItemPluseTips[UIClass.LanguangType][int.Parse(pa.param_1)-1];
		string Pluse = pa.param_value_1;
		// Templates containing "%" get the stored value divided by 10 in integers, so 155 shows as
		// 15; an unowned science (level "0") always shows 0.
		if(PluseString.Contains("%")){
			Pluse = (int.Parse(pa.param_value_1) / 10).ToString();
		}
		if(ChooseItems.ScienceLevel == "0"){
			Pluse = "0";
		}
		PluseNum = "[ffff00]" + string.Format(PluseString,Pluse) + "[-]\n";
		// Scrolling back to the top before the text changes keeps a long old description from
		// leaving the view offset.
		ItemIconDes.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		ItemIconDes.text = PluseNum + ChooseItems.GongHuiscience.tec_des; 
		ItemIconDes.GetComponent<BoxCollider>().size = new Vector3(288,ItemIconDes.height,0);
		ItemIconDes.GetComponent<BoxCollider>().center =  new Vector3(144,-ItemIconDes.height/2,0);
		ItemIconName.text = ChooseItems.GongHuiscience.tec_name;
		ItemIcon.spriteName = ChooseItems.GongHuiscience.tec_icon;
		ItemIcon.gameObject.SetActive(true);
		ItemNeedDomondIcon.spriteName = ChooseItems.GongHuiScienceLevel.upgrade_resume_type;
		// There are three progress states. An owned science with a required amount of "0" shows a
		// full bar, "0/0" and no button. An owned science otherwise shows exp/amount, so 30 of 120
		// gives 0.25. An unowned science shows 0 against the required amount.
		if(UIClass.GongHuiScience.ContainsKey(ChooseItems.GongHuiscience.tec_id)){
			if(ChooseItems.GongHuiScienceLevel.upgrade_resume_amount == "0"){
				Btn_SetIn.gameObject.SetActive(false);
				ItemIconExp.value = 1f;
				ItemExpLbl.text = "0"+"/"+"0";
				Debug.Log("1");
				return;
			}
			else
			{
				if(UIClass.Is_manage == "1"){
					Btn_SetIn.gameObject.SetActive(true);
				}
				else{
					Btn_SetIn.gameObject.SetActive(false);
				}
				PlayerStruct.GongHuiScience ghs = (PlayerStruct.GongHuiScience)UIClass.GongHuiScience[ChooseItems.GongHuiScienceLevel.tec_id];
				ItemIconExp.value = float.Parse(ghs.ScienceExp)/float.Parse(ChooseItems.GongHuiScienceLevel.upgrade_resume_amount);
				ItemExpLbl.text = ghs.ScienceExp+"/"+ChooseItems.GongHuiScienceLevel.upgrade_resume_amount;
				Debug.Log("2");
			}
		}
		else{
			if(UIClass.Is_manage == "1"){
				Btn_SetIn.gameObject.SetActive(true);
			}
			else{
				Btn_SetIn.gameObject.SetActive(false);
			}
			ItemIconExp.value = 0;
			ItemExpLbl.text = 0+"/"+ChooseItems.GongHuiScienceLevel.upgrade_resume_amount;
			Debug.Log("3");
		}
	}
	/// <summary>
	/// 刷新界面
	/// </summary>
	public void ReFreshMess(){
		//更新点击的条目
		ShowItemsDes(ChooseItems.gameObject);

		Dimond_leftAmount.text = UIClass.MyGongHui.material_1_rateAmount;
		Dimond_MidAmount.text = UIClass.MyGongHui.material_2_rateAmount;
		Dimond_rightAmount.text = UIClass.MyGongHui.material_3_rateAmount;
		
		string MessText = string.Empty;
		UIClass.ScienceSetIn.Sort(delegate(PlayerStruct.ScienceSetIn x, PlayerStruct.ScienceSetIn y) {
			int settime1 = int.Parse(x.SetInTime);
			int settime2 = int.Parse(y.SetInTime);
			return settime1.CompareTo(settime2);
		});
		for (int i = 0; i <UIClass.ScienceSetIn.Count; i ++) {
			PlayerStruct.ScienceSetIn ss = UIClass.ScienceSetIn[i];
			SystemStruct.GongHuiScience ghs = (SystemStruct.GongHuiScience)SystemConfig.GongHuiScience[ss.Scienceid];
			SystemStruct.GongHuiScienceLevel ghsl = (SystemStruct.GongHuiScienceLevel)SystemConfig.GongHuiScienceLevel[ss.Scienceid + "+0"];
			SystemStruct.ResourceType rs = (SystemStruct.ResourceType)SystemConfig.ResTable[ghsl.upgrade_resume_type];
			int dt = int.Parse(ss.SetInTime);
			if(dt < 60){
				MessText = MessText + string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][28], dt.ToString(),ghs.tec_name,ss.SetInAmount,rs.Name) + "\n";
			}
			else if(dt < 3600)
			{
				MessText = MessText + string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][29], (dt/60).ToString(),ghs.tec_name,ss.SetInAmount,rs.Name) + "\n";
			}
			else if(dt < 86400)
			{
				MessText = MessText + string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][30], (dt/3600).ToString(),ghs.tec_name,ss.SetInAmount,rs.Name) + "\n";
			}
			else{
				MessText = MessText + string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][31], (dt/86400).ToString(),ghs.tec_name,ss.SetInAmount,rs.Name) + "\n";
			}
			if(ss.AfterLevel != ss.BeforeLevel){
				MessText = MessText + string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][32], ghs.tec_name,ss.BeforeLevel,ss.AfterLevel) + "\n";
			}
		}
		for (int i = 0; i <AllScienItem.Count; i ++) {
			if(UIClass.GongHuiScience.ContainsKey(AllScienItem[i].GongHuiscience.tec_id)){
				PlayerStruct.GongHuiScience scg =(PlayerStruct.GongHuiScience)UIClass.GongHuiScience[AllScienItem[i].GongHuiscience.tec_id] ;
				AllScienItem[i].ScienceLevel = scg.scienceLevel;
				AllScienItem[i].IconLevel.text = scg.scienceLevel;
			}
		}
		Donation_Histroy.text = MessText;
		int childHeigth = Donation_Histroy.height;
		BoxCollider childCollider = Donation_Histroy.GetComponent<BoxCollider>();
		childCollider.center = new Vector3(190,-childHeigth/2,0);
		childCollider.size = new Vector3(390,childHeigth,1);
	}

	/// <summary>
	/// Opens the donation panel under the object tagged "UIParent" and passes it the selected
	/// science id and the resource type that its current level consumes.
	/// </summary>
	void SetItemInScience(GameObject go){
		GameObject Abcpro = NGUITools.AddChild(GameObject.FindWithTag("UIParent"),NetworkResources.GetInstance().UIBundle.LoadAsset("ZhuRuItemPanel") as GameObject) as GameObject;
		Abcpro.GetComponent<ZhuRuItemsControlls>().ItemsId = ChooseItems.GongHuiScienceLevel.upgrade_resume_type; 
		Abcpro.GetComponent<ZhuRuItemsControlls>().ScienId = ChooseItems.GongHuiScienceLevel.tec_id;
	}
}

/*
 * Detail view of one mail. The caller sets mi and calls Bind, which fills the labels, lays out
 * attachment icons and posts a view request when IsRead is "0". Start wires the background to
 * Close and the get button to GetBonus. Both requests post to the mail endpoint and stop quietly
 * on a null reply or an error above 0. On success they tell UIMailPanel.Instance to refresh this
 * message's row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Boomlagoon.JSON;

public class Mailetail : MonoBehaviour {

	public UIEventListener bg;						//背景事件
	public UIEventListener btnGet;					//领取按钮
	public PlayerStruct.MailItem mi;			//邮件信息
	public UILabel lblTitle;						//邮件标题
	public UILabel lblBody;							//邮件内容
	public GameObject line;							//分割线
	public UILabel lblFJ;							//附件提示
	public GameObject bodytag;						//附件展示区
	
	void Start () {
		bg.onClick = Close;
		btnGet.onClick = GetBonus;
	}
	
	public void Bind(){
		lblTitle.text = mi.Title.Trim();
		lblBody.text = mi.Body;
		// Only Type "2" mail keeps the divider, the attachment label and the get button; for any
		// other type all three are destroyed.
		if (mi.Type == "2") {
			lblFJ.text = ChineseConfig.MailLbl[UIClass.LanguangType][1];
			// The divider sits 10 units below the bottom of the body label and the attachment
			// label 10 below the divider, so the layout follows the body's height.
			line.transform.localPosition = new Vector3(0,lblBody.transform.localPosition.y-lblBody.height-10f,0);
			lblFJ.gameObject.transform.localPosition = new Vector3(0,line.transform.localPosition.y-10f,0);
			List<PlayerStruct.MailBonus> mb = (List<PlayerStruct.MailBonus>)PlayerConfig.MailBonusList[mi.MessageID];
			//有附件
			if(null != mb && mb.Count > 0){
				int i = 0;
				for(;i<mb.Count;i++){
					PlayerStruct.MailBonus m = mb[i];
					GameObject o = NGUITools.AddChild(bodytag,NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
					o.GetComponent<TipItem>().BindIcon(m.ItemID, int.Parse(m.Count));
					// Icons fill rows of three, spaced 120 apart from x -120, with each row 100
					// lower. For example, i = 4 sits at x 0, 180 below the attachment label.
					o.transform.localPosition = new Vector3(-120+120*(i%3),lblFJ.transform.localPosition.y-80f-100*(i/3),0);
				}
			}
	
			// IsRead "2" marks attachments already claimed, so the get button is removed.
			if(mi.IsRead == "2"){
				//如果附件已领取
				NGUITools.Destroy(btnGet.gameObject);
			}
		}else{
			NGUITools.Destroy(line);
			NGUITools.Destroy(lblFJ);
			NGUITools.Destroy(btnGet.gameObject);
		}
		if(mi.IsRead == "0"){
			SendIsRead();
		}
	}
	
	/// <summary>
	/// 发送已读标示
	/// </summary>
	void SendIsRead(){
		StartCoroutine("SendRead");
	}
	
	public IEnumerator SendRead(){
		string postString = "userid=" + PlayerConfig.UserID + "&"
						+ "act=" + "view" + "&"
						+ "msgid=" + mi.MessageID;
		
		string[] _httpString = HttpClass.FilterPostString( BasicConfig.ClientUserApi + "/mail", postString, false);
		string requestString = string.Empty;
		
		yield return StartCoroutine(
			WebAsync.CheckForMissingURL(_httpString[0],
				value => requestString = value,
				_httpString[1],
				true,
				null)
		);
		Debua.TORVEFEN(requestString);
		JSONObject json = HttpClass.WebReturnDelegate(requestString, this, "SendRead");
		if (null == json) {
			yield break;
		}
		if (json.ContainsKey("error") && json.GetNumber("error") > 0) {
			yield break;
		}
		
		UIMailPanel.Instance.ReloadMailList(mi.MessageID);
		
		yield break;
	}
	
	
	//领取附件
	void GetBonus(GameObject go){
		MusicCtrl.PlayEffect("button");
		StartCoroutine("GetMailBonus");
	}
	
	public IEnumerator GetMailBonus(){
		string postString = "userid=" + PlayerConfig.UserID + "&"
			+ "act=" + "bonus" + "&"
			+ "msgid=" + mi.MessageID;
		
		string[] _httpString = HttpClass.FilterPostString( BasicConfig.ClientUserApi + "/mail", postString, false);
		string requestString = string.Empty;
		
		yield return StartCoroutine(
			WebAsync.CheckForMissingURL(_httpString[0],
				value => requestString = value,
				_httpString[1],
				true,
				null)
		);
		Debua.TORVEFEN(requestString);
		JSONObject json = HttpClass.WebReturnDelegate(requestString, this, "GetMailBonus");
		if (null == json) {
			yield break;
		}
		if (json.ContainsKey("error") && json.GetNumber("error") > 0) {
			yield break;
		}
		//附件处理
		if(json.ContainsKey("item") && null != json.GetArray("item")){
			LoadData.ReLoadItemList(json["item"].Array);
		}
		if(json.ContainsKey("pet") && null != json.GetArray("pet")){
			LoadData.ReLoadPetList(json["pet"].Array);
			LoadData.LoadPetCount(json["pet"].Array, true);
		}
		if(json.ContainsKey("basic") && null != json.GetArray("basic")){
			LoadData.LoadBasic(json["basic"].Array);
		}
		NGUITools.Destroy(btnGet.gameObject);
		// After a claim the panel marks the message with IsRead "2", then this view closes.
		UIMailPanel.Instance.ReloadMailList(mi.MessageID, true);
		Close(btnGet.gameObject);
		yield break;
	}
	
	void Close(GameObject go){
		MusicCtrl.PlayEffect("button");
		UIClass.CanOpenMail = true;
		Destroy(gameObject);
	}
}

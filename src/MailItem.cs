using UnityEngine;

/// <summary>
/// One row of the mail list (UIMailPanel): shows its mail's sender, title and date, marks it while
/// unread (IsRead "0") and while its attachments wait to be claimed (Type "2", IsRead not "2");
/// a touch opens the mail's detail (Mailetail) when no other detail is open.
/// </summary>
public class MailItem : MonoBehaviour {

	public PlayerStruct.MailItem mi;			//邮件信息
	public UILabel lblAddresser;				//发件人
	public UILabel lblTitle;					//邮件标题
	public UILabel lblDate;						//日期
	public GameObject spUnread;					//未读标示
	public GameObject spBonus;					//未领取附件标示

	void Start () {
		UIEventListener.Get(gameObject).onClick = OpenMail;
	}

	public void MailDataBind(PlayerStruct.MailItem mail){
		mi = mail;
		lblAddresser.text = mi.Addresser;
		lblTitle.text = mi.Title.Trim();
		lblDate.text = mi.Date;
		NGUITools.SetActive(spUnread, mi.IsRead == "0");
		NGUITools.SetActive(spBonus, mi.Type == "2" && mi.IsRead != "2");
	}

	void OpenMail(GameObject go){
		if (!UIClass.CanOpenMail) {
			return;
		}
		MusicCtrl.PlayEffect("button");
		UIClass.CanOpenMail = false;
		GameObject detail = NGUITools.AddChild(GameObject.FindWithTag("UIParent"), NetworkResources.GetInstance().UIBundle.LoadAsset("MailDetail") as GameObject);
		Mailetail mailetail = detail.GetComponent<Mailetail>();
		mailetail.mi = mi;
		mailetail.Bind();
	}
}

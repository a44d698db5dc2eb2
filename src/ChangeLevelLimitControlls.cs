/*
 * Lets the user change the level limit for joining. Start wires the OK and No buttons and sets the
 * caption to entry 64 of ChineseConfig.GongHuiLbl for the current language. No closes the popup
 * without a request. ChangeLimit posts the user ID, the current auto-join flag and the escaped
 * limit to the joinedit endpoint. On error 0 it stores the typed text in
 * UIClass.MyGongHui.join_level_limit, calls ChangeLimitDes on the management panel and destroys
 * the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class ChangeLevelLimitControlls : MonoBehaviour {

    public UIInput LimitLevel;
    public UIEventListener Btn_Ok, Btn_No;
    public UILabel ChangeLbl;

	void Start () {
        Btn_Ok.onClick = SureChangeLimit;
        Btn_No.onClick = Quit;
        ChangeLbl.text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][64];
	}

    void Quit(GameObject go)
    {
        Destroy(this.gameObject);
    }
    void SureChangeLimit(GameObject go)
    {
        StartCoroutine("ChangeLimit");
    }
    IEnumerator ChangeLimit()
    {
        // The current auto-join flag is sent unchanged, so this request changes only level_limit.
        // The value is sent escaped, without a numeric check.
        var postString = "userid=" + PlayerConfig.UserID +
            "&auto=" + UIClass.MyGongHui.member_auto_join+
            "&level_limit=" + System.Uri.EscapeDataString(LimitLevel.value);
        var HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi + "/joinedit", postString, false);
        var requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) =>
        {
            requsetText = value;
        }
        , HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        var getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "ChangeLimit");
        // A null parsed reply stops here and leaves the popup open.
        if (getBackJson == null)
            yield break;
        if (getBackJson["error"].Number == 0)
        {
            UIClass.MyGongHui.join_level_limit = LimitLevel.value;
            GongHuiGuanLiControlls.Instance.ChangeLimitDes();
            Destroy(this.gameObject); 
        }
    }
}

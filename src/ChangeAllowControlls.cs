/*
 * Lets the user edit a notice text and submit it. Start wires OK to SureChange and Back to Quit,
 * which closes the popup without sending anything. ChangeAllows posts the user ID and the escaped
 * text to the updatenews endpoint, built by HttpClass.FilterPostString, and waits on
 * WebAsync.CheckForMissingURL for the reply. On error 0 it stores the text in UIClass.ClubGonggao,
 * rebinds the management panel and destroys this popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class ChangeAllowControlls : MonoBehaviour {

    public UIInput ChangeAllow;
    public UIEventListener Btn_Ok, Btn_Back;

	void Start () {
        Btn_Ok.onClick = SureChange;
        Btn_Back.onClick = Quit;
	}
    void Quit(GameObject go)
    {
        Destroy(this.gameObject);
    }
    void SureChange(GameObject go)
    {
        StartCoroutine("ChangeAllows");
    }
    IEnumerator ChangeAllows()
    {
        // The notice text is escaped, so '&' or '=' inside it stays part of the news field.
        var postString = "userid=" + PlayerConfig.UserID +
            "&news=" + System.Uri.EscapeDataString(ChangeAllow.value);
        var HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi+"/updatenews", postString, false);
        var requsetText = string.Empty;

        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) =>
        {
            requsetText = value;
        }
        ,HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        // A null parsed reply ends the coroutine here, so the popup stays open for another try.
        var getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "ChangeAllows");
        if (getBackJson == null)
            yield break;
        if (getBackJson["error"].Number == 0)
        {
            UIClass.ClubGonggao = ChangeAllow.value;
            GongHuiGuanLiControlls.Instance.Bind();
            Destroy(this.gameObject);
        }
    }
}

/*
 * Lets the player choose how many times to compose one fragment type, then posts that choice to
 * the server. SetComposeInfo must run first, since it sets the limit, the starting count and the
 * item ids that the buttons and the request use. The plus, minus and max buttons keep the count
 * within range, and confirming starts a coroutine that reloads player data, opens the result panel
 * and removes this one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class HeChengNum : MonoBehaviour
{
    public UIEventListener Hecheng;
    public UIEventListener addNum;
    public UIEventListener decletNum;
    public UIEventListener maxNum;
    public UISprite icon;
    public UILabel lblItemName;
    public UILabel heChengNum;
    public UIEventListener Bg;
    int maxNums = 10;
    int nowNums = 0;
    public UILabel HavNum;
    public UISprite SuiPianIcon;
    string getItemID;
    string fid;
    /// <summary>
    /// True when at least one compose is possible; the minus button then stops at 1 instead of 0.
    /// </summary>
    bool IsCanHeCheng;

    public UILabel ChooseNumLbl;
    // Use this for initialization
    void Start()
    {
        ChooseNumLbl.text = ChineseConfig.GeNaKuLbl[UIClass.LanguangType][4];
        Bg.onClick = CloseKuang;
        addNum.onClick = AddNum;
        decletNum.onClick = JianNum;
        maxNum.onClick = MaxNumcoo;
        Hecheng.onClick = HeChengOk;
    }
    public void SetComposeInfo(string ItemID, int count)
    {
        IsCanHeCheng = false;
        PlayerStruct.WagnerItem wp =GlobalPetsController.GetCurrentItemDetail(ItemID);
        SuiPianIcon.spriteName = wp.Icon;
        this.fid = ItemID;
        UnityEngine.Debug.LogError(count);
        SystemStruct.Compose cs = (SystemStruct.Compose)SystemConfig.ComposeTable[ItemID];
        // Only whole composes count: 25 fragments with frag_amount 10 give maxNums 2 and the label
        // "25/10".
        maxNums = count / int.Parse(cs.frag_amount);
        HavNum.text = count+"/"+(cs.frag_amount);
        // Below one full set, maxNums stays 0 and the confirm button shows an alert instead of
        // posting.
        if (maxNums > 0)
        {
            nowNums = 1;
            IsCanHeCheng = true;
        }
        heChengNum.text = nowNums + "/" + maxNums;

        getItemID = cs.item_id;
        SystemStruct.ResourceType cl = (SystemStruct.ResourceType)SystemConfig.ResTable[cs.item_id];
        icon.spriteName = cl.Icon;
        lblItemName.text = cl.Name;
    }
    void CloseKuang(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        Destroy(gameObject);
    }

    void AddNum(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        nowNums=nowNums+1;
        if (nowNums >= maxNums)
        {
            nowNums = maxNums;
        }
        heChengNum.text = nowNums + "/" + maxNums;
    }
    void JianNum(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        nowNums=nowNums-1;
        if (nowNums <= 1&&IsCanHeCheng)
        {
            nowNums = 1;

        }
        else if (nowNums <= 0 && !IsCanHeCheng) 
        {
            nowNums = 0;
        }
        heChengNum.text =nowNums+"/"+maxNums;
    }
    void MaxNumcoo(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        nowNums = maxNums;
        heChengNum.text = nowNums + "/" + maxNums;
    }
    void HeChengOk(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        if (nowNums > 0)
        {
            // The string must match the coroutine's method name for Unity to start it.
            StartCoroutine("ComposeItems");
        }
        else 
        {
			AlertController.ErrorBtn(ChineseConfig.StoreType [UIClass.LanguangType] [2], null);
        }
    }

    IEnumerator ComposeItems()
    {
        // Posts one entry as fragment id, underscore, count, for example fids=<id>_2 for two
        // composes.
        string postString = "userid=" + PlayerConfig.UserID + "&fids=" + fid + "_" + nowNums;
		string[] httpString = HttpClass.FilterPostString (BasicConfig.ClientBagApi + "/compose", postString, false);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => { requestString = value; }, httpString[1]));
        Debua.TORVEFEN(requestString, null);

        JSONObject json = HttpClass.WebReturnDelegate(requestString, this, "ComposeItems");
        // A null result stops here, leaving the panel open and player data untouched.
        if (json == null) { yield break; }

        LoadData.LoadBasic(json.GetArray("basic"));

        if (json.ContainsKey("pet") && json.GetArray("pet") != null)
        {
            LoadData.ReLoadPetList(json.GetArray("pet"), true);
        }
        if (json.ContainsKey("item") && json.GetArray("item") != null)
        {
            LoadData.ReLoadItemList(json.GetArray("item"), true);
        }

        // The result panel is added under this panel's parent so it survives the Destroy below,
        // and it shows the produced item with nowNums as its count.
        GameObject GetObj = NGUITools.AddChild(this.gameObject.transform.parent.gameObject, (NetworkResources.GetInstance().UIBundle.LoadAsset("HeChengGetPanel")) as GameObject);
        HeChengGetPanel hechengget = GetObj.GetComponent<HeChengGetPanel>();
        hechengget.BindGetItem(getItemID, nowNums);
        // The key is per user, so the tip appears once per account on this device, and only when
        // the produced item passes the FirstHaveJiBan check.
        string key = PlayerConfig.UserBasic.user_id + "firstFate";
		if (MusicController.FirstHaveJiBan(getItemID) && !UnityEngine.PlayerPrefs.HasKey(key))
        {
            GameObject alert = AlertController.Tips("FateDesc", null, null, null);
            PlayerPrefs.SetInt(key, 1);
		}
        Destroy(gameObject);
    }

}

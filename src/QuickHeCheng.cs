/*
 * Lists every fragment type that can be composed, showing current fragments and the result count,
 * and sends them all in one compose request. Bind must run before the confirm button so that fids
 * holds the batched entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class QuickHeCheng : MonoBehaviour
{
    public UIEventListener SureHecheng;

    public UIEventListener BreakKuang;
    public GameObject list;
    public UIEventListener Btn_Cha;
    /// <summary>
    /// Built by Bind as id_count pairs joined by "|", for example a_2|b_1.
    /// </summary>
    public string fids=string.Empty;
    void Start()
    {
        BreakKuang.onClick = BackKuang;
        SureHecheng.onClick = SubmitHC;
        Btn_Cha.onClick = BackKuang;
    }

    void BackKuang(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        Destroy(gameObject);
    }

    public void Bind(List<PlayerStruct.Item> itemList)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject item = NGUITools.AddChild(list, NetworkResources.GetInstance().UIBundle.LoadAsset("HeChengItem") as GameObject);
            // Two columns at x -160 and 160 with rows 100 apart: i = 3 sits at (160, 20).
            item.transform.localPosition = new Vector3(-160 + (i % 2) * 320, 120 - 100 * (i / 2), 0);
            PlayerStruct.Item it = itemList[i];
            SystemStruct.ResourceType rt = (SystemStruct.ResourceType)SystemConfig.ResTable[it.ItemID];
            SystemStruct.Compose cp = (SystemStruct.Compose)SystemConfig.ComposeTable[it.ItemID];
            QuickHeChengItem hc = item.GetComponent<QuickHeChengItem>();
            hc.spBefore.spriteName = rt.Icon;
            hc.lblBefore.text = it.Amount + "/" + cp.frag_amount;

            SystemStruct.ResourceType rt2 = (SystemStruct.ResourceType)SystemConfig.ResTable[cp.item_id];
            hc.spAfter.spriteName = rt2.Icon;
            // Only whole composes count: 25 fragments at 10 per compose give 2.
            hc.lblAfter.text = ((int.Parse(it.Amount) / int.Parse(cp.frag_amount))).ToString();
            // Each entry ends with "|" and the last one is trimmed after the loop, so the list
            // needs at least one item.
            fids = fids + it.ItemID + "_" + (hc.lblAfter.text)+"|";
        }
        fids = fids.Substring(0,fids.Length - 1);
    }

    void SubmitHC(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        StartCoroutine("ComposeItems");
    }

    /// <summary>
    /// Same request as a single compose but with every entry at once; a null result stops without
    /// refreshing.
    /// </summary>
    IEnumerator ComposeItems()
    {
        string postString="userid="+PlayerConfig.UserID+"&fids="+fids;
		string[] httpString = HttpClass.FilterPostString (BasicConfig.ClientBagApi + "/compose", postString, false);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) => { requestString = value; }, httpString[1]));
        Debua.TORVEFEN(requestString, null);

        JSONObject json = HttpClass.WebReturnDelegate(requestString, this, "ComposeItems");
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

        // Refreshes the storehouse before showing the success prompt anchored at the confirm
        // button.
        StoreHousePanelControlls.Instance.DataInitialFunction();
        StoreHousePanelControlls.Instance.ShowComposeSucceed(SureHecheng.gameObject);

    }
    
}

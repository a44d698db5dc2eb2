/*
 * Lets a guild member choose how many of one material to put into a guild science, then posts that
 * amount. Bind reads the upper limit from the guild's cached material amounts, and the buttons
 * keep the choice between 0 and that limit. A confirmed request refreshes the cached items,
 * sciences, guild info and donation log before the science screen redraws and this panel closes.
 * ItemsId and ScienId must be set before Start runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class ZhuRuItemsControlls : MonoBehaviour
{
    public UIEventListener Btn_Back;
    public UIEventListener Btn_ok;
    public UIEventListener Btn_add;
    public UIEventListener Btn_Dele;
    public UIEventListener Btn_Max;
    public UILabel ItemsAmount;

    public string ScienId;
    public string ItemsId;

    private int ChooseAmount = 0;//默认选择消耗道具数量为0
    /// <summary>
    /// The upper bound of the choice, set once in Bind from the guild cache.
    /// </summary>
    private int MaxAmount;
    void Start()
    {
        Btn_Back.onClick =Quit;
        Btn_add.onClick = AddItems;
        Btn_Dele.onClick = DeleItems;
        Btn_Max.onClick = ChooseMax;
        Btn_ok.onClick = SureSetIn;
        Bind();

    }

	void Bind()
    {
        // Only the three material ids set a limit; any other id leaves MaxAmount at 0, so no
        // amount can be chosen.
        switch (ItemsId)
        {
			case "50003":
				MaxAmount = int.Parse(UIClass.MyGongHui.material_1_rateAmount);
                break;
			case "50004":
				MaxAmount = int.Parse(UIClass.MyGongHui.material_2_rateAmount);
                break;
			case "50005":
				MaxAmount = int.Parse(UIClass.MyGongHui.material_3_rateAmount);
                break;
        }
        ItemsAmount.text = ChooseAmount.ToString() + "/" + MaxAmount.ToString();
        
    }

    void Quit(GameObject go)
    {
        Destroy(this.gameObject);
    }

    void AddItems(GameObject go)
    {
        ChooseAmount++;
        // With a limit of 0, each tap returns the choice to 0.
        if (ChooseAmount >= MaxAmount)
        {
            ChooseAmount = MaxAmount;
        }
        ItemsAmount.text = ChooseAmount.ToString() + "/" + MaxAmount.ToString();
    }

    void DeleItems(GameObject go)
    {
        ChooseAmount--;
        if (ChooseAmount <= 0)
        {
            ChooseAmount = 0;
        }
        ItemsAmount.text = ChooseAmount.ToString() + "/" + MaxAmount.ToString();
    }

    void ChooseMax(GameObject go)
    {
        ChooseAmount = MaxAmount;
        ItemsAmount.text = ChooseAmount.ToString() + "/" + MaxAmount.ToString(); 
    }

    /// <summary>
    /// Zero is never posted; the button has no effect until at least one item has been picked.
    /// The button takes no touch while the donation is sent, so it is posted once.
    /// </summary>
    void SureSetIn(GameObject go)
    {
        if (ChooseAmount > 0)
        {
            Btn_ok.GetComponent<Collider>().enabled = false;
            StartCoroutine("SureToSet");
        }
    }

    IEnumerator SureToSet()
    {
        string postString = "userid=" + PlayerConfig.UserID + "&tec=" + ScienId + "&amount=" + ChooseAmount.ToString();
		string[]HttpParame = HttpClass.FilterPostString (BasicConfig.GongHuiApi + "/uptec", postString, false);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => { requsetText = value; }, HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "SureToSet");
        if (getBackJson == null) { yield break; }
        if (getBackJson.ContainsKey("item") && getBackJson.GetArray("item") != null)
        {
            LoadData.ReLoadItemList(getBackJson["item"].Array, false);
        }
        if (getBackJson.ContainsKey("tec_list") && getBackJson.GetArray("tec_list") != null)
        {
            // The science cache is cleared and rebuilt from the reply, with each entry holding id,
            // level and experience from positions 0 to 2.
            UIClass.GongHuiScience.Clear();
            foreach (JSONValue temp in getBackJson.GetArray("tec_list"))
            {
                // Each entry is parsed again from its text form as an array.
                JSONArray arr = JSONArray.Parse(temp.ToString());
                PlayerStruct.GongHuiScience Science = default(PlayerStruct.GongHuiScience);
                Science.ScienceId = arr[0].Str;
                Science.scienceLevel = arr[1].Str;
                Science.ScienceExp = arr[2].Str;
                UIClass.GongHuiScience.Add(arr[0].Str, Science);
            }
        }
        // Index 3 of info, the badge number, is left out of the field copy and handled below.
        if (getBackJson.ContainsKey("info"))
        { 
            JSONArray member =  getBackJson["info"].Array;
			UIClass.MyGongHui.GongHuiId = member[0].Str;
            UIClass.MyGongHui.GongHuiName = member[1].Str;
            UIClass.MyGongHui.GongHuiLevel = member[2].Str;
            UIClass.MyGongHui.GongHuiMember = member[4].Str;
            UIClass.MyGongHui.GongHuiExp = member[5].Str;
            UIClass.MyGongHui.member_auto_join = member[6].Str;
            UIClass.MyGongHui.join_level_limit = member[7].Str;
            // These amounts are the limits Bind reads, so the next panel opened starts from the
            // updated values.
            UIClass.MyGongHui.material_1_rateAmount = member[8].Str;
            UIClass.MyGongHui.material_2_rateAmount = member[9].Str;
            UIClass.MyGongHui.material_3_rateAmount = member[10].Str;

            int GongHuiBad = int.Parse(member[3].Str);
            // The badge number is padded to three digits: 7 gives huizhang007, 42 gives
            // huizhang042 and 120 gives huizhang120.
            if (GongHuiBad < 10) { UIClass.MyGongHui.GongHuiBadge = "huizhang00" + member[3].Str; }
            else if (GongHuiBad < 100) { UIClass.MyGongHui.GongHuiBadge = "huizhang0" + member[3].Str; }
            else { UIClass.MyGongHui.GongHuiBadge = "huizhang" + member[3].Str; }

        }
        
        if (getBackJson.ContainsKey("tec_upgrade") && getBackJson.GetArray("tec_upgrade") != null)
        {
            // Upgrade records are appended to the shared log, which is not cleared first.
            foreach (JSONValue temp in getBackJson.GetArray("tec_upgrade"))
            {
                JSONArray arr = JSONArray.Parse(temp.ToString());
                PlayerStruct.ScienceSetIn ScSetIn = default(PlayerStruct.ScienceSetIn);
                ScSetIn.Scienceid = arr[0].Str;
                ScSetIn.Materialid = arr[1].Str;
                ScSetIn.SetInAmount = arr[2].Str;
                ScSetIn.BeforeLevel = arr[3].Str;
                ScSetIn.AfterLevel = arr[4].Str;
                ScSetIn.SetInTime = arr[5].Str;

                UIClass.ScienceSetIn.Add(ScSetIn);
            }
        }
        // Redraws the science screen from the refreshed caches before this panel closes.
        ClubScienceControlls.Instance.ReFreshMess();
        Destroy(this.gameObject);


        
    }
}

/*
 * Shows one pending join application and lets the viewer accept or refuse it through the server.
 * Each button sets state and starts DlearApply, which posts userid, applyid and state to the
 * applydeal endpoint. Once a reply parses, the applicant is dropped from the shared
 * UIClass.ApplyList. If the reply carries a members array, UIClass.GongHuiMem is first rebuilt
 * from it. The shared GongHuiGuanLiControlls list is then redrawn.
 */
using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;

public class JoinClubApplyItems : MonoBehaviour {

	public UIEventListener Btn_AgreeApply;
	public UIEventListener Btn_RelseApply;
	public UIPetIcon peticon;
	public UILabel NickNamel;
	public UILabel level;
	public UILabel Zhandouli;

    /// <summary>
    /// Starts as "0"; each button handler overwrites it just before starting the request, so a
    /// click posts "1" (agree) or "2" (refuse).
    /// </summary>
    private string state = "0";
    public PlayerStruct.GongHuiMember ApplyPeople;
	// Use this for initialization
	void Start () {
        
        Btn_AgreeApply.onClick  = AgreeApplyC;
        Btn_RelseApply.onClick  = RefuseApplyC;

        Bind();

	}

    private void Bind()
    {

        peticon.Pet.AutoPetID = "1";
        peticon.Pet.PetID = ApplyPeople.LeaderPetId;
        peticon.Pet.Level = ApplyPeople.LeaderPetLevel;
        peticon.SetPetInfo();
        NickNamel.text = ApplyPeople.Name;
        level.text = ApplyPeople.Level;
        Zhandouli.text = ApplyPeople.ZhandouLi;

    }
    void AgreeApplyC(GameObject go)
    {
        state = "1";
        StartCoroutine("DlearApply");
        
    }
    void RefuseApplyC(GameObject go)
    {
        state = "2";
        StartCoroutine("DlearApply");
    }
    IEnumerator DlearApply()
    {
        // The request reads state when the coroutine runs, so the handler must set it first, as
        // both handlers do.
        string postString = "userid=" + PlayerConfig.UserID + "&applyid=" + ApplyPeople.Id + "&state=" + state;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi + "/applydeal", postString, false);

        string requsetText = string.Empty;

        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => { requsetText = value; }, HttpParame[1], true));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "DlearApply");

        // A null result ends the coroutine without touching either shared list.
        if (getBackJson == null)
            yield break;
        if (getBackJson.ContainsKey("members"))
        {
            for (int j = 0; j < UIClass.ApplyList.Count; j++)
            {
                if (ApplyPeople.Id == UIClass.ApplyList[j].Id)
                {
                    UIClass.ApplyList.RemoveAt(j);
                }
            }
            // The member list is cleared and refilled wholly from the reply rather than merged.
            UIClass.GongHuiMem.Clear();
            foreach (JSONValue js in getBackJson.GetArray("members"))
            {
                // Each members entry is a positional array in this order: id, name, level, VIP
                // level, leader pet id, leader pet level, Zhandouli, LoadTime and message flag.
                // These are the same fields the member row reads.
                JSONArray array = JSONArray.Parse(js.ToString());
                PlayerStruct.GongHuiMember GongMem = new PlayerStruct.GongHuiMember();
                GongMem.Id = array[0].Str;
                GongMem.Name = array[1].Str;
                GongMem.Level = array[2].Str;
                GongMem.VipLevel = array[3].Str;
                GongMem.LeaderPetId = array[4].Str;
                GongMem.LeaderPetLevel = array[5].Str;
                GongMem.ZhandouLi = array[6].Str;
                GongMem.LoadTime = array[7].Str;
                GongMem.IsMessge = array[8].Str;
                UIClass.GongHuiMem.Add(GongMem);
            }
            // Redraws from the shared ApplyList, now without this applicant.
            GongHuiGuanLiControlls.Instance.ShowApplyList();
        }
        else
        {
            // Without members in the reply, only the applicant is removed locally, and the member
            // list is left as it was.
            for (int j = 0; j < UIClass.ApplyList.Count; j++)
            {
                if (ApplyPeople.Id == UIClass.ApplyList[j].Id)
                {
                    UIClass.ApplyList.RemoveAt(j);
                }
            }
            GongHuiGuanLiControlls.Instance.ShowApplyList();
        }
    }
}

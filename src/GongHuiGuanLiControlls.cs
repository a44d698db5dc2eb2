/*
 * Drives a guild-management panel with a member tab and an applicant tab. Start fills the labels
 * from the shared UIClass guild data, wires the eight buttons and the auto-join toggle, and shows
 * the member list. Each time a tab opens, its rows are rebuilt from UIClass.GongHuiMem or
 * UIClass.ApplyList, and a clicked member row becomes the target for removal. Removing a member,
 * leaving, handing over leadership and changing join rules each post to the guild API in a
 * coroutine, and the reply's error value decides whether the shared UIClass state is changed or
 * kept. Instance exposes the running panel, and UIClass.AlertObj holds the open confirmation so
 * the later steps can close it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GongHuiGuanLiControlls : MonoBehaviour {
    public UIEventListener Btn_Quit;
    public UIEventListener Btn_SendMess;
    public UIEventListener Btn_PeopleGuanli;
    public UIEventListener Btn_ApplyGaunli;
    public  UIEventListener Btn_ChangeAllow;
    public UIEventListener Btn_RemovePeople;
    public UIEventListener Btn_QuitClub;
    public UIEventListener Btn_ChangeLimit;
    public UIToggle IsZidong;
    /// <summary>
    /// Controllers of the rows now in the member list. The list is rebuilt together with the rows
    /// so that ChooseClickPeople can reset every row's highlight.
    /// </summary>
    List<GongHuiMemBerControlls>AllMember = new List<GongHuiMemBerControlls>();
    public UILabel LimitLevelDes;
    public GameObject PeopleGuanliList;
    public GameObject ApplyGuanliList;
    public UILabel Gonggao;
    public GameObject PeopleGuanli;
    public GameObject ApplyGuanli;
    public  UILabel[] ChangeLbl;
    /// <summary>
    /// Set in Start, so it points to the panel that started last.
    /// </summary>
    public static GongHuiGuanLiControlls Instance;
    /// <summary>
    /// The member row clicked last. It is cleared when the applicant tab opens and after a removal,
    /// and RemvePeople refuses to act while it is null.
    /// </summary>
    GongHuiMemBerControlls ChoosePeople;
    /// <summary>
    /// Member picked for the leadership handover. It is read again after the server answers and
    /// then set to null.
    /// </summary>
    GongHuiMemBerControlls GivePeople;
    /// <summary>
    /// Counts toggle notifications. ChangeLimitType sends only when the count is above 1, so the
    /// first notification after wiring is skipped. BackCollider sets it to 1 and a failed
    /// ChangeLimit sets it to 0.
    /// </summary>
    int limitChange;
	// Use this for initialization
	void Start () {
       // Labels take consecutive table entries starting at offset 14: ChangeLbl[0] gets entry 14
       // and ChangeLbl[1] gets entry 15.
       for(int i=0;i<ChangeLbl.Length;i++)
       {
            ChangeLbl[i].text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][i+14];//限制等级：
       }
        // The toggle is set from the saved setting before the onChange delegate is added further
        // down. Only "1" counts as on.
        if(UIClass.MyGongHui.member_auto_join=="1")
        {
            IsZidong.value = true;
        }
        else
        {
            IsZidong.value = false;
        }
        Instance = this;
        Btn_RemovePeople.onClick = RemvePeople;
        Btn_Quit.onClick = Quit;
        Btn_ApplyGaunli.onClick = GuanLi_Apply;
        Btn_PeopleGuanli.onClick = GuanLi_Member;
         Btn_ChangeAllow.onClick = ChangeGonggao;
        Btn_ChangeLimit.onClick= ChangeLevelLimit;
        Btn_QuitClub.onClick = QuitClub;
        Btn_SendMess.onClick = sendMessage;
        EventDelegate.Add(IsZidong.onChange, ChangeLimitType);
        // Only "1" counts as manager. Any other value hides the two manager-only tab buttons.
        if(UIClass.Is_manage!="1")
        {
            Btn_SendMess.gameObject.SetActive(false);
            Btn_ApplyGaunli.gameObject.SetActive(false);
        }
       else
        {
            Btn_SendMess.gameObject.SetActive(true);
            Btn_ApplyGaunli.gameObject.SetActive(true);
        }
        // The member tab is shown first, so its button's collider is disabled. Each tab function
        // then re-enables the other buttons and disables only its own.
        Btn_PeopleGuanli.GetComponent<Collider>().enabled=false;
        ShowMember();
        Bind();
        ChangeLimitDes();
	}

    /// <summary>
    /// Opens the member list in handover mode. The rows match ShowMember, but each member whose
    /// IsMessge is not "1" gets its give button shown and LoadTime hidden, and every give button
    /// calls BeSureGive. All three tab sprites turn grey and only this button's collider is
    /// disabled, so clicking either other button leaves this mode.
    /// </summary>
    void sendMessage(GameObject go)
    {
        PeopleGuanli.SetActive(true);
        ApplyGuanli.SetActive(false);
        Btn_ApplyGaunli.GetComponent<Collider>().enabled=true;
        Btn_PeopleGuanli.GetComponent<Collider>().enabled = true;
        Btn_SendMess.GetComponent<Collider>().enabled = false;
        Btn_ApplyGaunli.GetComponent<UISprite>().color = Color.grey;
        Btn_PeopleGuanli.GetComponent<UISprite>().color = Color.grey;
        Btn_ApplyGaunli.transform.GetChild(0).GetComponent<UISprite>().color = Color.grey;
        Btn_PeopleGuanli.transform.GetChild(0).GetComponent<UISprite>().color = Color.grey;
        // Unity's Destroy takes effect at the end of the frame, so childCount does not shrink
        // while this loop runs and every old row is reached.
        for (int i = 0; i < PeopleGuanliList.transform.childCount; i++)
        {
            GameObject go2 = PeopleGuanliList.transform.GetChild(i).gameObject;
            Destroy(go2);
        }
        PeopleGuanliList.GetComponent<UIScrollView>().ResetPosition();
        AllMember.Clear();
        // Sorts the shared UIClass.GongHuiMem in place, first by IsMessge descending and then by
        // ZhandouLi descending, both parsed with int.Parse, which throws on a non-numeric string.
        // Example: A(1, 500), B(0, 900), C(0, 1200) sorts to A, C, B.
        UIClass.GongHuiMem.Sort(delegate(PlayerStruct.GongHuiMember x, PlayerStruct.GongHuiMember y)
        {
            int x_del_at = int.Parse(x.IsMessge);
            int y_del_at = int.Parse(y.IsMessge);
            if (x_del_at != y_del_at) return y_del_at.CompareTo(x_del_at);
            int x_lv = int.Parse(x.ZhandouLi);
            return int.Parse(y.ZhandouLi).CompareTo(x_lv);
        });
        for (int i = 0; i < UIClass.GongHuiMem.Count; i++)
        {
            GameObject mem = NGUITools.AddChild(PeopleGuanliList, NetworkResources.GetInstance().UIBundle.LoadAsset("ChenyuanGuanLiItem") as GameObject);
            // Rows are stacked 130 units apart: row 0 at y 65, row 2 at y -195.
            mem.transform.localPosition = new Vector3(-160, 65 - 130 * i, 0);
            mem.GetComponent<GongHuiMemBerControlls>().GongHuiMember = UIClass.GongHuiMem[i];
            mem.GetComponent<UIEventListener>().onClick = ChooseClickPeople;
            if (UIClass.GongHuiMem[i].IsMessge != "1")
            {
                mem.GetComponent<GongHuiMemBerControlls>().Btn_GiveMess.gameObject.SetActive(true);
                mem.GetComponent<GongHuiMemBerControlls>().LoadTime.gameObject.SetActive(false);
            }
            mem.GetComponent<GongHuiMemBerControlls>().Btn_GiveMess.onClick = BeSureGive;
            AllMember.Add(mem.GetComponent<GongHuiMemBerControlls>());
        }
    }

   /// <summary>
   /// go is the give button, so its parent carries the row's controller. The member is kept in
   /// GivePeople until confirmation, and their name fills slot {0} of the alert text. Confirming
   /// calls SureGive.
   /// </summary>
   void BeSureGive(GameObject go)
    {
        GivePeople = go.transform.parent.GetComponent<GongHuiMemBerControlls>();
        string ss = go.transform.parent.GetComponent<GongHuiMemBerControlls>().GongHuiMember.Name;
        string sss = string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][25], ss);//是否将会长转让给{0}
        UIClass.AlertObj = AlertController.ErrorTwoBtn(sss, SureGive);
    }

    void SureGive(GameObject go)
    {
        // Started by its name string, like every coroutine in this class.
        StartCoroutine("GiveMassageToOth");
    }

    /// <summary>
    /// Reads MyGongHui.join_level_limit on each call, so calling it again after that value changes
    /// refreshes the label.
    /// </summary>
    public void ChangeLimitDes()
    {
        LimitLevelDes.text = string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][16], UIClass.MyGongHui.join_level_limit);//等级限制：{0}级以上
    }

    /// <summary>
    /// Each counted change flips member_auto_join between "1" and "0", locks the toggle for 30
    /// seconds through BackCollider, and posts the setting. ChangeLimit reads the field, so the
    /// field must be set before it starts.
    /// </summary>
    void ChangeLimitType()
    {
        limitChange++;
        if(limitChange>1)
        {
        if (IsZidong.value)
        {
            UIClass.MyGongHui.member_auto_join = "1";

        }
        else
        {
            UIClass.MyGongHui.member_auto_join = "0";
        }
        IsZidong.GetComponent<Collider>().enabled = false;
        Invoke("BackCollider", 30);
        StartCoroutine("ChangeLimit");
        }

    }
    void BackCollider()
    {
        // Sets the counter back to 1 so the next toggle change is sent.
        IsZidong.GetComponent<Collider>().enabled = true;
        limitChange = 1;
    }
    void ChangeLevelLimit(GameObject go)
    {
        // Clicks made with more than one finger down are ignored, as in the other action buttons.
        if(Input.touchCount>1)
        {
            return;
        }
            // Opens the limit panel under the object tagged UIParent and starts its LimitLevel
            // value at the current join level limit.
            GameObject obj = NGUITools.AddChild(GameObject.FindWithTag("UIParent"), NetworkResources.GetInstance().UIBundle.LoadAsset("ChangeLemitLevelPanel") as GameObject);
            obj.GetComponent<ChangeLevelLimitControlls>().LimitLevel.value = UIClass.MyGongHui.join_level_limit;

    }
    
    void Quit(GameObject go)
    {
         // Destroys the whole panel object and sends nothing.
         Destroy(gameObject);
    }

    public void Bind()
    {
        // Public, and it rereads UIClass.ClubGonggao on each call.
        Gonggao.text = UIClass.ClubGonggao;
    }

    void RemvePeople(GameObject go)
    {
        // Checks run in order: touch count, manager flag, selection, not self. The first that
        // fails shows its alert and stops, and RemoveMember starts only after all pass.
        if(Input.touchCount>1)
        {
            return;
        }
        if(UIClass.Is_manage!="1")
        {
            AlertController.ErrorBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][17], null);//非管理员不可执行此操作
        }
        else if(ChoosePeople==null)
        {
            AlertController.ErrorBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][22], null);//未选中可执行人员
        }
        else if(ChoosePeople.GongHuiMember.Id==PlayerConfig.UserBasic.user_id)
        {
            AlertController.ErrorBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][23], null);//移除人员不可对本人执行
        }
        else
        {
            StartCoroutine("RemoveMember");
        }
    }

    void GuanLi_Apply(GameObject go)
    {
        // Clears the selection, so pressing remove from this tab gets the no-selection alert.
        ChoosePeople = null;
        PeopleGuanli.SetActive(false);
        ApplyGuanli.SetActive(true);
        Btn_ApplyGaunli.GetComponent<Collider>().enabled=false;
        Btn_PeopleGuanli.GetComponent<Collider>().enabled = true;
        Btn_SendMess.GetComponent<Collider>().enabled = true;
        Btn_ApplyGaunli.GetComponent<UISprite>().color = Color.white;
        Btn_PeopleGuanli.GetComponent<UISprite>().color = Color.grey;
        Btn_ApplyGaunli.transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
        Btn_PeopleGuanli.transform.GetChild(0).GetComponent<UISprite>().color = Color.grey;
        ShowApplyList();
    }

   /// <summary>
   /// Public. Rebuilds the applicant rows from UIClass.ApplyList, giving each row its entry through
   /// JoinClubApplyItems.ApplyPeople at y 75 - 130 * i.
   /// </summary>
   public void ShowApplyList()
    {
        for (int i = 0; i < ApplyGuanliList.transform.childCount; i++)
        {
            GameObject go = ApplyGuanliList.transform.GetChild(i).gameObject;
            Destroy(go);
        }
        ApplyGuanliList.GetComponent<UIScrollView>().ResetPosition();
        for (int i = 0; i < UIClass.ApplyList.Count; i++)
        {
            GameObject jidian = NGUITools.AddChild(ApplyGuanliList, NetworkResources.GetInstance().UIBundle.LoadAsset("JoinClubShenQingItem") as GameObject);
            jidian.transform.localPosition = new Vector3(-75, 75 - 130 * i, 0);
            jidian.GetComponent<JoinClubApplyItems>().ApplyPeople = UIClass.ApplyList[i];
        }
    }

    void GuanLi_Member(GameObject go)
    {
        PeopleGuanli.SetActive(true);
        ApplyGuanli.SetActive(false);
        Btn_ApplyGaunli.GetComponent<Collider>().enabled = true;
        Btn_PeopleGuanli.GetComponent<Collider>().enabled = false;
        Btn_SendMess.GetComponent<Collider>().enabled = true;
        Btn_ApplyGaunli.GetComponent<UISprite>().color = Color.grey;
        Btn_PeopleGuanli.GetComponent<UISprite>().color = Color.white;
        Btn_ApplyGaunli.transform.GetChild(0).GetComponent<UISprite>().color = Color.grey;
        Btn_PeopleGuanli.transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
        ShowMember();
    }

   /// <summary>
   /// Rebuilds the plain member list with the same order and layout as sendMessage, but leaves the
   /// give buttons unwired.
   /// </summary>
   void ShowMember()
    {
        for (int i = 0; i < PeopleGuanliList.transform.childCount; i++)
        {
            GameObject go = PeopleGuanliList.transform.GetChild(i).gameObject;
            Destroy(go);
        }
        PeopleGuanliList.GetComponent<UIScrollView>().ResetPosition();
        AllMember.Clear();
        UIClass.GongHuiMem.Sort(delegate(PlayerStruct.GongHuiMember x, PlayerStruct.GongHuiMember y)
        {
            int x_del_at = int.Parse(x.IsMessge);
            int y_del_at = int.Parse(y.IsMessge);
            if (x_del_at != y_del_at) return y_del_at.CompareTo(x_del_at);
            int x_lv = int.Parse(x.ZhandouLi);
            return int.Parse(y.ZhandouLi).CompareTo(x_lv);
        });
        for (int i=0;i<UIClass.GongHuiMem.Count;i++)
        {
              GameObject mem = NGUITools.AddChild(PeopleGuanliList, NetworkResources.GetInstance().UIBundle.LoadAsset("ChenyuanGuanLiItem") as GameObject);
              mem.transform.localPosition = new Vector3(-160, 65 - 130 * i, 0);
            mem.GetComponent<GongHuiMemBerControlls>().GongHuiMember = UIClass.GongHuiMem[i];
            mem.GetComponent<UIEventListener>().onClick=ChooseClickPeople;
            AllMember.Add(mem.GetComponent<GongHuiMemBerControlls>());
        }
    }
    /// <summary>
    /// Resets every row in AllMember to the unselected sprite, then marks the clicked row and
    /// stores it as ChoosePeople.
    /// </summary>
    void ChooseClickPeople(GameObject go)
    {
        for(int i=0;i<AllMember.Count;i++)
        {
            AllMember[i].Bg.spriteName = "006_wanchengkuang";
        }
        go.GetComponent<GongHuiMemBerControlls>().Bg.spriteName = "006_wanchengkuang2";
        ChoosePeople = go.GetComponent<GongHuiMemBerControlls>();
    }
   void  ChangeGonggao (GameObject go)
    {
        if(Input.touchCount>1)
        {
            return;
        }
        // Managers open the notice-edit panel. Others get the same non-manager alert that removal
        // uses.
        if(UIClass.Is_manage=="1")
        {
            GameObject obj = NGUITools.AddChild(GameObject.FindWithTag("UIParent"), NetworkResources.GetInstance().UIBundle.LoadAsset("ChangeGongGaoPanel") as GameObject);
        }
        else
        {
            AlertController.ErrorBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][17], null);
        }
    }

     void QuitClub(GameObject go)
    {
        if(Input.touchCount>1)
        {
            return;
        }
        // A manager is refused. Anyone else must confirm first, and confirming starts LeaveGongHui
        // through SureQuitGH.
        if (UIClass.Is_manage == "1")
        {
            AlertController.ErrorBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][19], null);//公会会长不可退出公会
        }
        else
        {
            UIClass.AlertObj = AlertController.ErrorTwoBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][18], SureQuitGH);
        }
    }

    void SureQuitGH(GameObject go)
    {
        StartCoroutine("LeaveGongHui");
    }

    IEnumerator LeaveGongHui()
    {
        // Posts the user id to the leave endpoint. A null parse result ends the coroutine with
        // nothing changed, and an error other than 0 also leaves everything as it is.
        string postString = "userid=" + PlayerConfig.UserID;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi + "/gone", postString);
        string requsetText = string.Empty;
        // The request runs as a nested coroutine. requsetText is filled by the callback and is
        // read only after that coroutine finishes.
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], value => { requsetText = value; }, HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        Boomlagoon.JSON.JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "LeaveGongHui");
        if (getBackJson == null)
        {
            yield break;
        }
        // On success every shared guild value is reset, the main screen is restored, and both the
        // alert and this panel are destroyed.
        if (getBackJson["error"].Number == 0)
        {
            UIClass.Is_manage="0";
            UIClass.MyGongHui = new PlayerStruct.GongHui();
            UIClass.GongHuiScience.Clear();
            UIClass.ClubGonggao=string.Empty;
            UIClass.GongHuiMem.Clear();
            UIClass.ApplyList.Clear();
            MainSceneContoller.Instance.MainReturn();
            Destroy(UIClass.AlertObj);
            Destroy(this.gameObject);
        }
    }

    IEnumerator GiveMassageToOth()
    {
        // Closes the confirmation first, then posts the chosen member's id as the new manager.
        Destroy(UIClass.AlertObj);
        string postString = "userid=" + PlayerConfig.UserID + "&manager=" + GivePeople.GongHuiMember.Id;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi + "/poweredit", postString);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], value => { requsetText = value; }, HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        Boomlagoon.JSON.JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "GiveMassageToOth");
        if (getBackJson == null)
        {
            yield break;
        }
        if (getBackJson["error"].Number == 0)
        {
            UIClass.Is_manage="0";
            // The entry with the player's id gets IsMessge "0" and the chosen member's entry gets
            // "1". Each is copied out, changed, and stored back at the same index.
            for(int i=0;i<UIClass.GongHuiMem.Count;i++)
            {
                if(UIClass.GongHuiMem[i].Id==PlayerConfig.UserBasic.user_id)
                {
                    PlayerStruct.GongHuiMember mem = UIClass.GongHuiMem[i];
                    mem.IsMessge = "0";
                    UIClass.GongHuiMem[i] = mem;
                }
                if(UIClass.GongHuiMem[i].Id==GivePeople.GongHuiMember.Id)
                {
                    PlayerStruct.GongHuiMember mem = UIClass.GongHuiMem[i];
                    mem.IsMessge = "1";
                    UIClass.GongHuiMem[i] = mem;
                }

            }
            // The player is no longer manager, so the manager-only buttons are hidden.
            // GuanLi_Member then rebuilds the tab, where the new "1" entry sorts first.
            GivePeople = null;
            Btn_SendMess.gameObject.SetActive(false);
            Btn_ApplyGaunli.gameObject.SetActive(false);
            GuanLi_Member(null);
        }
    }

    IEnumerator ChangeLimit()
    {
       
        // Sends both the auto-join flag and the current level limit. ChangeLimitType changed the
        // flag before starting this, so the request carries the new state.
        string postString = "userid=" + PlayerConfig.UserID + "&auto=" + UIClass.MyGongHui.member_auto_join + "&level_limit=" + UIClass.MyGongHui.join_level_limit;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi + "/joinedit", postString);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], value => { requsetText = value; }, HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        Boomlagoon.JSON.JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "ChangeLimit");
        if (getBackJson == null)
        {
            yield break;
        }
        if (getBackJson["error"].Number != 0)
        {
            // Not saved: the setting and the toggle go back; the counter at 0 keeps that change unsent.
            UIClass.MyGongHui.member_auto_join = UIClass.MyGongHui.member_auto_join == "1" ? "0" : "1";
            limitChange = 0;
            IsZidong.value = UIClass.MyGongHui.member_auto_join == "1";
        }
           
    }

    /// <summary>
    /// Posts the member id to the remove endpoint. When the error value is 0, entries with that id
    /// are dropped from UIClass.GongHuiMem, the selection is cleared, and the list is redrawn.
    /// </summary>
    IEnumerator RemoveMember()
    {
        // The chosen member is kept here, as switching tabs clears the selection before the answer.
        string mid = ChoosePeople.GongHuiMember.Id;
        string postString = "userid=" + PlayerConfig.UserID + "&mid=" + mid;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi + "/remove", postString);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], value => { requsetText = value; }, HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        Boomlagoon.JSON.JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "RemoveMember");
        if (getBackJson == null)
        {
            yield break;
        }
        if (getBackJson["error"].Number == 0)
        {
            for(int i=0;i<UIClass.GongHuiMem.Count;i++)
            {
                if(UIClass.GongHuiMem[i].Id==mid)
                {
                    UIClass.GongHuiMem.RemoveAt(i);

                }
            }
          
            ChoosePeople = null;
            ShowMember();
        }
    }
}

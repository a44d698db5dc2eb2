/*
 * Runs a guild-war panel. Start fills localized labels, greys the tab buttons, binds click
 * handlers and reads the cached war status. It then starts a download coroutine, and when that
 * finishes it builds the tab bound to Btn[0]. DownListFightInfo parses the server's JSON into
 * static lists on PlayerConfig and UIClass (opponent, lost teams, joins, ranking, history, pet
 * teams). It also restarts a once-per-second showTime countdown and rebuilds each ship's pet icons
 * through CreatPet. ClickEvent clears the grids and creates one TeamFightNoteItem per list entry
 * for the chosen tab. The fight buttons and VIP ship slots read that same shared state, so they
 * act on whatever the last reply wrote.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Boomlagoon.JSON;

public class GongHuiFightControlls : MonoBehaviour {

    /// <summary>
    /// Seconds until the war opens, taken from the server's time[0]. showTime decrements it once
    /// per tick, so it keeps falling below zero after the opening time passes.
    /// </summary>
    public int Duration;
    /// <summary>
    /// Parent object for each ship's pet icons, indexed by the Pos argument of CreatPet (0 to 2).
    /// </summary>
    public GameObject[] TeamPos;
    public GameObject[] LeadIcon;
    /// <summary>
    /// Per-ship labels that show the summed pet Fight values. CheckVip and CheckVipShip decide
    /// whether each one is visible.
    /// </summary>
    public UILabel[] TeamZhandouli;
    /// <summary>
    /// Overlays toggled by CheckVip. Only indices 0 and 1 are used.
    /// </summary>
    public GameObject[] VipZheZhao;
    /// <summary>
    /// Tab buttons. ClickEvent picks its branch from the GameObject name ("Btn_note", "Btn_join" or
    /// "Btn_rank"), not from the array index.
    /// </summary>
    public GameObject[] Btn;
    public GameObject CloseBtn;
    public GameObject ShipChose;
    public UISprite FightTitleleftTop;
    /// <summary>
    /// Fight buttons dispatched by name in ShipFightEvent. CheckVip treats indices 2, 3 and 4 as
    /// the slots for ships 1001, 1002 and 1003.
    /// </summary>
    public GameObject[] Btn_Fight;
    public UISprite FireStartSp;
    public UILabel Timelessen;
    public UILabel DefenseName;
    /// <summary>
    /// Integer form of UIClass.War_status, refreshed by ChangeTimeFight.
    /// </summary>
    public int GongHuiState;
    public int NoteNum;
    public GameObject RankAll;
    public GameObject Grid;
    public GameObject Grid3;

    /// <summary>
    /// Four local positions, 44 units apart on x, one per pet card. CreatPet assigns them in the
    /// order the pets appear in a team.
    /// </summary>
    private Vector3[] _enemyshipPos = new Vector3[] { new Vector3(-84, -13f, 0f), new Vector3(-41f, -13f, 0f),
        new Vector3(3f, -13f, 0f), new Vector3(47f, -13f, 0f) };
    /// <summary>
    /// Rebuilt in CreatPet with one pet-team list per key of FightPetTeamList.
    /// </summary>
    private ArrayList teampetcountlist = new ArrayList();
    /// <summary>
    /// These three lists hold references to the PlayerConfig lists, assigned when a tab is clicked.
    /// </summary>
    private List<PlayerStruct.GongHuiFightJoin> JoinList = new List<PlayerStruct.GongHuiFightJoin>();
    private List<PlayerStruct.GongHuiFightRank> RankList = new List<PlayerStruct.GongHuiFightRank>();
    private List<PlayerStruct.GongHuiFightNote> NoteList = new List<PlayerStruct.GongHuiFightNote>();
    /// <summary>
    /// Working copy of Duration, split into hours, minutes and seconds by showTime.
    /// </summary>
    private int _totleTime;
    
    /// <summary>
    /// IsOpen and IsClose are set only by ChangeTimeFight for statuses 1 to 3. Any other status
    /// leaves them as they were.
    /// </summary>
    public bool IsOpen;
    public bool IsClose;
    /// <summary>
    /// Active tab: 0 for notes, 1 for joins, 2 for ranking. It is handed to each row as
    /// ShowNotePOS.
    /// </summary>
    private int _index;
    /// <summary>
    /// Copied into every created row as FightResult. This class only reads it.
    /// </summary>
    public bool CanFight;

    //说明文字
    public UILabel[] ChangeLanguageLbl;


    #region function  
    void Start()
    {
        // Label layout: index 0 comes from PveLbl entry 5, and indices 1–3 from GongHui entries
        // 54–56. Indices 4–6 all share entry 57, and 7 and 8 format entry 58 with 6 and 10.
        // Indices 9–11 use entries 59–61, so the array needs at least 12 labels.
        ChangeLanguageLbl[0].text = ChineseConfig.PveLbl[UIClass.LanguangType][5];
        for (int i = 0; i < 3; i++)
        {
            ChangeLanguageLbl[i + 1].text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][54 + i];
        }
        for (int i = 0; i < 3; i++)
        {
            ChangeLanguageLbl[i + 4].text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][57];
        }
        ChangeLanguageLbl[7].text = string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][58], 6);
        ChangeLanguageLbl[8].text = string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][58], 10);
        ChangeLanguageLbl[9].text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][59];
        ChangeLanguageLbl[10].text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][60];
        ChangeLanguageLbl[11].text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][61];

        // Greys every tab first so that BindBtn can then mark only Btn[0] as active.
        HightLightCancelBtn();
        BindBtn();
        // Uses the War_status cached from an earlier reply. The download started below replaces it
        // later.
        ChangeTimeFight();               
        Debug.Log(Grid.transform.parent.GetComponent<UIPanel>().GetViewSize());
        // Started by name. The lists stay empty until the request returns and DownGHRankMsg
        // selects a tab.
        StartCoroutine("DownGHRankMsg");

       // Runs against the pet teams held before the download. The download's CreatPet calls run
       // CheckVip again with the new teams.
       this.CheckVip();

    }

    /// <summary>
    /// 加载公会在线消息
    /// </summary>
    /// <returns></returns>
    IEnumerator DownGHRankMsg()
    {
        // Waits for the whole download to finish, so the note list read next holds the fresh
        // history.
        yield return StartCoroutine("DownListFightInfo");
        NoteList = PlayerConfig.GonghuiNoteList;
        // Yielding a plain object pauses the coroutine for one frame before the tab is built.
        yield return NoteList;
        // Simulates a click on Btn[0]. The tab that gets built depends on that button's name.
        this.ClickEvent(Btn[0]);
    }

    void Update(){

    }
    void BindBtn()
    {
        // Assigning onClick replaces any handler set earlier on these objects rather than adding
        // to it.
        UIEventListener.Get(CloseBtn).onClick = CloseEvent;
        foreach (GameObject go in Btn)
        {
            UIEventListener.Get(go).onClick = ClickEvent;
        }
        foreach (GameObject go in Btn_Fight)
        {
            UIEventListener.Get(go).onClick = ShipFightEvent;
        }
        // Shows Btn[0] as the selected tab by restoring full white on its sprites.
        foreach (UISprite sp in Btn[0].GetComponentsInChildren<UISprite>())
        {
            sp.color = Color.white;
        }
    }

    void HightLightCancelBtn()
    {
        foreach (GameObject go in Btn)
        {
            foreach (UISprite sp in go.GetComponentsInChildren<UISprite>())
            {
                // 128/255 gives a mid-grey tint that marks a tab as unselected.
                sp.color = new Color(128 / 255f, 128 / 255f, 128 / 255f);
            }
        }
    }

    public void ClickEvent(GameObject go)
    {
         // Captured before the branch and passed as pos to the row builders. Their loops are
         // driven by the list argument instead.
         int count = JoinList.Count;
        HightLightCancelBtn();
        foreach (UISprite sp in go.GetComponentsInChildren<UISprite>())
        {
            sp.color = Color.white;
        }
        // The ranking container is hidden on every click and shown again only by the rank branch.
        RankAll.SetActive(false);
        switch (go.name)
        {            
            case "Btn_note":
                _index = 0;
                NoteList = PlayerConfig.GonghuiNoteList;
                Debug.Log(NoteList.Count+"_____________count");
                ClearGrid();
                // Springs the scroll panel back to (4, -5) with strength 10, so a new list starts
                // at its top.
                SpringPanel.Begin(Grid.transform.parent.gameObject, new Vector3(4, -5, 0), 10f);
                FightTitleleftTop.spriteName = "014_wenzi35";
                CreatNoteItem(count, Grid, NoteList);
                break;

            case "Btn_join":                
                // Starts a refresh but does not wait for it. The join list read a few lines below
                // is the one already stored, so refreshed joins appear on a later click.
                StartCoroutine("DownListFightInfo");
                _index = 1;
                ClearGrid();
                SpringPanel.Begin(Grid.transform.parent.gameObject, new Vector3(4, -5, 0), 10f);
                JoinList = PlayerConfig.GonghuiJoinList;
                // Builds a row for the player's own guild from UIClass.MyGongHui and the Self_Join
                // state. It sits at y = 0, and CreatJoinitem shifts the other guilds down one row.
                PlayerStruct.GongHuiFightJoin myjoini = new PlayerStruct.GongHuiFightJoin();
                myjoini.JoinFightState = PlayerConfig.GonghuiFight.Self_Join;
                myjoini.JoinID = UIClass.MyGongHui.GongHuiId;
                myjoini.JoinName = UIClass.MyGongHui.GongHuiName;
                myjoini.JoinTeamNum = UIClass.MyGongHui.GongHuiMember;
                myjoini.JoinLevel = UIClass.MyGongHui.GongHuiLevel;
                myjoini.JoinIcon=UIClass.MyGongHui.GongHuiBadge;

                GameObject aitem = NetworkResources.GetInstance().UIBundle.LoadAsset("TeamFightNoteItem") as GameObject;
                GameObject item = NGUITools.AddChild(Grid, aitem);
                TeamFightNoteItems gg = item.GetComponent<TeamFightNoteItems>();
                // Unless War_status is "1", the own-guild row's fight and join buttons are tinted
                // grey.
                if (UIClass.War_status != "1")
                {
                    gg.FightBtn.color = Color.grey;
                    gg.FightJoinBtn.GetComponent<UISprite>().color = Color.grey;
                }
               
                gg.ShowNotePOS = _index;
                gg.ChangeJoin(myjoini);
                item.transform.localPosition = new Vector3(0f, 0f, 0f);
               
                FightTitleleftTop.spriteName = "014_wenzi36";           
                CreatJoinitem(count, Grid, JoinList);
               
                break;

            case "Btn_rank":
                _index = 2;
                ClearGrid();
                // The rank tab scrolls and fills Grid3 instead of Grid.
                SpringPanel.Begin(Grid3.transform.parent.gameObject, new Vector3(4, -5, 0), 10f);
                RankAll.SetActive(true);
                RankList = PlayerConfig.GonghuiRankList;
                FightTitleleftTop.spriteName = "014_wenzi37";
                CreatRankItem(count, Grid3, RankList);
                Debug.Log("click");
                break;
        }
    }
    void ShipFightEvent(GameObject go){
        // Each ship button opens the ShipChose panel for one warship id and passes its slot number
        // (1–3) to FirstShow. This is allowed only while War_status is "3"; otherwise message 46
        // is shown.
        switch (go.name){
           
            case "btn_1001":
                if (UIClass.War_status != "3")
                {
                    AlertController.ErrorBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][46]);
                    return;
                }
                ShipChose.SetActive(true);
                ShipChose.transform.GetChild(0).GetComponent<ShipSetting>().warship_id = "1001";
                ShipChose.transform.GetChild(0).GetComponent<ShipSetting>().FirstShow(1);
                break;
            case "btn_1002":
                if (UIClass.War_status != "3")
                {
                    AlertController.ErrorBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][46]);
                    return;
                }
                ShipChose.SetActive(true);
                ShipChose.transform.GetChild(0).GetComponent<ShipSetting>().warship_id = "1002";
                ShipChose.transform.GetChild(0).GetComponent<ShipSetting>().FirstShow(2);
                break;
            case "btn_1003":
                if (UIClass.War_status != "3")
                {
                    AlertController.ErrorBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][46]);
                    return;
                }
                ShipChose.SetActive(true);
                ShipChose.transform.GetChild(0).GetComponent<ShipSetting>().warship_id = "1003";
                ShipChose.transform.GetChild(0).GetComponent<ShipSetting>().FirstShow(3);
                break;


            case "Btn_ShipFight":
                    // The ship fight button needs War_status "5". FightTest then also requires a
                    // loaded opponent.
                    if (UIClass.War_status != "5")
                    {
                        AlertController.ErrorBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][47]);
                        return;
                    }
                 FightTest();
                    break;


        }
    }

    void ChangeTimeFight()
    {
        // int.Parse throws if War_status is not numeric.
        GongHuiState = int.Parse(UIClass.War_status);
        switch (GongHuiState)
        {
            case 1:
                // Status 1 sets only IsClose, so IsOpen keeps its previous value.
                IsClose = true;                
                break;
            case 2:
                IsClose = false;
                IsOpen = false;               
                break;

            case 3:
                IsClose = false;
                IsOpen = true;

                break;
        }
        
    }
    /// <summary>
    /// Invoked every second by InvokeRepeating from DownListFightInfo. Example: Duration 3725 gives
    /// hour 1, minute (3725 − 3600) / 60 = 2 and s = 5, which displays "01:02:05".
    /// </summary>
    void showTime()
    { 
        _totleTime = Duration;
        int hour = _totleTime / 3600;
        string hourStr = hour >= 10 ? hour.ToString() : "0" + hour.ToString();
        int minute = (_totleTime - hour * 3600) / 60;
        string minuteStr = minute >= 10 ? minute.ToString() : "0" + minute.ToString();
        int s = _totleTime % 60;
        string sStr = s >= 10 ? s.ToString() : "0" + s.ToString();
        // Branch order: a closed war shows white zeros and label 43. Otherwise, a negative
        // Duration shows the time in yellow and leaves the sprite unchanged. An open war switches
        // to sprite 014_wenzi28 in yellow, and any other case uses 014_wenzi45 in orange-red.
        if (IsClose == false)
        {
            if (Duration < 0)
            {
                Timelessen.text = hourStr + ":" + minuteStr + ":" + sStr;
                Timelessen.color = new Color(230f / 255, 220 / 255f, 9 / 255f);
                if (UIClass.OpponentMassage.Count > 0)
                {
                    // The defender name is the second of the four opponent fields stored by
                    // DownListFightInfo.
                    DefenseName.text = UIClass.OpponentMassage[1];
                }
                else 
                {
                    DefenseName.text = string.Empty;
                }
                
                DefenseName.color = new Color(230f / 255, 220 / 255f, 9 / 255f);
            }
            else if (IsOpen == true)
            {
                FireStartSp.spriteName = "014_wenzi28";
                Timelessen.text = hourStr + ":" + minuteStr + ":" + sStr;
                Timelessen.color = new Color(230f / 255, 220 / 255f, 9 / 255f);
                if (UIClass.OpponentMassage.Count > 0)
                {
                    DefenseName.text = UIClass.OpponentMassage[1];
                }
                else 
                {
                    DefenseName.text = string.Empty;
                }
                DefenseName.color = new Color(230f / 255, 220 / 255f, 9 / 255f);
                
            }
            else
            {
                FireStartSp.spriteName = "014_wenzi45";
                Timelessen.text = hourStr + ":" + minuteStr + ":" + sStr;
                Timelessen.color = new Color(1f, 78 / 255f, 35 / 255f);
                if (UIClass.OpponentMassage.Count > 0)
                {
                    DefenseName.text = UIClass.OpponentMassage[1];
                }
                else
                {
                    DefenseName.text = string.Empty;
                }
                DefenseName.color = new Color(1f, 78 / 255f, 35 / 255f);
               
            }
        }
        else 
        {
            FireStartSp.spriteName = "014_wenzi45";
            Timelessen.text = "00:00:00";
            Timelessen.color = new Color(1f,1f,1f);
            DefenseName.text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][43];
            DefenseName.color = new Color(1f, 1f, 1f);
        }

        // After the tick, the flags are recomputed from War_status, so the next tick follows
        // whatever status the latest download set.
        Duration--;
        ChangeTimeFight();
    }
    
    void ClearGrid()
    {
        // GetComponentsInChildren includes the grid's own Transform and all descendants. The name
        // test keeps any object named "Grid". Destroy takes effect at the end of the frame, so the
        // entries in the array are still valid during the loop.
        Transform[] t = Grid.GetComponentsInChildren<Transform>();
        for (int i = 0; i < t.Length; i++)
        {
            if (t[i] == null)
            {
                break;
            }
            if (t[i].name != "Grid")
            {
                Destroy(t[i].gameObject);
            }
        }
        
        Transform[] t3 = Grid3.GetComponentsInChildren<Transform>();

        for (int i = 0; i < t3.Length; i++)
        {
            if (t3[i] == null)
            {
                break;
            }
            // The same test keeps an object in Grid3's tree only if it is named "Grid", and that
            // includes Grid3 itself.
            if (t3[i].name != "Grid")
            {
                Destroy(t3[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Reads unlock levels for ships 1001 to 1003 from the warship config. A ship missing from the
    /// config keeps a threshold of 0. The player's VIP level then selects a band. At or above
    /// firstShipVip opens one slot, at or above secondShipVip opens two, at or above thirdShipVip
    /// opens all three. Below firstShipVip, no band matches and every slot stays hidden.
    /// </summary>
    public void CheckVip()
    {
        // int.Parse throws if vip_level is not numeric.
        int VipNum = int.Parse(PlayerConfig.UserBasic.vip_level);
        List<string> teamKeys = new List<string>();
        int firstShipVip = 0;
        int secondShipVip = 0;
        int thirdShipVip = 0;

        foreach (var warship in SystemConfig.WarshipList)
        {
            switch (warship.warship_id)
            {
                case "1001":
                    firstShipVip = int.Parse(warship.open_vip_level);
                    break;
                case "1002":
                    secondShipVip = int.Parse(warship.open_vip_level);
                    break;
                case "1003":
                    thirdShipVip = int.Parse(warship.open_vip_level);
                    break;
            }
        }
        if (PlayerConfig.FightPetTeamList != null)
        {
            foreach (string key in PlayerConfig.FightPetTeamList.Keys)
            {
                teamKeys.Add(key);
            }
        }
        // Every slot, power label and leader icon is hidden and placed at (101, 0) before the VIP
        // band decides what to show.
        TeamZhandouli[0].gameObject.SetActive(false);
        TeamZhandouli[1].gameObject.SetActive(false);
        TeamZhandouli[2].gameObject.SetActive(false);
        LeadIcon[0].gameObject.SetActive(false);
        LeadIcon[1].gameObject.SetActive(false);
        LeadIcon[2].gameObject.SetActive(false);
        Btn_Fight[2].gameObject.SetActive(false);
        Btn_Fight[3].gameObject.SetActive(false);
        Btn_Fight[4].gameObject.SetActive(false);

        Btn_Fight[2].transform.localPosition = new Vector3(101, 0, 0);
        Btn_Fight[3].transform.localPosition = new Vector3(101, 0, 0);
        Btn_Fight[4].transform.localPosition = new Vector3(101, 0, 0);

        // Example with thresholds 0, 5 and 10: VIP 3 matches this band, so slot 2 is shown and
        // both overlays are on. VIP 7 matches the next band, which shows slots 2 and 3 with only
        // overlay 1 on. VIP 12 shows all three slots.
        if (VipNum < secondShipVip && VipNum >= firstShipVip)
        {
            VipZheZhao[0].SetActive(true);
            VipZheZhao[1].SetActive(true);
            Btn_Fight[2].gameObject.SetActive(true);
            CheckVipShip();
        }
        else if (VipNum >= secondShipVip && VipNum < thirdShipVip)
        {
            Btn_Fight[2].gameObject.SetActive(true);
            Btn_Fight[3].gameObject.SetActive(true);
            VipZheZhao[0].SetActive(false);
            VipZheZhao[1].SetActive(true);
            CheckVipShip();
        }
        else if (VipNum >= thirdShipVip)
        {
            VipZheZhao[0].SetActive(false);
            VipZheZhao[1].SetActive(false);
            Btn_Fight[2].gameObject.SetActive(true);
            Btn_Fight[3].gameObject.SetActive(true);
            Btn_Fight[4].gameObject.SetActive(true);
            CheckVipShip();
           
        }

    }

    /// <summary>
    /// For each ship id that has a team, this shows that slot, its power label and its leader icon,
    /// and lowers the button to y = −15. It can therefore show a slot beyond the matched band
    /// whenever that team exists.
    /// </summary>
    private void CheckVipShip()
    {
        if (PlayerConfig.FightPetTeamList.Contains("1001"))
        {
            Btn_Fight[2].gameObject.SetActive(true);
            TeamZhandouli[0].gameObject.SetActive(true);
            LeadIcon[0].gameObject.SetActive(true);
            Btn_Fight[2].transform.localPosition = new Vector3(101, -15, 0);
        }
        if (PlayerConfig.FightPetTeamList.Contains("1002"))
        {
            Btn_Fight[3].gameObject.SetActive(true);
            TeamZhandouli[1].gameObject.SetActive(true);
            LeadIcon[1].gameObject.SetActive(true);
            Btn_Fight[3].transform.localPosition = new Vector3(101, -15, 0);
        }
        if (PlayerConfig.FightPetTeamList.Contains("1003"))
        {
            Btn_Fight[4].gameObject.SetActive(true);
            TeamZhandouli[2].gameObject.SetActive(true);
            LeadIcon[2].gameObject.SetActive(true);
            Btn_Fight[4].transform.localPosition = new Vector3(101, -15, 0);
        }

    }
   
    /// <summary>
    /// Shows no history rows while War_status is "4". Rows step down 111 units from y = 0, and
    /// iRanking is 1-based.
    /// </summary>
    void CreatNoteItem(int pos, GameObject Grid, List<PlayerStruct.GongHuiFightNote> ListBang)
    {
        if (UIClass.War_status == "4") {
            return;
        }
        for (int i = 0; i < ListBang.Count; i++)
        {
            PlayerStruct.GongHuiFightNote gf = ListBang[i];
            GameObject aitem = NetworkResources.GetInstance().UIBundle.LoadAsset("TeamFightNoteItem") as GameObject;
            GameObject item = NGUITools.AddChild(Grid, aitem);
            TeamFightNoteItems gg = item.GetComponent<TeamFightNoteItems>();
                gg.ShowNotePOS =_index;
                gg.iRanking = i + 1;
                gg.FightResult = CanFight;
                gg.ChangeNote(gf);
                item.transform.localPosition = new Vector3(0f, -111 * i, 0f);
            
        }
        
    }
    /// <summary>
    /// Rows begin at y = −111 because the own-guild row built in ClickEvent takes y = 0.
    /// </summary>
    void CreatJoinitem(int pos, GameObject Grid, List<PlayerStruct.GongHuiFightJoin> ListBang)
    {
        for (int i = 0; i < ListBang.Count; i++)
        {
            PlayerStruct.GongHuiFightJoin gf = ListBang[i];
            GameObject aitem = NetworkResources.GetInstance().UIBundle.LoadAsset("TeamFightNoteItem") as GameObject;
            GameObject item = NGUITools.AddChild(Grid, aitem);
            TeamFightNoteItems gg = item.GetComponent<TeamFightNoteItems>();
            gg.ShowNotePOS = _index;
            gg.iRanking = i + 1;
            gg.FightResult = CanFight;
            gg.ChangeJoin(gf);
            item.transform.localPosition = new Vector3(0f, -111 * (i + 1), 0f);
        }
    }
    /// <summary>
    /// Ranking rows step down 100 units instead of 111, and ShowNotePOS is fixed at 2.
    /// </summary>
    void CreatRankItem(int pos, GameObject Grid, List<PlayerStruct.GongHuiFightRank> ListBang) 
    {
        for (int i = 0; i < ListBang.Count; i++)
        {
        PlayerStruct.GongHuiFightRank gf = ListBang[i];
        GameObject aitem = NetworkResources.GetInstance().UIBundle.LoadAsset("TeamFightNoteItem") as GameObject;
        GameObject item = NGUITools.AddChild(Grid, aitem);
        TeamFightNoteItems gg = item.GetComponent<TeamFightNoteItems>();
        gg.ShowNotePOS = 2;
        gg.iRanking = i + 1;
        gg.FightResult = CanFight;
        gg.ChangeRank(gf);
        item.transform.localPosition = new Vector3(0f, -100 * i, 0f);
        }
    }
    /// <summary>
    /// Pos selects the icon parent and power label. TeamNum + 1001 forms the team key, so TeamNum 1
    /// reads team "1002".
    /// </summary>
    public void CreatPet(int Pos, int TeamNum)
    {
        CheckVip();
        int icount = 0;
        // GetComponentInChildren<Transform> returns TeamPos[Pos]'s own Transform, and enumerating
        // it visits the direct children. Icons from an earlier call are removed this way.
        foreach (Transform item1 in TeamPos[Pos].GetComponentInChildren<Transform>())
        {
            if (item1.name.Contains("PetIcon(Clone)"))
            {
                Destroy(item1.gameObject);
            }
        }
        // Refills the cached list with every team's pet list, one entry per key.
        teampetcountlist.Clear();
        foreach (string key in PlayerConfig.FightPetTeamList.Keys)
        {
            List<PlayerStruct.PetTeam> team = (List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList[key];
            teampetcountlist.Add(team);
            icount++;
        }
        int cardIndex = 0;
        List<PlayerStruct.PetTeam> list1 = (List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList[(TeamNum + 1001).ToString()];
        int teamPower = 0;
        foreach (var pet in list1)
        {

            GameObject petItem = NetworkResources.GetInstance().UIBundle.LoadAsset("PetIcon", typeof(GameObject)) as GameObject;
            GameObject newCard = NGUITools.AddChild(TeamPos[Pos], petItem);
            UIPetIcon uiPet = newCard.GetComponent<UIPetIcon>();
            // The n-th pet of the team takes the n-th of the four card positions at 0.4 scale.
            newCard.transform.localPosition = _enemyshipPos[cardIndex];
            newCard.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            // Looks up the full pet by AutoPetID and adds its Fight value. The label is rewritten
            // on each pass, so it ends on the total. Example: fights of 100 and 250 show 100, then
            // 350.
            PlayerStruct.Pet tpet = (PlayerStruct.Pet)PlayerConfig.UserPetList[pet.AutoPetID];
            teamPower += int.Parse(tpet.Fight);
            uiPet.Pet = tpet;
            uiPet.DisablePressAction = true;
            uiPet.ClearStateAndLock = true;
            uiPet.SetPetInfo();
            TeamZhandouli[Pos].text = teamPower.ToString();
            cardIndex++;
        }
    }
    public void CloseEvent(GameObject go)
    {
        // Re-enables the main scene's notice panel, then destroys this whole panel.
        MainSceneContoller.Instance.noticeParent.SetActive(true);        
        NGUITools.Destroy(gameObject);        
    }

    public IEnumerator DownListFightInfo()
    {
        string postString = "userid=" + PlayerConfig.UserID;
        Debug.Log("solberix>>>>>>>>>>>>" + postString);
        // FilterPostString returns a pair used here as the request URL ([0]) and the post body
        // ([1]).
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiFightApi + "/info", postString);
        Debug.Log("SOLBERIX" + HttpParame[0] + "/" + HttpParame[1]);
        
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => { requsetText = value; }, HttpParame[1]));
        Debua.TORVEFEN(requsetText);
        
        // A null result ends the coroutine early, leaving all shared state as the previous reply
        // left it.
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "DownListFightInfo");
        if (getBackJson == null)
        {
            yield break;
        }

        // The lost-team list is replaced only when the reply has that key, and kept otherwise.
        if (getBackJson.ContainsKey("lost_team") && getBackJson.GetArray("lost_team") != null)
        {
            UIClass.LostOpponent.Clear();
            JSONArray lostopponentInfoArray = getBackJson["lost_team"].Array;
            for (int i = 0; i < lostopponentInfoArray.Length; i++)
            {
                UIClass.LostOpponent.Add(lostopponentInfoArray[i].Str);
            }
        }

        if (getBackJson.ContainsKey("opponent") && getBackJson.GetArray("opponent") != null)
        {
          
            UIClass.OpponentMassage.Clear();
            JSONArray opponentInfoArray = getBackJson["opponent"].Array;
            // A non-empty opponent array is read as four string fields. Index 1 is later shown as
            // the defender name.
            if (opponentInfoArray.Length > 0)
            {
                UIClass.OpponentMassage.Add(opponentInfoArray[0].Str);
                UIClass.OpponentMassage.Add(opponentInfoArray[1].Str);
                UIClass.OpponentMassage.Add(opponentInfoArray[2].Str);
                UIClass.OpponentMassage.Add(opponentInfoArray[3].Str);
            }
        }

        // time[0] and time[1] are seconds until open and close, added to the local clock. The
        // running countdown is cancelled before restarting so only one repeat is active, and the
        // new one fires immediately and then every second.
        if (getBackJson.ContainsKey("time") && getBackJson.GetArray("time") != null) {
            CancelInvoke("showTime");
            JSONArray openTimeArray = getBackJson["time"].Array;
            DateTime dtt = System.DateTime.Now;
            UIClass.fightOpenTime = dtt.AddSeconds(int.Parse(openTimeArray[0].Str));
            DateTime dt = System.DateTime.Now;
            UIClass.fightCloseTime = dt.AddSeconds(int.Parse(openTimeArray[1].Str));
            Duration = int.Parse(openTimeArray[0].Str);
             InvokeRepeating("showTime", 0.0F, 1F);
        }
               
        // self_join and war_status are read without a ContainsKey check.
        PlayerConfig.GonghuiFight.Self_Join = getBackJson["self_join"].Str;
        UIClass.War_status = getBackJson["war_status"].Str;
        // The join list is cleared even when "joins" is absent. Ranking and history keep their old
        // entries when their keys are missing.
        PlayerConfig.GonghuiJoinList.Clear();
        if (getBackJson.ContainsKey("joins") && getBackJson.GetArray("joins") != null) {
            foreach (JSONValue opponentteam in getBackJson.GetArray("joins"))
            {
                // Each entry is itself an array, re-parsed from its string form. Field order: id,
                // name, level, member count, icon.
                JSONArray itemteamInfoArray = JSONArray.Parse(opponentteam.ToString());

                PlayerStruct.GongHuiFightJoin one = new PlayerStruct.GongHuiFightJoin();
                one.JoinID = itemteamInfoArray[0].Str;
                one.JoinName = itemteamInfoArray[1].Str;
                one.JoinLevel = itemteamInfoArray[2].Str;
                one.JoinTeamNum = itemteamInfoArray[3].Str;
                one.JoinIcon = itemteamInfoArray[4].Str;

                PlayerConfig.GonghuiJoinList.Add(one);
            }
        }

        if (getBackJson.ContainsKey("rank") && getBackJson.GetArray("rank") != null)
        {
            PlayerConfig.GonghuiRankList.Clear(); 
            foreach (JSONValue opponentteam in getBackJson.GetArray("rank"))
            {
                // Field order: id, name, level, member count, attack, attacked count, icon.
                JSONArray rankteamInfoArray = JSONArray.Parse(opponentteam.ToString());

                PlayerStruct.GongHuiFightRank one = new PlayerStruct.GongHuiFightRank();
                one.RankTeamID = rankteamInfoArray[0].Str;
                one.RankTeamName = rankteamInfoArray[1].Str;
                one.RankTeamLevel = rankteamInfoArray[2].Str;
                one.RankTeamNum = rankteamInfoArray[3].Str;
                one.RankAttack = rankteamInfoArray[4].Str;
                one.RankBeAttacked = rankteamInfoArray[5].Str;
                one.RankTeamIcon = rankteamInfoArray[6].Str;

                PlayerConfig.GonghuiRankList.Add(one);
            }
        }

        if (getBackJson.ContainsKey("history") && getBackJson.GetArray("history") != null)
        {
            PlayerConfig.GonghuiNoteList.Clear();
            foreach (JSONValue opponentteam in getBackJson.GetArray("history"))
            {
                // Field order: guild name, level, state, result, time.
                JSONArray historyteamInfoArray = JSONArray.Parse(opponentteam.ToString());

                PlayerStruct.GongHuiFightNote one = new PlayerStruct.GongHuiFightNote();
                one.NoteFightGonghiuName = historyteamInfoArray[0].Str;
                one.NoteFightGonghiuLevel = historyteamInfoArray[1].Str;
                one.NoteGonghuiState = historyteamInfoArray[2].Str;
                one.NoteFightResult = historyteamInfoArray[3].Str;
                one.NoteFightTime = historyteamInfoArray[4].Str;
                PlayerConfig.GonghuiNoteList.Add(one);
            }
        }
        
        if (getBackJson.ContainsKey("teams") && getBackJson.GetArray("teams") != null) {
            PlayerConfig.FightPetTeamList.Clear();
            List<string> PetID = new List<string>();
            foreach (JSONValue opponentteam in getBackJson.GetArray("teams"))
            {
                // Each row is one pet, and rows are grouped by team id. Example: ("1001", a),
                // ("1001", b), ("1002", c) gives "1001" → [a, b] and "1002" → [c].
                JSONArray teamInfoArray = JSONArray.Parse(opponentteam.ToString());

                PlayerStruct.PetTeam pet = new PlayerStruct.PetTeam();
                pet.TeamID = teamInfoArray[0].Str;  
                pet.AutoPetID = teamInfoArray[1].Str;                
                pet.AtkOrder = teamInfoArray[2].Str;
                pet.Leader = teamInfoArray[3].Str;

                  List<PlayerStruct.PetTeam> mblist = new List<PlayerStruct.PetTeam>();
                  mblist.Add(pet);
                if (PlayerConfig.FightPetTeamList.ContainsKey(pet.TeamID))
                {
                    ((List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList[pet.TeamID]).Add(pet);
                }
                else
                {
                    PlayerConfig.FightPetTeamList.Add(pet.TeamID, mblist);
                }
               
            }
        }
        // Rebuilds icons only for keys 1001–1003, and other keys are skipped. Each CreatPet call
        // also reruns CheckVip.
        foreach (string key in PlayerConfig.FightPetTeamList.Keys)
        {
            switch (key)
            {
                case "1001":
                    CreatPet(0, 0);
                    break;
                case "1002":
                    CreatPet(1, 1);
                    break;
                case "1003":
                    CreatPet(2, 2);
                    break;

            }
        }
    }
    void FightTest() {
        // An empty opponent list shows message 48 and stops.
        if (UIClass.OpponentMassage.Count == 0)
        {
            AlertController.ErrorBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][48]);
            return;
        }
        // The start panel is created under the object tagged "UIParent", not under this panel.
        GameObject newChild = NGUITools.AddChild(GameObject.FindWithTag("UIParent"), NetworkResources.GetInstance().UIBundle.LoadAsset("GonghuiFightStartPanel") as GameObject);
    }
    #endregion
}

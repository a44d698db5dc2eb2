/*
 * Runs a guild ship-fight lobby screen. Start wires the buttons, localizes the labels, starts a
 * once-per-second countdown and runs DownBind. DownBind asks the server for opponents, battle
 * history and scores, fills AllOpponent and UIClass.fightNote, then calls Bind to rebuild the ship
 * items and the history text. Clicking a ship item runs Shipclick, which opens the team panel with
 * that opponent's pets and the player's own warship teams, gated by VIP level. A fight button sets
 * ChooseShip and starts FightTest, which posts the battle, stores the returned data in static
 * state and loads the Fight scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Boomlagoon.JSON;


public class GongHuiFightStartControlls : MonoBehaviour 
{

	public int TestTeamlist;
	public GameObject ShipCreatPos;
	
	/// <summary>
	/// Local positions for opponent ship items under ShipCreatPos. Bind gives opponent i the entry
	/// i, so the layout has room for ten opponents.
	/// </summary>
	Vector3[] ShipPos = new Vector3[10]{new Vector3(-21,-213,0),new Vector3(-348,9,0),new Vector3(-319,-135,0),
		new Vector3(128,25,0),new Vector3(-165,41,0),new Vector3(330,119,0),new Vector3(349,-18,0),new Vector3(-21,119,0),
		new Vector3(-44,-69,0),new Vector3(261,-135,0)};
 
	/// <summary>
	/// 战队数量
	/// </summary>
	ArrayList teampetcountlist = new ArrayList();
	public ArrayList petIconTeamList = new ArrayList();

    int currentTeamNo;

    /// <summary>
    /// Masks over the second and third team rows. Shipclick shows both, then hides each one when
    /// the VIP level reaches that row's threshold.
    /// </summary>
    public GameObject[] VipPosZhezhao;
    private bool _isVIP5;

	public int[] TeamListState = new int[]{0,0,1,1};

    public UISlider Slider;
    /// <summary>
    /// Buttons that ClickEvent tells apart by GameObject name: Btn_note, btn_Refresh and btn_close.
    /// </summary>
    public GameObject[] Btn;
    /// <summary>
    /// Fight buttons for warships 1001, 1002 and 1003, in that index order. ShipcBtnEvent maps
    /// their names to those ids.
    /// </summary>
    public GameObject[] Btn_ship;

    public GameObject TeamPanel;

    public GameObject NoteTitle;
    public UILabel FightNoteText;
    public List<string> FightTextList = new List<string>();

    /// <summary>
    /// Mask behind the team panel; clicking it closes the panel.
    /// </summary>
    public UIEventListener zhezhao;

    /// <summary>
    /// Index 0 shows the player's guild badge and index 1 shows the opponent guild's badge.
    /// </summary>
    public UISprite[] FightTeamIcon;
    public UILabel[] FightName;
    /// <summary>
    /// Score bars whose widths DownBind sets from the two scores, capped at 200.
    /// </summary>
    public UISprite[] HpValue;

    /// <summary>
    /// True while NoteTitle sits at x 0. Each Btn_note click flips it along with the tween
    /// direction.
    /// </summary>
    private bool _noteMove = true;

    /// <summary>
    /// Filled by DownBind from the "team" array. Bind creates one ship item per entry.
    /// </summary>
    private List<PlayerStruct.ShipFightOpponent> AllOpponent = new List<PlayerStruct.ShipFightOpponent>();
    /// <summary>
    /// Set from the clicked ship item in Shipclick. FightTest reads its opponentId and
    /// opponentShip.
    /// </summary>
    private PlayerStruct.ShipFightOpponent ChooseOpponent = new PlayerStruct.ShipFightOpponent();

    public UILabel EnemyShip;
    public UILabel EnemyName;
    public UILabel EnemyLv;
    public UILabel EnemyZhanli;
    public UILabel EnemyGonghui;
    public GameObject[] TeamPos;
    public GameObject[] LeadIcon;

    private Vector3[] _enemyshipPos = new Vector3[4] { new Vector3(-84, 0, 0), new Vector3(-41, 0, 0), new Vector3(3, 0, 0), new Vector3(47, 0, 0) };

    public int[] arrayPos;

    /// <summary>
    /// Pet icon objects built by Shipclick. They are destroyed and the lists cleared at the start
    /// of the next Shipclick, so icons do not pile up between clicks.
    /// </summary>
    List<GameObject> OpponentTeam = new List<GameObject>();
    List<GameObject> MyTeam = new List<GameObject>();

    /// <summary>
    /// Warship id ("1001" to "1003") chosen by ShipcBtnEvent and sent by FightTest. It stays empty
    /// until a fight button is pressed.
    /// </summary>
    string ChooseShip = string.Empty;

    public UILabel MyRank;
    public UILabel OpponentRank;
    public UILabel LostTime;

    /// <summary>
    /// The first two labels use the format entry 58, filled with 6 and 10. The rest take entries 59
    /// onward in order.
    /// </summary>
    public UILabel[] ChangeLanguageLbl;

    private int _totleTime;

    int VIPValue = 4;
	// Use this for initialization
	void Start () 
	{
        foreach (GameObject go in Btn)
        {
            UIEventListener.Get(go).onClick = ClickEvent;

        }

        foreach (GameObject go in Btn_ship)
        {
            UIEventListener.Get(go).onClick = ShipcBtnEvent;
        }

        ChangeLanguageLbl[0].text = string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][58], 6);
        ChangeLanguageLbl[1].text = string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][58], 10);
        // Label i+2 gets entry 59+i. For example, with five labels, labels 2, 3 and 4 get entries
        // 59, 60 and 61.
        for (int i = 0; i < ChangeLanguageLbl.Length - 2; i++)
        {
            ChangeLanguageLbl[i + 2].text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][59 + i];
        }

        Btn_ship[1].GetComponent<UISprite>().type = UIBasicSprite.Type.Simple;
        Btn_ship[1].GetComponent<UISprite>().width = 66;

        // The countdown runs at once and then every second until ShowLostTime cancels it.
        InvokeRepeating("ShowLostTime", 0, 1f);

		TeamPanel.SetActive(false);
        zhezhao.onClick = CloseTeam;
        // Ship items and history text appear only after the server reply, because Bind runs at the
        // end of DownBind.
        StartCoroutine("DownBind");
	}

    /// <summary>
    /// Shows the minutes left until UIClass.fightCloseTime as Hours*60 + Minutes + 1. For example,
    /// 1h 5m 30s left shows 66. TimeSpan.Hours is the hour part (0–23), not total hours.
    /// </summary>
    void ShowLostTime()
    {
        // Once the close time has passed, the label stays at "0" and the repeating call stops
        // itself.
        if (UIClass.fightCloseTime <= System.DateTime.Now)
        {
            LostTime.text =  "0";
            CancelInvoke("ShowLostTime");
        }
        else
        {
            System.TimeSpan ts = UIClass.fightCloseTime - System.DateTime.Now;
            LostTime.text = (ts.Hours * 60 + ts.Minutes + 1).ToString();
        }
    }

    void CloseTeam(GameObject go)
    {
        TeamPanel.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the screen from AllOpponent, UIClass.OpponentMassage and UIClass.fightNote, so
    /// DownBind must have filled them first.
    /// </summary>
    void Bind()
    {

        // Removes the previous ship items so a refresh does not duplicate them.
        ClearShip();

        FightTeamIcon[0].spriteName = UIClass.MyGongHui.GongHuiBadge;
        // Element 3 of OpponentMassage is a badge number padded to three digits: 7 becomes
        // "huizhang007", 42 becomes "huizhang042" and 123 stays "huizhang123".
        int HuiZhangnum = int.Parse(UIClass.OpponentMassage[3]);
        if (HuiZhangnum < 10)
        {
            FightTeamIcon[1].spriteName = "huizhang00" + UIClass.OpponentMassage[3];
        }
        else if (HuiZhangnum < 100)
        {
            FightTeamIcon[1].spriteName = "huizhang0" + UIClass.OpponentMassage[3];
        }
        else
        {
            FightTeamIcon[1].spriteName = "huizhang" + UIClass.OpponentMassage[3];
        }
        FightName[0].text = UIClass.MyGongHui.GongHuiName;
        FightName[1].text = UIClass.OpponentMassage[1];

        // Each opponent gets a Shipitems instance at ShipPos[i]. The opponent data is attached to
        // the item's WarshipItemsControlls so that Shipclick can read it back.
        for (int i = 0; i < AllOpponent.Count; i++)
        {
            GameObject obj = NetworkResources.GetInstance().UIBundle.LoadAsset("Shipitems", typeof(GameObject)) as GameObject;
            GameObject mission = NGUITools.AddChild(ShipCreatPos, obj);

            mission.transform.localPosition = ShipPos[i];
            UIEventListener.Get(mission).onClick = Shipclick;
            mission.GetComponent<WarshipItemsControlls>().shipOpponent = AllOpponent[i];
        }

        FightTextList.Clear();
        string ifNoteString = string.Empty;
        for (int i = 0; i < UIClass.fightNote.Count; i++)
        {
            PlayerStruct.ShipFightNote fNote = UIClass.fightNote[i];
            string noteString = string.Empty;
            // The time value picks a text template by thresholds of 60, 3600 and 86400, and is
            // divided with integer division. For example, 7300 falls under 86400 and uses entry 9
            // with 7300/60/60 = 2.
            int TimeMin =int.Parse(fNote.fightTime);
            if(TimeMin < 60)
            {
                noteString =  string.Format(ChineseConfig.PveChangeEnemy[UIClass.LanguangType][7],TimeMin.ToString());
            }
            else if (TimeMin < 60 * 60)
            {
                noteString = string.Format(ChineseConfig.PveChangeEnemy[UIClass.LanguangType][8], (TimeMin /60).ToString());
            }
            else if (TimeMin < 60 * 60 * 24)
            {
                noteString = string.Format(ChineseConfig.PveChangeEnemy[UIClass.LanguangType][9], (TimeMin/ 60 / 60).ToString());
            }
            else
            {
                noteString = string.Format(ChineseConfig.PveChangeEnemy[UIClass.LanguangType][10], (TimeMin /60 / 60 /24).ToString());
            }
            // A fightOver of "1" uses entry 36 and any other value uses entry 37. Each history
            // line ends with a newline.
            if (fNote.fightOver == "1")
            {
                ifNoteString = ifNoteString + string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][36], noteString, fNote.fightName) + "\n";
            }
            else
            {
                ifNoteString = ifNoteString + string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][37], noteString, fNote.fightName) + "\n";
            }
           
        }
        FightNoteText.text =  ifNoteString;
    }

    void Shipclick(GameObject go)
    {
        // Only VIP8 and VIP12 are compared below. An id missing from WarshipList leaves its
        // threshold at 0.
        int VIP4 = 0;
        int VIP8 = 0;
        int VIP12 = 0;
        foreach (SystemStruct.Warship shipvip in SystemConfig.WarshipList)
        {
            switch (shipvip.warship_id)
            {
                case "1001":
                    VIP4 = int.Parse(shipvip.open_vip_level);
                    break;
                case "1002":
                    VIP8 = int.Parse(shipvip.open_vip_level);
                    break;
                case "1003":
                    VIP12 = int.Parse(shipvip.open_vip_level);
                    break;
            }
        }

        // The opponent comes from the clicked ship item, which Bind tagged with its AllOpponent
        // entry.
        ChooseOpponent = go.GetComponent<WarshipItemsControlls>().shipOpponent;
        TeamPanel.SetActive(true);
        EnemyName.text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][39] + ChooseOpponent.opponentName;
        EnemyLv.text =  ChineseConfig.GongHuiLbl[UIClass.LanguangType][40] + ChooseOpponent.opponentlevel;
        EnemyGonghui.text =  ChineseConfig.GongHuiLbl[UIClass.LanguangType][41] + UIClass.OpponentMassage[1];
        EnemyZhanli.text =  ChineseConfig.GongHuiLbl[UIClass.LanguangType][42] + go.GetComponent<WarshipItemsControlls>().zhanli;

        // Maps the ship id to a label entry: "1002" gives 50 + 1002 - 1000 = 52.
        int indexShipName = 50 + int.Parse(ChooseOpponent.opponentShip) - 1000;
        EnemyShip.text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][indexShipName];
        // Buttons 1 and 2 start hidden. Each is shown again only when the player's team for that
        // warship is non-empty and the VIP check passes.
        Btn_ship[0].SetActive(true);
        Btn_ship[1].SetActive(false);
        Btn_ship[2].SetActive(false);

        VipPosZhezhao[1].SetActive(true);
        VipPosZhezhao[0].SetActive(true);

        // A warship listed in UIClass.LostOpponent gets the alternate sprites and a disabled
        // collider, so its button ignores clicks. Otherwise the button sprite is reset and the
        // collider is turned back on.
        if (UIClass.LostOpponent.Contains("1001"))
        {
            Btn_ship[0].GetComponent<UISprite>().spriteName = "004_anniu26";
            Btn_ship[0].transform.GetChild(0).GetComponent<UISprite>().spriteName = "014_wenzi49";
            Btn_ship[0].transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
            Btn_ship[0].GetComponent<Collider>().enabled = false;
        }
        else
        {
            Btn_ship[0].GetComponent<UISprite>().spriteName = "004_anniu10";
            Btn_ship[0].GetComponent<Collider>().enabled = true;
        }

        if (UIClass.LostOpponent.Contains("1002"))
        {
            Btn_ship[1].GetComponent<UISprite>().spriteName = "004_anniu26";
            Btn_ship[1].transform.GetChild(0).GetComponent<UISprite>().spriteName = "014_wenzi49";
            Btn_ship[1].transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
            Btn_ship[1].GetComponent<Collider>().enabled = false;
        }
        else
        {
            Btn_ship[1].GetComponent<UISprite>().spriteName = "004_anniu10";
            Btn_ship[1].GetComponent<Collider>().enabled = true;
        }

        if (UIClass.LostOpponent.Contains("1003"))
        {
            Btn_ship[2].GetComponent<UISprite>().spriteName = "004_anniu26";
            Btn_ship[2].transform.GetChild(0).GetComponent<UISprite>().spriteName = "014_wenzi49";
            Btn_ship[2].transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
            Btn_ship[2].GetComponent<Collider>().enabled = false;
        }
        else
        {
            Btn_ship[2].GetComponent<UISprite>().spriteName = "004_anniu10";
            Btn_ship[2].GetComponent<Collider>().enabled = true;
        }

        foreach (GameObject go1 in OpponentTeam)
        {
            Destroy(go1.gameObject);
        }

        OpponentTeam.Clear();
        Debug.LogError(ChooseOpponent.opponentShip);
        // Each opponent team entry holds [0] the pet id and [1] the level. Icons sit 44 units
        // apart from x -84 at scale 0.4, so i = 3 lands at x 48.
        for (int i = 0; i < ChooseOpponent.opponentTeam.Count; i++)
        {
            
            string[] array = ChooseOpponent.opponentTeam[i];
            GameObject obj = NetworkResources.GetInstance().UIBundle.LoadAsset("PetIcon", typeof(GameObject)) as GameObject;
            GameObject team = NGUITools.AddChild(TeamPos[0], obj);
            UIPetIcon downicon = team.GetComponent<UIPetIcon>();

            team.transform.localPosition = new Vector3(-84 + 44 * i, -13, 0);
            team.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            
            downicon.DisablePressAction = true;
            downicon.ClearStateAndLock = true;
            downicon.Pet.AutoPetID = "0";
            downicon.Pet.PetID = array[0];
            downicon.Pet.Level = array[1];
            downicon.SetPetInfo();

            OpponentTeam.Add(team);
        }

        foreach (GameObject go1 in MyTeam)
        {
            Destroy(go1.gameObject);
        }

        MyTeam.Clear();

        // The player's team for warship 1001 is read from FightPetTeamList. A null or empty team
        // hides LeadIcon[1].
        List<PlayerStruct.PetTeam> petid =  (List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList["1001"];
        if (petid != null)
        {
            if (petid.Count > 0)
            {
                Btn_ship[0].SetActive(true);
            }
            else
            {
                LeadIcon[1].SetActive(false);
            }

            for (int i = 0; i < petid.Count; i++)
            {
                GameObject obj = NetworkResources.GetInstance().UIBundle.LoadAsset("PetIcon", typeof(GameObject)) as GameObject;
                GameObject team = NGUITools.AddChild(TeamPos[1],obj);
                UIPetIcon downicon = team.GetComponent<UIPetIcon>();

                team.transform.localPosition = new Vector3(-84 + 44 * i, -13, 0);
                team.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

                // Each team slot's AutoPetID is used to look up the full pet record in
                // UserPetList.
                PlayerStruct.Pet pet = (PlayerStruct.Pet)PlayerConfig.UserPetList[petid[i].AutoPetID];
                downicon.Pet = pet;
                downicon.DisablePressAction = true;
                downicon.ClearStateAndLock = true;
                downicon.SetPetInfo();

                MyTeam.Add(team);
            }
        }
        else
        {
            LeadIcon[1].SetActive(false);
        }

        // vip_level is parsed as an integer. When it reaches the warship 1002 threshold, mask 0 is
        // lifted and that team is drawn under TeamPos[2]. A null team hides both LeadIcon[2] and
        // LeadIcon[3].
        if (int.Parse(PlayerConfig.UserBasic.vip_level) >= VIP8)
        {
            VipPosZhezhao[0].SetActive(false);
            List<PlayerStruct.PetTeam> petid2 = (List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList["1002"];
            if (petid2 != null)
            {
                if (petid2.Count > 0)
                {
                    Btn_ship[1].SetActive(true);
                }
                else
                {
                    LeadIcon[2].SetActive(false);
                }
                for (int i = 0; i < petid2.Count; i++)
                {
                    GameObject obj = NetworkResources.GetInstance().UIBundle.LoadAsset("PetIcon", typeof(GameObject)) as GameObject;
                    GameObject team = NGUITools.AddChild(TeamPos[2], obj);
                    UIPetIcon downicon = team.GetComponent<UIPetIcon>();

                    team.transform.localPosition = new Vector3(-84 + 44 * i, -13, 0);
                    team.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

                    PlayerStruct.Pet pet = (PlayerStruct.Pet)PlayerConfig.UserPetList[petid2[i].AutoPetID];
                    downicon.Pet = pet;
                    downicon.DisablePressAction = true;
                    downicon.ClearStateAndLock = true;
                    downicon.SetPetInfo();

                    MyTeam.Add(team);
                }
            }
            else
            {
                LeadIcon[2].SetActive(false);
                LeadIcon[3].SetActive(false);
            }
        }

        // Same pattern for warship 1003 with the VIP12 threshold, mask 1 and TeamPos[3]. Every row
        // adds to MyTeam, so the next click removes all of them.
        if (int.Parse(PlayerConfig.UserBasic.vip_level) >= VIP12)
        {
            VipPosZhezhao[1].SetActive(false);
            List<PlayerStruct.PetTeam> petid3 = (List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList["1003"];
            if (petid3 != null)
            {
                if (petid3.Count > 0)
                {
                    Btn_ship[2].SetActive(true);
                }
                else
                {
                    LeadIcon[3].SetActive(false);
                }

                for (int i = 0; i < petid3.Count; i++)
                {
                    GameObject obj = NetworkResources.GetInstance().UIBundle.LoadAsset("PetIcon", typeof(GameObject)) as GameObject;
                    GameObject team = NGUITools.AddChild(TeamPos[3], obj);
                    UIPetIcon downicon = team.GetComponent<UIPetIcon>();

                    team.transform.localPosition = new Vector3(-84 + 44 * i, -13, 0);
                    team.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

                    PlayerStruct.Pet pet = (PlayerStruct.Pet)PlayerConfig.UserPetList[petid3[i].AutoPetID];
                    downicon.Pet = pet;
                    downicon.DisablePressAction = true;
                    downicon.ClearStateAndLock = true;
                    downicon.SetPetInfo();

                    MyTeam.Add(team);
                }
            }
        }

	}

    /// <summary>
    /// Maps the button name to a warship id and starts the battle request. An unrecognized name
    /// leaves the previous ChooseShip in place.
    /// </summary>
    void ShipcBtnEvent(GameObject go)
    {
        int TitleLevel = 0;
        switch (go.name)
        {
            case "Btn_fight1":
                ChooseShip = "1001";
                break;
            case "Btn_fight2":
                ChooseShip = "1002";
                break;
            case "Btn_fight3":
                ChooseShip = "1003";
                break;
        }

        StartCoroutine("FightTest");
    }

    void ClearShip()
    {
        // Destroys every child except the one named "FightTeam". Destroy takes effect after the
        // current frame, so the loop still visits every child.
        foreach (Transform tran in ShipCreatPos.GetComponent<Transform>())
        {
            if(tran.name != "FightTeam")
            {
                Destroy(tran.gameObject);
            }
        }
    }

    void ClickEvent(GameObject go)
    {
        switch (go.name)
        {
            case "Btn_note":              
                if (_noteMove)
                {
                    // Slides NoteTitle to x 470 over 0.25 seconds; the next click slides it back
                    // to 0.
                    TweenPosition tween = TweenPosition.Begin(NoteTitle, 0.25f, new Vector3(470,0,0));
                    _noteMove = false;
                }
                else
                {
                    TweenPosition tween = TweenPosition.Begin(NoteTitle, 0.25f, new Vector3(0, 0, 0));
                    _noteMove = true;
                }
                break;
            case "btn_Refresh":
                StartCoroutine("DownBind");
                break;
            case "btn_close":
                // Destroying the screen's GameObject also stops this behaviour's coroutines and
                // the repeating countdown.
                NGUITools.Destroy(this.gameObject);
                break;
        }
    }


    IEnumerator DownBind()
    {
        // The request carries only the user id. FilterPostString's result supplies the URL ([0])
        // and the data ([1]) that CheckForMissingURL sends.
        string postString = "userid=" + PlayerConfig.UserID;

        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiFightApi + "/opponent", postString,false);
        string requsetText = string.Empty;

        // The callback stores the response body, which is read after the yield returns.
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], delegate(string value)
        {
            requsetText = value;
        }, HttpParame[1]));

        Debug.Log("ladder data>>>>>>>>" + requsetText);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "DownBind");
        // A null parse result ends the coroutine without calling Bind, so the screen keeps its
        // previous content.
        if (getBackJson == null) yield break;

        if (getBackJson.ContainsKey("team"))
        {
            // AllOpponent is cleared only when the reply contains "team"; without that key the old
            // list stays.
            AllOpponent.Clear();
            foreach (JSONValue teamJson in getBackJson.GetArray("team"))
            {
                PlayerStruct.ShipFightOpponent op = new PlayerStruct.ShipFightOpponent();

                // Each team entry is [id, ship, name, level, pets], and each pet entry holds four
                // strings.
                JSONArray teamArray = JSONArray.Parse(teamJson.ToString());
                op.opponentId = teamArray[0].Str;
                op.opponentShip = teamArray[1].Str;
                op.opponentName = teamArray[2].Str;
                op.opponentlevel = teamArray[3].Str;

                List<string[]> opp = new List<string[]>();
                // When element 4 is not an array, opponentTeam ends up as an empty list, so
                // Shipclick draws no opponent icons.
                if(teamArray[4].Array != null)
                {
                    op.opponentTeam = new List<string[]>();

                    foreach (JSONValue subTeam in teamArray[4].Array)
                    {
                        JSONArray subTeamArray = JSONArray.Parse(subTeam.ToString());

                        string[] opps = new string[4];
                        opps[0] = subTeamArray[0].Str;
                        opps[1] = subTeamArray[1].Str;
                        opps[2] = subTeamArray[2].Str;
                        opps[3] = subTeamArray[3].Str;
                        opp.Add(opps);
                    }
                }

                op.opponentTeam = opp;
                AllOpponent.Add(op);
                
            }
        }

        if (getBackJson.ContainsKey("history"))
        {
            // Replaces the shared history list that Bind formats. Each entry is [name, type, over,
            // time].
            UIClass.fightNote.Clear();
            foreach (JSONValue historyJson in getBackJson.GetArray("history"))
            {
                JSONArray teamArray = JSONArray.Parse(historyJson.ToString());
                PlayerStruct.ShipFightNote fNote = new PlayerStruct.ShipFightNote();
                fNote.fightName = teamArray[0].Str;
                fNote.fightType = teamArray[1].Str;
                fNote.fightOver = teamArray[2].Str;
                fNote.fightTime = teamArray[3].Str;
                UIClass.fightNote.Add(fNote);
            }
        }

        if (getBackJson.ContainsKey("scores"))
        {
            // Element 0 is the player's score and element 1 is the opponent's. A bar's width
            // equals the score capped at 200: 150 gives 150 and 350 gives 200.
            JSONArray teamArray = getBackJson["scores"].Array;
            MyRank.text = teamArray[0].Str;
            OpponentRank.text = teamArray[1].Str;

            if (int.Parse(teamArray[0].Str) >= 200)
            {
                HpValue[0].width = 200;
            }
            else
            {
                HpValue[0].width = int.Parse(teamArray[0].Str);
            }

            if (int.Parse(teamArray[1].Str) >= 200)
            {
                HpValue[1].width = 200;
            }
            else
            {
                HpValue[1].width = int.Parse(teamArray[1].Str);
            }
        }

        // Bind runs even when some keys are missing, using whatever the lists currently hold.
        Bind();
    }

    IEnumerator FightTest()
    {

        // Needs ChooseOpponent from Shipclick and ChooseShip from ShipcBtnEvent; both are sent as
        // plain form values.
        string postString = "userid=" + PlayerConfig.UserID + "&opponentid=" + ChooseOpponent.opponentId + "&warshipid=" + ChooseShip + "&opponentwarship=" + ChooseOpponent.opponentShip;


        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiFightApi + "/battle", postString,false);
        string requsetText = string.Empty;

        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], delegate(string value)
        {
            requsetText = value;
        }, HttpParame[1]));

        // A null result stops here, so the scene does not change.
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "FightTest");
        if (getBackJson == null) yield break;

        // Stores the returned warship parts under ChooseShip and loads the opponent's pets, refit
        // parts, warship parts and tec list. All of this lands in static state before the Fight
        // scene loads.
        LoadData.InitWarshipFightTeamPropertyList(ChooseShip, getBackJson.GetArray("warship_parts"));
        LoadData.LoadPlayer2Info(getBackJson.GetArray("pet_list"), getBackJson.GetObject("refit_parts"), getBackJson.GetArray("opponent_warship_parts"), getBackJson.GetArray("tec_list"));
        UIClass.GameMethod = SystemStruct.GameMethod.Pve;

        // The "aid" value is parsed into PVE.pveID, and the game method is set to Pve before the
        // scene switch.
        PVE.pveID = int.Parse(getBackJson.GetString("aid"));

        Application.LoadLevel("Fight");

     }

}

/*
 * Each board button supplies its GameObject name as the request key and its position as a numeric
 * type. A coroutine posts the key, waits for the reply, clears the grid and creates one
 * TopShowItem row per list entry. The first row's pet is reused for the header, and the player's
 * own entry is written into PlayerConfig before MyItem is bound. TopShowItem turns a placing into
 * number sprites.
 */
using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;

/// <summary>
/// The leaderboard (bundle asset PaiHangBangPanel, the Main city's btnTopShow): the ladder's
/// boards, one a button named by its key (top_score, top_streak, top_win; AllPaiHangBangItems
/// types 2 to 4). A board asks /pvp/rank for its rows, binds them (TopShowItem) placing from 1, its
/// first player into FirstPlayer and the player's own row (PlayerConfig.MyPaiHangInfo) into MyItem.
/// </summary>
public class TopShow : MonoBehaviour
{
    /// <summary>
    /// Order matters: ChangeBoard derives type from a button's index here plus 2, so the first
    /// button is type 2, the second 3 and the third 4.
    /// </summary>
    public UIEventListener[] BoardBtn;
    public GameObject Grid;
    public TopShowPlayerMassage FirstPlayer;
    public AllPaiHangBangItems MyItem;

    /// <summary>
    /// Written by ChangeBoard and read later by the LoadBoard coroutine, so both describe the board
    /// most recently chosen.
    /// </summary>
    string key;
    int type;

    void Start()
    {
        foreach (UIEventListener btn in BoardBtn)
        {
            btn.onClick = ChangeBoard;
        }
        // Shows the first board on open. BoardBtn needs at least one entry or this index throws.
        ChangeBoard(BoardBtn[0].gameObject);
    }

    void ChangeBoard(GameObject go)
    {
        key = go.name;
        type = System.Array.IndexOf(BoardBtn, go.GetComponent<UIEventListener>()) + 2;
        StartCoroutine("LoadBoard");
    }

    IEnumerator LoadBoard()
    {
        string postString = "userid=" + PlayerConfig.UserID + "&act=" + key;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.PvpApi + "/rank", postString, false);
        string requsetText = string.Empty;
        // Pauses until the request completes. The lambda stores the reply text in requsetText
        // before control returns here.
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1], true));
        JSONObject json = HttpClass.WebReturnDelegate(requsetText, this, "LoadBoard");
        // On a null result the coroutine ends before touching the grid, so rows of the previously
        // shown board stay on screen.
        if (json == null)
            yield break;
        // Destroy takes effect only at the end of the frame, so childCount and GetChild(j) stay
        // stable while this loop walks every old row.
        for (int j = 0; j < Grid.transform.childCount; j++)
        {
            Destroy(Grid.transform.GetChild(j).gameObject);
        }
        JSONArray list = json.GetArray("list");
        for (int i = 0; i < list.Length; i++)
        {
            SystemStruct.PvpRank pr = new SystemStruct.PvpRank();
            pr.nickname = list[i].Array[0].Str;
            pr.value = list[i].Array[1].Str;
            pr.captainPetID = list[i].Array[2].Str;
            pr.level = list[i].Array[3].Str;
            pr.rate = list[i].Array[4].Str;
            pr.score = list[i].Array[5].Str;
            GameObject row = NGUITools.AddChild(Grid, NetworkResources.GetInstance().UIBundle.LoadAsset("TopShowItem") as GameObject);
            // Rows stack downward 100 units apart, so row 0 sits at y 0 and row 3 at y -300.
            row.transform.localPosition = new Vector3(0, -100 * i, 0);
            row.GetComponent<TopShowItem>().Bind(pr, i + 1, key);
            // The first row also fills the header, reusing the Pet that Bind just built for that
            // row's icon.
            if (i == 0)
                BindFirst(pr, row.GetComponent<TopShowItem>().captainpeticon.Pet);
        }
        JSONArray my = json.GetArray("my");
        PlayerConfig.MyPaiHangInfo.Name = my[0].Str;
        PlayerConfig.MyPaiHangInfo.LeaderPetId = my[1].Str;
        PlayerConfig.MyPaiHangInfo.LeaderLevel = my[2].Str;
        PlayerConfig.MyPaiHangInfo.PvpJiFen = my[3].Str;
        PlayerConfig.MyPaiHangInfo.PvpLiansheng = my[4].Str;
        PlayerConfig.MyPaiHangInfo.PvpWinTimes = my[5].Str;
        PlayerConfig.MyPaiHangInfo.PvpShenglV = my[6].Str;
        // Types 2 to 4 map to slots 1 to 3 of MyAllPaiHangList. my_rank must be a numeric string;
        // otherwise int.Parse throws and MyItem is not bound.
        PlayerConfig.MyAllPaiHangList[type - 1] = int.Parse(json["my_rank"].Str);
        MyItem.IsYourself = true;
        MyItem.Bind(PlayerConfig.MyPaiHangInfo, PlayerConfig.MyAllPaiHangList[type - 1], type);
    }

    void BindFirst(SystemStruct.PvpRank pr, PlayerStruct.Pet pet)
    {
        FirstPlayer.player_name.text = pr.nickname;
        FirstPlayer.player_itemchange.text = pr.value;
        FirstPlayer.player_jifen.text = pr.score;
        FirstPlayer.player_shenglv.text = pr.rate + "%";
        // score, parsed to int, chooses the ladder level. Its level goes into the badge sprite
        // name and its name into the label.
        SystemStruct.PvpLevel pl = UIClass.GetCurrentLadderLevel(int.Parse(pr.score));
        FirstPlayer.tubiao.spriteName = "009_duanwei" + pl.level;
        FirstPlayer.duanwei.text = pl.name;
        FirstPlayer.playericon.Pet = pet;
        FirstPlayer.playericon.SetPetInfo();
    }
}

public class TopShowItem:MonoBehaviour
{
    public UISprite number;
    public UISprite number1;
    public UISprite number2;

    public UILabel lblUserName;
    public UILabel lblrate;
    public UILabel lblscore;

    public UILabel lblValue;

    public SystemStruct.PvpRank pvprank;

    public UIPetIcon captainpeticon;

    public GameObject pvpIcon;
    public UILabel pvpTitle;
	void Start () 
    {
	}
    public void Bind(SystemStruct.PvpRank pr,int mingci,string key)
    { 
        pvprank = pr;
        // Only the captain id and level come from the row; AutoPetID and Exp are fixed to "0" for
        // this display-only pet.
        PlayerStruct.Pet pet = new PlayerStruct.Pet();
        pet.AutoPetID = "0";
        pet.PetID = pr.captainPetID;
        pet.Level = pr.level;
        pet.Exp = "0";
        captainpeticon.Pet = pet;
        captainpeticon.SetPetInfo();

        lblUserName.text = pr.nickname;
        lblscore.text = pr.score;
        lblrate.text = pr.rate+"%";
        // The score board shows a ladder badge and title in place of the value label. The other
        // boards show pr.value as text.
        if (key == "top_score")
        {
            NGUITools.SetActive(lblValue.gameObject, false);
            NGUITools.SetActive(pvpIcon, true);
            NGUITools.SetActive(pvpTitle.gameObject, true);
            SystemStruct.PvpLevel pl = UIClass.GetCurrentLadderLevel(int.Parse(pr.score));
            pvpIcon.GetComponent<UISprite>().spriteName = "009_duanwei" + pl.level;
            pvpIcon.GetComponent<UISprite>().MakePixelPerfect();
            // The 0.4 scale is applied after MakePixelPerfect has sized the sprite.
            pvpIcon.transform.localScale = new Vector3(0.4f, 0.4f, 1.0f);
            pvpTitle.text = pl.name;
 
        }
        else
        {
            NGUITools.SetActive(lblValue.gameObject, true);
            NGUITools.SetActive(pvpIcon, false);
            NGUITools.SetActive(pvpTitle.gameObject, false);
            lblValue.text = pr.value;
        }
        GetNoSpName(mingci);
    }

    /// <summary>
    /// Places 1 to 3 get their own sprites on number. Places 4 to 9 use "009_shuzi_" plus place+10,
    /// so place 5 gives "009_shuzi_15". From 10 up, number is hidden and two digit sprites show,
    /// tens on number1 and units on number2, each digit+10, with "009_shuzi_20" for a zero units
    /// digit. Place 27 gives 12 and 17; place 30 gives 13 and 20.
    /// </summary>
    void GetNoSpName(int mingci)
    {
        NGUITools.SetActive(number.gameObject, true);
        NGUITools.SetActive(number1.gameObject, false);
        NGUITools.SetActive(number2.gameObject, false);
        if (mingci == 1)
        {
            number.spriteName = "009_wenzi18";
        }
        else if (mingci == 2)
        {
            number.spriteName = "009_wenzi17";
        }
        else if (mingci == 3)
        {
            number.spriteName = "009_wenzi16";
        }
        else if (mingci > 9)
        {
            NGUITools.SetActive(number.gameObject, false);
            NGUITools.SetActive(number1.gameObject, true);
            NGUITools.SetActive(number2.gameObject, true);
            string temp1 = string.Empty;
            string temp2 = string.Empty;
            if (mingci / 10 == 0)
            {
                temp1 = "009_shuzi_20";
            }
            else
            {
                temp1 = "009_shuzi_" + (mingci / 10 + 10);
            }
            if (mingci % 10 == 0)
            {
                temp2 = "009_shuzi_20";
            }
            else
            {
                temp2 = "009_shuzi_" + (mingci % 10 + 10);
            }
            number1.spriteName = temp1;
            number1.MakePixelPerfect();
            number2.spriteName = temp2;
            number2.MakePixelPerfect();
        }
        else
        {
            number.spriteName = "009_shuzi_" + (mingci + 10);
            number.MakePixelPerfect();
        }
    }
}
//排行第一的玩家信息
public class TopShowPlayerMassage : MonoBehaviour
{
    public UILabel player_name;
    public UILabel player_itemchange;
    public UILabel player_jifen;
    public UILabel player_shenglv;
    public UISprite tubiao;
    public UILabel duanwei;
    public ChangeLanguageTypeSp01 mingci;
    public UISprite mingci1;
    public UISprite mingci2;
    public UIPetIcon playericon;
	void Start () {
        playericon.ClearStateAndLock = true;
	}
}

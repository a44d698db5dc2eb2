/*
 * Fills one row of the guild battle screens, either a battle record, a ranking line or a join
 * entry, depending on which Change method the caller runs. Start hides every note panel and, 0.2
 * seconds later, shows only the one at ShowNotePOS. The join button posts an entry request, but
 * only for managers while the war status is "1", and it locks itself once the server accepts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class TeamFightNoteItems : MonoBehaviour
{
    
	public GameObject[] FightNoteShow;
	/// <summary>
	/// Index into FightNoteShow of the panel that ShowNote activates; it must be in range.
	/// </summary>
	public int ShowNotePOS;
    public int FightState;
    public GameObject FightJoinBtn;
    public UISprite FightBtn;
	public UILabel JoinTeamNum;
    public UILabel JoinTeamName;
    public UILabel JoinTeamLv;
    public UISprite JoinTeamIcon;


    public bool FightResult;
    public UISprite FightResultSp;
    public GameObject Award;
    public UILabel Note_title;



    public int iRanking;
    public GameObject[] RankNum;
    public UISprite RankTeamIcon;
    public UILabel RankTeamNum;
    public UILabel RankTeamLV;
    public UILabel RankTeamName;
    public UILabel RankTeamBeAttacked;
    public UILabel RankTeamAttack;
    private int _state;
    public PlayerStruct.ListBangInfo Info;


    void Start()
    {
			UIEventListener.Get (FightJoinBtn).onClick = JoinClick;
		    for (int i = 0; i < FightNoteShow.Length; i++) 
			{
				FightNoteShow[i].SetActive(false);
			}
	     Invoke ("ShowNote", 0.2f);
    }

    void Update()
    {
            
    }

	public void ChangeNote(PlayerStruct.GongHuiFightNote Gonghuibang)
	{
        // The seconds reduce to their largest unit: 90000 gives 1 day, 7500 gives 2 hours, and
        // under a minute still reads as 1 minute.
        int seconds = int.Parse(Gonghuibang.NoteFightTime);
        string timeText = "";
        int day = seconds / 86400;
        string dayString = day.ToString();
        int hour = (seconds - (day * 86400)) / 3600;
        string hourString = hour.ToString();
        // Total minutes, shown only when day and hour are both 0, so the value there is below 60.
        int minutes = (seconds / 60);
        string minutesString = minutes.ToString();
        if (day > 0) { timeText = dayString + "天"; }
        else
        {
            if (hour > 0) { timeText = hourString + "小时"; }
            else
            {
                if (minutes > 0) { timeText = minutesString + "分钟"; }
                else { timeText = "1分钟"; }
            }
        }
		// Result codes below 2 take the award branch; 2 and above take the other branch.
		if(int.Parse(Gonghuibang.NoteFightResult) < 2)
		{
			FightResult = true;
		}
		else
		{
			FightResult = false;
		}

        if (FightResult)
        {
            Award.SetActive(true);
            FightResultSp.spriteName = "009_qizhi2";
            Note_title.text = string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][49], timeText, Gonghuibang.NoteFightGonghiuName, Gonghuibang.NoteFightGonghiuLevel);
            // Two reward icons are placed 133 units apart at x = 90 and x = 223 under Award.
            for (int j = 0; j < 2; j++)
            {
                GameObject item_obj = NetworkResources.GetInstance().UIBundle.LoadAsset("Bonus") as GameObject;
                GameObject o = NGUITools.AddChild(Award, item_obj);
                o.transform.localPosition = new Vector3(90 + j * 133, 7, 0);
                o.transform.localScale = Vector3.one * 0.8f;
                o.GetComponent<UISprite>().spriteName = "60001";
                o.transform.GetChild(0).GetComponent<UILabel>().text = "x 1200";
            }
        }
        else
        {
			Award.SetActive(false);
			Note_title.text = string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][50], timeText, Gonghuibang.NoteFightGonghiuName, Gonghuibang.NoteFightGonghiuLevel);
            FightResultSp.spriteName = "009_qizhi1";
        }
	}

    void JoinClick(GameObject go)
    {
        // Only a member with Is_manage "1" may join, and others get an alert; when the war status
        // is not "1", the tap does nothing.
        if (UIClass.Is_manage != "1")
        {
            AlertController.ErrorBtn(ChineseConfig.GongHuiLbl[UIClass.LanguangType][45], null);
            return;
        }
        if (UIClass.War_status == "1")
        {
            StartCoroutine("FightJoin");
        }
	}

	public void ChangeRank(PlayerStruct.GongHuiFightRank Gonghuibang)
	{
        for (int i = 0; i < RankNum.Length; i++) { RankNum[i].SetActive(false); }

        // Ranks below 4 use one sprite whose name ends with 9 minus the rank, so rank 1 gives
        // 009_wenzi18.
        if (iRanking < 4) 
        {
            RankNum[0].SetActive(true);
            RankNum[0].GetComponent<UISprite>().spriteName = "009_wenzi1" + (9 - iRanking).ToString();
            RankNum[0].GetComponent<UISprite>().MakePixelPerfect();
        }
        else if (iRanking < 10) 
        {
            // Ranks 4 to 9 use one digit sprite numbered 10 plus the rank: rank 5 gives
            // 009_shuzi_15.
            RankNum[1].SetActive(true);
            RankNum[1].GetComponent<UISprite>().spriteName = "009_shuzi_1" + iRanking.ToString();
            RankNum[1].GetComponent<UISprite>().MakePixelPerfect();
        }
        else if (iRanking < 100) 
        {
            // RankNum[1] shows the ones digit and RankNum[2] the tens digit, each as sprite 10
            // plus the digit, so rank 37 gives 009_shuzi_17 and 009_shuzi_13.
            int gewei = iRanking % 10;
            int shiwei = iRanking / 10;

            string temp = iRanking.ToString();

            RankNum[1].SetActive(true);
            RankNum[2].SetActive(true);
            RankNum[1].GetComponent<UISprite>().spriteName = "009_shuzi_" + (10 + gewei).ToString();
            // A zero ones digit uses sprite 20 instead of 10, so rank 40 shows 009_shuzi_20 and
            // 009_shuzi_14.
            if (gewei == 0) { RankNum[1].GetComponent<UISprite>().spriteName = "009_shuzi_20"; }
            RankNum[1].GetComponent<UISprite>().MakePixelPerfect();

            RankNum[2].GetComponent<UISprite>().spriteName = "009_shuzi_" + (10 + shiwei).ToString();
            RankNum[2].GetComponent<UISprite>().MakePixelPerfect();
        }
        // Ranks of 100 and above leave every rank sprite hidden; the text fields below are filled
        // for all ranks.
        RankTeamName.text = Gonghuibang.RankTeamName;
        RankTeamNum.text = Gonghuibang.RankTeamNum + ChineseConfig.GongHuiLbl[UIClass.LanguangType][35];
        RankTeamLV.text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][34] + Gonghuibang.RankTeamLevel;
        RankTeamAttack.text = Gonghuibang.RankAttack;
        RankTeamBeAttacked.text = Gonghuibang.RankBeAttacked;
        // The icon number is padded to two digits, so "7" gives huizhang007.
        RankTeamIcon.spriteName = "huizhang0" + int.Parse(Gonghuibang.RankTeamIcon).ToString("D2");

	}

	public void ChangeJoin(PlayerStruct.GongHuiFightJoin Gonghuibang)
	{
        // A missing state or "1" shows the same sprite FightJoin sets after a successful entry and
        // blocks taps; any other value allows joining.
        if (Gonghuibang.JoinFightState == null || Gonghuibang.JoinFightState == "1")
        {
            FightJoinBtn.GetComponent<BoxCollider>().enabled = false;
            FightBtn.spriteName = "014_wenzi47";
        }
        else
        {
            FightBtn.spriteName = "014_wenzi46";
            FightJoinBtn.GetComponent<BoxCollider>().enabled = true;
        }
        FightBtn.MakePixelPerfect();


        _state = FightState;
        string icon = Gonghuibang.JoinIcon;
        // Values longer than two characters are used directly as sprite names; shorter ones are
        // numbers padded to two digits, so "5" gives huizhang005.
        if (icon.Length > 2) { JoinTeamIcon.spriteName = icon; }
        else
        {
            if (int.Parse(Gonghuibang.JoinIcon) < 10) { icon = "0" + icon; }
            JoinTeamIcon.spriteName = "huizhang0" + icon;
        }

        JoinTeamLv.text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][34] + Gonghuibang.JoinLevel;
        JoinTeamName.text = Gonghuibang.JoinName;
        JoinTeamNum.text = Gonghuibang.JoinTeamNum + ChineseConfig.GongHuiLbl[UIClass.LanguangType][35];

	}

	void ShowNote()
	{
		FightNoteShow [ShowNotePOS].SetActive (true);
	}

	IEnumerator FightJoin()
    {
		// Taps are blocked while the request runs, so one tap sends one entry.
		FightJoinBtn.GetComponent<BoxCollider> ().enabled = false; 
        string postString = "userid=" + PlayerConfig.UserID;
		Debug.Log("solberix>>>>>>>>>>>>" + postString);
		string[] HttpParame = HttpClass.FilterPostString (BasicConfig.GongHuiFightApi + "/entry", postString, false);
		Debug.Log("SOLBERIX"+HttpParame[0]+"/"+HttpParame[1]);

		string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => { requsetText = value; }, HttpParame[1]));
		Debug.Log("ladder data >>>>>>>>> " + requsetText);
        // The button is re-enabled before the reply is parsed, so a failed or rejected reply
        // leaves it usable.
        FightJoinBtn.GetComponent<BoxCollider> ().enabled = true;
		JSONObject getBackJson = HttpClass.WebReturnDelegate (requsetText, this, "FightJoin");
		if (getBackJson == null) { yield break; } 
		// Error "0" means success: the button locks and the shared config records Self_Join "1".
		if(getBackJson["error"].Str == "0")
		{
			FightBtn.spriteName = "014_wenzi47";
            FightBtn.MakePixelPerfect();
			FightJoinBtn.GetComponent<BoxCollider> ().enabled = false;
			PlayerConfig.GonghuiFight.Self_Join = "1";
		}
    }
}

/*
 * Shows one GongHui entry in a join list and, when allowed, sends a join application. Bind builds
 * the badge sprite name and shows the member count against a MemberLimit looked up by GongHui
 * level. It then picks one of three IsCanJoin sprites. Only the joinable case wires the button to
 * SureJoin, which starts ApplyJoinClub to post to the apply endpoint. The reply either marks the
 * row or has GongHuiMainControlls reset.
 */
using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;

public class JoinGongHuiItems : MonoBehaviour {

    public PlayerStruct.GongHui GongHuiMe;
    public UISprite GHIcon;
    public UILabel GHName;
    public UILabel GHLevel;
    public UILabel GHMember;
    public UILabel CanJoinLimit;
    public UIEventListener Btn_Shengqing;
    public UILabel GHTiaoJian;
    public ChangeLanguageTypeSp01 IsCanJoin;

    void Start () {

        
        Bind();

	}

    void Bind()
    {
        CanJoinLimit.text = string.Format(ChineseConfig.GongHuiLbl[UIClass.LanguangType][16], GongHuiMe.join_level_limit);
        // Pads the badge number to three digits in the sprite name: 7 gives huizhang007, 42 gives
        // huizhang042, and 123 stays huizhang123.
        int BadgeNum = int.Parse(GongHuiMe.GongHuiBadge);
        if (BadgeNum < 10)
        {
            GHIcon.spriteName = "huizhang00" + GongHuiMe.GongHuiBadge;
        }
        else if (BadgeNum < 100)
        {
            GHIcon.spriteName = "huizhang0" + GongHuiMe.GongHuiBadge;
        }
        else
        {
            GHIcon.spriteName = "huizhang" + GongHuiMe.GongHuiBadge; 
        }
        // The level string is the key into SystemConfig.GongHuiBasic; its MemberLimit is both
        // shown and used in the join check below.
        SystemStruct.GongHuiBasic GongHuiBasic = (SystemStruct.GongHuiBasic)SystemConfig.GongHuiBasic[GongHuiMe.GongHuiLevel];

        GHMember.text = GongHuiMe.GongHuiMember + "/" + GongHuiBasic.MemberLimit;

		GHLevel.text = GongHuiMe.GongHuiLevel;
		GHName.text = GongHuiMe.GongHuiName;

        if (GongHuiMe.IsApplyEver == "1")
        {
            IsCanJoin.UispName = "014_wenzi19";
        }
        else
        {
            // Joining needs the player's level to be at least join_level_limit and room left. With
            // MemberLimit 30, a GongHui at 29 members passes, and at 30 it does not.
            if (int.Parse(PlayerConfig.UserBasic.user_level) >= int.Parse(GongHuiMe.join_level_limit) && int.Parse(GongHuiMe.GongHuiMember) < int.Parse(GongHuiBasic.MemberLimit))
            {
                Btn_Shengqing.onClick = SureJoin;
                IsCanJoin.UispName = "014_wenzi20";
            }
            else
            {
                IsCanJoin.UispName = "014_wenzi21";
                // No click handler is attached in this branch, so only the sprites change.
                Btn_Shengqing.GetComponent<UISprite>().spriteName = "004_anniu26"; 
            }
        }
        
    }
    void SureJoin(GameObject go)
    {
        StartCoroutine("ApplyJoinClub");
    }
    IEnumerator ApplyJoinClub()
    {
        
        string postString = "userid=" + PlayerConfig.UserID + "&unionid=" + GongHuiMe.GongHuiId;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.GongHuiApi + "/apply", postString, false);
        
        string requsetText = string.Empty;

        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => { requsetText = value; },
            HttpParame[1], true));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "ApplyJoinClub");

        if (getBackJson == null)
            yield break;
        // With auto_join "0", the row shows the same sprite as an IsApplyEver row, and the
        // button's collider is turned off so it cannot be clicked again.
        if (getBackJson["auto_join"].Str == "0")
        {
            IsCanJoin.transform.GetChild(0).GetComponent<UISprite>().spriteName = "014_wenzi19";
            Btn_Shengqing.GetComponent<Collider>().enabled = false;
        }
        else
        {
            // Any other auto_join value has the main GongHui view reset.
            GongHuiMainControlls.Instance.ReSetClub();
        }
        
    }

    
}

using UnityEngine;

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
    /// <summary>
    /// Fills one leaderboard row. mingci is the 1-based placing; key "top_score" shows the ladder
    /// tier icon and name in place of the value label.
    /// </summary>
    public void Bind(SystemStruct.PvpRank pr,int mingci,string key)
    { 
        pvprank = pr;
        PlayerStruct.Pet pet = new PlayerStruct.Pet();
        // The icon is built from the rank row alone, so the auto ID and exp are fixed at "0"; only
        // the pet ID and level come from the server.
        pet.AutoPetID = "0";
        pet.PetID = pr.captainPetID;
        pet.Level = pr.level;
        pet.Exp = "0";
        captainpeticon.Pet = pet;
        captainpeticon.SetPetInfo();

        lblUserName.text = pr.nickname;
        lblscore.text = pr.score;
        lblrate.text = pr.rate+"%";
        if (key == "top_score")
        {
            NGUITools.SetActive(lblValue.gameObject, false);
            NGUITools.SetActive(pvpIcon, true);
            NGUITools.SetActive(pvpTitle.gameObject, true);
            // score must parse as an int here or int.Parse throws; the tier is looked up from the
            // score.
            SystemStruct.PvpLevel pl = UIClass.GetCurrentLadderLevel(int.Parse(pr.score));
            pvpIcon.GetComponent<UISprite>().spriteName = "009_duanwei" + pl.level;
            pvpIcon.GetComponent<UISprite>().MakePixelPerfect();
            // MakePixelPerfect resets the scale to the sprite's native size, so the shrink to 0.4
            // must come after it.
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
    /// Placings 1 to 3 use their own sprites, 4 to 9 one digit sprite, and 10 and above two digit
    /// sprites. Digit d maps to "009_shuzi_" + (d + 10), and zero maps to "009_shuzi_20".
    /// </summary>
    void GetNoSpName(int mingci)
    {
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
            // With mingci above 9 the tens digit is never 0, so this check never takes the first
            // path. For 37 the tens gives "009_shuzi_13".
            if (mingci / 10 == 0)
            {
                temp1 = "009_shuzi_20";
            }
            else
            {
                temp1 = "009_shuzi_" + (mingci / 10 + 10);
            }
            // For 40 the ones digit is 0, giving "009_shuzi_20". For 37 it gives "009_shuzi_17".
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
            // Zero or negative placings also land here and form names below "009_shuzi_11".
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
        // The icon is on this same object, so GetComponent returns the playericon field's own
        // component.
        playericon.GetComponent<UIPetIcon>().ClearStateAndLock = true;
	}
}

/*
 * Fills one row of a member list from the GongHuiMember record, which must be set before Start
 * because Bind reads it only once there. It shows the leader pet icon, name, Zhandouli and VIP
 * labels, turns LoadTime into one whole unit, and shows the IsMessage marker when flagged.
 */
using UnityEngine;

public class GongHuiMemBerControlls : MonoBehaviour {

    public UIPetIcon Peticon;
    public UILabel   Viplevel;
    public UILabel NickName;
    public UILabel Zhandouli;
    public UILabel LoadTime;
    public UISprite Bg;
    public UIEventListener Btn_GiveMess;
    public GameObject IsMessage;
    public PlayerStruct.GongHuiMember GongHuiMember;

	// Use this for initialization
	void Start () {

        Bind();

	}

    private void Bind()
    {
        IsMessage.GetComponent<UILabel>().text = ChineseConfig.GongHuiLbl[UIClass.LanguangType][63];
        Peticon.Pet.Level = GongHuiMember.LeaderPetLevel;
        Peticon.Pet.PetID = GongHuiMember.LeaderPetId;
        Peticon.Pet.AutoPetID = "0";
        Peticon.SetPetInfo();
        // Turns off the icon's collider so the icon does not take clicks in this row.
        Peticon.GetComponent<Collider>().enabled = false;
        NickName.text = GongHuiMember.Name;
        Zhandouli.text = GongHuiMember.ZhandouLi;
        Viplevel.text = GongHuiMember.VipLevel;

        // LoadTime must be a whole-number string, read as seconds and shown in the largest unit
        // that fits, truncated by integer division: 5400 misses the first two branches and shows
        // 5400 / 3600 = 1.
        int TimeDD = int.Parse(GongHuiMember.LoadTime);

        if (TimeDD < 60)
        {
            LoadTime.text = string.Format(ChineseConfig.PveChangeEnemy[UIClass.LanguangType][7], TimeDD.ToString()) + ChineseConfig.GongHuiLbl[UIClass.LanguangType][21];
        }
        else if (TimeDD < 3600)
        {
            LoadTime.text = string.Format(ChineseConfig.PveChangeEnemy[UIClass.LanguangType][8], (TimeDD / (60)).ToString()) + ChineseConfig.GongHuiLbl[UIClass.LanguangType][21];
        }
        else if (TimeDD < 86400)
        {
            LoadTime.text = string.Format(ChineseConfig.PveChangeEnemy[UIClass.LanguangType][9], (TimeDD / (3600)).ToString()) + ChineseConfig.GongHuiLbl[UIClass.LanguangType][21];
        }
        else
        {
            LoadTime.text = string.Format(ChineseConfig.PveChangeEnemy[UIClass.LanguangType][10], (TimeDD / (86400)).ToString()) + ChineseConfig.GongHuiLbl[UIClass.LanguangType][21];
        }

        // Only "1" activates the marker; any other value leaves its active state unchanged.
        if (GongHuiMember.IsMessge == "1")
        {
            IsMessage.SetActive(true);
        }

    }
}

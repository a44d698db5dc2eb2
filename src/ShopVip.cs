/*
 * Shows the perks of one VIP level at a time and lets the player page between levels with the
 * previous and next buttons. Start takes the player's own VIP level, and InitVIP wires the
 * buttons. Every level change goes through RefreshBonusLabel, which reads that level's VIP row
 * from SystemConfig.VipTable and builds parallel lists of localized perk lines and icon names. It
 * then starts refreshList, which lays them out as pooled ShopVipItem rows. Rows are recycled
 * through itemPool rather than destroyed, and a half-second lockout keeps rapid clicks from
 * changing the level twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static SystemStruct;
using System.Text.RegularExpressions;

public class ShopVip : MonoBehaviour 
{
	public GameObject vip_lastBtn;
	public GameObject vip_nextBtn;
	public UILabel levelLabel;
	public GameObject itemParent;
    public ChangeLanguageTypeSp01 GuangGaoTu;
	/// <summary>
	/// The VIP level on screen. It indexes SystemConfig.VipTable directly and stays between
	/// minLevel and maxLevel only because RefreshButton hides the button that would leave that
	/// range.
	/// </summary>
	public int level;
    public UILabel NeedMoney;
	private int minLevel = 1;
	/// <summary>
	/// The highest level that has a row in VipTable, read once when the component is created.
	/// </summary>
	private int maxLevel = SystemConfig.VipTable.Count - 1;
	/// <summary>
	/// vipInfoList and VipIconName are parallel: entry i of one pairs with entry i of the other, so
	/// every Add to one is matched by an Add to the other.
	/// </summary>
	List<string> vipInfoList = new List<string>();
	List<string> VipIconName = new List<string>();

	private float initX = -60.0f;
	private float initY = 12.0f;
	private float hGap = 175.0f;
	private float vGap = 210.0f;
	private float xianVGap = 70.0f;
	/// <summary>
	/// Hidden rows wait in itemPool, and rows on screen are tracked in currentItemList so
	/// releaseToPool can return them.
	/// </summary>
	private List<GameObject> itemPool = new List<GameObject>();
	private List<GameObject> currentItemList = new List<GameObject>();
	private List<GameObject> xianPool = new List<GameObject>();
	private List<GameObject> xianList = new List<GameObject>();

    /// <summary>
    /// False for 0.5 s after a page change; CHangePress sets it back to true.
    /// </summary>
    private bool CanPress = true;

	void Start () 
	{
		// vip_level is stored as text. A player at level 0 is shown level 1, since browsing starts
		// at minLevel 1.
		level = int.Parse(PlayerConfig.UserBasic.vip_level);
		InitVIP();
        CanPress = true;
        RefreshButton();
	}

	private void InitVIP()
	{
		if(level == 0)
			level = 1;

		// Each call assigns onClick, so running InitVIP again replaces the handlers instead of
		// adding more.
		UIEventListener.Get(vip_lastBtn).onClick = lastVip;
		UIEventListener.Get(vip_nextBtn).onClick = nextVip;
		RefreshBonusLabel();
	}

	public void RefreshBonusLabel()
	{
        // The scroll view returns to its start position so the new list is seen from its
        // beginning.
        itemParent.GetComponent<UIScrollView>().ResetPosition();
        RefreshButton();
		levelLabel.text = level.ToString();
        GuangGaoTu.UispName = "VIP" + level.ToString();
        if (GuangGaoTu.transform.childCount != 0)
        {
            GuangGaoTu.transform.GetChild(0).GetComponent<UISprite>().spriteName = "VIP" + level.ToString();
        }
		// Items shown for the previous level go back to the pool before the perk lists are
		// rebuilt, so no old row stays visible; a list still being added stops first.
		StopAllCoroutines();
		releaseToPool();
		vipInfoList.Clear();
		VipIconName.Clear();

		VIP tmpVip = (VIP)SystemConfig.VipTable[level];
        int count = int.Parse(tmpVip.rmb_cost);
        // The cost line uses format entry 14. Entry 10 of the same set is the text put in wherever
        // a limit is unlimited.
        NeedMoney.text = string.Format(ChineseConfig.VipDesc[UIClass.LanguangType][14],count.ToString());
		vipInfoList.Add(string.Format(ChineseConfig.VipDesc[UIClass.LanguangType][0], tmpVip.buy_arena_times));
		VipIconName.Add(ChineseConfig.VipIcon[11]);

		// A count of exactly "-1" is shown with the unlimited text (entry 10) instead of the
		// number.
		vipInfoList.Add(string.Format(ChineseConfig.VipDesc[UIClass.LanguangType][1], tmpVip.buy_coin_times == "-1" ? ChineseConfig.VipDesc[UIClass.LanguangType][10] : tmpVip.buy_coin_times));
		VipIconName.Add(ChineseConfig.VipIcon[10]);

		vipInfoList.Add(string.Format(ChineseConfig.VipDesc[UIClass.LanguangType][2], tmpVip.buy_energy_times == "-1" ? ChineseConfig.VipDesc[UIClass.LanguangType][10] : tmpVip.buy_energy_times));
		VipIconName.Add(ChineseConfig.VipIcon[6]);

        // Raids treat any negative count as unlimited, while the coin and energy rows compare only
        // the exact string "-1".
        if (int.Parse(tmpVip.stage_raids_times) < 0)
        {
            vipInfoList.Add(string.Format(ChineseConfig.VipDesc[UIClass.LanguangType][3], ChineseConfig.VipDesc[UIClass.LanguangType][10]));
            VipIconName.Add(ChineseConfig.VipIcon[5]);
        }
        else
        {
            vipInfoList.Add(string.Format(ChineseConfig.VipDesc[UIClass.LanguangType][3], tmpVip.stage_raids_times));
            VipIconName.Add(ChineseConfig.VipIcon[5]);
        }	

		// Bonus fractions become percentages, e.g. "0.15" becomes 15: "G7" prints a float to seven
		// digits, as the runtime the code was written for did (.NET prints 15.000001 otherwise).
		vipInfoList.Add(string.Format(ChineseConfig.VipDesc[UIClass.LanguangType][4], (float.Parse(tmpVip.stage_exp_get_addition) * 100.0f).ToString("G7")));
		VipIconName.Add(ChineseConfig.VipIcon[2]);

		vipInfoList.Add(string.Format(ChineseConfig.VipDesc[UIClass.LanguangType][5], (float.Parse(tmpVip.stage_coin_get_addition) * 100.0f).ToString("G7")));
		VipIconName.Add(ChineseConfig.VipIcon[3]);

		vipInfoList.Add(string.Format(ChineseConfig.VipDesc[UIClass.LanguangType][6], tmpVip.black_market_level));
		VipIconName.Add(ChineseConfig.VipIcon[0]);


        // The warship row appears only when more than one warship is allowed, so a level with 1
        // shows no row for it.
        if (int.Parse(tmpVip.warship_number) > 1)
        {
            vipInfoList.Add(string.Format(ChineseConfig.VipDesc[UIClass.LanguangType][7], tmpVip.warship_number));
            VipIconName.Add(ChineseConfig.VipIcon[8]); 
        }

		vipInfoList.Add(string.Format(ChineseConfig.VipDesc[UIClass.LanguangType][8], (float.Parse(tmpVip.pet_level_up_exp_addition) * 100.0f).ToString("G7")));
		VipIconName.Add(ChineseConfig.VipIcon[1]);

        // Optional rows (warships, award tools, lottery tickets) move every later row up one slot,
        // because positions come from list order.
        if (tmpVip.vip_award_tools != string.Empty)
        {
            vipInfoList.Add(string.Format(ChineseConfig.VipDesc[UIClass.LanguangType][12], tmpVip.vip_award_tools));
            VipIconName.Add(ChineseConfig.VipIcon[7]);
        }

		vipInfoList.Add(string.Format(ChineseConfig.VipDesc[UIClass.LanguangType][11], tmpVip.black_refresh_times));
		VipIconName.Add(ChineseConfig.VipIcon[9]);

        // The lottery row is added only when free_lottery_tickets contains a character other than
        // a digit.
        Regex r = new Regex("^[0-9]*$");
        if (!r.IsMatch(tmpVip.free_lottery_tickets))
        {
            vipInfoList.Add(string.Format(ChineseConfig.VipDesc[UIClass.LanguangType][13], tmpVip.free_lottery_tickets));
            VipIconName.Add(ChineseConfig.VipIcon[4]);
        }
		
		// Started by name so that StopAllCoroutines at the top of this method can halt a layout
		// still running for the previous level.
		StartCoroutine("refreshList");
	}

	/// <summary>
	/// Places one row per frame: each iteration takes a pooled item, fills it and yields. Rows
	/// stack in one column at x 105, 50 units apart, so row 0 sits at y 65 and row 2 at y -35.
	/// </summary>
	IEnumerator refreshList()
	{
		currentItemList.Clear();

		int count = vipInfoList.Count;
		for(int i = 0; i < count; i++)
		{
			int col = i % 3;
			int row = i / 3;
			string info = vipInfoList[i];
			GameObject item = getItemFromPool();
            item.transform.parent = itemParent.transform;
            item.transform.localScale = new Vector3(1, 1, 1);

			item.GetComponent<ShopVipItem>().setInfo(info, VipIconName[i]);
			item.SetActive(true);
            item.transform.localPosition = new Vector3(105, 65 - i * 50, 0);
			currentItemList.Add(item);
			yield return item;
		}
	}

	private void lastVip(GameObject o)
	{
		MusicCtrl.PlayEffect("button");
        // The click sound plays even while input is locked; only the level change is blocked.
        if (!CanPress)
            return;
        CanPress = false;
        this.Invoke("CHangePress", 0.5f);

		// There is no bound check here, because RefreshBonusLabel calls RefreshButton, which hides
		// the button for an edge level.
		level--;
		RefreshBonusLabel();
	}
	
	private void nextVip(GameObject o)
	{
		MusicCtrl.PlayEffect("button");
        if (!CanPress)
            return;
        CanPress = false;
        this.Invoke("CHangePress", 0.5f);

		level++;
		RefreshBonusLabel();
	}

	/// <summary>
	/// Hides the previous button at minLevel and the next button at maxLevel. If the two are equal,
	/// only the first branch runs and next stays visible.
	/// </summary>
	private void RefreshButton()
	{
		if(level == minLevel)
		{
			NGUITools.SetActive(vip_lastBtn, false);
			NGUITools.SetActive(vip_nextBtn, true);
		}
		else if(level == maxLevel)
		{
			NGUITools.SetActive(vip_nextBtn, false);
			NGUITools.SetActive(vip_lastBtn, true);
		}
		else
		{
			NGUITools.SetActive(vip_lastBtn, true);
			NGUITools.SetActive(vip_nextBtn, true);
		}
	}
	
	/// <summary>
	/// Reuses the item released most recently, if any, or else creates a new ShopVipItem object
	/// through UIClass.GenerateCurrentObj.
	/// </summary>
	GameObject getItemFromPool()
	{
		GameObject preEvolution;
		if(itemPool.Count > 0)
		{
			preEvolution = itemPool[itemPool.Count - 1];
			itemPool.RemoveAt(itemPool.Count - 1);
		}
		else
		{
			preEvolution = UIClass.GenerateCurrentObj("ShopVipItem", null);
		}
		return preEvolution;
	}
	
	/// <summary>
	/// Deactivates every shown row and moves it to itemPool, leaving currentItemList empty.
	/// </summary>
	void releaseToPool()
	{
		for(int i = 0; i < currentItemList.Count; i++)
		{
			currentItemList[i].SetActive(false);
			itemPool.Add(currentItemList[i]);
		}
		currentItemList.Clear();
	}

	GameObject getXianFromPool()
	{
		GameObject preEvolution;
		if(xianPool.Count > 0)
		{
			preEvolution = xianPool[xianPool.Count - 1];
			xianPool.RemoveAt(xianPool.Count - 1);
		}
		else
		{
			preEvolution = UIClass.GenerateCurrentObj("VipXian", null);
		}
		return preEvolution;
	}

    void CHangePress()
    {
        CanPress = true;
    }
}

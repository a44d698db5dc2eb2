/*
 * Shows one item from its ID. BindIcon looks up the resource type in SystemConfig.ResTable. Type
 * "1" fills a pet view from PetTable with computed HP and attack; other types get a plain icon
 * with name, description, star frame and count. Holding the button shows a tip: on press the tip
 * is moved under the UIParent-tagged object, shown and refreshed; on release it is hidden and
 * moved back under this item. needntTips skips that wiring in Start, while ResetPress always
 * applies it.
 */
using UnityEngine;


public class TipItem : MonoBehaviour {

	public UISprite spIcon;
	public UISprite spTipIcon;

	public UISprite spIconBG;

	public UILabel lblName;
	public UILabel lblDesc;

	public UIEventListener btnShowTip;
	public GameObject TipObj;

    public UILabel lblcount;

    public GameObject SuiPianTitle;

    public UILabel[] ChangeLbl;

    //显示宠物的弹窗
    public UIEventListener btnShowPetTip;
    public GameObject PetTipObj;
    public TipPetIconModel Icon;
    public TipPetIconModel TipIcon;
    public UILabel lblLDL;
    public UILabel lblHP;
    public UILabel lblAtk;
    public UILabel lblPetName;
    public bool needntTips = false;

	// Use this for initialization
	void Start () {
        if (!needntTips )
        {

            btnShowTip.onPress = ShowTip;
            btnShowPetTip.onPress = ShowPetTip;
        }

        for (int i = 0; i < ChangeLbl.Length; i++)
        {
            // Label i takes text entry i + 10; for three labels that is entries 10, 11 and 12, so
            // the language table must reach that far.
            ChangeLbl[i].text = ChineseConfig.GeNaKuLbl[UIClass.LanguangType][i + 10];
        }
        
	}

    public void ResetPress()
    {
        btnShowTip.onPress = ShowTip;
        btnShowPetTip.onPress = ShowPetTip;
    }

	//传递物品ID，进行物品信息显示
    public void BindIcon(string itemID, int count = 0)
    {
        Debug.Log(itemID);
        SystemStruct.ResourceType RT = (SystemStruct.ResourceType)SystemConfig.ResTable[itemID];
        // Type "10" also sets the frame of btnShowTip's first child by star, and only when a child
        // exists; the branch below still runs.
        if(RT.Type=="10")
            if(btnShowTip.transform.childCount!=0)
                btnShowTip.transform.GetChild(0).GetComponent<UISprite>().spriteName = "013_kuang" + RT.Star;
        // The pet branch hides the plain icon and its tip, shows both pet models and ignores
        // count.
        if (RT.Type == "1")
        {
            NGUITools.SetActive(spIcon.gameObject, false);
            NGUITools.SetActive(TipObj, false);
            NGUITools.SetActive(Icon.gameObject, true);
            lblcount.text = string.Empty;
            Icon.SetPetInfo(itemID);
            TipIcon.SetPetInfo(itemID);
            var pet = (SystemStruct.Pet)SystemConfig.PetTable[itemID];
            lblPetName.text = pet.pet_name;
            lblLDL.text = pet.leadership;
            // HP and attack come from PlayerConfig.CaculateValue over the pet's three factors with
            // "1" as the last argument. Attack is shown with the hit count appended, as in
            // "120x2".
            lblHP.text = PlayerConfig.CaculateValue(pet.hp_factor_a, pet.hp_factor_b, pet.hp_factor_c,"1").ToString();
            lblAtk.text = PlayerConfig.CaculateValue(pet.attack_factor_a, pet.attack_factor_b, pet.attack_factor_c,"1").ToString() + "x"+pet.attack_times;
        }
        else
        {
            if (RT.Type=="9")
            {
                NGUITools.SetActive(SuiPianTitle, true);
                // Type 9 gets a 70x70 icon and the SuiPianTitle badge. Another type hides the
                // badge again; the size is not undone.
                spIcon.width = 70;
                spIcon.height = 70;
            }
            else
                NGUITools.SetActive(SuiPianTitle, false);
            NGUITools.SetActive(spIcon.gameObject, true);
            NGUITools.SetActive(Icon.gameObject, false);
            NGUITools.SetActive(PetTipObj, false);
            lblName.text = RT.Name;
			lblDesc.text = RT.Desc;
            spTipIcon.spriteName = RT.Icon;
            spIcon.spriteName = RT.Icon;
            if(spIconBG != null)
            spIconBG.spriteName = "013_kuang" + RT.Star;
            // The default count of 0 clears the label; a count of 5 shows "x5".
            if (count > 0)
            {
                NGUITools.SetActive(lblcount.gameObject, true);
                lblcount.text ="x"+ count.ToString();
            }
            else
                lblcount.text=string.Empty;
        }
    }

	void ShowTip(GameObject go, bool state){
		if (state) {
            // Outside the "Fight" scene the tip's world position is clamped before it is shown.
            if (Application.loadedLevelName != "Fight")
            {
                
                Debug.Log(TipObj.transform.position);
                CheckTipsObj(TipObj);
                
            }
			// While shown, the tip lives under the UIParent object; the release branch puts it
			// back under this item.
			TipObj.transform.parent = GameObject.FindWithTag("UIParent").transform;
			NGUITools.SetActive(TipObj, true);
			TipObj.GetComponent<UIPanel>().Refresh();
		} else {
			NGUITools.SetActive(TipObj, false);
			TipObj.transform.parent = gameObject.transform;
		}
	}

    void ShowPetTip(GameObject go, bool state)
    {
        if (state)
        {
            if (Application.loadedLevelName != "Fight")
            {
                Debug.Log(PetTipObj.transform.position);
                CheckTipsObj(PetTipObj);
            }
            PetTipObj.transform.parent = GameObject.FindWithTag("UIParent").transform;
            NGUITools.SetActive(PetTipObj, true);
            PetTipObj.GetComponent<UIPanel>().Refresh();
        }
        else
        {
            NGUITools.SetActive(PetTipObj, false);
            PetTipObj.transform.parent = gameObject.transform;
        }
    }
    /// <summary>
    /// Clamps only from above, in world units: x over 0.3 becomes 0.5 and y over 0.3 becomes 0.28.
    /// For example, (0.4, 0.35) becomes (0.5, 0.28), while (0.2, -1) is kept.
    /// </summary>
    void CheckTipsObj(GameObject go)
    {
        float X = go.transform.position.x;
        float Y = go.transform.position.y;
        float Z = go.transform.position.z;
        if (X > 0.3f)
        {
            X = 0.5f;
        }
        if (Y > 0.3f)
        {
            Y= 0.28f;
        }
        go.transform.position = new Vector3(X,Y,Z);
    }
}

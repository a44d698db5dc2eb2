/*
 * Drives the main city scene. Start wires nearly every button to one dispatcher, ClickContoller,
 * fills the player header, spawns the team's pet models and then picks the first panel to open
 * from flags the previous scene left in UIClass. The open panel is kept in currentPanel: the show
 * methods instantiate a prefab from the UI bundle into it, and MainReturn destroys it and restores
 * the header and button rows. A once-per-second RefreshTime tick drives the energy and
 * online-bonus countdowns and red dots. Coroutines post to server APIs, reload player data through
 * LoadData and refresh the red dots, while a news ticker loops over queued texts.
 */
using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;
using System.Collections.Generic;
using System;

public class MainSceneContoller : MonoBehaviour
{


    /// <summary>
    /// Delay in seconds, through Invoke, between the first Broadcast and the first ticker label;
    /// later labels are spaced by CreateMsg itself.
    /// </summary>
    private const float broadRotationTime = 2f;
    /// <summary>
    /// Seconds each ticker label takes to tween to x = -10000, far past the left edge, while the
    /// next label is already scheduled by CreateMsg.
    /// </summary>
    private const float labelMoveTime = 200f;
    /// <summary>
    /// Static handle to the live controller, assigned in Start, so it is null until Start has run.
    /// </summary>
    public static MainSceneContoller Instance;

    /// <summary>
    /// Parent for the map panels and the black shop. ShowPetDetail pushes it to z = 1000 to move
    /// the root UI away, and ShowRootUI puts it back at the origin.
    /// </summary>
    public GameObject createParent;
    public GameObject scrollview;
    public GameObject teampet;
    public GameObject topbuttons;
    public GameObject leftbuttons;

    /// <summary>
    /// PlayerInfoPanel and returnBtnPanel slide between two places: ShowReturn moves them to (210,
    /// -320) and (245, -43) when a panel opens, and MainReturn moves them back to (480, -320) and
    /// (0, -43).
    /// </summary>
    public GameObject PlayerInfoPanel;
    public GameObject returnBtnPanel;

    public UIEventListener btnReturn;
    public UIEventListener btnGenaku;
    public UIEventListener btnNiudan;
    public UIEventListener btnAward;
    public UIEventListener btnShop;
    public UIEventListener btnSetting;
    public UIEventListener btnMail;
    public UIEventListener btnRightTopRotate;
    public GameObject triangle;

    public GameObject rightMenuList;


    public UIEventListener btnPlayerInfo;
    public UIEventListener btnAddCoin;
    public UIEventListener btnAddJewel;
    public UIEventListener btnAddStamina;
    public GameObject VIPBG;

    public UILabel lblcoin;
    public UILabel lbljewel;
    public UILabel lblstamina;
    public UILabel lblLevel;
    public UILabel lblVIPLv;
    public UISprite playerFace;
    public UISprite playerVipicon;
    public UISprite spcurrentstamina;

    public UIEventListener btnOnlineBouns;

    public UIEventListener btnGetTili;
    public UIEventListener btnQianDao;
    public UIEventListener btnTopShow;
    public UIEventListener btnGG;
    public UIEventListener btnXSLB;
    public UIEventListener btnShouChong;
    public UIEventListener btnSevenSign;
    public UIEventListener btnActivity;
    public UIEventListener btnClans;
    public GameObject UniWebViewObject;
    public GameObject noticeParent;
    /// <summary>
    /// Ticker state toggled by BroadController. While it is true, Broadcast only queues text,
    /// because a CreateMsg chain is already running.
    /// </summary>
    bool isSending = false;
    GameObject tempMsg;
    /// <summary>
    /// Position in msg of the next ticker text; CreateMsg wraps it to 0 once it passes the end.
    /// BindTeam declares its own local index, which never touches this field.
    /// </summary>
    int index = 0;

    float notice_width;
    float notice_height;

    public UIEventListener Btn_showTili;
    public GameObject ShowTiLiSence;
    /// <summary>
    /// Absolute times at which energy is full and at which the next point arrives. TiLiDaoJiTime
    /// and RefreshTime set them, and RefreshTime turns them into countdown labels each second.
    /// </summary>
    DateTime NeedTime_All;
    DateTime NeedTime_Next;


    public GameObject mailRed;
    public GameObject EnergyRed;
    public GameObject RightTopRed;
    public GameObject MonthqiandaoRed;
    public GameObject SevenqiandaoRed;
    public GameObject jiangliRed;
    public GameObject onlineRed;
    public GameObject ActivityRed;
    public GameObject ActivityCheckRed;
    /// <summary>
    /// Set by CheckRedIcon once the online wait has elapsed. RefreshTime reruns CheckRedIcon at
    /// zero only while this is false, so that refresh happens once per countdown.
    /// </summary>
    public bool isCanGetOnlineBouns;
    public UILabel lblonlineDJS;
    public UILabel lbl_boss_time;

    int currentPetTeamCount;
    /// <summary>
    /// Alert opened by BuyBag when diamonds run short; openshop and DeleteCurrentAlert destroy it
    /// together with UIClass.AlertObj.
    /// </summary>
    GameObject currentalert;
    /// <summary>
    /// Panel currently opened from the city. Most show methods assign into it, and ClickContoller
    /// and MainReturn destroy it before anything else opens. Popups added without assigning it,
    /// such as the seven-day sign-in, the helper, the gift planes and the FindGold panel, are not
    /// closed by those paths.
    /// </summary>
    public GameObject currentPanel;
    public UILabel MailAmount;

    /// <summary>
    /// Read by hidePet, ShowPetDetail, MainReturn and ShowRootUI to decide whether to call
    /// ShowRightMenu.
    /// </summary>
    bool isOpen = true;
    /// <summary>
    /// Ticker queue. Texts are appended and never removed, so CreateMsg loops over every text
    /// received since Start.
    /// </summary>
    List<string> msg = new List<string>();



    //左侧的按钮坐标
    Vector3[] leftButtonsPos =new Vector3[]{
		new Vector3(-520,140,-1500),
		new Vector3(-520,50,-1500),
		new Vector3(-520,-40,-1500)};
    //上方的按钮坐标
    Vector3[] TopButtonsPos = new Vector3[]{
		new Vector3(-300,240,0),
		new Vector3(-220,240,0),
		new Vector3(-140,240,-1500),
		new Vector3(-60,240,0),
		new Vector3(20,240,0)
	};


    //-------------------宠物站位坐标
    Vector3 team1pos = new Vector3(-205, -132, -182);
    /// <summary>
    /// Slot positions in teampet's local space. BindTeam chooses which slots a team uses, and
    /// team1pos is always slot 0, the large, fully lit lead pet.
    /// </summary>
    Vector3 team2pos = new Vector3(-347, -75, 18);
    Vector3 team3pos = new Vector3(-50, -75, 62);
    Vector3 team4pos = new Vector3(-215, 42, -60);

    /// <summary>
    /// Facing for each slot, paired by number with the teamNpos positions above.
    /// </summary>
    Quaternion team1R = Quaternion.Euler(0, 175, 0);
    Quaternion team2R = Quaternion.Euler(0, -138, 0);
    Quaternion team3R = Quaternion.Euler(0, 138, 0);
    Quaternion team4R = Quaternion.Euler(0, -179, 0);

    /// <summary>
    /// BindTeam replaces these with arrays sized to the team. The same array objects go to every
    /// MainPetMove, which reads slots by index.
    /// </summary>
    Vector3[] allpetpos = new Vector3[4];
    Quaternion[] allpetquaternion = new Quaternion[4];


    /// <summary>
    /// Pet models spawned by BindTeam; ChangeModel destroys them and clears the list before
    /// rebuilding.
    /// </summary>
    ArrayList allpetlist = new ArrayList();

    /// <summary>
    /// Buttons whose BoxCollider MainNewGuide switches off and on. Each one must carry a
    /// BoxCollider, or GetComponent returns null and the enabled assignment throws. btnOnlineBouns,
    /// btnSevenSign, btnActivity, btnGG and btnClans are not in it, so the tutorial never disables
    /// them.
    /// </summary>
    ArrayList allYXSDButtons = new ArrayList();

    /// <summary>
    /// Gates showActFuben. It is false during the tutorial until MainNewGuide reaches OpenAct;
    /// canopen does the same for showfuben at OpenMap.
    /// </summary>
    public bool actcanopen = true;
    //--------------------


    void Start()
    {
	
        // Start runs in a fixed order: data and buttons, header, timers, then a chain of UIClass
        // flags left by the last scene. The first flag that opens a panel returns, leaving later
        // flags set for the next visit. When NeedFresh is set, a MusicController coroutine
        // refreshes player data alongside the rest of Start.
        if (UIClass.NeedFresh)
        {
            StartCoroutine(MusicController.Instance.updateBasic());
        }

        //添加公会聊天
        GameObject ChatPanel = NGUITools.AddChild(LeftAnchorPanel, NetworkResources.GetInstance().UIBundle.LoadAsset("Chat") as GameObject);
        // The chat panel sits under LeftAnchorPanel at a fixed local offset.
        ChatPanel.transform.localPosition = new Vector3(-328.5f, -392.8f, -2500);

        ApplicationBase.release();
        // Invoke and InvokeRepeating run on scaled time, so timeScale goes back to 1 before the
        // timers below start.
        Time.timeScale = 1;
        // While a tutorial is active, the harbor and the activity building cannot open their maps
        // until MainNewGuide sets canopen or actcanopen.
        if (NewbieController.Instance != null)
        {
            canopen = false;
            actcanopen = false;
        }
        else
        {
            canopen = true;
            actcanopen = true;
        }
        Instance = this;
        MusicController.Instance.GetStageConfig();

        if (NewbieController.Instance)
        {
            // An active tutorial is resumed through Callback unless newbie_state is 1 or 2.
            if (PlayerConfig.UserBasic.newbie_state != 1 && PlayerConfig.UserBasic.newbie_state != 2)
            {
                NewbieController.Instance.Callback();
            }
        }
        // News is downloaded when none is cached, and otherwise on about one start in four, since
        // Random.Range(1, 5) on ints returns 1 to 4. The cached branch only replays NewsList.
        // LotteryServer and the repeating activity-map check start only at the end of
        // startDownSysNews, so they run only on the download branch.
        if (SystemConfig.NewsList.Count == 0 || UnityEngine.Random.Range(1, 5) == 3)
        {

            StartCoroutine("startDownSysNews");
        }
        else
        {
            foreach (SystemStruct.News TempNews in SystemConfig.NewsList)
            {

                Broadcast(TempNews.content);

            }
        }
        // btnGG is shown only when the server's ActivityOpen is the string "1".
        if (SystemConfig.ChargesInfo.ActivityOpen == "1")
        {
            btnGG.gameObject.SetActive(true);
        }
        else
        {
            btnGG.gameObject.SetActive(false);
        }
        btnRightTopRotate.onClick = ShowRightMenu;
        // The activity building of the city (where the tutorial hand points for showActFuben).
        UIEventListener.Get(actfubenobj).onClick = ClickContoller;
        // The harbor of the city (where the tutorial hand points for showfuben): the world map.
        UIEventListener.Get(fubenobj).onClick = ClickContoller;
        // The arena of the city (where the tutorial hand points for showJJC): the PvP ladder.
        UIEventListener.Get(jjcobj).onClick = ClickContoller;

        // Every button passes its GameObject to ClickContoller, which picks the action by the
        // GameObject's name, so renaming a button in the scene cuts it off from its case.
        btnGenaku.onClick = ClickContoller;
        btnNiudan.onClick = ClickContoller;
        btnAward.onClick = ClickContoller;
        btnShop.onClick = ClickContoller;
        btnSetting.onClick = ClickContoller;
        btnMail.onClick = ClickContoller;
        btnQianDao.onClick = ClickContoller;
        btnReturn.onClick = ClickContoller;
        btnAddCoin.onClick = ClickContoller;
        btnAddJewel.onClick = ClickContoller;
        btnAddStamina.onClick = ClickContoller;
        btnGetTili.onClick = ClickContoller;
        btnPlayerInfo.onClick = ClickContoller;
        btnTopShow.onClick = ClickContoller;
        btnXSLB.onClick = ClickContoller;
        btnShouChong.onClick = ClickContoller;
        btnOnlineBouns.onClick = ClickContoller;
        // Btn_showTili uses onPress, so the energy details in ShowTiLiSence stay visible only
        // while it is held down.
        Btn_showTili.onPress = Press_Stamina;
        btnSevenSign.onClick = ClickContoller;
        btnActivity.onClick = ClickContoller;
        btnGG.onClick = ClickContoller;
        btnClans.onClick = ClickContoller;
		
        allYXSDButtons.Add(btnRightTopRotate.gameObject);
        allYXSDButtons.Add(btnGenaku.gameObject);
        allYXSDButtons.Add(btnNiudan.gameObject);
        allYXSDButtons.Add(btnAward.gameObject);
        allYXSDButtons.Add(btnShop.gameObject);
        allYXSDButtons.Add(btnSetting.gameObject);
        allYXSDButtons.Add(btnMail.gameObject);
        allYXSDButtons.Add(btnQianDao.gameObject);
        allYXSDButtons.Add(btnReturn.gameObject);
        allYXSDButtons.Add(btnAddCoin.gameObject);
        allYXSDButtons.Add(btnAddJewel.gameObject);
        allYXSDButtons.Add(btnAddStamina.gameObject);
        allYXSDButtons.Add(btnGetTili.gameObject);
        allYXSDButtons.Add(btnPlayerInfo.gameObject);
        allYXSDButtons.Add(btnTopShow.gameObject);
        allYXSDButtons.Add(btnXSLB.gameObject);
        allYXSDButtons.Add(btnShouChong.gameObject);
        allYXSDButtons.Add(Btn_showTili.gameObject);


        BindPlayerInfo();
        // BindTeam is invoked by name 0.1 s later, so it runs after Start has returned; renaming
        // the method breaks the call without a compile error.
        Invoke("BindTeam", 0.1f);

        CheckRedIcon();
        // TiLiDaoJiTime must set NeedTime_Next and NeedTime_All before RefreshTime starts reading
        // them every second.
        TiLiDaoJiTime();

        InvokeRepeating("RefreshTime", 0, 1);

        MusicController.Instance.PlayMain();


        // These are return paths chosen by the last scene. Each flag is cleared before use, so it
        // fires once, and the panel opens 0.2 s later through Invoke.
        if (UIClass.lose_open_genaku)
        {
            UIClass.lose_open_genaku = false;
            UIClass.IsNeedOpenFuBen = false;
            UIClass.atc_close = false;
            Invoke("showGenaku", 0.2f);
            return;
        }
        if (UIClass.lose_open_actstage)
        {
            UIClass.lose_open_actstage = false;
            UIClass.IsNeedOpenFuBen = false;
            Invoke("showActFuben", 0.2f);
            return;
        }
        if (UIClass.needOpenShow)
        {
            UIClass.needOpenShow = false;
            Invoke("showShop", 0.2f);
            return;

        }

        NotOpen = false;
        // The unlock hands at exactly level 10 and level 20 show only while no panel is open and
        // the per-user PlayerPrefs key is absent; Start only reads the key and never writes it.
        // user_level must parse as an int, or int.Parse throws.
        if (int.Parse(PlayerConfig.UserBasic.user_level) == 10 && currentPanel == null && !PlayerPrefs.HasKey(PlayerConfig.UserBasic.user_id + "isOpenedJJC"))
        {

            AlertController.NewbieHand(jjcobj.transform.position - new Vector3(0, 0.2f, 0), false, false, null, showJJC);
            NotOpen = true;
            return;
        }
        if (int.Parse(PlayerConfig.UserBasic.user_level) == 20 && currentPanel == null && !PlayerPrefs.HasKey(PlayerConfig.UserBasic.user_id + "isOpenedYZ"))
        {
            AlertController.NewbieHand(yzobj.transform.position + new Vector3(0, 0.02f, 0), false, false, null, showWarShip);
            NotOpen = true;
            return;
        }
        // Outside the tutorial, a pending seven-day sign-in opens its panel first and ends Start.
        if (PlayerConfig.SevenMonthQiandao && NewbieController.Instance==null)
        {
            ShowSevenSignPane();
            return;
        }
	
        // After a fight, a changed NewBonus count opens the award panel. Copying the count to
        // UIClass.NowAwardAmount stops the same count from reopening the panel on the next visit.
        if (PlayerConfig.UserBasic.NewBonus != UIClass.NowAwardAmount && NewbieController.Instance == null && UIClass.LoginScene == "fight")
        {
            UIClass.NowAwardAmount = PlayerConfig.UserBasic.NewBonus;
            showAward();
            return;
        }
        // Outside the tutorial, arriving from login ends Start here, and the flags below stay set
        // for a later visit.
        if (UIClass.LoginScene == "login" && NewbieController.Instance == null)
        {
            return;
        }
        // From here on nothing returns, so several flags can fire in one Start. The coroutines
        // have no yield before their work, so each runs at once and destroys the previous panel.
        // With warship_end and IsNeedOpenFuBen both set, the YuanZhengPanel is replaced by
        // WorldMapPanelTest.
        if (UIClass.warship_end)
        {
            UIClass.warship_end = false;
            StartCoroutine(showwasip());
        }
        if (UIClass.IsNeedOpenFuBen && !NotOpen)
        {
            UIClass.IsNeedOpenFuBen = false;
            StartCoroutine(showfube());
        }
        if (UIClass.atc_close && !NotOpen)
        {
            UIClass.atc_close = false;
            StartCoroutine(showActFubens());
        }
		
		
        // A finished union-war PVE returns to the clans panel; any other finished PVP or PVE
        // returns to BattleFrame through Showjjc.
        if (UIClass.pvp_end || UIClass.pve_end)
        {
            if (!NotOpen)
            {
                UIClass.pvp_end = UIClass.pve_end = false;
                if (UIClass.IsPVEForUnoinWar)
                {
                    UIClass.IsPVEForUnoinWar = false;
                    ShowClans();
                }
                else
                {
                    StartCoroutine(Showjjc());
                }
            }
        }
        
    }



    public void TiLiDaoJiTime()
    {

        SystemStruct.UserLevelProperty userProperty = (SystemStruct.UserLevelProperty)SystemConfig.PlayerLevelTable[PlayerConfig.UserBasic.user_level];
        // The next point arrives after energy_update_time seconds and each later point after a
        // full energy_auto_add_times interval, hence the -1. Example: MaxEnergy 100, energy 97,
        // interval 360 and update time 120 give (100 - 97 - 1) × 360 + 120 = 840 s until full. The
        // count starts from the server's energy and ignores UIClass.AddVal.
        int needTime = (int.Parse(userProperty.MaxEnergy) - int.Parse(PlayerConfig.UserBasic.energy) - 1) * SystemConfig.ConfigInfo.energy_auto_add_times + int.Parse(PlayerConfig.UserBasic.energy_update_time);
        NeedTime_Next = System.DateTime.Now.AddSeconds(int.Parse(PlayerConfig.UserBasic.energy_update_time));
        NeedTime_All = System.DateTime.Now.AddSeconds(needTime);
      	
    }


    public void BuyBag(GameObject go = null)
    {
        // The clicked button's grandparent, the dialog holding it, is removed first.
        Destroy(go.transform.parent.parent.gameObject);
        // Diamonds are compared with the BagExpansion price. With enough, BuyBagServer starts;
        // with too few, a two-button alert opens whose confirm runs openshop.
        if (int.Parse(PlayerConfig.UserBasic.user_diamond) >= int.Parse(SystemConfig.ChargesInfo.BagExpansion))
        {
            StartCoroutine("BuyBagServer");
        }
        else
        {
            currentalert = AlertController.ErrorTwoBtn(ChineseConfig.AlertTwoBtn[UIClass.LanguangType][2], openshop, null, null);
        }
    }

    void Press_Stamina(GameObject o, bool press)
    {
        if (press)
        {
            NGUITools.SetActive(ShowTiLiSence, true);
        }
        else
        {
            NGUITools.SetActive(ShowTiLiSence, false);
        }
    }



    #region 换阵法

    /// <summary>
    /// Destroying and clearing allpetlist before BindTeam keeps the old models from staying beside
    /// the new team.
    /// </summary>
    public void ChangeModel()
    {
        foreach (GameObject go in allpetlist)
        {
            Destroy(go);
        }
        allpetlist.Clear();
        BindTeam();
    }
  
    void BindTeam()
    {
        // Only team "1" of UserPetTeamList is shown. The switch picks slots by team size: two pets
        // go front and back (team4pos), and four use the order 1, 2, 4, 3. An empty team spawns
        // nothing, because the loop below never runs.
        List<PlayerStruct.PetTeam> PetTeamList = (List<PlayerStruct.PetTeam>)PlayerConfig.UserPetTeamList["1"];
        currentPetTeamCount = PetTeamList.Count;
        switch (PetTeamList.Count)
        {
            case 1:
                allpetpos = new Vector3[]{ team1pos};
                allpetquaternion = new Quaternion[]{ team1R};
                break;
            case 2:
                allpetpos = new Vector3[]{ team1pos,    team4pos};
                allpetquaternion = new Quaternion[]{ team1R,    team4R};
                break;
            case 3:
                allpetpos = new Vector3[]{ team1pos,    team2pos,   team3pos};
                allpetquaternion = new Quaternion[]{ team1R,    team2R  ,   team3R};
                break;
            case 4:

                allpetpos = new Vector3[]{team1pos,team2pos,team4pos,team3pos};
                allpetquaternion = new Quaternion[]{ team1R,    team2R  ,   team4R,team3R};
                break;


        }
        int index = 0;

        Shader shader = Shader.Find("Unlit/Transparent Cutout 2");

        foreach (PlayerStruct.PetTeam teamPet in PetTeamList)
        {

            PlayerStruct.Pet mypet = (PlayerStruct.Pet)PlayerConfig.UserPetList[teamPet.AutoPetID];
            SystemStruct.Pet myPetProperty = (SystemStruct.Pet)SystemConfig.PetTable[mypet.PetID];
            GameObject petModel = NetworkResources.GetInstance().getPetModelPrefab(myPetProperty.pet_model);
        
            // A pet whose model prefab is not found falls back to the "YZ_ZD_000" model.
            if (!petModel)
            {
                petModel = NetworkResources.GetInstance().getPetModelPrefab("YZ_ZD_000");
            }
            GameObject gn = NGUITools.AddChild(teampet, petModel);
	
            gn.transform.localRotation = allpetquaternion [index];
            gn.transform.localPosition = allpetpos [index];
            string modelname = UIClass.GetModelAnimatorName(myPetProperty.pet_model);
            // The animator controller is loaded from Resources/animator/ under the name
            // UIClass.GetModelAnimatorName returns for the model.
            RuntimeAnimatorController rac = Resources.Load("animator/" + modelname) as RuntimeAnimatorController;
            gn.GetComponent<Animator>().runtimeAnimatorController = rac;

            // Slot 0 holds the lead pet: scale 5200, a full-white tint and animator state 0. The
            // other pets get a 0.5 grey tint and a smaller scale: 2800 in slot 2 (team4pos with
            // four pets, team3pos with three) and 3500 elsewhere.
            if (index == 0)
            {
                gn.transform.localScale = new Vector3(5200, 5200, 5200);
                gn.GetComponent<Animator>().SetInteger("state", 0);		
                foreach (Renderer r2 in gn.GetComponentsInChildren<Renderer>()) {
                    r2.material.shader = shader;
                    r2.material.SetColor("_Color", new Color(1, 1, 1));
                }
            }
            else
            {
                if (index == 2)
                {
                    gn.transform.localScale = new Vector3(2800, 2800, 2800);
                }
                else
                {
                    gn.transform.localScale = new Vector3(3500, 3500, 3500);
                }
                foreach (Renderer r2 in gn.GetComponentsInChildren<Renderer>()) {
                    r2.material.shader = shader;
                    r2.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f));
                }

            }
            gn.layer = 8;
            // GetComponentsInChildren<Transform> includes gn's own transform, so gn ends on layer
            // 5 like its children. Children whose names contain fx_ or FX_ are switched off, so
            // model effects do not play in the city.
            foreach (Transform t in gn.GetComponentsInChildren<Transform>())
            {
                t.gameObject.layer = 5;
                if (t.name.Contains("fx_") || t.name.Contains("FX_"))
                {
                    NGUITools.SetActive(t.gameObject, false);

                }

            }
            //绑定点击事件
            BoxCollider bc = gn.AddComponent<BoxCollider>();
            // The collider is in the model's local units and scales with it: on the lead pet, 0.04
            // × 5200 gives 208 wide and 0.05 × 5200 gives 260 high.
            bc.center = new Vector3(0, 0.01f, 0);
            bc.size = new Vector3(0.04f, 0.05f, 0.03f);
            // AddComponent returns the same listener that GetComponent reads on the next two
            // lines, so drag, press and click all land on one UIEventListener.
            gn.AddComponent<UIEventListener>().onDrag = PetOnDrag;
            gn.GetComponent<UIEventListener>().onPress = PetOnPress;
            gn.GetComponent<UIEventListener>().onClick  = ShowPetDetail;

            // Each MainPetMove gets its slot, the team size and the shared slot arrays. gn.name is
            // set to the AutoPetID so that ShowPetDetail can find the pet from the clicked object.
            MainPetMove mpm = gn.AddComponent<MainPetMove>();
            mpm.currnetindex = index;
            mpm.teamallcount = currentPetTeamCount;
            mpm.allpetpos = allpetpos;
            mpm.allpetquaternion = allpetquaternion;
            mpm.PetAutoID = teamPet.AutoPetID;
            gn.name = teamPet.AutoPetID;

            index++;
            allpetlist.Add(gn);

        }
    }

    void ShowPetDetail(GameObject go)
    {
        // Pet details are unavailable during the tutorial.
        if (NewbieController.Instance != null)
        {
            return;
        }
        if (isOpen)
        {
            ShowRightMenu(null);
        }
        //把root的 UI隐藏起来
        createParent.transform.localPosition = new Vector3(0, 0, 1000);
        //显示宠物详情面板
        GameObject PetPropertyPanel = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("PetPropertyPanel") as GameObject);

        // The panel finds its pet through the clicked object's name, which BindTeam set to the
        // AutoPetID, and MainCallBack is set to true on it.
        PetPropertyPanel.GetComponent<PetPropertyController>().PetAutoID = go.name;
        PetPropertyPanel.GetComponent<PetPropertyController>().MainCallBack = true;

    }

    #endregion

    #region 拖拽事件

    //当我在最上方的这个父节点上拖动的时候
    void PetOnDrag(GameObject go, Vector2 delta)
    {
        // Only the first drag event of a touch counts: isTouch latches until PetOnPress clears it.
        // A first delta.x of 2 marks a right swipe. A first delta.x of 0.3 only sets isTouch, so
        // that touch moves nothing even if the finger speeds up later.
        if (!isTouch)
        {
            if (delta.x > 0.5f)
            {
                isRight = true;
                isOnDrag = true;
            }
            else if (delta.x < -0.5f) {
                isLeft = true;
                isOnDrag = true;


            }
            isTouch = true;
        }
    }


    bool isTouch = false;
    bool isRight = false;
    bool isLeft = false;
    bool isOnDrag = false;

    //点击离开的时候开始换位置
    void PetOnPress(GameObject go, bool state)
    {
        // Called on press and again on release. Only dragging sets the direction flags, so the
        // press itself finds them false. On release, a right swipe moves the pets by -1 and a left
        // one by +1, and the flags are then cleared for the next touch.
        if (isRight)
        {
            //向右移动
            PetMove(-1);
        }
        if (isLeft)
        {
            //向左移动
            PetMove(1);
        }

        isTouch = false;
        isLeft = false;
        isRight = false;

    }

    //让我的所有宠物子节点移动
    void PetMove(int direction)
    {
        // Every pet's MainPetMove receives the same direction, so the whole team shifts together.
        foreach (GameObject go in allpetlist)
        {
            go.GetComponent<MainPetMove>().Move(direction);
        }
    }

    #endregion

    //点击返回之后的事件
    public void MainReturn()
    {

        // Return is ignored at tutorial step 9, and at step 11 when localStep is 3.
        if (NewbieController.Instance != null)
        {
            if (NewbieController.Instance.Step == 9)
                return;
            if (NewbieController.Instance.Step == 11 && NewbieController.Instance.localStep == 3)
                return;
        }
	
        // The FindGold popup opens once per user on this device, at level 8 or above, and only
        // while no panel is open. The key is written before the popup, so it never shows again.
        if (int.Parse(PlayerConfig.UserBasic.user_level) >= 8 && currentPanel == null && !PlayerPrefs.HasKey(PlayerConfig.UserBasic.user_id + "OpenFindGold"))
        {
            PlayerPrefs.SetInt(PlayerConfig.UserBasic.user_id + "OpenFindGold", 0);
            GameObject OpenFindGoldObj = NGUITools.AddChild(GameObject.FindWithTag("UIParent"), NetworkResources.GetInstance().UIBundle.LoadAsset("OpenFindGoldPanel") as GameObject);

        }
        // While atc_close is set, return does not go back to the city: the current panel is
        // swapped for UIGuanQiaPanelAct and the flag is cleared, so the next return closes it.
        if (UIClass.atc_close)
        {
            Destroy(currentPanel);
            currentPanel = NGUITools.AddChild(createParent, NetworkResources.GetInstance().UIBundle.LoadAsset("UIGuanQiaPanelAct") as GameObject);
            UIClass.atc_close = false;
            return;

        }
        //更新红点
        CheckRedIcon();

        //把返回按钮恢复到底部，并且把左侧宠物属性面板也复位
        TweenPosition.Begin(PlayerInfoPanel, 0.25f, new Vector3(480, -320, 0));
        // The header and return bar slide back over 0.25 s, the reverse of ShowReturn.
        TweenPosition.Begin(returnBtnPanel, 0.25f, new Vector3(0, -43, 0));
        //删除当前的面板
        Destroy(currentPanel);
        resetPetPanelPos();
        if (!isOpen)
        {
            ShowRightMenu(null);
        }
        NGUITools.SetActive(topbuttons, true);
        NGUITools.SetActive(leftbuttons, true);

        // The tutorial callback follows 0.5 s later through Invoke; NewPlayerCallback does nothing
        // outside the tutorial.
        Invoke("NewPlayerCallback", 0.5f);



    }


    public void ShowReturn()
    {
        // A full panel hides the top and left button rows and slides the header and return bar in;
        // MainReturn undoes both.
        TweenPosition.Begin(PlayerInfoPanel, 0.25f, new Vector3(210, -320, 0));
        TweenPosition.Begin(returnBtnPanel, 0.25f, new Vector3(245, -43, 0));
        NGUITools.SetActive(topbuttons, false);
        NGUITools.SetActive(leftbuttons, false);
    }

    public void hidePet()
    {
        // Only ShowRightMenu is called, and only when isOpen; the pet models are not touched here.
        if (isOpen)
        {
            ShowRightMenu(null);
        }
    }

    public void resetPetPanelPos()
    {
    }

    public void ShowRootUI()
    {
        // Undoes ShowPetDetail's push of createParent to z = 1000 and shows scrollview again.
        createParent.transform.localPosition = Vector3.zero;
        NGUITools.SetActive(scrollview, true);
        if (!isOpen)
        {
            ShowRightMenu(null);
        }
    }

    void ShowActivity()
    {
        // The button stays disabled until BindActivityInfo gets an answer, so repeated taps cannot
        // start parallel requests. The coroutine re-enables it right after the request, before it
        // checks the result.
        btnActivity.GetComponent<Collider>().enabled = false;
        StartCoroutine("BindActivityInfo");
    }

    public void BindPlayerInfo()
    {
        // A sex of "1" picks one frame sprite; any other value picks the other.
        if (PlayerConfig.UserBasic.sex == "1")
        {
            playerFace.spriteName = "002_touxiangkuang7";
        }
        else {
            playerFace.spriteName = "002_touxiangkuang4";
        }

        lblLevel.text = PlayerConfig.UserBasic.user_level;
        // A VIP level of 0 hides the VIP background and icon and clears the label; any other level
        // shows them. vip_level must parse as an int.
        if (int.Parse(PlayerConfig.UserBasic.vip_level) == 0)
        {
            NGUITools.SetActive(VIPBG, false);
            NGUITools.SetActive(playerVipicon.gameObject, false);
            lblVIPLv.text = string.Empty;
            
            
        }
        else
        {
            NGUITools.SetActive(VIPBG, true);
            NGUITools.SetActive(playerVipicon.gameObject, true);
            lblVIPLv.text = PlayerConfig.UserBasic.vip_level.ToString();
        }
        


        lblcoin.text = PlayerConfig.UserBasic.user_coins;


        lbljewel.text = PlayerConfig.UserBasic.user_diamond;

        string Color = string.Empty;
        SystemStruct.UserLevelProperty userProperty = (SystemStruct.UserLevelProperty)SystemConfig.PlayerLevelTable[PlayerConfig.UserBasic.user_level];

        // Shown energy is the server value plus UIClass.AddVal, the points RefreshTime has counted
        // since. Above MaxEnergy the number gets a color tag before the white-tagged "/max".
        // Example: energy 98, AddVal 3 and MaxEnergy 100 give 101, which is tagged and fills the
        // bar; exactly 100 is not tagged.
        if (int.Parse(PlayerConfig.UserBasic.energy) + UIClass.AddVal > int.Parse(userProperty.MaxEnergy))
        {
            Color = "[4EFD9E]";
        }

        lblstamina.text = Color + (int.Parse(PlayerConfig.UserBasic.energy) + UIClass.AddVal).ToString() + "[FFFFFF]/" + userProperty.MaxEnergy;
        int current = int.Parse(PlayerConfig.UserBasic.energy) + UIClass.AddVal;

        float max = int.Parse(userProperty.MaxEnergy);
        // The fill is capped at 1, so 101 / 100 still shows a full bar.
        if (current / max >= 1)
        {
            spcurrentstamina.fillAmount = 1;
        }
        else
        {
            // max is a float, so the ratio is not cut to 0 by integer division: 45/100 gives 0.45.
            float p = current / max;
            spcurrentstamina.fillAmount = p;
        }

    }

    void AddCoin()
    {
        if (NewbieController.Instance != null)
        {
            // During the tutorial, buying coins is blocked before newbie_state 11, and AddStamina
            // blocks buying energy before 15.
            if (PlayerConfig.UserBasic.newbie_state < 11)
                return;
        }
        // The alert gets the buy action, openshop and DeleteCurrentAlert. It is stored in
        // UIClass.AlertObj so that openshop and DeleteCurrentAlert can destroy it.
        UIClass.AlertObj = AlertController.BuyEventConfirm("coin", MusicController.Instance.BuyCoin, openshop, DeleteCurrentAlert);
    }

    void AddJewel()
    {
        // Diamonds go straight to the shop, with no confirm alert.
        openshop();
    }


    public void AddStamina()
    {
        if (NewbieController.Instance != null)
        {
            if (PlayerConfig.UserBasic.newbie_state < 15)
                return;
        }
        UIClass.AlertObj = AlertController.BuyEventConfirm("energy", MusicController.Instance.BuyEnergy, openshop, DeleteCurrentAlert);
    }


    void Update()
    {
    }
     
    #region 右侧菜单
    //点击右侧菜单调用的方法
    void ClickContoller(GameObject go)
    {
        // An open panel is first closed through MainReturn, which also restores the header and
        // buttons and refreshes the red dots. With atc_close set, MainReturn would swap in the
        // activity map instead, so in that case the panel is only destroyed. atc_close is then
        // cleared either way.
        MusicCtrl.PlayEffect("button");
        //判断我是不是正在有一个面板开着  如果开着要  删除它
        if (currentPanel && !UIClass.atc_close)
        {
            MainReturn();
            Destroy(currentPanel);
        }
        if (currentPanel)
        {
            Destroy(currentPanel);
        }
        UIClass.atc_close = false;
        // Names are matched exactly and case-sensitively. A name with no case does nothing beyond
        // closing the open panel.
        switch (go.name)
        {
            case "actfubenobj":
                showActFuben();
                break;
            case "fubenobj":
                showfuben();
                break;
            case "jjcobj":
                showJJC();
                break;
            //打开副本
            case "btnGenaku":
                showGenaku();

                break;
            //礼包
            case "btnAward":
                showAward();
                break;
            //邮件
            case "btnMail":
                showMailPanel();
                break;
            //扭蛋机
            case "btnNiuDan":
                showniudan();
                break;
            //设置
            case "btnSetting":
                ShowSettingPanel();
                break;
            //商店
            case "btnShop":

                showShop();
                break;
            //加金币
            case "btnAddCoin":
                AddCoin();
                break;
            //加宝石
            case "btnAddJewel":
                AddJewel();
                break;
            //加体力
            case "btnAddStamina":
                AddStamina();
                break;
            //签到
            case "btnQianDao":
                ShowQianDaoPanel();
                break;
            case "btnReturn":
                MainReturn();
                break;
            case "btnGetTili":
                GetEnergy();
                break;
            case "btnPlayerInfo":
                showplayerinfopanel();
                break;
            case "btnOnlineBouns":
                GetOnlineBouns();
                break;
            case "btnXSLB":
                GetNewPlayerGift();
                break;
            case "btnShouChong":
                ShowShouChongPanel();
                break;
            case "btnHelp":
                ShowHelper();
                break;
            case "btnTopShow":
                ShowTopshowPanel();
                break;
            case "btnSevenSign":
                ShowSevenSignPane();
                break;
            case "btnActivity":
                ShowActivity();
                break;
            case "btnGG":
                openWebView2(go);
                break;
            case "btnClans":
                ShowClans();
                break;
        }


    }

    void ShowSevenSignPane()
    {
        // Added under this object at z = -1500 but not stored in currentPanel, so ClickContoller
        // and MainReturn leave it open; ShowHelper works the same way.
        GameObject sevenlogin = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("SevenDaysQianDaoPanel") as GameObject);
        sevenlogin.transform.localPosition = new Vector3(0, 0, -1500);
    }

    void ShowTopshowPanel()
    {
        if (NewbieController.Instance != null)
        {
            return;
        }
	
        currentPanel = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("PaiHangBangPanel") as GameObject);
	
        hidePet();
        ShowReturn();

    }

    public void ShowHelper()
    {
        GameObject Helperplane = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("XiaoZhuShouPanel") as GameObject);
        Helperplane.transform.localPosition = new Vector3(0, 0, -1500);

    }

    void GetNewPlayerGift()
    {
        // The button stays disabled while getServerNewbieGift runs; on success, CheckRedIcon hides
        // it.
        btnXSLB.gameObject.GetComponent<Collider>().enabled = false;
        StartCoroutine("getServerNewbieGift");


    }
    public void Getzaixianjiangli()
    {
        // Starts GetOnlineItems by name, which claims the online bonus.
        StartCoroutine("GetOnlineItems");
    }

    void GetOnlineBouns()
    {
        // OnlineAwardPanel opens without ShowReturn, so the top and left rows stay visible, as
        // they do for the first-charge, player-info and mail panels.
        currentPanel = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("OnlineAwardPanel") as GameObject);
        hidePet();
    }

    void ShowShouChongPanel()
    {
        currentPanel = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("ShouChouPanel") as GameObject);

        hidePet();
    }
    public void showplayerinfopanel()
    {
        if (NewbieController.Instance != null)
        {
            return;
        }
	
        currentPanel = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("PlayerInfo") as GameObject);
	
        hidePet();
    }

    public void ShowClans()
    {
        if (NewbieController.Instance != null)
        {
            return;
        }
	
        // Unlike most show methods, ShowClans destroys the current panel itself, so Start can call
        // it directly.
        if (currentPanel)
        {
            Destroy(currentPanel);
        }
	
        currentPanel = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("GongHuiMainPanel") as GameObject);
	
        hidePet();

        TweenPosition.Begin(PlayerInfoPanel, 0.25f, new Vector3(210, -320, 0));
        ShowReturn();
    }

    IEnumerator Showjjc()
    {
        // These wrappers have no yield before their work, so StartCoroutine runs them to the end
        // at once; all they add is destroying currentPanel.
        if (currentPanel)
        {
            Destroy(currentPanel);
        }
        showJJC();
        yield break;
    }
    public void showJJC()
    {
        if (NewbieController.Instance != null)
        {
            return;
        }
	
        currentPanel = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("BattleFrame") as GameObject);
	
        hidePet();
        ShowReturn();
    }
    IEnumerator showwasip()
    {
        if (currentPanel)
        {
            Destroy(currentPanel);
        }
        showWarShip();
        yield break;
    }
    public void showWarShip()
    {
        if (NewbieController.Instance != null)
        {
            return;
        }
	
	
        currentPanel = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("YuanZhengPanel") as GameObject);
	
        hidePet();
        ShowReturn();
    }
    public void showShop()
    {
        if (NewbieController.Instance != null)
        {
            return;
        }
        currentPanel = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("Shop", typeof(GameObject)) as GameObject);
	
        hidePet();
        ShowReturn();
    }
    public void showniudan()
    {
        currentPanel = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("UILotteryPanel") as GameObject);
	
        hidePet();
        ShowReturn();
        // Opening the lottery also advances the tutorial after 0.5 s, because the OpenLottery hand
        // leads here.
        Invoke("NewPlayerCallback", 0.5f);
    }
    void showMailPanel()
    {
        if (NewbieController.Instance != null)
        {
            return;
        }
	
        currentPanel = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("MailPanel") as GameObject);
	
        hidePet();
    }


    public void ShowSettingPanel()
    {
        if (NewbieController.Instance != null)
        {
            return;
        }
	
        currentPanel = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("Setting") as GameObject);
	
	
        hidePet();
        ShowReturn();
    }
    void AllButtonSwitch(bool isOpen, string btnName = "")
    {

    }






    void ShowRightMenu(GameObject go)
    {

    }



    #endregion

    public void CheckRedIcon()
    {

        // ActivityRed follows NewActivityBouns directly.
        NGUITools.SetActive(ActivityRed, PlayerConfig.UserBasic.NewActivityBouns);//活动红点



        // Mail badge: 0 hides the dot and clears the count, 1 to 9 show the number, and 10 or more
        // show "n".
        if (PlayerConfig.UserBasic.NewMsg == 0)
        {
            MailAmount.text = string.Empty;
            NGUITools.SetActive(mailRed, false);
        }
        else
        {
            NGUITools.SetActive(mailRed, true);
            if (PlayerConfig.UserBasic.NewMsg <= 9)
            {
                MailAmount.text = PlayerConfig.UserBasic.NewMsg.ToString();
            }
            else
            {
                MailAmount.text = "n";
            }
        }
        NGUITools.SetActive(SevenqiandaoRed, PlayerConfig.SevenMonthQiandao);
        NGUITools.SetActive(MonthqiandaoRed, PlayerConfig.EvertMonthqiandao);

        if (PlayerConfig.UserBasic.NewBonus > 0)
        {
            NGUITools.SetActive(jiangliRed, true);
        }
        else
        {
            NGUITools.SetActive(jiangliRed, false);
        }

        NGUITools.SetActive(btnXSLB.gameObject, PlayerConfig.UserBasic.NewbieGift);
        // btnShouChong is shown whenever FirstBlood is not null, whatever its value.
        if (PlayerConfig.UserBasic.FirstBlood == null)
        {
            NGUITools.SetActive(btnShouChong.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(btnShouChong.gameObject, true);
        }
        // The timestamp difference since UIClass.TimeCount is compared with Online × 60, so Online
        // 30 needs a difference of 1800. An Online of 0 or less hides the button. Online must
        // parse as an int.
        if (int.Parse(PlayerConfig.UserBasic.Online) > 0)
        {
            int nowhour = SystemTools.GetSystemTimestamp() - UIClass.TimeCount;
            if (nowhour >= int.Parse(PlayerConfig.UserBasic.Online) * 60)
            {
                isCanGetOnlineBouns = true;
                NGUITools.SetActive(onlineRed, isCanGetOnlineBouns);
                NGUITools.SetActive(lblonlineDJS.gameObject, false);
            }
            else
            {
                isCanGetOnlineBouns = false;
                NGUITools.SetActive(onlineRed, isCanGetOnlineBouns);
                NGUITools.SetActive(lblonlineDJS.gameObject, true);
            }
        }
        else
        {
            NGUITools.SetActive(btnOnlineBouns.gameObject, false);
        }
        // The right-top dot and both button rows are then recomputed from the same player data.
        CheckRightTopRed();
        CheckLeftButton();
        CheckTopButtom();

    }
    void CheckTopButtom()
    {
        ArrayList buttons = new ArrayList();
        // The monthly sign-in button shows only while MonthDays is below 30. Visible buttons are
        // packed into TopButtonsPos from the first slot, so without it btnSevenSign takes slot 0
        // and the last slot stays empty.
        if (PlayerConfig.MonthDays < 30)
        {
            btnQianDao.gameObject.SetActive(true);
            buttons.Add(btnQianDao.gameObject);
        }
        else
        {
            btnQianDao.gameObject.SetActive(false);
        }
        buttons.Add(btnSevenSign.gameObject);
        buttons.Add(btnTopShow.gameObject);
        buttons.Add(btnOnlineBouns.gameObject);
        buttons.Add(btnActivity.gameObject);
        for (int i = 0; i < buttons.Count; i++)
        {
            GameObject go = (GameObject)buttons[i];
            go.transform.localPosition = TopButtonsPos[i];
        }
    }
    void CheckRightTopRed()
    {
        // The right-top dot is off only when there is neither a bonus nor new mail.
        if (PlayerConfig.UserBasic.NewBonus == 0 && PlayerConfig.UserBasic.NewMsg == 0)
        {
            NGUITools.SetActive(RightTopRed, false);
        }
        else
        {
            NGUITools.SetActive(RightTopRed, true);
        }
    }
    void CheckLeftButton()
    {
        // Left buttons are packed from the top. With no newbie gift and no FirstBlood, btnGetTili
        // takes leftButtonsPos[0], at (-520, 140). The three positions fit the three buttons this
        // list can hold.
        ArrayList buttons = new ArrayList();
        if (PlayerConfig.UserBasic.NewbieGift)
        {
            buttons.Add(btnXSLB.gameObject);
        }
        if (PlayerConfig.UserBasic.FirstBlood != null)
        {
            buttons.Add(btnShouChong.gameObject);
        }
        buttons.Add(btnGetTili.gameObject);
        for (int i = 0; i < buttons.Count; i++)
        {
            GameObject go = (GameObject)buttons[i];
            go.transform.localPosition = leftButtonsPos[i];
        }
    }

    /// <summary>
    /// Lottery red dot, turned on by LotteryServer.
    /// </summary>
    public GameObject NiuDanHondian;
    /// <summary>
    /// Runs every second through InvokeRepeating. EnergyRed shows from 12:00 to 13:59 while
    /// UIClass.ActivityEnergy12 is set, and from 18:00 to 19:59 while ActivityEnergy18 is set;
    /// GetTili clears the flag for the window it claimed.
    /// </summary>
    void RefreshTime()
    {
        //如果时间到了12或者18 点  出红点
        if (System.DateTime.Now.Hour >= 12 && System.DateTime.Now.Hour < 14 && UIClass.ActivityEnergy12)
        {
            NGUITools.SetActive(EnergyRed, true);
        }
        else if (System.DateTime.Now.Hour >= 18 && System.DateTime.Now.Hour < 20 && UIClass.ActivityEnergy18)
        {
            NGUITools.SetActive(EnergyRed, true);
        }
        else
        {
            NGUITools.SetActive(EnergyRed, false);
        }

        string TimeDJS = MusicController.Instance.DaoJiTime(NeedTime_Next);
        string AllTimeDJS = MusicController.Instance.DaoJiTime(NeedTime_All);
        // Once the full-energy countdown reads "0", both labels show the same StaminaRefresh text.
        if (AllTimeDJS == "0")
        {
            ShowTiLiSence.transform.FindChild("lblAll").GetComponent<UILabel>().text = ChineseConfig.StaminaRefresh[UIClass.LanguangType][2];
            ShowTiLiSence.transform.FindChild("lblNext").GetComponent<UILabel>().text = ChineseConfig.StaminaRefresh[UIClass.LanguangType][2];
        }
        else
        {
            ShowTiLiSence.transform.FindChild("lblAll").GetComponent<UILabel>().text = AllTimeDJS;

            // When the next point is due, NeedTime_Next moves one interval ahead, UIClass.AddVal
            // counts the point and BindPlayerInfo redraws the header with it. The label restarts
            // one second short of the interval.
            if (TimeDJS == "0")
            {
                NeedTime_Next = System.DateTime.Now.AddSeconds(SystemConfig.ConfigInfo.energy_auto_add_times);
                UIClass.AddVal++;
                ShowTiLiSence.transform.FindChild("lblNext").GetComponent<UILabel>().text = MusicController.Instance.DaoJiTime(System.DateTime.Now.AddSeconds(SystemConfig.ConfigInfo.energy_auto_add_times - 1));
                BindPlayerInfo();
            }
            else
            {
                ShowTiLiSence.transform.FindChild("lblNext").GetComponent<UILabel>().text = TimeDJS;
            }
        }
        //在线奖励倒计时
        int nowhour = int.Parse(PlayerConfig.UserBasic.Online) * 60 - (SystemTools.GetSystemTimestamp() - UIClass.TimeCount);
        // nowhour holds the remaining difference, Online × 60 minus the time elapsed, and it is
        // shown as two zero-padded fields, nowhour / 60 and nowhour % 60. Example: Online 30 with
        // 65 elapsed gives 1735, shown as "28:55".
        string hours = (nowhour / 60).ToString();
        string hours2 = hours.Length == 1 ? "0" + hours : hours;
        string minmon = (nowhour % 60).ToString();
        string minmon2 = minmon.Length == 1 ? "0" + minmon : minmon;

        if (int.Parse(PlayerConfig.UserBasic.Online) > 0)
        {

            if (nowhour <= 0)
            {
                // At zero, CheckRedIcon runs only while isCanGetOnlineBouns is false. CheckRedIcon
                // then sets it to true, so this happens once per countdown.
                if (!isCanGetOnlineBouns)
                {
                    CheckRedIcon();
                    NGUITools.SetActive(lblonlineDJS.gameObject, false);
                }
            }
            else
            {
                NGUITools.SetActive(lblonlineDJS.gameObject, true);
                lblonlineDJS.text = hours2 + ":" + minmon2;
            }
        }
    }


    void GetEnergy()
    {
        if (NewbieController.Instance != null)
        {
            return;
        }
        // The button stays disabled until GetTili finishes; GetTili re-enables it after a failed
        // reply and at its end.
        btnGetTili.gameObject.GetComponent<Collider>().enabled = false;
        StartCoroutine("GetTili");
    }


    void ShowQianDaoPanel()
    {
        if (NewbieController.Instance != null)
        {
            return;
        }
        // The monthly sign-in panel is built by UIClass.GenerateCurrentObj under createParent.
        currentPanel = UIClass.GenerateCurrentObj("EveryMonthPanel", createParent.transform);
        hidePet();
    }




    public void showGenaku()
    {
        // There is no tutorial check here; MainNewGuide's OpenGenaku hand passes this method.
        currentPanel = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("WagnerLibraryPanel") as GameObject);
	
        hidePet();
	
        TweenPosition.Begin(PlayerInfoPanel, 0.25f, new Vector3(210, -320, 0));
        ShowReturn();
    }

    void showAward()
    {

        currentPanel = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("AwardPrefab") as GameObject);
        hidePet();
        ShowReturn();
    }





    public void showblackstore()
    {
        if (NewbieController.Instance != null)
        {
            return;
        }
	
        // Added under createParent like the maps, so ShowPetDetail's move of createParent takes it
        // away too.
        currentPanel = NGUITools.AddChild(createParent, NetworkResources.GetInstance().UIBundle.LoadAsset("BlackShop") as GameObject);
	
        hidePet();
        ShowReturn();
    }

    IEnumerator showfube()
    {
	
        if (currentPanel)
        {
            Destroy(currentPanel);
        }
        showfuben();
        yield break;
    }

    public void showfuben()
    {
        // Gated by canopen rather than by NewbieController, so MainNewGuide's OpenMap step can
        // open the world map during the tutorial.
        if (!canopen)
        {
            return;
        }
        currentPanel = NGUITools.AddChild(createParent, NetworkResources.GetInstance().UIBundle.LoadAsset("WorldMapPanelTest") as GameObject);
	
        hidePet();
        ShowReturn();
    }

    public void showlinkfuben(GameObject go)
    {
	
        if (currentPanel)
        {
            Destroy(currentPanel);
        }
	
	
        currentPanel = NGUITools.AddChild(createParent, NetworkResources.GetInstance().UIBundle.LoadAsset("WorldMapPanelTest") as GameObject);
	
        hidePet();
        ShowReturn();
        // Opens the world map, then asks its MapContoller to show the stage for go, so the prefab
        // must carry a MapContoller.
        currentPanel.GetComponent<MapContoller>().ShowStage(go);
    }

    IEnumerator showActFubens()
    {
	
        if (currentPanel)
        {
            Destroy(currentPanel);
        }
	
        showActFuben();
        yield break;
    }

    public void showActFuben()
    {
        if (!actcanopen)
        {
            return;
        }
        // This method closes the current panel itself, so MainNewGuide's hand can call it while
        // another panel is open.
        if (currentPanel)
        {
            Destroy(currentPanel);
        }
	

        currentPanel = NGUITools.AddChild(createParent, NetworkResources.GetInstance().UIBundle.LoadAsset("UIGuanQiaPanelAct") as GameObject);
	
        hidePet();
        ShowReturn();
    }



    public void openshop(GameObject go = null)
    {
        if (NewbieController.Instance != null)
        {
            return;
        }
        // Used as the confirm of buy alerts. Both alerts and any open panel are destroyed,
        // btnReturn's click is set back to ClickContoller and the shop opens; nothing happens
        // during the tutorial.
        Destroy(UIClass.AlertObj);
        Destroy(currentalert);
        if (currentPanel)
        {
            Destroy(currentPanel);
        }
        btnReturn.onClick = ClickContoller;
        showShop();
    }

    public void DeleteCurrentAlert(GameObject go)
    {
        Destroy(currentalert);
        Destroy(UIClass.AlertObj);
    }



    public void Broadcast(string ns)
    {
        // Text is always queued, but a ticker chain starts only when none is running, so each text
        // appears once per loop.
        msg.Add(ns);
        if (!isSending)
        {
            BroadController(true);
        }
    }

    /// <summary>
    /// isSending flips on each call. Broadcast only calls this while it is false, so the first
    /// message sets it true. Later messages are only appended to msg: each CreateMsg schedules
    /// the next.
    /// </summary>
    void BroadController(bool state)
    {
        isSending = !isSending;
        if (state)
        {
            Invoke("CreateMsg", broadRotationTime);
        }
    }

    public void CreateMsg()
    {
        // CreateMsg is scheduled only after Broadcast has queued a text, so msg is never empty
        // here and the wrap keeps index inside it.
        if (index > msg.Count - 1)
        {
            index = 0;
        }

        float tempmove = 55;
        tempMsg = NGUITools.AddChild(noticeParent, NetworkResources.GetInstance().UIBundle.LoadAsset("Label") as GameObject);
        UILabel TempLabel = tempMsg.GetComponent<UILabel>();
        TempLabel.depth = 12;
        TempLabel.text = msg [index];
        TempLabel.pivot = UIWidget.Pivot.Right;

        // With the pivot on the right, the start x is the label width plus half the screen width:
        // a 300-wide label on a 1280-wide screen starts at x = 940.
        tempMsg.transform.localPosition = new Vector3(TempLabel.width + Screen.width / 2, -2, 0);
        TweenPosition.Begin(tempMsg, labelMoveTime, Vector3.left * 10000);
        // The gap to the next label is 55 s plus 1.5 s per character, so a 40-character text waits
        // 115 s.
        tempmove += msg[index].Length * 1.5f;
        index++;
        // The next message comes once this one has crossed: tempmove seconds, longer for a longer text.
        Invoke("CreateMsg", tempmove);
    }

	
    void openWebView2(GameObject go)
    {
		
        openWebView(go,null);
    }
    void openWebView(GameObject go, string url = null)
    {
        MusicCtrl.PlayEffect("button");
        // Toggles the notice page. An existing UniWebViewObject is destroyed; otherwise the notice
        // page opens, sized at the 847 : 569 ratio under a 70-pixel margin, so a 720-high screen
        // gives 650 by about 967.5. Only whether url is null matters: a non-null url adds
        // "?type=open", and its text is never sent.
        if (UniWebViewObject != null)
        {
            NGUITools.Destroy(UniWebViewObject);
        }
        else
        {
            notice_height = Screen.height - 70f;
            notice_width = ((Screen.height - 70f) * 847f) / 569f;
            if(url!=null)
            {
                UIClass.ShowWebViewActivity(BasicConfig.GameDomain +"/init/Notice.php"+"?type=open");
            }
            else
            {                
                UIClass.ShowWebViewActivity(BasicConfig.GameDomain + "/init/Notice.php");
            }
        }

    }

    public GameObject LeftAnchorPanel;
    bool canopen = true;
    bool NotOpen = false;


    #region 新手引导

    public GameObject fubenobj;
    public GameObject actfubenobj;
    public GameObject jjcobj;
    public GameObject yzobj;

    /// <summary>
    /// Each state first disables every button in allYXSDButtons, then points the tutorial hand at
    /// one target and passes the method to run.
    /// </summary>
    public void MainNewGuide(SystemStruct.NewbieState state)
    {
        MusicCtrl.PlayEffect("button");
        foreach (GameObject go in allYXSDButtons)
        {
            // Every main button is disabled, so only the tutorial hand target works. Only OpenMap
            // and the last hand, BuyEnery, turn them back on (OpenAct the return button).
            go.GetComponent<BoxCollider>().enabled = false;
        }

        switch (state)
        {

            case SystemStruct.NewbieState.OpenAct:
                Debug.LogError("OpenACT");
                actcanopen = true;
                // The activity maps close with btnReturn, whose MainReturn ends this part.
                btnReturn.GetComponent<BoxCollider>().enabled = true;
                AlertController.NewbieHand(actfubenobj.transform.position - new Vector3(0, 0.05f, 0), false, false, null, showActFuben);
                break;
            case SystemStruct.NewbieState.OpenMap:
                canopen = true;
                AlertController.NewbieHand(fubenobj.transform.position, false, false, null, showfuben);
                foreach (GameObject go in allYXSDButtons)
                {
                    go.GetComponent<BoxCollider>().enabled = true;
                }
            
                break;
            case SystemStruct.NewbieState.OpenAward:
            
                AlertController.NewbieHand(btnAward.gameObject.transform.position, false, false, gameObject, showAward);
                break;
            // CloseAward only leaves the buttons disabled.
            case SystemStruct.NewbieState.CloseAward:
                break;
            case SystemStruct.NewbieState.OpenGenaku:
                AlertController.NewbieHand(btnGenaku.gameObject.transform.position, false, false, gameObject, showGenaku);
                break;
            case SystemStruct.NewbieState.OpenLottery:
                AlertController.NewbieHand(btnNiudan.gameObject.transform.position, false, false, gameObject, showniudan);
                break;
            case SystemStruct.NewbieState.ForcedExitGenaku:
                // Both forced exits point the hand at the return button with MainReturn.
                AlertController.NewbieHand(btnReturn.gameObject.transform.position, false, false, gameObject, MainReturn);
                break;
            case SystemStruct.NewbieState.ForcedExitAward:
                AlertController.NewbieHand(btnReturn.gameObject.transform.position, false, false, gameObject, MainReturn);
                break;
            case SystemStruct.NewbieState.BuyEnery:
                AlertController.NewbieHand(btnAddStamina.gameObject.transform.position, false, false, gameObject, AddStamina);
                // The last hand ends the tutorial: the city's buttons work again.
                foreach (GameObject go in allYXSDButtons)
                {
                    go.GetComponent<BoxCollider>().enabled = true;
                }
                break;
        }
    }

	

    private void NewPlayerCallback()
    {
        // Outside the tutorial, the delayed callbacks do nothing.
        if (NewbieController.Instance != null)
        {
            NewbieController.Instance.Callback();
        }
    }



    /// <summary>
    /// 获取服务器一次性领取奖励
    /// </summary>
    /// <returns>The server newbie gift.</returns>
    IEnumerator getServerNewbieGift()
    {
        // Claims activity aid 6 with condition 0 on the bonus endpoint.
        string postString = "userid=" + PlayerConfig.UserID + "&aid=6&condition=0";
        var httpString = HttpClass.FilterPostString(BasicConfig.ClientActivityApi + "/bonus", postString,false);
        string requestString = string.Empty;
        // The request runs as a nested coroutine, and its callback fills requestString before the
        // yield returns.
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) =>
            {
                requestString = value;
            }, httpString[1], true));
        Debua.TORVEFEN(requestString);
        JSONObject json = HttpClass.WebReturnDelegate(requestString, this, "getServerNewbieGift");
        // A null from WebReturnDelegate ends the coroutine with no player data changed.
        if (json == null)
            yield break;
        LoadData.LoadBasic(json.GetArray("basic"));
        // Pet and item lists are reloaded when the reply carries them; a missing or null array
        // clears UIClass's list.
        if (json.ContainsKey("pet") && json.GetArray("pet") != null)
        {

            LoadData.ReLoadPetList(json.GetArray("pet"));
        }
        else
            UIClass.petList.Clear();
        if (json.ContainsKey("item") && json.GetArray("item") != null)
        {
            LoadData.ReLoadItemList(json.GetArray("item"));
        }
        else
            UIClass.itemList.Clear();



        List<string[]> getBouns = new List<string[]>();
        if (json.ContainsKey("get_bonus") && json.GetArray("get_bonus") != null)
        {
            // Each get_bonus entry is an [item id, count] pair, passed to GiftAlert.Bind as a
            // two-string array.
            foreach (JSONValue jo in json.GetArray("get_bonus"))
            {
                JSONArray jsonarray1 = JSONArray.Parse(jo.ToString());
                string[] itembouns = new string[2];
                Debug.Log("itemid =" + jsonarray1[0].Str);
                Debug.Log("Count=" + jsonarray1[1].Str);
                itembouns[0] = jsonarray1[0].Str;
                itembouns[1] = jsonarray1[1].Str;
                getBouns.Add(itembouns);
    
            }

                 
        }

        GameObject UIParent = GameObject.FindWithTag("UIParent");
        GameObject OnlineGiftPlane = NGUITools.AddChild(UIParent, NetworkResources.GetInstance().UIBundle.LoadAsset("GiftPlane") as GameObject);
        hidePet();
        OnlineGiftPlane.transform.localPosition = new Vector3(0, 0, -1500);
        OnlineGiftPlane.GetComponent<GiftAlert>().Bind(getBouns);
        // Setting NewbieGift to false lets CheckRedIcon hide btnXSLB and repack the left buttons.
        PlayerConfig.UserBasic.NewbieGift = false;
        CheckRedIcon();



    }



    /// <summary>
    /// 免费体力 12/18 领一次
    /// </summary>
    /// <returns>The T.</returns>
    IEnumerator GetTili()
    {
        // Claims activity aid 21, with the current Online value as the condition.
        string postString = "userid=" + PlayerConfig.UserID + "&aid=21&condition=" + PlayerConfig.UserBasic.Online;
        var httpString = HttpClass.FilterPostString(BasicConfig.ClientActivityApi + "/bonus", postString,false);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) =>
            {
                requestString = value;
            }, httpString[1], true));
        Debua.TORVEFEN(requestString);
        JSONObject json = HttpClass.WebReturnDelegate(requestString, this, "GetTili");
        if (json == null)
        {
            btnGetTili.gameObject.GetComponent<Collider>().enabled = true;
            yield break;
        }

        LoadData.LoadBasic(json.GetArray("basic"));
        if (json.ContainsKey("energy_get"))
        {
            // An energy_get of 12 or 18 clears that window's flag, so RefreshTime stops showing
            // EnergyRed in it; any other value changes nothing.
            int timeed = int.Parse(json["energy_get"].Str);
            Debug.LogError(timeed);
            if (timeed == 12)
            {
                UIClass.ActivityEnergy12 = false;
            }

            else if (timeed == 18)
            {
                UIClass.ActivityEnergy18 = false;
            }
        }
        if (json.ContainsKey("get_items") && json.GetArray("get_items") != null)
        {
            JSONArray Itemarray = json.GetArray("get_items");
            // One Item is reused across the loop, so afterwards it holds only the last pair, and
            // that pair is what the panel shows.
            PlayerStruct.Item item = new PlayerStruct.Item();
            foreach (JSONValue jo in Itemarray)
            {
                JSONArray jsonarray1 = JSONArray.Parse(jo.ToString());
                item.ItemID = jsonarray1[0].Str;
                item.Amount = jsonarray1[1].Str;
            }
            // The panel is built only when get_items is present; otherwise only basic data is
            // reloaded.
            GameObject UIGetTiLPanle = UIClass.GenerateCurrentObj("TiLIGetPanel", gameObject.transform);
            UIGetTiLPanle.transform.localPosition = new Vector3(0, 0, -1500);
            UIGetTiLPanle.GetComponent<GetTiLIPal>().item.GetComponent<TipItem>().BindIcon(item.ItemID, int.Parse(item.Amount));

        }

        btnGetTili.gameObject.GetComponent<Collider>().enabled = true;
    }




    #region  转盘
    /// <summary>
    /// 购买扩充背包的请求
    /// </summary>
    /// <returns>The bag server.</returns>
    IEnumerator BuyBagServer()
    {
        string postString = "userid=" + PlayerConfig.UserID;
        var HttpParame = HttpClass.FilterPostString(BasicConfig.ClientBagApi + "/buy", postString,false);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) =>
            {
                requsetText = value;
            }, HttpParame[1], true));
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "BuyBagServer");
        UIClass.Yululu("Enlarge >>>>>> " + requsetText);
        if (getBackJson == null)
            yield break;
        // An error of 0 reloads basic data and shows a fixed success alert; any other code shows
        // the server's msg.
        if (getBackJson["error"].Number == 0)
        {
            LoadData.LoadBasic(getBackJson["basic"].Array);
            AlertController.ErrorBtn(ChineseConfig.AlertOneBtn[UIClass.LanguangType][8]);
        }
        else
        {
            AlertController.ErrorBtn(getBackJson["msg"].Str);
        }

    }




    #endregion


    /// <summary>
    /// 下载系统公告并滚动播放
    /// </summary>
    public IEnumerator startDownSysNews()
    {
        string request = string.Empty;
        string postString = "act=list";
        var httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/news", postString, false);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) =>
            {
                requestString = value;
            }, httpString[1], true));
        Debua.TORVEFEN(requestString);
        request = HttpClass.WebReturnDelegateString(requestString, this, "startDownSysNews");
        if (string.IsNullOrEmpty(request))
            yield break;
        JSONArray json = JSONArray.Parse(request);
        // NewsList is cleared and rebuilt. Each entry is a six-item array in the order id, type,
        // title, content, remarks, roll_show, and only content reaches the ticker.
        SystemConfig.NewsList.Clear();
        foreach (JSONValue jo in json)
        {
            JSONArray newsArray = JSONArray.Parse(jo.ToString());
            SystemStruct.News news = new SystemStruct.News();
            news.news_id = newsArray[0].Str;
            news.news_type = newsArray[1].Str;
            news.title = newsArray[2].Str;
            news.content = newsArray[3].Str;
            news.remarks = newsArray[4].Str;
            news.roll_show = newsArray[5].Str;
            SystemConfig.NewsList.Add(news);
        }
        foreach (SystemStruct.News TempNews in SystemConfig.NewsList)
        {
            Broadcast(TempNews.content);
        }
        // The lottery check is chained here and in turn starts the repeating activity-map check.
        StartCoroutine("LotteryServer");
    }



    #endregion 新手引导


    #region 在线奖励的领取

    IEnumerator GetOnlineItems()
    {
        // Claims activity aid 13, with the current Online value as the condition.
        string postString = "userid=" + PlayerConfig.UserID + "&aid=13&condition=" + PlayerConfig.UserBasic.Online;
        var httpString = HttpClass.FilterPostString(BasicConfig.ClientActivityApi + "/bonus", postString,false);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], (value) =>
            {
                requestString = value;
            }, httpString[1], true));
        Debua.TORVEFEN(requestString);
        JSONObject json = HttpClass.WebReturnDelegate(requestString, this, "GetOnlineItems");
        if (json == null)
            yield break;
        LoadData.LoadBasic(json.GetArray("basic"));
        // Online becomes the server's online_time_bonus and TimeCount resets to now, so the
        // countdown restarts for the next bonus.
        PlayerConfig.UserBasic.Online = json["online_time_bonus"].Str;
        UIClass.TimeCount = SystemTools.GetSystemTimestamp();
        // Deletes the PlayerPrefs key made of the user id, today's yyyyMMdd date and "OTA".
        PlayerPrefs.DeleteKey((PlayerConfig.UserID + System.DateTime.Now.ToString("yyyyMMdd") + "OTA"));
        if (json.ContainsKey("pet") && json.GetArray("pet") != null)
        {

            LoadData.ReLoadPetList(json.GetArray("pet"));
        }
        else
            UIClass.petList.Clear();
        if (json.ContainsKey("item") && json.GetArray("item") != null)
        {
            LoadData.ReLoadItemList(json.GetArray("item"));
        }
        else
            UIClass.itemList.Clear();

        List<string[]> getBouns = new List<string[]>();
        if (json.ContainsKey("get_bonus") && json.GetArray("get_bonus") != null)
        {
            foreach (JSONValue jo in json.GetArray("get_bonus"))
            {
                JSONArray jsonarray1 = JSONArray.Parse(jo.ToString());
                string[] itembouns = new string[2];
                Debug.Log("itemid =" + jsonarray1[0].Str);
                Debug.Log("Count=" + jsonarray1[1].Str);
                itembouns[0] = jsonarray1[0].Str;
                itembouns[1] = jsonarray1[1].Str;
                getBouns.Add(itembouns);
    
            }

                 
        }


        GameObject UIParent = GameObject.FindWithTag("UIParent");

        GameObject OnlineGiftPlane = NGUITools.AddChild(UIParent, NetworkResources.GetInstance().UIBundle.LoadAsset("GiftPlane", typeof(GameObject)) as GameObject);
        OnlineGiftPlane.transform.localPosition = new Vector3(0, 0, -1500);

        OnlineGiftPlane.GetComponent<GiftAlert>().Bind(getBouns);



        // With another bonus pending, RefreshTime is cancelled and restarted with no delay, so the
        // new countdown shows at once.
        if (int.Parse(PlayerConfig.UserBasic.Online) > 0)
        {
            CancelInvoke("RefreshTime");
            InvokeRepeating("RefreshTime", 0, 1);
        }
        CheckRedIcon();

        Debug.Log("PlayerConfig.UserBasic.Online=" + PlayerConfig.UserBasic.Online);
        OnlineAwardControlls.Instance.ReFresh();
    }




    #endregion

    #region 活动专用
    IEnumerator BindActivityInfo()
    {
        string postString = "userid=" + PlayerConfig.UserID;
        var HttpParame = HttpClass.FilterPostString(BasicConfig.ClientTaskApi + "/activity", postString, false);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) =>
            {
                requsetText = value;
            }, HttpParame[1], true));
        Debug.Log(">>>>>>>>> " + requsetText);
        btnActivity.GetComponent<Collider>().enabled = true;
        JSONObject json = HttpClass.WebReturnDelegate(requsetText, this, "BindActivityInfo");
        if (json == null)
            yield break;
        // Each list row has ten fields in a fixed order, and the previous activityBind contents
        // are cleared first.
        if (json.ContainsKey("list") && json.GetArray("list") != null)
        {
            UIClass.activityBind.Clear();
            foreach (JSONValue jo in json.GetArray("list"))
            {
                JSONArray jsonarray1 = JSONArray.Parse(jo.ToString());
                PlayerStruct.Activity activity = new PlayerStruct.Activity();
                activity.Id = jsonarray1[0].Str;
                activity.activityId = jsonarray1[1].Str;
                activity.allNums = jsonarray1[2].Str;
                activity.WentId = jsonarray1[3].Str;
                activity.type = jsonarray1[4].Str;
                activity.des = jsonarray1[5].Str;
                activity.danwei = jsonarray1[6].Str;
                activity.nowNums = jsonarray1[7].Str;
                activity.isfinish = jsonarray1[8].Str;
                activity.CanGetaward = jsonarray1[9].Str;
                UIClass.activityBind.Add(activity);
            }
        }

        if (json.ContainsKey("bonus") && json.GetArray("bonus") != null)
        {
            UIClass.AllBounds.Clear();

            // Bonus rows are grouped by their first field: rows ["5","101","2"] and
            // ["5","102","1"] give AllBounds["5"] = [["101","2"], ["102","1"]].
            foreach (JSONValue jo in json.GetArray("bonus"))
            {
                JSONArray jsonarray1 = JSONArray.Parse(jo.ToString());
                string[] StBon = new string[2];
                StBon[0] = jsonarray1[1].Str;
                StBon[1] = jsonarray1[2].Str;
                if (UIClass.AllBounds.ContainsKey(jsonarray1[0].Str))
                {
                    // The stored list is changed in place, so writing it back stores the same
                    // object.
                    List<string[]> allbouns = (List<string[]>)UIClass.AllBounds[jsonarray1[0].Str];
                    allbouns.Add(StBon);
                    UIClass.AllBounds[jsonarray1[0].Str] = allbouns;
                }
                else
                {
                    List<string[]> allbouns = new List<string[]>();
                    allbouns.Add(StBon);
                    UIClass.AllBounds.Add(jsonarray1[0].Str, allbouns);
                }

            }


        }

        if (json.ContainsKey("info") && json.GetArray("info") != null)
        {
            JSONArray jo = json.GetArray("info");
            // TipDes is the first two info fields joined by ":".
            UIClass.TipDes = jo[0].Str + ":" + jo[1].Str;

        }
        if (json.ContainsKey("time"))
        {
            UIClass.TipTimeDes = json["time"].Str;
        }
        // An exists of "1" opens ActivityShowPanel at z = -1500; anything else shows a fixed alert
        // text from ChineseConfig.NewActStage.
        if (json["exists"].Str == "1")
        {
            UIClass.activityObj = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("ActivityShowPanel") as GameObject);
            UIClass.activityObj.transform.localPosition = new Vector3(0, 0, -1500);

        }
        else
        {
            AlertController.ErrorBtn(ChineseConfig.NewActStage[UIClass.LanguangType][4]);
        }
    }

    IEnumerator LotteryServer()
    {
        string postString = "userid=" + PlayerConfig.UserID;
        var HttpParame = HttpClass.FilterPostString(BasicConfig.ClientLotteryApi + "/info", postString, false);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) =>
            {
                requsetText = value;
            }, HttpParame[1], true));
        Debug.Log("lottery/drop >>>>>>>>> " + requsetText);
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "LotteryServer");
        if (getBackJson == null)
            yield break;
        Debug.Log("sss");
        if (getBackJson.ContainsKey("list") && getBackJson.GetObject("list") != null)
        {
            Debug.Log("this not null" + getBackJson.GetObject("list"));
            JSONObject list = getBackJson.GetObject("list");
            // NiuDanHondian turns on when list key "1" or "3" holds 0; nothing here turns it off.
            if (list.ContainsKey("1") || list.ContainsKey("3"))
            {
                if ((list.ContainsKey("1") && list["1"].Number == 0) || (list.ContainsKey("3") && list["3"].Number == 0))
                {
                    NiuDanHondian.SetActive(true);
                }


            }
        }
        // ActivityRedCheck runs 5 s later and then every 60 s; each LotteryServer run adds its own
        // repeat.
        InvokeRepeating("ActivityRedCheck", 5, 60);
    }

    void ActivityRedCheck()
    {
        StartCoroutine("GetActivityMapInfo");
    }

    #endregion
    /// <summary>An activity map's row of /user/activitymap (the activity maps panel reads them too).</summary>
    public static SystemStruct.World ReadActivityWorld(JSONArray jsonarray1)
    {
        // Columns 0 to 13 are read in a fixed order, so a row must have at least 14 entries.
        SystemStruct.World _world = new SystemStruct.World();
        _world.map_id = jsonarray1[0].Str;
        _world.map_type = jsonarray1[1].Str;
        _world.map_name = jsonarray1[2].Str;
        _world.pre_map = jsonarray1[3].Str;
        _world.bonus_amount = jsonarray1[4].Str;
        _world.times_limit = jsonarray1[5].Str;
        _world.open_date = jsonarray1[6].Str;
        _world.open_time = jsonarray1[7].Str;
        _world.time_duration = jsonarray1[8].Str;
        _world.open_daily = jsonarray1[9].Str;
        _world.is_loop = jsonarray1[10].Str;
        _world.world_id = jsonarray1[11].Str;
        _world.world_name = jsonarray1[12].Str;
        _world.isNeedShow = jsonarray1[13].Str;
        return _world;
    }

    public IEnumerator GetActivityMapInfo()
    {
        string postString = "userid=" + PlayerConfig.UserID;
        var HttpParame = HttpClass.FilterPostString(BasicConfig.ClientUserApi + "/activitymap", postString,false);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) =>
            {
                requsetText = value;
            }, HttpParame[1], true));
        Debua.TORVEFEN("map >>>>>>>>> " + requsetText);
        JSONObject request = HttpClass.WebReturnDelegate(requsetText, this, "GetActivityMapInfo");
        if (request == null)
            yield break;
        Hashtable _acitivtyWorldTable = new Hashtable();
        Hashtable _acitivtyWorldTableDaily = new Hashtable();
        _acitivtyWorldTable.Clear();
        _acitivtyWorldTableDaily.Clear();
        // ActivityCheckRed is hidden first and turned on by the first map that is open now and
        // still has plays left; the loop stops there.
        ActivityCheckRed.SetActive(false);
        if (request.ContainsKey("list"))
        {
            
            JSONObject daily = new JSONObject();
            if (request.ContainsKey("daily"))
            {
                daily = request.GetObject("daily");
            }
            JSONArray json = request.GetArray("list");
            // A week value of 0 is treated as 7, so open_daily is compared against 1 to 7, with
            // "0" meaning every day.
            int current_week = SystemTools.GetSystemWeek() == 0 ? 7 : SystemTools.GetSystemWeek();
            foreach (JSONValue jo in json)
            {
                JSONArray jsonarray1 = JSONArray.Parse(jo.ToString());
                SystemStruct.World _world = ReadActivityWorld(jsonarray1);
                // Hashtable.Add throws on a repeated map_id, so the ids in one reply must be
                // unique.
                _acitivtyWorldTable.Add(_world.map_id, _world);
                // An open_date of "0000-00-00" means any date; any other value matches only that
                // day.
                if (_world.open_date == ("0000-00-00") || _world.open_date == SystemTools.GetSystemYmd())
                {
                    if (_world.open_daily == ("0") || _world.open_daily == current_week.ToString())
                    {
                        int current_time = SystemTools.GetSystemTime();
                        int map_time = SystemTools.GetConfigHourMinute(_world.open_time);
                        // A map is open from map_time to map_time + time_duration, both ends
                        // included: map_time 600 with duration 60 covers 600 to 660.
                        if (map_time <= current_time && current_time <= map_time + int.Parse(_world.time_duration))
                        {
                            // A times_limit of "0" means no limit. Otherwise the dot turns on
                            // while the limit exceeds the plays counted in daily under the map id:
                            // a limit of 3 with 2 plays turns it on.
                            if (_world.times_limit != ("0") && daily != null)
                            {
                                if (int.Parse(_world.times_limit) > int.Parse(daily[_world.map_id].Str))
                                {
                                    ActivityCheckRed.SetActive(true);
                                    break;
                                }
                            }
                            else
                            {
                                ActivityCheckRed.SetActive(true);
                                break;
                            }
                        }
                    }
                }
                jsonarray1 = null;

            }
        }
    }
}

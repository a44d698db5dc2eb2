/*
 * Drives one activity-stage screen and picks its layout from actmapID. Start wires the buttons and
 * calls BindStage, which looks the map up in acitivtyWorldTable and, by the world's world_id,
 * shows a colored single stage, up to four gold or material stages, a boss stage, random
 * challenges, boss challenges or the treasure hunt. The treasure hunt is a small server-driven
 * state machine. BindFindGold fetches the state, refills the local lists and shows the start,
 * countdown or finished view. Each action posts through a coroutine and then calls BindFindGold
 * again. Buttons carry stage, boss or fight ids in their GameObject names, and the click handlers
 * read them back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActStageContoller : MonoBehaviour
{
    /// <summary>
    /// Stage buttons for the gold and material layout, filled in order. BindItemOrGold uses at most
    /// the first four and indexes lbldiffi and lblStageName in parallel, so those arrays must be at
    /// least as long as the number of stages shown.
    /// </summary>
    public GameObject[] allactstageitem;
    public GameObject hallo;
    public GameObject nohallo;//金币或者材料
    public GameObject boss;
    public UIEventListener btnBoss;
    public UIEventListener btnHallo;
    public UISprite hallomove;

    /// <summary>
    /// Key into acitivtyWorldTable and SystemConfig.StageTable. It must be set before Start runs,
    /// because BindStage reads it only once.
    /// </summary>
    public string actmapID = string.Empty;
    public string ActivityWorldType = string.Empty;

    public UILabel[] lbldiffi;
    public UILabel[] lblStageName;
    public UILabel lblBossTitle;
    public UILabel lblBossStagename;

    /// <summary>
    /// Maps activity map ids to SystemStruct.World records. BindStage casts each value to that
    /// type, so any other value type throws there.
    /// </summary>
    public System.Collections.Hashtable acitivtyWorldTable = new System.Collections.Hashtable();

    public string RestTime;
    public GameObject lastcailiaojudian;
    public GameObject jinbijudian3;
    public GameObject jinbijudian4;


    /// <summary>
    /// movename and dizuoname are both indexed by world_id minus one in BindHallo, so they need
    /// four entries each, one per world id 1 to 4.
    /// </summary>
    private string[] movename = new string[] { "003_honghaluojudian2", "003_huanghaluojudian2", "003_lanhaluojudian2", "003_lvhaluojudian2" };
    private string[] dizuoname = new string[] { "003_honghaluojudian1", "003_huanghaluojudian1", "003_lanhaluojudian1", "003_lvhaluojudian1" };
    /// <summary>
    /// Boss信息
    /// </summary>
    public GameObject BOSSINFOGAMEOBJECT;
    public UILabel lblHalloDiff;
    public UILabel lblHalloName;

    public GameObject RandomTiaozhanObj;
    public UILabel Random_Times;
    public RandomTiaozhanControlls[] RandomGaunqias;
    public UILabel RandomTips;

    public GameObject BossTiaozhanObj;
    public UILabel FightTimes;
    public UIEventListener Btn_BossShow;
    public GameObject[] BossPlace;
    public GameObject[] BossDi;
    public GameObject[] BossBg;

    /// <summary>
    /// Boss models created by the last BindBossTiaozhan call. They are kept so a rebind can destroy
    /// them before it creates new ones.
    /// </summary>
    List<GameObject> AllBoss = new List<GameObject>();


    /// <summary>
    /// 寻宝模块---除去全局变量，其他本地变量
    /// </summary>
    int ResetFindTime;
    public GameObject FindGoldObj;
    public GameObject Ship;
    public GameObject Gloab;
    public GameObject startFindObj;
    public UIEventListener btn_ShowAward;
    public UIEventListener btn_StartFind;
    public UILabel resetTime;
    public GameObject[] Locks;
    /// <summary>
    /// VIP thresholds matched by index to Locks. ShowStartFind reads lockLevel[i] for each lock, so
    /// Locks may hold at most seven entries.
    /// </summary>
    int[] lockLevel = new int[] { 1, 3, 5, 6, 7, 8, 9 };
    public UIEventListener[] ChoseArea;
    public GameObject ChoosePetArea;
    public GameObject PetList;
    public UIEventListener Btn_CloseChosePet;
    /// <summary>
    /// Slot button last clicked in ChoosePet. SureChoosePet writes the chosen pet into this slot's
    /// "pet" child.
    /// </summary>
    GameObject ChosePlace;
    /// <summary>
    /// Number of slots whose VIP threshold the player meets. It is recomputed by each ShowStartFind
    /// call.
    /// </summary>
    int UnlockAmount;
    /// <summary>
    /// Confirmation dialog currently open. The confirm handlers destroy it before they start their
    /// request, and each new dialog overwrites it.
    /// </summary>
    GameObject TkObj;

    /// <summary>
    /// findEvent holds the event log lines and possible rewards, and findFight holds up to three
    /// battles, both from the last "/info" reply. They are cleared only when the reply contains
    /// their key.
    /// </summary>
    List<GameObject> AllFindPet = new List<GameObject>();
    List<PlayerStruct.FindGoldEvent> findEvent = new List<PlayerStruct.FindGoldEvent>();
    List<PlayerStruct.FindGoldFight> findFight = new List<PlayerStruct.FindGoldFight>();
    /// <summary>
    /// AutoPetIDs of the pets chosen for the hunt. Slots fill it, StartToFind sends it, the
    /// server's treasure_pets replaces it, and GetAwardInfo empties it.
    /// </summary>
    List<string> AllFinghtPet = new List<string>();
    List<string> AllDropAward = new List<string>(); //可能掉落奖励
    /// <summary>
    /// Last status string from "/info". It selects which of the three treasure views BindFindGold
    /// shows.
    /// </summary>
    string findGoldState = string.Empty;


    public GameObject findingsObj;
    public UIEventListener btn_Quity;
    public UILabel restTimeLbl;
    public GameObject findOverObj;
    public UIEventListener btn_GetAward;
    public GameObject HistroyObj;
    public UILabel HistroyLbl;
    public GameObject AwardList;
    public GameObject[] Enemys;
    public UIEventListener[] btn_Fight;
    /// <summary>
    /// Seconds left in the running hunt. It is set from the server and counted down by ShowTime
    /// once per second.
    /// </summary>
    int time_remain;


    /// <summary>
    /// Runs once. It hooks every slot and fight button, removes any TypewriterEffect left on the
    /// history label, binds the stage and then takes over the shared return button.
    /// </summary>
    void Start()
    {
        // atc_close is raised only when no NewbieController instance exists. QuitActStage lowers
        // it again.
        if (NewbieController.Instance == null)
        {
            UIClass.atc_close = true;
        }

        foreach (UIEventListener btn in ChoseArea)
        {
            btn.onClick = ChoosePet;
        }
       
        foreach (UIEventListener btn in btn_Fight)
        {
            btn.onClick = ShowTeamToFight;
        }
        // Index 3 of the NewActStage text table for the current language.
        RandomTips.text = ChineseConfig.NewActStage[UIClass.LanguangType][3];
        Btn_CloseChosePet.onClick = BackToChose;
        btn_StartFind.onClick = StartFindGold;
        btn_ShowAward.onClick = ShowAwardPanel;
        btn_Quity.onClick = QuickFind;
        btn_GetAward.onClick = GetAllAward;
         // Any TypewriterEffect left on the label would replay text. ShowFindOver adds a fresh one
         // only when the log has changed.
         Object.Destroy(HistroyLbl.GetComponent<TypewriterEffect>());
        BindStage();
        // Must run after BindStage. Return now closes this screen instead of going back to the
        // main view, until QuitActStage restores the old handler.
        MainSceneContoller.Instance.btnReturn.onClick = QuitActStage;
    }

    /// <summary>
    /// Restores atc_close and the main return handler before it reopens the activity list and
    /// destroys this screen. The order matters: if the handler were left in place, the return
    /// button would still point at a method of the destroyed object.
    /// </summary>
    private void QuitActStage(GameObject go)
    {
        UIClass.atc_close = false;
        MainSceneContoller.Instance.btnReturn.onClick = BtnBack;

        MainSceneContoller.Instance.showActFuben();

        if (gameObject)
        {
            Destroy(gameObject);
        }
    }

    private void BtnBack(GameObject go)
    {
        MainSceneContoller.Instance.MainReturn();
    }

    void BindStage()
    {
        Debug.LogError(actmapID);
        // Maps that are not in the table open the treasure hunt only for that one hard-coded id.
        // Any other unknown map shows no layout.
        if (acitivtyWorldTable.ContainsKey(actmapID))
        {
            SystemStruct.World world = (SystemStruct.World)acitivtyWorldTable[actmapID];
            // world_id picks the layout. Ids 1 to 4 pass the id on as a color index, and 5 and 6
            // as a gold or material type. An id outside 1 to 10 shows nothing.
            switch (world.world_id)
            {
                case "1":
                case "2":
                case "3":
                case "4":
                    BindHallo(int.Parse(world.world_id));
                    break;
                case "5":
                case "6":
                    BindItemOrGold(int.Parse(world.world_id));
                    break;
                case "7":
                    BindBoss();
                    break;
                case "8":
                    GetRandomGuanqiaMassage();
                    break;
                case "9":
                    GetBossMassage();
                    break;
                case "10":
                    ShowFindGold();
                    break;
            }
        }
        else if (actmapID == "1072")
        {
            ShowFindGold();
        }
    }
    /// <summary>
    /// The panel is shown at once, but its content is filled in only after the "/info" reply
    /// arrives in BindFindGold.
    /// </summary>
    void ShowFindGold()
    {
        FindGoldObj.SetActive(true);
        StartCoroutine("BindFindGold");
    }

    /// <summary>
    /// Each entry into this view counts in UnlockAmount the slots whose VIP level is reached.
    /// StartFindGold compares the number of chosen pets against UnlockAmount + 1.
    /// </summary>
    void ShowStartFind()
    {
        Ship.SetActive(true);
        Gloab.SetActive(false);
        startFindObj.SetActive(true);

        findingsObj.SetActive(false);
        findOverObj.SetActive(false);

        // Hides the pet icon in every slot. Slots are only shown again by SureChoosePet, even
        // though AllFinghtPet may still hold ids from the server.
        for (int i = 0; i < ChoseArea.Length; i++)
        {
            ChoseArea[i].gameObject.transform.FindChild("pet").gameObject.SetActive(false);
        }

        UnlockAmount = 0;
        // Worked example: with vip_level 5, the thresholds 1, 3 and 5 are met. Those three locks
        // hide and UnlockAmount becomes 3. Locks that are not met are never re-shown here.
        for (int i = 0; i < Locks.Length; i++)
        {
            if (int.Parse(PlayerConfig.UserBasic.vip_level) >= lockLevel[i])
            {
                Locks[i].gameObject.SetActive(false);
                UnlockAmount++;
            }
        }
        // ResetFindTime counts the hunts used. The label shows 4 minus that count, for example 1
        // when three are used.
        resetTime.text = string.Format(ChineseConfig.FindGold[UIClass.LanguangType][0], (4 - ResetFindTime).ToString());

        // At four or more hunts the start button gets the other sprite and loses its collider.
        // ChoosePet refuses slot clicks at exactly four.
        if (ResetFindTime >= 4)
        {
            btn_StartFind.GetComponent<UISprite>().spriteName = "017_anniu_2";
            btn_StartFind.GetComponent<UISprite>().MakePixelPerfect();
            btn_StartFind.GetComponent<Collider>().enabled = false;
        }
        else
        {
            btn_StartFind.GetComponent<UISprite>().spriteName = "017_anniu_1";
            btn_StartFind.GetComponent<UISprite>().MakePixelPerfect();
            btn_StartFind.GetComponent<Collider>().enabled = true;
        }
    }

    /// <summary>
    /// Countdown view. It starts a repeating ShowTime with no delay and one-second steps.
    /// </summary>
    void ShowFinding()
    {
        Ship.SetActive(false);
        Gloab.SetActive(false);
        startFindObj.SetActive(false);

        findingsObj.SetActive(true);
        findOverObj.SetActive(false);
        // InvokeRepeating with zero delay calls ShowTime at once, which decrements first. This
        // increment makes the first display show the server's value.
        time_remain++;
       
        InvokeRepeating("ShowTime", 0, 1);
    }

    /// <summary>
    /// Formats time_remain as H:MM:SS into restTimeLbl. When the count reaches zero, it stops
    /// itself and reloads the state from the server.
    /// </summary>
    void ShowTime()
    {

        time_remain--;
        // At zero the server is asked again, instead of assuming the hunt is over. BindFindGold
        // also cancels this invoke, and the explicit CancelInvoke stops it even if the request
        // stalls.
        if (time_remain <= 0)
        {
            StartCoroutine("BindFindGold");
            Debug.LogError(">>>>>>>>>>>>>>" + System.DateTime.Now);
            CancelInvoke("ShowTime");
            return;
        }
        // Worked example: 3725 seconds gives 1 hour, then 62 - 60 = 2 minutes, then 3725 - 3600 -
        // 120 = 5 seconds, shown as "1:02:05". Hours are not zero-padded.
        int hours = time_remain / 3600;

        int minutes = time_remain / 60 - hours * 60;//分
        int seconds = time_remain - hours * 3600 - minutes * 60;

        string hoursText = hours.ToString() + ":";
        string minutesText = minutes.ToString() + ":";
        string secondsText = seconds.ToString();
        if (minutes < 10)
        {
            minutesText = "0" + minutes.ToString() + ":";
        }
        if (seconds < 10)
        {
            secondsText = "0" + secondsText;
        }
        string restTime = hoursText + minutesText + secondsText;

        restTimeLbl.text = string.Format(ChineseConfig.FindGold[UIClass.LanguangType][3], restTime);
    }

    /// <summary>
    /// Finished view. It lays out the battle cards by count, rebuilds the event log and reward
    /// icons, and sets each fight button by its battle's status.
    /// </summary>
    void ShowFindOver()
    {
        Ship.SetActive(false);
        Gloab.SetActive(true);
        startFindObj.SetActive(false);

        findingsObj.SetActive(false);
        findOverObj.SetActive(true);

        // Only counts 0 to 3 are handled. The loop below indexes Enemys and btn_Fight by battle
        // index, so both need at least as many entries as findFight has.
        switch (findFight.Count)
        {
            case 0:
                HistroyObj.transform.localPosition = new Vector3(340, 12, 0);
                for (int i = 0; i < Enemys.Length; i++)
                {
                    Enemys[i].gameObject.SetActive(false);
                }
                break;
            case 1:
                HistroyObj.transform.localPosition = new Vector3(0, 12, 0);
                for (int i = 0; i < Enemys.Length; i++)
                {
                    Enemys[i].gameObject.SetActive(false);
                }
                Enemys[0].SetActive(true);
                Enemys[0].transform.localPosition = Vector3.zero;
                break;
            case 2:
                HistroyObj.transform.localPosition = new Vector3(0, 12, 0);
                Enemys[0].SetActive(true);
                Enemys[1].SetActive(true);
                Enemys[2].SetActive(false);
                Enemys[0].transform.localPosition = new Vector3(-125, -60, 0);
                break;
            case 3:
                HistroyObj.transform.localPosition = new Vector3(0, 12, 0);
                for (int i = 0; i < Enemys.Length; i++)
                {
                    Enemys[i].gameObject.SetActive(true);
                }
                Enemys[0].transform.localPosition = new Vector3(-125, -60, 0);
                break;
        }
        // Builds the log text, one line per event. Events with a reward append the resource name
        // and amount using NGUI color tags.
        string tempDes = string.Empty;

        // Destroy is deferred to the end of the frame, so childCount stays stable while this loop
        // walks the children.
        for (int i = 0; i < AwardList.transform.childCount; i++)
        {
            GameObject childAward = AwardList.transform.GetChild(i).gameObject;
            Destroy(childAward);
        }
        for (int i = 0; i < findEvent.Count; i++)
        {
            var model = findEvent[i];
            string str = model.des;
            // A bound_Id of "0" marks an event without a reward. Any other id must exist in
            // SystemConfig.ResTable, or the cast gets no resource.
            if (findEvent[i].bound_Id != "0")
            {
                SystemStruct.ResourceType hh = (SystemStruct.ResourceType)SystemConfig.ResTable[findEvent[i].bound_Id];
                str = str + "[FF3239]" + hh.Name + "[-]x[4EFD9E]" + findEvent[i].bound_Amount + "[-]";
            }
            tempDes = tempDes + str + "\n";
        }
        HistroyLbl.text = tempDes;
        // The typewriter plays only when the log differs from the one last shown, which is kept in
        // PlayerConfig.xunBaoDes. Reward icons then wait for the typing to finish, while an
        // unchanged log creates them at once.
        if (PlayerConfig.xunBaoDes != tempDes)
        {
            HistroyLbl.gameObject.AddComponent<TypewriterEffect>();
            EventDelegate.Add(HistroyLbl.GetComponent<TypewriterEffect>().onFinished, CreatAward);
        }
        else
        {
            CreatAward();
        }
        // A changed log also starts auto-scrolling: Move every second after half a second.
        // Dragging the scroll view calls DragS, which stops it. Storing the text here makes the
        // next visit skip the animation.
        if (PlayerConfig.xunBaoDes != tempDes)
        {
            CanMove = true;
            HistroyLbl.transform.parent.GetComponent<UIScrollView>().onDragStarted = DragS;
            Heig = HistroyLbl.height;
            InvokeRepeating("Move", 0.5f, 1);
            PlayerConfig.xunBaoDes = tempDes;
        }
        // Status "0" leaves the fight button active with one sprite pair. Any other status swaps
        // the sprites and disables the collider. The label sprite is set through
        // ChangeLanguageTypeSp01 when the button has no child, and on the first child otherwise.
        for (int i = 0; i < findFight.Count; i++)
        {
            SystemStruct.Stage hh = (SystemStruct.Stage)SystemConfig.StageList[findFight[i].stage_id];
            Enemys[i].transform.FindChild("kuang").GetComponent<UISprite>().spriteName = hh.stage_rest;
            Debug.LogError(hh.stage_rest);
            if (findFight[i].status != "0")
            {
                btn_Fight[i].GetComponent<UISprite>().spriteName = "004_anniu26";
                btn_Fight[i].GetComponent<UISprite>().MakePixelPerfect();

                if (btn_Fight[i].transform.childCount == 0)
                {
                    btn_Fight[i].GetComponent<ChangeLanguageTypeSp01>().UispName = "017_wenzi_2";
                }
                else
                {
                    btn_Fight[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "017_wenzi_2";
                    btn_Fight[i].transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
                }
                btn_Fight[i].GetComponent<Collider>().enabled = false;
            }
            else
            {
                btn_Fight[i].GetComponent<UISprite>().spriteName = "004_anniu10";
                btn_Fight[i].GetComponent<UISprite>().MakePixelPerfect();

                if (btn_Fight[i].transform.childCount == 0)
                {
                    btn_Fight[i].GetComponent<ChangeLanguageTypeSp01>().UispName = "017_wenzi_3";
                }
                else
                {
                    btn_Fight[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "017_wenzi_3";
                    btn_Fight[i].transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
                }
                btn_Fight[i].GetComponent<Collider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Adds one half-scale reward icon per event that has a reward, then removes the
    /// TypewriterEffect so the next changed log can add a fresh one.
    /// </summary>
    void CreatAward()
    {
        int tempInt = 0;
        for (int i = 0; i < findEvent.Count; i++)
        {
            if (findEvent[i].bound_Id != "0")
            {
                GameObject award = NGUITools.AddChild(AwardList, NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
                award.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                // Icons form rows of five, 50 units apart. Worked example: the eighth icon
                // (tempInt 7) lands at x = -100 + 50·2 = 0 and y = -50·1 = -50.
                award.transform.localPosition = new Vector3(-100 + 50 * (tempInt % 5), 0 - 50 * (tempInt / 5), 0);
                // The icon's own UIPanel is removed. The UIDragScrollView added to its sprites
                // lets drags on icons scroll the list.
                Destroy(award.GetComponent<UIPanel>());
                award.GetComponent<TipItem>().needntTips = true;
                award.GetComponent<TipItem>().Icon.gameObject.AddComponent<UIDragScrollView>();
                award.GetComponent<TipItem>().spIcon.gameObject.AddComponent<UIDragScrollView>();
                award.GetComponent<TipItem>().BindIcon(findEvent[i].bound_Id, int.Parse(findEvent[i].bound_Amount));
                tempInt++;
            }
        }
        if (HistroyLbl.GetComponent<TypewriterEffect>())
        {
            Destroy(HistroyLbl.GetComponent<TypewriterEffect>());
        }
    }

    /// <summary>
    /// Opens the drop-preview panel and hands it the may_drop ids from the last "/info" reply. The
    /// list instance is shared, not copied.
    /// </summary>
    void ShowAwardPanel(GameObject go)
    {
        GameObject ShowFind = NGUITools.AddChild(GameObject.FindGameObjectWithTag("UIParent"), NetworkResources.GetInstance().UIBundle.LoadAsset("ShowFindGoldAwardPanel") as GameObject);
        ShowFind.GetComponent<FindGoldShuoMingControlls>().ShowGet = AllDropAward;
    }

    void BackToChose(GameObject go)
    {
        ChoosePetArea.SetActive(false);
    }

    /// <summary>
    /// Puts the clicked pet into the slot stored in ChosePlace. If the slot already held a pet,
    /// that pet's id leaves AllFinghtPet first, so each slot contributes one id.
    /// </summary>
    void SureChoosePet(GameObject go)
    {
        ChoosePetArea.SetActive(false);
        PlayerStruct.WagnerPet pt = go.GetComponent<PetListItems>().WagnerPet;
        UIPetIcon SureChose = ChosePlace.transform.FindChild("pet").GetComponent<UIPetIcon>();
        if (!SureChose.gameObject.activeSelf)
        {
            SureChose.gameObject.SetActive(true);
        }
        else
        {
            // Finds the slot's current pet by AutoPetID. When there are repeats, the last match
            // wins.
            int refindPost = -1;
            for (int i = 0; i < AllFinghtPet.Count; i++)
            {
                if (AllFinghtPet[i] == SureChose.Pet.AutoPetID)
                {
                    refindPost = i;
                }
            }
            AllFinghtPet.RemoveAt(refindPost);
        }
        // The slot icon's Pet fields are overwritten and redrawn. Its collider is disabled so the
        // icon itself no longer takes clicks.
        AllFinghtPet.Add(pt.AutoPetID);
        SureChose.Pet.AutoPetID = pt.AutoPetID;
        SureChose.Pet.PetID = pt.PetID;
        SureChose.Pet.Level = pt.Level;
        SureChose.SetPetInfo();
        SureChose.GetComponent<Collider>().enabled = false;
    }
    /// <summary>
    /// Opens the pet picker for the clicked slot. It rebuilds the list from the player's pets and
    /// leaves out those that are excluded or already chosen.
    /// </summary>
    void ChoosePet(GameObject go)
    {
        // Exactly four used hunts blocks picking, matching the disabled start button in
        // ShowStartFind.
        if (ResetFindTime == 4)
        {
            return;
        }
        ChoosePetArea.SetActive(true);
        ChosePlace = go;
        Debug.LogError(ChosePlace.name);
        // Old entries are destroyed at the end of the frame. New ones are added beside them in the
        // meantime.
        for (int i = 0; i < PetList.transform.childCount; i++)
        {
            GameObject KillPet = PetList.transform.GetChild(i).gameObject;
            Destroy(KillPet);
        }
        PetList.GetComponent<UIScrollView>().ResetPosition();
        List<PlayerStruct.WagnerPet> wp = GlobalPetsController.TurnPlayerPetBeWagnerPet(false);
        int tempIn = 0;
        foreach (PlayerStruct.WagnerPet tempPet in wp)
        {

            bool ifIs = false;

            // A pet is listed only if it meets all of these: no PlayerPrefs key of UserID plus
            // AutoPetID, not in UserRefitList, MaxLevel not 1, station not "1", and not already in
            // AllFinghtPet.
            if (!PlayerPrefs.HasKey(PlayerConfig.UserID + tempPet.AutoPetID) && !PlayerConfig.UserRefitList.ContainsKey(tempPet.AutoPetID) && int.Parse(tempPet.MaxLevel) != 1 && GlobalPetsController.setCurrentPetStation(tempPet.AutoPetID) != "1" && AllFinghtPet.Contains(tempPet.AutoPetID) == false && ifIs == false)
            {
                GameObject PetChild = UIClass.GenerateCurrentObj("PetDetail_newtest2", PetList.transform);
                // Grid of six per row. Worked example: the ninth pet (tempIn 8) goes to x = -380 +
                // 143·2 = -94 and y = 145 - 132·1 = 13.
                PetChild.transform.localPosition = new Vector3(-380 + 143 * (tempIn % 6), 145 - 132 * (tempIn / 6), 0);
                PetChild.GetComponent<PetListItems>().Bind(tempPet, 0);
                PetChild.GetComponent<PetListItems>().PetIcon.GetComponent<Collider>().enabled = false;
                PetChild.GetComponent<UIEventListener>().onClick = SureChoosePet;
                tempIn++;
            }
        }
        // An empty list shows text 10 of the FindGold table instead of an empty picker.
        if (tempIn == 0)
        {
            AlertController.ErrorBtn(ChineseConfig.FindGold[UIClass.LanguangType][10], null);
        }
    }

    /// <summary>
    /// Checks run in order: user level below 8, then no pets, then fewer pets than UnlockAmount +
    /// 1, which asks for confirmation. Only when all pass does it start directly. For example, with
    /// UnlockAmount 3 and two pets, the dialog appears.
    /// </summary>
    void StartFindGold(GameObject go)
    {
        if (int.Parse(PlayerConfig.UserBasic.user_level) < 8)
        {
            AlertController.ErrorBtn(string.Format(ChineseConfig.FindGold[UIClass.LanguangType][8], "8"), null);
        }
        else if (AllFinghtPet.Count == 0)
        {
            AlertController.ErrorBtn(ChineseConfig.FindGold[UIClass.LanguangType][1], null);
        }
        else if (AllFinghtPet.Count < UnlockAmount + 1)
        {
            // The dialog's confirm path is SureFind. Because the zero-pet case is caught first,
            // StartToFind always gets at least one id.
            TkObj = AlertController.ErrorTwoBtn(ChineseConfig.FindGold[UIClass.LanguangType][2], SureFind, null, null, null);
        }
        else
        {
            // The collider stays off until StartToFind gets its reply, so a second click cannot
            // post twice.
            btn_StartFind.GetComponent<Collider>().enabled = false;
            StartCoroutine("StartToFind");
        }
    }

    /// <summary>
    /// Confirm handler for the short-team dialog. It closes the dialog and starts the hunt as
    /// StartFindGold would.
    /// </summary>
    void SureFind(GameObject go)
    {
        Destroy(TkObj);
        btn_StartFind.GetComponent<Collider>().enabled = false;
        StartCoroutine("StartToFind");
    }

    void NotSureFind(GameObject go)
    {
        Destroy(TkObj);
    }
    /// <summary>
    /// The figure in the prompt is (hours left, rounded down, + 1) × 20. Worked example: 5400
    /// seconds gives (1 + 1) × 20 = 40.
    /// </summary>
    void QuickFind(GameObject go)
    {
        string SureString = string.Format(ChineseConfig.FindGold[UIClass.LanguangType][6], ((time_remain / 3600 + 1) * 20).ToString());
        TkObj = AlertController.ErrorTwoBtn(SureString, SureBuyQuick, null, null, null);
    }

    /// <summary>
    /// Closes the dialog, then posts "/quickdo". The view refreshes only after that reply.
    /// </summary>
    void SureBuyQuick(GameObject go)
    {
        Destroy(TkObj);
        StartCoroutine("QuickFindInfo");
    }


    /// <summary>
    /// If any battle still has status "0", asks for confirmation first. Otherwise it collects the
    /// rewards at once.
    /// </summary>
    void GetAllAward(GameObject go)
    {
        for (int k = 0; k < findFight.Count; k++)
        {
            if (findFight[k].status == "0")
            {
                TkObj = AlertController.ErrorTwoBtn(ChineseConfig.FindGold[UIClass.LanguangType][5], SureGetAward, null, null, null);
                return;
            }
        }
        StartCoroutine("GetAwardInfo");
    }

    void SureGetAward(GameObject go)
    {
        Destroy(TkObj);
        StartCoroutine("GetAwardInfo");
    }

    /// <summary>
    /// Opens the team picker for one battle. The button's GameObject name is parsed as the index
    /// into findFight, so buttons must be named "0", "1" and so on.
    /// </summary>
    void ShowTeamToFight(GameObject go)
    {
        GameObject TeamToFight = NGUITools.AddChild(GameObject.FindGameObjectWithTag("UIParent"), NetworkResources.GetInstance().UIBundle.LoadAsset("FindGoldSelectTeam") as GameObject);
        int id = int.Parse(go.name);
        TeamToFight.GetComponent<FindGoldSelectTeamControlls>().findStype = findFight[id];
    }




    /// <summary>
    /// Random challenges are fetched from the server only while UIClass.NewActFresh is set.
    /// Otherwise the cached UIClass.RanomGuanQia and RestTimes are reused.
    /// </summary>
    void GetRandomGuanqiaMassage()
    {
        RandomTiaozhanObj.SetActive(true);
        if (UIClass.NewActFresh)
        {
            StartCoroutine("BindRandomMassage");
        }
        else
        {
            // The shown count is capped at the daily limit. For example, with limit 5 and
            // RestTimes "7", it reads 5/5.
            if (int.Parse(UIClass.RestTimes) >= SystemConfig.ConfigInfo.daily_rand_task_times)
            {
                Random_Times.text = ChineseConfig.NewActStage[UIClass.LanguangType][0] + SystemConfig.ConfigInfo.daily_rand_task_times + "/" + SystemConfig.ConfigInfo.daily_rand_task_times;
            }
            else
            {
                Random_Times.text = ChineseConfig.NewActStage[UIClass.LanguangType][0] + UIClass.RestTimes + "/" + SystemConfig.ConfigInfo.daily_rand_task_times;
            }
            BindRandomGuaqi();
        }
    }

    /// <summary>
    /// Gives each slot the cached challenge with the same index, so UIClass.RanomGuanQia needs at
    /// least RandomGaunqias.Length entries.
    /// </summary>
    void BindRandomGuaqi()
    {
        Debug.Log(UIClass.RanomGuanQia.Count + "sds" + RandomGaunqias.Length);
        for (int i = 0; i < RandomGaunqias.Length; i++)
        {
            RandomGaunqias[i].GetComponent<RandomTiaozhanControlls>().Guanqia = UIClass.RanomGuanQia[i];
            RandomGaunqias[i].GetComponent<RandomTiaozhanControlls>().Bind();
            UIEventListener.Get(RandomGaunqias[i].gameObject).onClick = showrandomstageinfo;
        }
    }

    /// <summary>A random slot's stage opens in the stage panel with the slot's rand_id and the tries left of the day.</summary>
    void showrandomstageinfo(GameObject go)
    {
        PlayerStruct.RandomGuanqia guanqia = go.GetComponent<RandomTiaozhanControlls>().Guanqia;
        GameObject actstageinfo = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("UIActStagePanel") as GameObject);
        actstageinfo.GetComponent<UIActStagePanel>().stageID = guanqia.Stage_id;
        actstageinfo.GetComponent<UIActStagePanel>().randID = guanqia.rand_id;
        // Tries left = daily limit − used, floored at 0. For example, 5 − 3 gives "2", and 5 − 7
        // gives "0".
        actstageinfo.GetComponent<UIActStagePanel>().ResetTimes = Mathf.Max(SystemConfig.ConfigInfo.daily_rand_task_times - int.Parse(UIClass.RestTimes), 0).ToString();
    }

    /// <summary>
    /// Shows the boss layout for the first stage of this map. The button's name becomes the stage
    /// id that showactstageinfo reads.
    /// </summary>
    void BindBoss()
    {
        NGUITools.SetActive(boss, true);
        List<SystemStruct.Stage> stageList = (List<SystemStruct.Stage>)SystemConfig.StageTable[actmapID];
        SystemStruct.Stage stage = stageList[0];
        // The stage name is shown whole. Split('-') needs a '-' in the name, or reading index 1
        // throws.
        btnBoss.gameObject.name = stage.stage_id;
        btnBoss.onClick = showactstageinfo;
        string[] difandname = stage.stage_name.Split('-');
        string diffi = difandname[1];
        string stname = difandname[0];
        lblBossTitle.text = "";
        lblBossStagename.text = stage.stage_name;
    }

    void GetBossMassage()
    {
        BossTiaozhanObj.SetActive(true);
        StartCoroutine("BindBossTiaoZhanMassage");
    }
    /// <summary>
    /// Rebuilds the boss challenge row. It clears earlier models, then for each configured boss
    /// creates a model, click target and unlock background at the same index in BossPlace, BossDi
    /// and BossBg.
    /// </summary>
    void BindBossTiaozhan()
    {
        for (int i = 0; i < AllBoss.Count; i++)
        {
            GameObject temsp = AllBoss[i];
            Destroy(temsp);
        }
        AllBoss.Clear();
        for (int i = 0; i < SystemConfig.BossTianzhan.Count; i++)
        {

            SystemStruct.BossTiaozhan pp = SystemConfig.BossTianzhan[i];
            string BossModelID = pp.BossModelId;
            // If a boss model prefab is missing, the "YZ_ZD_000" prefab is used instead.
            GameObject temp = NetworkResources.GetInstance().getPetModelPrefab(BossModelID);
            if (temp == null)
            {
                temp = NetworkResources.GetInstance().getPetModelPrefab("YZ_ZD_000");
            }
            GameObject bossUI = NGUITools.AddChild(BossPlace[i], temp);
            bossUI.transform.localPosition = new Vector3(0, 0, -500);
            bossUI.transform.eulerAngles = new Vector3(25, -180, 0);
            bossUI.transform.localScale = new Vector3(2300, 2300, 2300);

            bossUI.gameObject.name = BossModelID;
            // Layer 5 is Unity's built-in UI layer. Every child is moved onto it, and effect
            // children whose names contain "fx_" or "FX" are hidden.
            bossUI.layer = 5;

            foreach (Transform temps in bossUI.GetComponentsInChildren<Transform>())
            {
                temps.gameObject.layer = 5;
                if (temps.name.Contains("fx_") || temps.name.Contains("FX"))
                {
                    NGUITools.SetActive(temps.gameObject, false);
                }
            }
            string animatorName = UIClass.GetModelAnimatorName(BossModelID);
            RuntimeAnimatorController selfAnimatorControl = Resources.Load("animator/" + animatorName) as RuntimeAnimatorController;
            bossUI.GetComponent<Animator>().runtimeAnimatorController = selfAnimatorControl;
            bossUI.GetComponent<Animator>().SetInteger("state", 0);
            // The model gets its own BoxCollider. Clicks are wired on BossDi, whose name is set to
            // the boss Id for ShowBossMassage.
            BoxCollider doorCollider = bossUI.AddComponent<BoxCollider>();
            doorCollider.center = new Vector3(0f, 0.02f, 0f);
            doorCollider.size = new Vector3(0.04f, 0.04f, 0.04f);
            BossDi[i].SetActive(true);
            BossDi[i].gameObject.name = pp.Id;
            UIEventListener.Get(BossDi[i]).onClick = ShowBossMassage;
          
            bool showEnemy = false;
            // Unlock type "2" counts as reached when the parameter is a key in StageHistory.
            if (PlayerConfig.StageHistory.ContainsKey(pp.Unlick_param) && pp.Unlock_Type == "2")
            {
                showEnemy = true;
            }
            // && binds tighter than ||. The background hides when type "1" needs a higher user
            // level than the player has, or when type "2" is not yet reached. Any other type shows
            // it.
            if (pp.Unlock_Type == "1" && int.Parse(pp.Unlick_param) > int.Parse(PlayerConfig.UserBasic.user_level) || pp.Unlock_Type == "2" && showEnemy == false)
            {
                BossBg[i].SetActive(false);
            }
            else
            {
                BossBg[i].SetActive(true);
            }
            AllBoss.Add(bossUI);
        }
    }

    /// <summary>
    /// Opens the boss panel and gives it the config entry whose Id equals the clicked name. If none
    /// matches, Bossmassage is left unset.
    /// </summary>
    void ShowBossMassage(GameObject go)
    {
        GameObject BossMassage = NGUITools.AddChild(GameObject.FindWithTag("UIParent"), NetworkResources.GetInstance().UIBundle.LoadAsset("BossTiaozhanPanel") as GameObject);
        for (int i = 0; i < SystemConfig.BossTianzhan.Count; i++)
        {
            if (SystemConfig.BossTianzhan[i].Id == go.name)
            {
                BossMassage.GetComponent<BossTiaoZhanControlls>().Bossmassage = SystemConfig.BossTianzhan[i];
            }
        }
        // The z of -1500 places the panel in front of the boss models, which sit at z -500.
        BossMassage.transform.localPosition = new Vector3(0, 0, -1500);
    }

    /// <summary>
    /// Shows the single colored stage for world ids 1 to 4, then opens its stage panel at once.
    /// color must be 1 to 4 to index the name arrays.
    /// </summary>
    void BindHallo(int color)
    {
        NGUITools.SetActive(hallo, true);
        List<SystemStruct.Stage> stageList = (List<SystemStruct.Stage>)SystemConfig.StageTable[actmapID];
        SystemStruct.Stage stage = stageList[0];
        btnHallo.gameObject.name = stage.stage_id;
        btnHallo.onClick = showactstageinfo;
        //迷雾不同的颜色
        hallomove.spriteName = movename[color - 1];
        btnHallo.GetComponent<UISprite>().spriteName = dizuoname[color - 1];
        string sstage = stage.stage_name;
        // stage_name needs at least four characters, or Substring throws before the label is set.
        string diffi = sstage.Substring(sstage.Length - 3, 2);
        string stname = sstage.Substring(0, sstage.Length - 4);
        lblHalloDiff.text = "";
        lblHalloName.text = stage.stage_name;
        showactstageinfo(btnHallo.gameObject);
    }

    /// <summary>
    /// Shows up to four stages for world 5 (gold) or 6 (material). Extra markers appear only for
    /// the later slots: the third and fourth for type 5, the fourth for type 6.
    /// </summary>
    void BindItemOrGold(int type)
    {
        NGUITools.SetActive(nohallo, true);
        // Every marker and item is hidden first, so a map with fewer stages leaves no leftovers
        // visible.
        NGUITools.SetActive(jinbijudian3, false);
        NGUITools.SetActive(jinbijudian4, false);
        NGUITools.SetActive(lastcailiaojudian, false);
        foreach (GameObject obj in allactstageitem)
        {
            NGUITools.SetActive(obj, false);
        }


        List<SystemStruct.Stage> stageList = (List<SystemStruct.Stage>)SystemConfig.StageTable[actmapID];
        string changebg = "003_cailiaoben";
        if (type == 5)
        {
            changebg = "003_jinbiben";
        }
        else
        {
            changebg = "003_cailiaoben";
        }
        // Stages beyond the fourth are ignored.
        for (int i = 0; i < stageList.Count; i++)
        {
            if (i > 3)
            {
                break;
            }
            GameObject itemobj = allactstageitem[i];
            SystemStruct.Stage stage = stageList[i];
            // Naming the button with the stage id is how showactstageinfo learns which stage to
            // open.
            itemobj.gameObject.name = stage.stage_id;
            NGUITools.SetActive(itemobj, true);
            itemobj.gameObject.GetComponent<UIEventListener>().onClick = showactstageinfo;
            string sstage = stage.stage_name;
            string diffi = sstage.Substring(sstage.Length - 3, 2);
            string stname = sstage.Substring(0, sstage.Length - 4);
            lbldiffi[i].text ="";
            lblStageName[i].text = stage.stage_name;
            // The background sprite is the base name plus the 1-based slot number, for example the
            // base plus "3" for i = 2.
            itemobj.GetComponent<UISprite>().spriteName = changebg + (i + 1).ToString();
            if (type == 6)
            {
                if (i == 3)
                {
                    NGUITools.SetActive(lastcailiaojudian, true);
                }
                else
                {
                    NGUITools.SetActive(lastcailiaojudian, false);
                }
            }
            if (type == 5)
            {
                if (i == 2)
                {
                    NGUITools.SetActive(jinbijudian3, true);
                }
                else if (i == 3)
                {
                    NGUITools.SetActive(jinbijudian4, true);
                }
                else { }
            }
        }
    }

    /// <summary>
    /// Opens the stage panel for the stage id in the clicked object's name, passing the current
    /// ActivityWorldType and RestTime fields.
    /// </summary>
    void showactstageinfo(GameObject go)
    {
        GameObject actstageinfo = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("UIActStagePanel") as GameObject);
        actstageinfo.GetComponent<UIActStagePanel>().stageID = go.name;
        actstageinfo.GetComponent<UIActStagePanel>().ActivityWorldType = ActivityWorldType;
        actstageinfo.GetComponent<UIActStagePanel>().ResetTimes = RestTime;
    }


    /// <summary>
    /// True until the player drags the history view. Move pans only while it is set.
    /// </summary>
    bool CanMove=true;

    void DragS()
    {
       
        CanMove = false;
        CancelInvoke("Move");
    }

    /// <summary>
    /// MoveDEle counts Move calls in a four-step window, and Heig is the label height at the last
    /// check.
    /// </summary>
    int MoveDEle;
    int Heig;
    /// <summary>
    /// Pans the history scroll view toward the bottom of a label that is still growing. Every
    /// fourth call it stops when the height has not changed since the last check.
    /// </summary>
    void Move()
    {
        if (CanMove)
        {
            // Labels shorter than 120 are not panned. For height 300, the target y is -43 + 300 -
            // 160 = 97.
            if (HistroyLbl.height >= 120)
            {
                SpringPanel.Begin(HistroyLbl.transform.parent.GetComponent<UIScrollView>().panel.cachedGameObject, new Vector3(-312, -43 + HistroyLbl.height - 160, 0), 8f);
            }          
        }
        MoveDEle++;
        if (MoveDEle >= 4)
        {
            MoveDEle = 0;
            if (Heig == HistroyLbl.height)
            {
                CancelInvoke("Move");
            }
            else
            {
                Heig = HistroyLbl.height;
            }
        }

    }

    /// <summary>
    /// Loads the boss challenge records into UIClass.BossMassage and derives the tries left, then
    /// always rebuilds the boss row unless the reply failed.
    /// </summary>
    IEnumerator BindBossTiaoZhanMassage()
    {
        string postString = "userid=" + PlayerConfig.UserID;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.NewActApi + "/bosschallenge", postString, false);
        string requsetText = string.Empty;
        // CheckForMissingURL delivers the raw text through the callback. WebReturnDelegate returns
        // null when the reply cannot be used, which ends the coroutine.
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        Boomlagoon.JSON.JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "BindBossTiaoZhanMassage");
        if (getBackJson == null)
        {
            yield break;
        }
        if (getBackJson.ContainsKey("list"))
        {
            // Cishu counts records whose status is "2", which are subtracted from the daily limit.
            int Cishu = 0;
            UIClass.BossMassage.Clear();
            foreach (Boomlagoon.JSON.JSONValue val in getBackJson.GetArray("list"))
            {
                Boomlagoon.JSON.JSONArray tempArray = Boomlagoon.JSON.JSONArray.Parse(val.ToString());
                PlayerStruct.BossMassage GH = new PlayerStruct.BossMassage();
                GH.Id = tempArray[0].Str;
                GH.status = tempArray[1].Str;
                GH.CreatTime = tempArray[2].Str;
                UIClass.BossMassage.Add(GH);
                if (tempArray[1].Str == "2")
                {
                    Cishu++;
                }
            }
            // Tries left is the limit minus Cishu, shown as "0" at or below zero. For example,
            // limit 3 with two such records leaves "1".
            if (SystemConfig.ConfigInfo.daily_boss_challenge_times - Cishu <= 0)
            {
                if (UIClass.BossMassage[UIClass.BossMassage.Count - 1].status != "2")
                {
                    UIClass.BossRestTimes = "0";
                }
                else
                {
                    UIClass.BossRestTimes = "0";
                }
            }
            else
            {
                UIClass.BossRestTimes = (SystemConfig.ConfigInfo.daily_boss_challenge_times - Cishu).ToString();
            }
            FightTimes.text = ChineseConfig.ActivityTips[UIClass.LanguangType][13] + UIClass.BossRestTimes + "/" + SystemConfig.ConfigInfo.daily_boss_challenge_times.ToString();
        }
        // Runs even if "list" is missing, so the boss row still appears.
        BindBossTiaozhan();
    }

    /// <summary>
    /// Fetches the random challenges into UIClass.RanomGuanQia and clears NewActFresh so later
    /// visits use the cache, then draws the count and the slots.
    /// </summary>
    IEnumerator BindRandomMassage()
    {
        string postString = "userid=" + PlayerConfig.UserID;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.NewActApi + "/randtask", postString, false);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        Boomlagoon.JSON.JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "BindRandomMassage");
        if (getBackJson == null)
        {
            yield break;
        }
        if (getBackJson.ContainsKey("rand_list"))
        {
            UIClass.RanomGuanQia.Clear();
            foreach (Boomlagoon.JSON.JSONValue val in getBackJson.GetArray("rand_list"))
            {
                Boomlagoon.JSON.JSONArray tempArray = Boomlagoon.JSON.JSONArray.Parse(val.ToString());
                PlayerStruct.RandomGuanqia RandomGQ = new PlayerStruct.RandomGuanqia();
                RandomGQ.rand_id = tempArray[0].Str;
                RandomGQ.Stage_id = tempArray[1].Str;
                RandomGQ.StageStar = tempArray[2].Str;
                RandomGQ.randIcon = tempArray[3].Str;
                UIClass.RanomGuanQia.Add(RandomGQ);
            }
        }
        UIClass.NewActFresh = false;
        // daily_times is read even when rand_list is absent. A missing key here would break the
        // coroutine before the slots are drawn.
        UIClass.RestTimes = getBackJson["daily_times"].Str;
        if (int.Parse(UIClass.RestTimes) >= SystemConfig.ConfigInfo.daily_rand_task_times)
        {
            Random_Times.text = ChineseConfig.NewActStage[UIClass.LanguangType][0] + SystemConfig.ConfigInfo.daily_rand_task_times + "/" + SystemConfig.ConfigInfo.daily_rand_task_times;
        }
        else
        {
            Random_Times.text = ChineseConfig.NewActStage[UIClass.LanguangType][0] + UIClass.RestTimes + "/" + SystemConfig.ConfigInfo.daily_rand_task_times;
        }
        BindRandomGuaqi();
    }

    /// <summary>
    /// Central refresh for the treasure hunt. It parses counts, events, battles, drops and chosen
    /// pets from "/info" and switches the view by status.
    /// </summary>
    IEnumerator BindFindGold()
    {
        // Stops any running countdown so a later ShowFinding does not start a second repeating
        // ShowTime.
        CancelInvoke("ShowTime");
        string postString = "userid=" + PlayerConfig.UserID;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.FindGoldApi + "/info", postString, false);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        Boomlagoon.JSON.JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "BindFindGold");
        if (getBackJson == null)
        {
            yield break;
        }
        ResetFindTime = int.Parse(getBackJson["times"].Str);
        time_remain = int.Parse(getBackJson["time_remain"].Str);
        if (getBackJson.ContainsKey("events"))
        {
            findEvent.Clear();
            foreach (Boomlagoon.JSON.JSONValue val in getBackJson.GetArray("events"))
            {
                PlayerStruct.FindGoldEvent evet = new PlayerStruct.FindGoldEvent();
                Boomlagoon.JSON.JSONArray tempArray = Boomlagoon.JSON.JSONArray.Parse(val.ToString());
                evet.des = tempArray[0].Str;
                evet.bound_Id = tempArray[1].Str;
                evet.bound_Amount = tempArray[2].Str;
                findEvent.Add(evet);
            }
        }
        if (getBackJson.ContainsKey("battle"))
        {
            findFight.Clear();
            foreach (Boomlagoon.JSON.JSONValue val in getBackJson.GetArray("battle"))
            {
                PlayerStruct.FindGoldFight fight = new PlayerStruct.FindGoldFight();
                Boomlagoon.JSON.JSONArray tempArray = Boomlagoon.JSON.JSONArray.Parse(val.ToString());
                fight.id = tempArray[0].Str;
                fight.stage_id = tempArray[1].Str;
                fight.status = tempArray[2].Str;
                findFight.Add(fight);
            }
        }
        if (getBackJson.ContainsKey("may_drop") && getBackJson["may_drop"].Array != null)
        {
            AllDropAward.Clear();
            for (int i = 0; i < getBackJson["may_drop"].Array.Length; i++)
            {
                AllDropAward.Add(getBackJson["may_drop"].Array[i].Str);
            }
        }
        // The shared pet list is emptied on every reply. Both lists are refilled only when
        // treasure_pets is present.
        PlayerConfig.allFindPet.Clear();
        if (getBackJson.ContainsKey("treasure_pets"))
        {
            AllFinghtPet.Clear();
            for (int i = 0; i < getBackJson["treasure_pets"].Array.Length; i++)
            {
                AllFinghtPet.Add(getBackJson["treasure_pets"].Array[i].Str);
                PlayerConfig.allFindPet.Add(getBackJson["treasure_pets"].Array[i].Str);
            }
        }
        // "-1" and "4" show the start view, "0" the countdown, and "1" to "3" the finished view.
        // Any other status changes no view.
        findGoldState = getBackJson["status"].Str;
        switch (findGoldState)
        {
            case "-1":
            case "4":
                ShowStartFind();
                break;
            case "0":
                ShowFinding();
                break;
            case "1":
                ShowFindOver();
                break;
            case "2":
                ShowFindOver();
                break;
            case "3":
                ShowFindOver();
                break;
        }
    }

    /// <summary>
    /// Posts the chosen pets to "/entry". On success it copies them into PlayerConfig.allFindPet,
    /// loads the returned basic data and starts the countdown from "time".
    /// </summary>
    IEnumerator StartToFind()
    {
        string ids = string.Empty;
        for (int i = 0; i < AllFinghtPet.Count; i++)
        {
            Debug.Log(AllFinghtPet[i]);
            ids = ids + AllFinghtPet[i] + "|";
        }
        // Removes the trailing separator. For example, pets 12 and 34 become "12|34". With an
        // empty list this would throw, which StartFindGold prevents.
        ids = ids.Substring(0, ids.Length - 1);
        string postString = "userid=" + PlayerConfig.UserID + "&ids=" + ids;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.FindGoldApi + "/entry", postString, false);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        Boomlagoon.JSON.JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "StartToFind");
        // The start button is re-enabled before the null check, so a failed request lets the
        // player try again.
        btn_StartFind.GetComponent<Collider>().enabled = true;
        if (getBackJson == null)
        {
            yield break;
        }
        PlayerConfig.allFindPet.Clear();
        for (int i = 0; i < AllFinghtPet.Count; i++)
        {
            PlayerConfig.allFindPet.Add(AllFinghtPet[i]);
        }
        LoadData.LoadBasic((Boomlagoon.JSON.JSONArray)getBackJson["basic"].Array);
        time_remain = int.Parse(getBackJson["time"].Str);
        ShowFinding();
    }

    IEnumerator QuickFindInfo()
    {
        string postString = "userid=" + PlayerConfig.UserID;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.FindGoldApi + "/quickdo", postString, false);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        Boomlagoon.JSON.JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "QuickFindInfo");
        if (getBackJson == null)
        {
            yield break;
        }
        // Loads the returned basic data, then refreshes from "/info" so the view follows the
        // server's new status.
        LoadData.LoadBasic((Boomlagoon.JSON.JSONArray)getBackJson["basic"].Array);
        StartCoroutine("BindFindGold");
    }

    /// <summary>
    /// Collects the hunt rewards from "/result". It reloads basic data, then pets and items when
    /// present, clears the chosen pets and refreshes from "/info".
    /// </summary>
    IEnumerator GetAwardInfo()
    {
        string postString = "userid=" + PlayerConfig.UserID;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.FindGoldApi + "/result", postString, false);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], (value) => requsetText = value, HttpParame[1]));
        Debug.Log("ladder data>>>>>>>>" + requsetText);
        Boomlagoon.JSON.JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "GetAwardInfo");
        if (getBackJson == null)
        {
            yield break;
        }
        LoadData.LoadBasic((Boomlagoon.JSON.JSONArray)getBackJson["basic"].Array);
        if (getBackJson.ContainsKey("pet") && (Boomlagoon.JSON.JSONArray)getBackJson.GetArray("pet") != null)
        {
            LoadData.ReLoadPetList((Boomlagoon.JSON.JSONArray)getBackJson["pet"].Array, true);
        }
        if (getBackJson.ContainsKey("item") && (Boomlagoon.JSON.JSONArray)getBackJson.GetArray("item") != null)
        {
            LoadData.ReLoadItemList((Boomlagoon.JSON.JSONArray)getBackJson["item"].Array, false);
        }
        // Clearing here keeps finished pets out of the slots. The following "/info" reply may
        // still refill them from treasure_pets.
        AllFinghtPet.Clear();
        StartCoroutine("BindFindGold");
    }
}

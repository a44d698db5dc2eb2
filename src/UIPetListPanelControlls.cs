/*
 * Drives a pet bag screen with two modes: a sorted, paged grid of the player's pets with empty and
 * expandable slots, and a ChaiJie mode in which up to six eligible pets are picked by hand or by
 * QuickChoose and posted to the bag API's decompose path. The grid lays cells out by list index
 * and keeps only the pages near the one in view, in AllPetMessga keyed by page number.
 * ShowPetInList builds pages 1 and 2, and MoveEveryThree builds and destroys pages when a drag
 * passes 80 units. IsChaiJie, PageNum, the selection lists and the CanPress latch are shared by
 * all handlers, and Reset puts them back to the normal-list state. Server calls run as coroutines,
 * refresh local data through LoadData, then patch the visible cells.
 */
using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;
using System;
using System.Collections.Generic;

/// <summary>
/// Start and Reset both publish this component through the static Instance.
/// </summary>
public class UIPetListPanelControlls : MonoBehaviour {
    public GameObject PetListPlace;
    public GameObject PetPlace;
    public UILabel BagPackKongJian;
    public UIEventListener Btn_ListPet;
    public UIEventListener Btn_ChaiJie;
    public GameObject PetChaiJiePanel;
    /// <summary>
    /// Pets picked by hand for ChaiJie, in click order; a pet's position here is the number sprite
    /// on its cell, and ChoosePetToChaijie caps the count at six.
    /// </summary>
    private List<PlayerStruct.WagnerPet> SelectPetList = new List<PlayerStruct.WagnerPet>();
    /// <summary>
    /// Rewards parsed from the last decompose reply; ChaiJiePet places one GetItemIcons per entry
    /// over the frame with the same index.
    /// </summary>
    private List<SystemStruct.ChaiJieGet> ChaiGetList = new List<SystemStruct.ChaiJieGet>();
    public UILabel ChaiJieChooseNum;
    /// <summary>
    /// Set by ChaiJiePets when a pet whose table pet_star is 4 (this flag) or 5 (the next) is about
    /// to go; together they choose the confirmation text.
    /// </summary>
    private bool IsContainSixing = false;
    private bool IsContainWuxing = false;
    /// <summary>
    /// Count of hand picks kept in step with SelectPetList; the newest pick shows this number as
    /// its order sprite.
    /// </summary>
    private int ChooseChaiJiePetNum = 0;
    private string SiXingPetName = string.Empty;
    private string WuXingPetName = string.Empty;
    public bool IsChaiJie = false;
    public static UIPetListPanelControlls Instance;
    private List<PetListItems> AllPets = new List<PetListItems>();
    /// <summary>
    /// Pets that pass the ChaiJie filter, sorted with ListPetSelect(1); MoveEveryThree pages
    /// through this list while IsChaiJie is set.
    /// </summary>
    private List<PlayerStruct.WagnerPet> AllCaiPet = new List<PlayerStruct.WagnerPet>();
    /// <summary>
    /// Frames of the ChaiJie panel; the code indexes the first six, and ChaiJiePet also reuses
    /// their positions for reward icons.
    /// </summary>
    public GameObject[] ChaiJie_KuangPet;
    public UIEventListener Btn_ChaiJie_QuitChoose;
    public UIEventListener Btn_ChaiJie_ChaiJie;
    /// <summary>
    /// The single cell that opens bag expansion, placed just after the last slot and moved by
    /// enlaregeCurrentGrid. When the page holding it is destroyed, Unity's null comparison makes
    /// this field test as null, so MoveEveryThree can create it again.
    /// </summary>
    private GameObject UnLock;
    private GameObject TkObj;
    /// <summary>
    /// Last decompose reply, kept on the component because ZiDongMove reads its basic array three
    /// seconds after ChaiJiePet ends.
    /// </summary>
    private JSONObject getBackJsons;
    /// <summary>
    /// Eligible pets gathered by QuickChoose, sorted by ascending StarLevel, then Level.
    /// </summary>
    private List<PlayerStruct.WagnerPet> newPetList = new List<PlayerStruct.WagnerPet>();
    /// <summary>
    /// When set, the next frame tap in ChooseChaiJiePet rebuilds the grid in ChaiJie mode; set on
    /// entering ChaiJie, by QuickChoose and after a decompose.
    /// </summary>
    private bool IsFirstJoinChaiJie = false;
    /// <summary>
    /// Pets put into the frames by QuickChoose; ChaiJiePets and ChaiJiePet read this list instead
    /// of SelectPetList while isQuickChai is set.
    /// </summary>
    private ArrayList PetNameList = new ArrayList();
    /// <summary>
    /// Counts QuickChoose taps to pick which batch of six is taken.
    /// </summary>
    private int QuickChaiJieTemp = 0;
    private bool isQuickChai = false;
    /// <summary>
    /// Bag capacity: configured bag_space plus the user's additional_bag_space. Pet cells at index
    /// NowBagPackConut and beyond show IsHave, and empty cells fill up to this count.
    /// </summary>
    private int NowBagPackConut = 0;
    public GameObject jianTou;
    private int AllpetsNums = 0;
    /// <summary>
    /// Reset sets 0 and ListPetControlls sets 1 to 6; the value is passed to ListPetSelect and to
    /// PetListItems.Bind.
    /// </summary>
    private int PetListType = 1;                                                                    // 1. 品質 2. 攻擊 3. HP 4. 等級
    /// <summary>
    /// Press latch: each handler that checks it returns at once while it is false, and otherwise
    /// clears it and schedules CanPreeBtn 0.3 seconds later, so repeat taps inside that window are
    /// dropped.
    /// </summary>
    private bool CanPress = true;
    /// <summary>
    /// Wires the buttons only when no NewbieController exists, reads capacity and hooks the scroll
    /// view's drag start and end for page snapping. It builds no cells; those come from
    /// ShowPetInList, which Reset calls.
    /// </summary>
    void Start ()
    {
        CanPress = true;
        Instance = this;
        PetListPlace.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        if(NewbieController.Instance == null) {
            Btn_ChaiJie.onClick = ShowChaiJiePanel;
            foreach(GameObject PetIcon in ChaiJie_KuangPet) {
                PetIcon.GetComponent<UIEventListener>().onClick = ChooseChaiJiePet;
            }
            Btn_ChaiJie_ChaiJie.onClick = ChaiJiePets;
            Btn_ChaiJie_QuitChoose.onClick = QuickChoose;
            Btn_ListPet.onClick = ReListPet;
        }
        NowBagPackConut = SystemConfig.ConfigInfo.bag_space + PlayerConfig.UserBasic.additional_bag_space;
        // PageNum counts 18-cell pages from 1; MoveBefor records the content position at drag
        // start and MoveEveryThree compares against it at drag end.
        PageNum = 1;
        mScrollView = PetListPlace.transform.parent.GetComponent<UIScrollView>();
        mScrollView.onDragFinished = MoveEveryThree;
        mScrollView.onDragStarted = MoveBefor;
    }
    private UIScrollView mScrollView;
    private Vector3 FinilPos;
    private Vector3 StartPos;
    private void MoveBefor() {
        StartPos = mScrollView.transform.localPosition;
    }
    /// <summary>
    /// On drag end, turns a vertical move of more than 80 units into one page forward or back,
    /// builds the page that becomes adjacent, destroys the one that falls two pages away and snaps
    /// the panel to the page. Every cell follows one layout: index i sits at column i % 6 and row i
    /// / 6, 143 units apart across and 132 down, so three rows make a 396-unit page. Index 20, for
    /// example, is column 2, row 3: x = -66, y = -346.
    /// </summary>
    private void MoveEveryThree()
    {
        FinilPos = mScrollView.transform.localPosition;
        List<PlayerStruct.WagnerPet> NowPetList = new List<PlayerStruct.WagnerPet>();
        int CountsPets = 0;
        // In ChaiJie mode the page count comes from the filtered list alone; otherwise the pets
        // are fetched and sorted again with PetListType, and the count is at least the bag
        // capacity because empty slots also take cells.
        if(IsChaiJie) {
            NowPetList = AllCaiPet;
            CountsPets = NowPetList.Count;
        } else {
            NowPetList = GlobalPetsController.TurnPlayerPetBeWagnerPet();
            ListPetSelect(PetListType, NowPetList);
            if(NowPetList.Count >= NowBagPackConut)
                CountsPets = NowPetList.Count;
            else
                CountsPets = NowBagPackConut;
        }
        // A rise of more than 80 units pages forward and a drop of more than 80 pages back; a
        // smaller drag changes no page and only snaps back.
        if(FinilPos.y - StartPos.y > 80) {
            // The last page is CountsPets / 18 + 1; for 40 cells that is 3, so PageNum stops at 3.
            if(PageNum < (CountsPets / 18) + 1) {
                PageNum++;
                // From page 3 on, the page two behind (PageNum - 2) leaves the window; its cells
                // are destroyed and its key removed, so only the new page and its neighbours
                // remain.
                if(PageNum >= 3) {
                    if(AllPetMessga.ContainsKey((PageNum - 2).ToString())) {
                        // 隱藏
                        Debug.Log("add=" + PageNum);
                        List<GameObject> rt = (List<GameObject>)AllPetMessga[(PageNum - 2).ToString()];
                        Debug.Log(rt.Count);
                        foreach(GameObject t in rt) {
                            Destroy(t);
                        }
                        AllPetMessga.Remove((PageNum - 2).ToString());
                    }
                }
                // Builds page PageNum + 1 so one page beyond the view is ready before the next
                // drag.
                if(PageNum >= 2) {
                    int PetCounts = 0;
                    // The new page is PageNum+1 and covers indices PageNum*18 up to
                    // (PageNum+1)*18, clamped to the pet count but not below the page's start.
                    // For example, PageNum 2 covers indices 36 to 53.
                    if(NowPetList.Count < (PageNum + 1) * 18) {
                        PetCounts = Mathf.Max(NowPetList.Count, PageNum * 18);
                    } else {
                        PetCounts = (PageNum + 1) * 18;
                    }
                    // 生成
                    List<GameObject> tempPets = new List<GameObject>();
                    // i is the overall index into the sorted list, so position, IsHave and
                    // NowInListNum all follow from it.
                    for(int i = PageNum * 18; i < PetCounts; i++) {
                        PlayerStruct.WagnerPet tempPetStruct = NowPetList[i];
                        GameObject kuang = UIClass.GenerateCurrentObj("PetDetail_newtest2", PetListPlace.transform);
                        kuang.transform.localPosition = new Vector3(-352 + 143 * (i % 6), 50 - 132 * (i / 6), 0);
                        kuang.GetComponent<PetListItems>().Bind(tempPetStruct, PetListType);
                        // Turns off the icon's own collider; taps are handled by the
                        // UIEventListener on the cell.
                        kuang.GetComponent<PetListItems>().PetIcon.GetComponent<Collider>().enabled = false;
                        AllPets.Add(kuang.GetComponent<PetListItems>());
                        // i counts from 0, so with capacity 30 the pet at index 30, the 31st, is
                        // the first marked with IsHave.
                        if(i >= NowBagPackConut) {
                            kuang.GetComponent<PetListItems>().IsHave.SetActive(true);
                        }
                        // NowInListNum is 1-based; enlaregeCurrentGrid compares it with capacity
                        // to clear IsHave after a purchase.
                        kuang.GetComponent<PetListItems>().NowInListNum = i + 1;
                        // The handler depends on the mode when the cell is built: selection in
                        // ChaiJie, the property panel otherwise.
                        if(IsChaiJie) {
                            kuang.GetComponent<UIEventListener>().onClick = ChoosePetToChaijie;
                        } else {
                            kuang.GetComponent<UIEventListener>().onClick = ShowPetsAllMessage;
                        }
                        tempPets.Add(kuang);
                    }
                    // Outside ChaiJie, empty cells fill the rest of the capacity on this page: up
                    // to the capacity when it ends on this page, or to the page's end when it runs
                    // past it. PetCounts advances with each, ending at the first cell after the
                    // slots.
                    if(NowBagPackConut <= (PageNum + 1) * 18 && PetCounts < NowBagPackConut && !IsChaiJie) {
                        for(int i = PetCounts; i < NowBagPackConut; i++) {
                            GameObject NoPet = UIClass.GenerateCurrentObj("EmptyGrid_newtest", PetListPlace.transform);
                            NoPet.transform.localPosition = new Vector3(-352 + 143 * (i % 6), 50 - 132 * (i / 6), 0);
                            PetCounts++;
                            tempPets.Add(NoPet);
                        }
                    } else if(NowBagPackConut > (PageNum + 1) * 18 && PetCounts < NowBagPackConut && !IsChaiJie) {
                        for(int i = PetCounts; i < (PageNum + 1) * 18; i++) {
                            GameObject NoPet = UIClass.GenerateCurrentObj("EmptyGrid_newtest", PetListPlace.transform);
                            NoPet.transform.localPosition = new Vector3(-352 + 143 * (i % 6), 50 - 132 * (i / 6), 0);
                            PetCounts++;
                            tempPets.Add(NoPet);
                        }
                    }
                    // The expand cell goes right after the last slot, only when that position is
                    // still on this page and no live copy exists.
                    if(PetCounts < (PageNum + 1) * 18 && !IsChaiJie && UnLock == null) {
                        UnLock = UIClass.GenerateCurrentObj("EnlargeGrid_newtest", PetListPlace.transform);
                        UnLock.transform.localPosition = new Vector3(-352 + 143 * (PetCounts % 6), 50 - 132 * (PetCounts / 6), 0);
                        UnLock.GetComponent<UIEventListener>().onClick = UnLockBagPack;
                        tempPets.Add(UnLock);
                    }
                    // Registers the new page so later drags, selection marks and
                    // enlaregeCurrentGrid can find and destroy its cells.
                    AllPetMessga.Add((PageNum + 1).ToString(), tempPets);
                }
            }
        } else if(FinilPos.y - StartPos.y < -80) {
            // Going back: PageNum drops, the page two ahead (PageNum + 2) is destroyed, and the
            // page before the view (PageNum - 1) is rebuilt; on page 1 there is no earlier page to
            // build.
            if(PageNum > 1) {
                PageNum--;
                if(PageNum >= 1) {
                    if(AllPetMessga.ContainsKey((PageNum + 2).ToString())) {
                        // 隱藏
                        Debug.Log("Delet Pet=" + PageNum);
                        List<GameObject> rt = (List<GameObject>)AllPetMessga[(PageNum + 2).ToString()];
                        Debug.Log(rt.Count);
                        foreach(GameObject t in rt) {
                            Destroy(t);
                        }
                        AllPetMessga.Remove((PageNum + 2).ToString());
                    }
                }
                if(PageNum >= 2) {
                    int PetCounts = 0;
                    // Page PageNum - 1 covers indices (PageNum - 2) * 18 to (PageNum - 1) * 18,
                    // clamped to the pet count; for PageNum 2 that is 0 to 17.
                    if(NowPetList.Count < (PageNum - 1) * 18) {
                        PetCounts = Mathf.Max(NowPetList.Count, (PageNum - 2) * 18);
                    } else {
                        PetCounts = (PageNum - 1) * 18;
                    }
                    // 生成
                    List<GameObject> tempPets = new List<GameObject>();
                    for(int i = (PageNum - 2) * 18; i < PetCounts; i++) {
                        PlayerStruct.WagnerPet tempPetStruct = NowPetList[i];
                        GameObject kuang = UIClass.GenerateCurrentObj("PetDetail_newtest2", PetListPlace.transform);
                        kuang.transform.localPosition = new Vector3(-352 + 143 * (i % 6), 50 - 132 * (i / 6), 0);
                        kuang.GetComponent<PetListItems>().Bind(tempPetStruct, PetListType);
                        kuang.GetComponent<PetListItems>().PetIcon.GetComponent<Collider>().enabled = false;

                        
                        if(i >= NowBagPackConut) {
                            kuang.GetComponent<PetListItems>().IsHave.SetActive(true);
                        }
                        kuang.GetComponent<PetListItems>().NowInListNum = i + 1;
                        if(IsChaiJie) {
                            kuang.GetComponent<UIEventListener>().onClick = ChoosePetToChaijie;
                        } else {
                            kuang.GetComponent<UIEventListener>().onClick = ShowPetsAllMessage;
                        }
                        tempPets.Add(kuang);
                    }
                    // When the pets fall short of this page's end outside ChaiJie, empty cells
                    // fill from the last pet to the end of the page.
                    if(NowPetList.Count < (PageNum - 1) * 18 && !IsChaiJie) {
                        // 沒有滿就添加
                        for(int i = PetCounts; i < (PageNum - 1) * 18; i++) {
                            GameObject NoPet = UIClass.GenerateCurrentObj("EmptyGrid_newtest", PetListPlace.transform);
                            NoPet.transform.localPosition = new Vector3(-352 + 143 * (i % 6), 50 - 132 * (i / 6), 0);
                            tempPets.Add(NoPet);
                        }
                    }
                    // The rebuilt page goes back under its own key, PageNum - 1.
                    AllPetMessga.Add((PageNum - 1).ToString(), tempPets);
                }
            }
        }
        // MaxPage is a cell count, CountsPets - 1 in ChaiJie mode and CountsPets + 1 otherwise;
        // the arrow hides once PageNum reaches MaxPage / 18 + 1. For 36 cells that is page 2 in
        // ChaiJie (35 / 18 + 1) and page 3 otherwise (37 / 18 + 1).
        int MaxPage = (CountsPets) - 1;
        if(!IsChaiJie) {
            MaxPage = (CountsPets) + 1;
        }
        Debug.Log(MaxPage);
        if(PageNum >= (MaxPage / 18) + 1) {
            jianTou.SetActive(false);
        } else {
            jianTou.SetActive(true);
        }
        // Freshly built cells start unmarked, so in ChaiJie mode each selected pet is found by
        // AutoPetID on the current and adjacent pages and gets its mark and number back, numbered
        // by its position in SelectPetList.
        if(IsChaiJie) {
            foreach(PlayerStruct.WagnerPet i in SelectPetList) {
                int XuHao = SelectPetList.IndexOf(i);
                if(AllPetMessga.ContainsKey(PageNum.ToString())) {
                    List<GameObject> AddingPets = (List<GameObject>)AllPetMessga[PageNum.ToString()];
                    foreach(GameObject ss in AddingPets) {
                        if(ss.GetComponent<PetListItems>().WagnerPet.AutoPetID == i.AutoPetID) {
                            ss.GetComponent<PetListItems>().IsChaijie = true;
                            ss.GetComponent<PetListItems>().ZZ.SetActive(true);
                            ss.GetComponent<PetListItems>().ChaiJieNum.gameObject.SetActive(true);
                            ss.GetComponent<PetListItems>().ChaiJieNum.spriteName = "004_xuanze" + (XuHao + 1);
                            ss.GetComponent<PetListItems>().ChaiJieNum.MakePixelPerfect();
                        }
                    }
                }
                if(AllPetMessga.ContainsKey((PageNum + 1).ToString())) {
                    List<GameObject> AddingPets = (List<GameObject>)AllPetMessga[(PageNum + 1).ToString()];
                    foreach(GameObject ss in AddingPets) {
                        if(ss.GetComponent<PetListItems>().WagnerPet.AutoPetID == i.AutoPetID) {
                            ss.GetComponent<PetListItems>().IsChaijie = true;
                            ss.GetComponent<PetListItems>().ZZ.SetActive(true);
                            ss.GetComponent<PetListItems>().ChaiJieNum.gameObject.SetActive(true);
                            ss.GetComponent<PetListItems>().ChaiJieNum.spriteName = "004_xuanze" + (XuHao + 1);
                            ss.GetComponent<PetListItems>().ChaiJieNum.MakePixelPerfect();
                        }
                    }
                }
                if(AllPetMessga.ContainsKey((PageNum - 1).ToString())) {
                    List<GameObject> AddingPets = (List<GameObject>)AllPetMessga[(PageNum - 1).ToString()];
                    foreach(GameObject ss in AddingPets) {
                        if(ss.GetComponent<PetListItems>().WagnerPet.AutoPetID == i.AutoPetID) {
                            ss.GetComponent<PetListItems>().IsChaijie = true;
                            ss.GetComponent<PetListItems>().ZZ.SetActive(true);
                            ss.GetComponent<PetListItems>().ChaiJieNum.gameObject.SetActive(true);
                            ss.GetComponent<PetListItems>().ChaiJieNum.spriteName = "004_xuanze" + (XuHao + 1);
                            ss.GetComponent<PetListItems>().ChaiJieNum.MakePixelPerfect();
                        }
                    }
                }
            }
        }
        // Snaps the panel to the page: y rises 396 per page from NowPos with spring strength 8, so
        // page 3 targets y = 91 + 792 = 883.
        SpringPanel.Begin(PetListPlace.transform.parent.GetComponent<UIScrollView>().panel.cachedGameObject, new Vector3(NowPos.x, NowPos.y + 396 * (PageNum - 1), 0), 8);
    }
    /// <summary>
    /// Panel position for page 1; MoveEveryThree adds 396 in y for each later page.
    /// </summary>
    private Vector3 NowPos = new Vector3(-55, 91, 0);
    private Vector2 Offsets = new Vector2(10, -96);
    /// <summary>
    /// Returns to the normal list: clears pages, hand and quick picks, the ChaiJie frames and the
    /// mode flag, sets sort type 0, recomputes capacity and the count label, then rebuilds. It is
    /// handed to the property panel as CallBackFN and called by OtherUse.
    /// </summary>
    public void Reset()
    {
        Instance = this;
        AllPetMessga.Clear();
        PageNum = 1;
        CanPress = true;
        SelectPetList.Clear();
        PetListType = 0;
        ChooseChaiJiePetNum = 0;
        IsChaiJie = false;
        PetPlace.SetActive(true);
        PetChaiJiePanel.SetActive(false);
        NowBagPackConut = SystemConfig.ConfigInfo.bag_space + PlayerConfig.UserBasic.additional_bag_space;
        // Shows pets owned over capacity, for example 32/40.
        BagPackKongJian.text = PlayerConfig.UserPetList.Count.ToString() + "/" + (SystemConfig.ConfigInfo.bag_space + PlayerConfig.UserBasic.additional_bag_space).ToString();
        ChaiJieChooseNum.gameObject.SetActive(false);
        foreach(GameObject ssss in ChaiJie_KuangPet) {
            ssss.transform.FindChild("PetIcon").gameObject.SetActive(false);
            ssss.transform.FindChild("Sprite").gameObject.SetActive(true);
        }
        QuickChaiJieTemp = 0;
        isQuickChai = false;
        PetNameList.Clear();
        ShowPetInList();
        PetListPlace.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// Live cells per page: the key is the page number as a string, the value a
    /// List&lt;GameObject&gt; with every cell on that page. A Hashtable returns null for a missing
    /// key, which the null checks in enlaregeCurrentGrid rely on.
    /// </summary>
    private Hashtable AllPetMessga = new Hashtable();
    private int PageNum = 1;
    /// <summary>
    /// Rebuilds the first two pages from scratch for the current mode. Old cells are destroyed by
    /// walking the container's children; Unity's Destroy takes effect later in the frame, so
    /// childCount and indices stay stable during the loop.
    /// </summary>
    private void ShowPetInList()
    {
        AllPetMessga.Clear();
        for(int i = 0; i < PetListPlace.transform.childCount; i++) {
            GameObject child = PetListPlace.transform.GetChild(i).gameObject;
            Destroy(child);
        }
        int Nums = 0;
        List<PlayerStruct.WagnerPet> allpet = GlobalPetsController.TurnPlayerPetBeWagnerPet();
        AllpetsNums = allpet.Count;
        // ChaiJie mode lists only pets that pass every test below; membership in any fight team is
        // found first by scanning all teams.
        if(IsChaiJie) {
            List<GameObject> ONePage = new List<GameObject>();
            List<GameObject> TwoPage = new List<GameObject>();
            // 加入柴界
            AllCaiPet.Clear();
            foreach(PlayerStruct.WagnerPet pet in allpet) {
                bool joinFigt = false;
                foreach(List<PlayerStruct.PetTeam> petTeamList in PlayerConfig.FightPetTeamList.Values) {
                    for(int i = 0; i < petTeamList.Count; i++) {
                        PlayerStruct.PetTeam pets = petTeamList[i];
                        if(pets.AutoPetID == pet.AutoPetID) {
                            joinFigt = true;
                        }
                    }
                }
                // A pet is offered for ChaiJie only when no PlayerPrefs key of the user ID plus
                // its AutoPetID exists, it is not in UserRefitList, MaxLevel is not 1, its station
                // is not "1", LeaderValue is not "0", its PetID is in CanChaiJiePetLIst, it is not
                // in allFindPet and it is on no fight team. QuickChoose applies the same test.
                if(!PlayerPrefs.HasKey(PlayerConfig.UserID + pet.AutoPetID) 
                    && !PlayerConfig.UserRefitList.ContainsKey(pet.AutoPetID) 
                    && int.Parse(pet.MaxLevel) != 1 
                    && GlobalPetsController.setCurrentPetStation(pet.AutoPetID) != "1"
                    && pet.LeaderValue != "0" && SystemConfig.CanChaiJiePetLIst.Contains(pet.PetID) && !PlayerConfig.allFindPet.Contains(pet.AutoPetID) && !joinFigt) {
                    AllCaiPet.Add(pet);
                }
            }
            ListPetSelect(1, AllCaiPet);
            // At most 36 cells, the first two pages, are built; MoveEveryThree builds the rest
            // from AllCaiPet.
            if(AllCaiPet.Count > 36) {
                for(int i = 0; i < 36; i++) {    // 加满36 个
                    PlayerStruct.WagnerPet tempPetStruct = AllCaiPet[i];
                    GameObject kuang = UIClass.GenerateCurrentObj("PetDetail_newtest2", PetListPlace.transform);
                    kuang.transform.localPosition = new Vector3(-352 + 143 * (i % 6), 50 - 132 * (i / 6), 0);
                    // Bound with sort type 0 here, whereas the normal list passes PetListType.
                    kuang.GetComponent<PetListItems>().Bind(tempPetStruct, 0);
                    kuang.GetComponent<PetListItems>().PetIcon.GetComponent<Collider>().enabled = false;
                    Nums++;
                    // Nums is 1-based after the increment, so a cell is marked once its number
                    // exceeds capacity; cells 1 to 18 go to page 1 and the rest to page 2.
                    if(Nums > NowBagPackConut) {
                        kuang.GetComponent<PetListItems>().IsHave.SetActive(true);
                    }
                    kuang.GetComponent<UIEventListener>().onClick = ChoosePetToChaijie;
                    if(Nums <= 18) {
                        ONePage.Add(kuang);
                    } else {
                        TwoPage.Add(kuang);
                    }
                }
            } else {

                for(int i = 0; i < AllCaiPet.Count; i++) {
                    PlayerStruct.WagnerPet tempPetStruct = AllCaiPet[i];
                    GameObject kuang = UIClass.GenerateCurrentObj("PetDetail_newtest2", PetListPlace.transform);
                    kuang.transform.localPosition = new Vector3(-352 + 143 * (i % 6), 50 - 132 * (i / 6), 0);
                    kuang.GetComponent<PetListItems>().Bind(tempPetStruct, 0);
                    kuang.GetComponent<PetListItems>().PetIcon.GetComponent<Collider>().enabled = false;
                    Nums++;
                    if(Nums > NowBagPackConut) {
                        kuang.GetComponent<PetListItems>().IsHave.SetActive(true);
                    }
                    kuang.GetComponent<UIEventListener>().onClick = ChoosePetToChaijie;
                    if(Nums <= 18) {
                        ONePage.Add(kuang);
                    } else {
                        TwoPage.Add(kuang);
                    }
                }


            }
            // Both page keys are added even when page 2 is empty, so later lookups find a list.
            AllPetMessga.Add(PageNum.ToString(), ONePage);
            AllPetMessga.Add((PageNum + 1).ToString(), TwoPage);
        } else {
            // Normal mode: sort by the chosen type, then build up to 36 pet cells.
            ListPetSelect(PetListType, allpet);
            AllPets.Clear();
            int showpet = 36;
            if(allpet.Count < 36) {
                showpet = allpet.Count;
            }
            List<GameObject> ONePage = new List<GameObject>();
            List<GameObject> TwoPage = new List<GameObject>();
            for(int i = 0; i < showpet; i++) {    // 加满36 个
                PlayerStruct.WagnerPet tempPetStruct = allpet[i];
                GameObject kuang = UIClass.GenerateCurrentObj("PetDetail_newtest2", PetListPlace.transform);
                // Nums equals i here, since only pet cells have been placed so far.
                kuang.transform.localPosition = new Vector3(-352 + 143 * (Nums % 6), 50 - 132 * (Nums / 6), 0);
                kuang.GetComponent<PetListItems>().Bind(tempPetStruct, PetListType);
                kuang.GetComponent<PetListItems>().PetIcon.GetComponent<Collider>().enabled = false;
                Nums++;
                // NowInListNum is 1-based, counted after Nums++.
                kuang.GetComponent<PetListItems>().NowInListNum = Nums;
                // While a NewbieController exists no cell gets a click handler; the last pet cell
                // is kept in newBUgThings for MainNewGuide to point at.
                if(NewbieController.Instance != null && i == showpet - 1) {
                    newBUgThings = kuang;
                    
                } else if(NewbieController.Instance == null) {
                    kuang.GetComponent<UIEventListener>().onClick = ShowPetsAllMessage;
                }
                if(Nums <= 18) {
                    ONePage.Add(kuang);
                } else {
                    TwoPage.Add(kuang);
                }
            }
            // Empty cells fill the two pages up to capacity: with capacity 30 and 12 pets, cells
            // 13 to 30 are empty. With capacity above 36 they stop at cell 36.
            if(NowBagPackConut <= 36
                && Nums < NowBagPackConut) {
                for(int i = Nums; i < NowBagPackConut; i++) {
                    GameObject NoPet = UIClass.GenerateCurrentObj("EmptyGrid_newtest", PetListPlace.transform);
                    NoPet.transform.localPosition = new Vector3(-352 + 143 * (Nums % 6), 50 - 132 * (Nums / 6), 0);
                    Nums++;
                    if(Nums <= 18) {
                        ONePage.Add(NoPet);
                    } else {
                        TwoPage.Add(NoPet);
                    }
                }
            } else if(NowBagPackConut > 36
                && Nums < NowBagPackConut) {
                for(int i = Nums; i < 36; i++) {
                    GameObject NoPet = UIClass.GenerateCurrentObj("EmptyGrid_newtest", PetListPlace.transform);
                    NoPet.transform.localPosition = new Vector3(-352 + 143 * (Nums % 6), 50 - 132 * (Nums / 6), 0);
                    Nums++;
                    if(Nums <= 18) {
                        ONePage.Add(NoPet);
                    } else {
                        TwoPage.Add(NoPet);
                    }
                }
            }
            // When the two pages are not full, the expand cell takes the next position; with 30
            // slots it is cell 31, on page 2.
            if(Nums < 36) {
                UnLock = UIClass.GenerateCurrentObj("EnlargeGrid_newtest", PetListPlace.transform);
                UnLock.transform.localPosition = new Vector3(-352 + 143 * (Nums % 6), 50 - 132 * (Nums / 6), 0);
                UnLock.GetComponent<UIEventListener>().onClick = UnLockBagPack;
                if(Nums <= 18) {
                    ONePage.Add(UnLock);
                } else {
                    TwoPage.Add(UnLock);
                }
            }
            AllPetMessga.Add(PageNum.ToString(), ONePage);
            AllPetMessga.Add((PageNum + 1).ToString(), TwoPage);
        }
        PetListPlace.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// Opens the property panel under the UIParent object for the tapped cell's pet. In the
    /// tutorial it first removes the NewbieClick prompt and calls NewbieController's Callback.
    /// Reset is passed as CallBackFN so the list can be rebuilt from that panel.
    /// </summary>
    private void ShowPetsAllMessage(GameObject go)
    {
        if(!CanPress) {
            return;
        } else {
            CanPress = false;
            Invoke("CanPreeBtn", 0.3f);
        }
        Debug.Log("is Pointing");
        if(NewbieController.Instance != null) {
            Destroy(UnityEngine.GameObject.FindWithTag("UIParent").transform.FindChild("NewbieClick(Clone)").gameObject);
            NewbieController.Instance.Callback();
        }
        GameObject PetAllMessage = NGUITools.AddChild(UnityEngine.GameObject.FindWithTag("UIParent"), (NetworkResources.GetInstance().UIBundle.LoadAsset("PetPropertyPanel") as GameObject));
        PetAllMessage.GetComponent<PetPropertyController>().PetAutoID = go.GetComponent<PetListItems>().WagnerPet.AutoPetID;
        PetAllMessage.GetComponent<PetPropertyController>().CallBackFN = Reset;
    }
    /// <summary>
    /// Swaps the grid for the ChaiJie panel and clears the frames. If ChaiJie mode is already on,
    /// ShowPetMessageInKuang refills them from SelectPetList. On first entry it resets paging, sets
    /// IsChaiJie and IsFirstJoinChaiJie, and points the library's back button at OtherUse so back
    /// returns to the normal list first.
    /// </summary>
    private void ShowChaiJiePanel(GameObject go)
    {
        if(!CanPress) {
            return;
        } else {
            CanPress = false;
            Invoke("CanPreeBtn", 0.3f);
        }
        foreach(GameObject ssss in ChaiJie_KuangPet) {
            ssss.transform.FindChild("PetIcon").gameObject.SetActive(false);
            ssss.transform.FindChild("Sprite").gameObject.SetActive(true);
        }
        PetPlace.SetActive(false);
        if(IsChaiJie) {
            PetChaiJiePanel.SetActive(true);
            ShowPetMessageInKuang();
        } else {
            AllPetMessga.Clear();
            PageNum = 1;
            PetListPlace.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
            IsChaiJie = true;
            IsFirstJoinChaiJie = true;
            PetChaiJiePanel.SetActive(true);
            ChooseChaiJiePetNum = 0;
            WargnerLibraryPanelControlls.Instance.Btn_back.onClick = OtherUse;
        }
    }
    /// <summary>
    /// Tapping a frame goes back to the grid to pick by hand. The grid is rebuilt in ChaiJie mode
    /// only when IsFirstJoinChaiJie is set, so picks and marks survive later trips between grid and
    /// panel. Clearing isQuickChai makes ChaiJiePets use SelectPetList; the label formats the pick
    /// count with entry 2 of the language table.
    /// </summary>
    private void ChooseChaiJiePet(GameObject go)
    {
        if(!CanPress) {
            return;
        } else {
            CanPress = false;
            Invoke("CanPreeBtn", 0.3f);
        }
        Debug.Log("Is NotQuick");
        PetChaiJiePanel.SetActive(false);
        PetPlace.SetActive(true);
        if(IsFirstJoinChaiJie) {
            IsFirstJoinChaiJie = false;
            ShowPetInList();
        }
        isQuickChai = false;
        ChaiJieChooseNum.gameObject.SetActive(true);
        ChaiJieChooseNum.text = string.Format(ChineseConfig.Chaijie[UIClass.LanguangType][2], ChooseChaiJiePetNum);
    }
    /// <summary>
    /// Toggles a cell's pick; a seventh pick is ignored. Removing one renumbers the rest by their
    /// new order: with A, B, C marked 1, 2, 3, dropping B makes C show 2. Only the current and
    /// adjacent pages are renumbered here; other pages get their marks from SelectPetList when
    /// MoveEveryThree builds them.
    /// </summary>
    private void ChoosePetToChaijie(GameObject go)
    {
        if(!CanPress) {
            return;
        } else {
            CanPress = false;
            Invoke("CanPreeBtn", 0.3f);
        }
        if(go.GetComponent<PetListItems>().IsChaijie == false) {
            if(ChooseChaiJiePetNum < 6) {
                ChooseChaiJiePetNum++;
                go.GetComponent<PetListItems>().IsChaijie = true;
                go.GetComponent<PetListItems>().ZZ.SetActive(true);
                go.GetComponent<PetListItems>().ChaiJieNum.gameObject.SetActive(true);
                go.GetComponent<PetListItems>().ChaiJieNum.spriteName = "004_xuanze" + ChooseChaiJiePetNum;
                go.GetComponent<PetListItems>().ChaiJieNum.MakePixelPerfect();
                SelectPetList.Add(go.GetComponent<PetListItems>().WagnerPet);
            }
        } else {
            ChooseChaiJiePetNum--;
            go.GetComponent<PetListItems>().IsChaijie = false;
            go.GetComponent<PetListItems>().ZZ.SetActive(false);
            go.GetComponent<PetListItems>().ChaiJieNum.gameObject.SetActive(false);
            SelectPetList.Remove(go.GetComponent<PetListItems>().WagnerPet);
            foreach(PlayerStruct.WagnerPet selected in SelectPetList) {
                int XuHao = SelectPetList.IndexOf(selected);
                if(AllPetMessga.ContainsKey(PageNum.ToString())) {
                    List<UnityEngine.GameObject> AddingPets = (List<UnityEngine.GameObject>)AllPetMessga[PageNum.ToString()];
                    foreach(UnityEngine.GameObject ss in AddingPets) {
                        if(ss.GetComponent<PetListItems>().WagnerPet.AutoPetID == selected.AutoPetID) {
                            ss.GetComponent<PetListItems>().ChaiJieNum.spriteName = "004_xuanze" + (XuHao + 1);
                            ss.GetComponent<PetListItems>().ChaiJieNum.MakePixelPerfect();
                        }
                    }
                }
                if(AllPetMessga.ContainsKey((PageNum + 1).ToString())) {
                    List<UnityEngine.GameObject> AddingPets = (List<UnityEngine.GameObject>)AllPetMessga[(PageNum + 1).ToString()];
                    foreach(UnityEngine.GameObject ss in AddingPets) {
                        if(ss.GetComponent<PetListItems>().WagnerPet.AutoPetID == selected.AutoPetID) {
                            ss.GetComponent<PetListItems>().ChaiJieNum.spriteName = "004_xuanze" + (XuHao + 1);
                            ss.GetComponent<PetListItems>().ChaiJieNum.MakePixelPerfect();
                        }
                    }
                }
                if(AllPetMessga.ContainsKey((PageNum - 1).ToString())) {
                    List<UnityEngine.GameObject> AddingPets = (List<UnityEngine.GameObject>)AllPetMessga[(PageNum - 1).ToString()];
                    foreach(UnityEngine.GameObject ss in AddingPets) {
                        if(ss.GetComponent<PetListItems>().WagnerPet.AutoPetID == selected.AutoPetID) {
                            ss.GetComponent<PetListItems>().ChaiJieNum.spriteName = "004_xuanze" + (XuHao + 1);
                            ss.GetComponent<PetListItems>().ChaiJieNum.MakePixelPerfect();
                        }
                    }
                }
            }
        }
        ChaiJieChooseNum.text = string.Format(ChineseConfig.Chaijie[UIClass.LanguangType][2], ChooseChaiJiePetNum);
    }
    /// <summary>
    /// Fills frames in SelectPetList order, frame 0 first; ChoosePetToChaijie keeps that list at
    /// six or fewer.
    /// </summary>
    private void ShowPetMessageInKuang()
    {
        int Nums = 0;
        foreach(PlayerStruct.WagnerPet pets in SelectPetList) {
            ChaiJie_KuangPet[Nums].transform.FindChild("Sprite").gameObject.SetActive(false);
            UIPetIcon tempIcon = ChaiJie_KuangPet[Nums].transform.FindChild("PetIcon").GetComponent<UIPetIcon>();
            tempIcon.gameObject.SetActive(true);
            tempIcon.Pet.AutoPetID = pets.AutoPetID;
            tempIcon.Pet.Level = pets.Level;
            tempIcon.Pet.PetID = pets.PetID;
            tempIcon.SetPetInfo();
            Nums++;
        }
    }
    /// <summary>
    /// Starts a decompose of the quick batch or the hand picks. With nothing chosen it shows entry
    /// 9 and stops. Stars come from the table's pet_star rather than the pet's StarLevel; names of
    /// 4- and 5-star pets are gathered as "[name]," and fed into a two-button dialog whose confirm
    /// runs ComeON. With no such pet, ChaiJiePet starts at once.
    /// </summary>
    private void ChaiJiePets(GameObject go)
    {
        if(!CanPress) {
            return;
        } else {
            CanPress = false;
            Invoke("CanPreeBtn", 0.3f);
        }
        SiXingPetName = string.Empty;
        WuXingPetName = string.Empty;
        IsContainSixing = false;
        IsContainWuxing = false;
        // The list checked follows the mode: PetNameList after QuickChoose, SelectPetList
        // otherwise.
        if((SelectPetList.Count <= 0 && !isQuickChai) || (isQuickChai && PetNameList.Count <= 0)) {
            // 無選擇
            GameObject NoneSelect = AlertController.ErrorBtn(ChineseConfig.Chaijie[UIClass.LanguangType][9], null);
            return;
        }
        if(isQuickChai) {
            foreach(PlayerStruct.WagnerPet ss in PetNameList) {
                SystemStruct.Pet s = (SystemStruct.Pet)SystemConfig.PetTable[ss.PetID];
                int BPetstar = int.Parse(s.pet_star);
                if(BPetstar == 4) {     // 有四星
                    SiXingPetName = SiXingPetName + "[" + s.pet_name + "],";
                    IsContainSixing = true;
                }
                if(BPetstar == 5) {
                    WuXingPetName = WuXingPetName + "[" + s.pet_name + "],";
                    IsContainWuxing = true;
                }
            }
        } else {
            foreach(PlayerStruct.WagnerPet ss in SelectPetList) {
                SystemStruct.Pet s = (SystemStruct.Pet)SystemConfig.PetTable[ss.PetID];
                int BPetstar = int.Parse(s.pet_star);
                if(BPetstar == 4) {     // 有四星
                    SiXingPetName = SiXingPetName + "[" + s.pet_name + "],";
                    IsContainSixing = true;
                }
                if(BPetstar == 5) {
                    WuXingPetName = WuXingPetName + "[" + s.pet_name + "],";
                    IsContainWuxing = true;
                }
            }
        }
        if(IsContainSixing || IsContainWuxing) {
            string Change = string.Empty;
            // Both star kinds use entry 6 with both name strings; only 4-star uses entry 3; only
            // 5-star uses entry 7.
            if(IsContainWuxing && IsContainSixing) {
                Change = string.Format(ChineseConfig.Chaijie[UIClass.LanguangType][6], SiXingPetName, WuXingPetName);
            } else if(IsContainSixing && !IsContainWuxing) {
                Change = string.Format(ChineseConfig.Chaijie[UIClass.LanguangType][3], SiXingPetName);
            } else if(!IsContainSixing && IsContainWuxing) {
                Change = string.Format(ChineseConfig.Chaijie[UIClass.LanguangType][7], WuXingPetName);
            }
            TkObj = AlertController.ErrorTwoBtn(Change, ComeON, null);
            // 有高星
        } else {
            // 無高星
            StartCoroutine("ChaiJiePet");
        }
    }
    /// <summary>
    /// Confirm of the high-star dialog: closes it and runs the same coroutine as the plain path.
    /// </summary>
    private void ComeON(GameObject go)
    {
        Destroy(TkObj);
        StartCoroutine("ChaiJiePet");
    }
    /// <summary>
    /// Fills the frames with up to six eligible pets, lowest StarLevel then Level first, and drops
    /// any hand picks. Each tap takes the next batch: tap k covers sorted indices 6k - 6 to 6k - 1.
    /// Once 6k reaches the list length, the last six are taken and the counter goes back to 0. With
    /// 14 pets, tap 1 takes 0 to 5, tap 2 takes 6 to 11, tap 3 takes 8 to 13, and tap 4 starts
    /// again at 0 to 5.
    /// </summary>
    private void QuickChoose(GameObject go)
    {
        if(!CanPress) {
            return;
        } else {
            CanPress = false;
            Invoke("CanPreeBtn", 0.3f);
        }
        SelectPetList.Clear();
        ChooseChaiJiePetNum = 0;
        Debug.Log("ItIs Quick");
        PetNameList.Clear();
        newPetList.Clear();
        // Set so that picking by hand afterwards rebuilds the grid with fresh, unmarked cells.
        IsFirstJoinChaiJie = true;
        isQuickChai = true;
        // 選取
        QuickChaiJieTemp++;
        List<PlayerStruct.WagnerPet> AllPets = GlobalPetsController.TurnPlayerPetBeWagnerPet();
        foreach(PlayerStruct.WagnerPet i in AllPets) {
            bool joinFigt = false;
            foreach(List<PlayerStruct.PetTeam> petTeamList in PlayerConfig.FightPetTeamList.Values) {
                for(int j = 0; j < petTeamList.Count; j++) {
                    PlayerStruct.PetTeam pets = petTeamList[j];
                    if(pets.AutoPetID == i.AutoPetID) {
                        joinFigt = true;
                    }
                }
            }
            if(!PlayerPrefs.HasKey(PlayerConfig.UserID + i.AutoPetID) 
                && !PlayerConfig.UserRefitList.ContainsKey(i.AutoPetID) 
                && int.Parse(i.MaxLevel) != 1 
                && GlobalPetsController.setCurrentPetStation(i.AutoPetID) != "1"
                && i.LeaderValue != "0" && SystemConfig.CanChaiJiePetLIst.Contains(i.PetID) && !PlayerConfig.allFindPet.Contains(i.AutoPetID) && !joinFigt) {
                newPetList.Add(i);
            }
        }
        newPetList.Sort(delegate (PlayerStruct.WagnerPet pets1, PlayerStruct.WagnerPet pets2) {
            int BPetstar1 = int.Parse(pets1.StarLevel);
            int BPetstar2 = int.Parse(pets2.StarLevel);
            if(BPetstar1 == BPetstar2) {
                int petlevel1 = int.Parse(pets1.Level);
                int petlevel2 = int.Parse(pets2.Level);
                return petlevel1.CompareTo(petlevel2);
            }
            return BPetstar1.CompareTo(BPetstar2);
        });
        if(newPetList.Count > 0) {
            // Six or fewer: every eligible pet goes into the frames in sorted order.
            if(newPetList.Count <= 6) {
                foreach(PlayerStruct.WagnerPet i in newPetList) {
                    int NoNameTag = newPetList.IndexOf(i);
                    ChaiJie_KuangPet[NoNameTag].transform.FindChild("PetIcon").gameObject.SetActive(true);
                    ChaiJie_KuangPet[NoNameTag].transform.FindChild("Sprite").gameObject.SetActive(false);
                    UIPetIcon PetIcon = ChaiJie_KuangPet[NoNameTag].transform.FindChild("PetIcon").gameObject.GetComponent<UIPetIcon>();
                    PetIcon.Pet.PetID = i.PetID;
                    PetIcon.Pet.AutoPetID = i.AutoPetID;
                    PetIcon.Pet.Level = i.Level;
                    PetIcon.SetPetInfo();
                    PetNameList.Add(i);
                }
            } else {
                int firstPet = QuickChaiJieTemp * 6;
                if(firstPet >= newPetList.Count) {
                    for(int i = 0; i < 6; i++) {
                        // Last six of the list, highest index in frame 0; the counter resets so
                        // the next tap takes batch 1.
                        PlayerStruct.WagnerPet j = newPetList[newPetList.Count - i - 1];
                        ChaiJie_KuangPet[i].transform.FindChild("PetIcon").gameObject.SetActive(true);
                        ChaiJie_KuangPet[i].transform.FindChild("Sprite").gameObject.SetActive(false);
                        UIPetIcon PetIcon = ChaiJie_KuangPet[i].transform.FindChild("PetIcon").gameObject.GetComponent<UIPetIcon>();
                        PetIcon.Pet.PetID = j.PetID;
                        PetIcon.Pet.AutoPetID = j.AutoPetID;
                        PetIcon.Pet.Level = j.Level;
                        PetIcon.SetPetInfo();
                        PetNameList.Add(j);
                    }
                    QuickChaiJieTemp = 0;
                } else {
                    for(int i = 0; i < 6; i++) {
                        // Indices QuickChaiJieTemp * 6 - 1 down to QuickChaiJieTemp * 6 - 6, so
                        // frame 0 gets the highest of the batch.
                        PlayerStruct.WagnerPet j = newPetList[QuickChaiJieTemp * 6 - i - 1];
                        ChaiJie_KuangPet[i].transform.FindChild("PetIcon").gameObject.SetActive(true);
                        ChaiJie_KuangPet[i].transform.FindChild("Sprite").gameObject.SetActive(false);
                        UIPetIcon PetIcon = ChaiJie_KuangPet[i].transform.FindChild("PetIcon").gameObject.GetComponent<UIPetIcon>();
                        PetIcon.Pet.PetID = j.PetID;
                        PetIcon.Pet.AutoPetID = j.AutoPetID;
                        PetIcon.Pet.Level = j.Level;
                        PetIcon.SetPetInfo();
                        PetNameList.Add(j);
                    }
                }
            }
            // 遍列柴界
        } else {
            // 無寵
            GameObject AlertTK = AlertController.ErrorBtn(ChineseConfig.Chaijie[UIClass.LanguangType][8], null);
        }
    }
    /// <summary>
    /// Back button while in ChaiJie: Reset returns to the normal list, then the library's own back
    /// handler is put back.
    /// </summary>
    private void OtherUse(GameObject go)
    {
        if(!CanPress) {
            return;
        } else {
            CanPress = false;
            Invoke("CanPreeBtn", 0.3f);
        }
        Reset();
        WargnerLibraryPanelControlls.Instance.Btn_back.onClick = WargnerLibraryPanelControlls.Instance.BackToMainControlls;
    }
    /// <summary>
    /// Tap on the expand cell. Diamonds and the BagExpansion price are compared as integers; when
    /// short, the dialog's confirm opens the shop, otherwise it calls enlargeCurrentGrid. The
    /// dialog is kept in UIClass.AlertObj so enlargeCurrentGrid can close it.
    /// </summary>
    private void UnLockBagPack(GameObject go)
    {
        if(!CanPress) {
            return;
        } else {
            CanPress = false;
            Invoke("CanPreeBtn", 0.3f);
        }
        Debug.Log("ssss");
        string BagExpansion = SystemConfig.ChargesInfo.BagExpansion; ;
        if(int.Parse(PlayerConfig.UserBasic.user_diamond) < int.Parse(BagExpansion)) {
            UIClass.AlertObj = AlertController.ErrorTwoBtn(string.Format(ChineseConfig.AlertTwoBtn[UIClass.LanguangType][17], BagExpansion), MainSceneContoller.Instance.openshop, null);
            return;
        } else {
            string enlarge_bag = string.Format(ChineseConfig.WagnerTipsVar[UIClass.LanguangType][11], BagExpansion);
            UIClass.AlertObj = AlertController.ErrorTwoBtn(enlarge_bag, enlargeCurrentGrid, null);
        }
    }
    /// <summary>
    /// Closes the stored dialog and starts the purchase request.
    /// </summary>
    public void enlargeCurrentGrid(GameObject pt)
    {
        if(UIClass.AlertObj != null) {
            GameObject.Destroy(UIClass.AlertObj);
        }
        StartCoroutine("EnlargeGridServer");
    }
    /// <summary>
    /// Posts the user ID to the bag API's buy path through HttpClass and WebAsync, waiting for the
    /// reply inside this coroutine. A null from WebReturnDelegate ends it with nothing changed;
    /// error 0 refreshes basic data and grows the grid, any other error shows the server's msg.
    /// </summary>
    IEnumerator EnlargeGridServer()
    {
        string postString = "userid=" + PlayerConfig.UserID;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.ClientBagApi + "/buy", postString, false);
        string requsetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], delegate (string value) {
            requsetText = value;
        }, HttpParame[1]));
        JSONObject getBackJson = HttpClass.WebReturnDelegate(requsetText, this, "EnlargeGridServer");
        UIClass.Nornetro("Enlarge >>>>>> " + requsetText);
        if(getBackJson == null) {
            yield break;
        } else {
            if(getBackJson["error"].Number == 0) {
                // LoadBasic runs first, but enlaregeCurrentGrid works from the old NowBagPackConut
                // and reads the new capacity only at its end.
                LoadData.LoadBasic(getBackJson["basic"].Array);
                enlaregeCurrentGrid();
            } else {
                AlertController.ErrorBtn(getBackJson["msg"].Str, null);
            }
        }
    }
    /// <summary>
    /// Grows the visible grid by five slots without a full rebuild, working from the old capacity
    /// in NowBagPackConut. If every pet fits the old capacity, five empty cells follow it and the
    /// expand cell moves past them. Otherwise pets past the old capacity lose IsHave on live pages,
    /// and new slots not taken by a pet become empty cells. Capacity and label are then recomputed
    /// from config.
    /// </summary>
    private void enlaregeCurrentGrid()
    {
        List<PlayerStruct.WagnerPet> allpet = GlobalPetsController.TurnPlayerPetBeWagnerPet();
        // With capacity 30 and 28 pets: empty cells at indices 30 to 34, all on page 2 (30 / 18 +
        // 1), and the expand cell moves to index 35, x = 363, y = -610.
        if(allpet.Count <= NowBagPackConut) {
            for(int i = NowBagPackConut; i < NowBagPackConut + 5; i++) {
                // A new slot joins its page's list; a page not built yet gets it when paging builds it.
                List<UnityEngine.GameObject> SlotPage = (List<UnityEngine.GameObject>)AllPetMessga[(i / 18 + 1).ToString()];
                // A slot whose page is not live is skipped; paging adds it when that page is
                // built.
                if(SlotPage == null) continue;
                GameObject NoPet = UIClass.GenerateCurrentObj("EmptyGrid_newtest", PetListPlace.transform);
                NoPet.transform.localPosition = new Vector3(-352 + 143 * (i % 6), 50 - 132 * (i / 6), 0);
                SlotPage.Add(NoPet);
            }
            UnLock.transform.localPosition = new Vector3(-352 + 143 * ((NowBagPackConut + 5) % 6), 50 - 132 * ((NowBagPackConut + 5) / 6), 0);
        } else {
            // 起始顯示
            if(allpet.Count >= NowBagPackConut + 5) {
                List<UnityEngine.GameObject> AddingPets = (List<UnityEngine.GameObject>)AllPetMessga[PageNum.ToString()];
                foreach(UnityEngine.GameObject ss in AddingPets) {
                    PetListItems TempPet = ss.GetComponent<PetListItems>();
                    if(TempPet != null && TempPet.NowInListNum <= NowBagPackConut + 5) {
                        TempPet.IsHave.SetActive(false);
                    }
                }
                // The live pages on either side too. A Hashtable gives null for a missing key, so
                // page 0 on the first page is skipped.
                foreach(int Near in new int[] { PageNum - 1, PageNum + 1 }) {
                    List<UnityEngine.GameObject> AddingPets1 = (List<UnityEngine.GameObject>)AllPetMessga[Near.ToString()];
                    if(AddingPets1 != null) {
                        foreach(UnityEngine.GameObject ss in AddingPets1) {
                            PetListItems TempPet = ss.GetComponent<PetListItems>();
                            if(TempPet != null && TempPet.NowInListNum <= NowBagPackConut + 5) {
                                TempPet.IsHave.SetActive(false);
                            }
                        }
                    }
                }
            }
            // 生成的數量 < 箱數
            if(allpet.Count < NowBagPackConut + 5) {
                int HasPlus = NowBagPackConut;
                List<UnityEngine.GameObject> AddingPets = (List<UnityEngine.GameObject>)AllPetMessga[PageNum.ToString()];
                foreach(UnityEngine.GameObject ss in AddingPets) {
                    PetListItems TempPet = ss.GetComponent<PetListItems>();
                    if(TempPet != null && TempPet.NowInListNum < NowBagPackConut + 5 && TempPet.NowInListNum > NowBagPackConut) {
                        TempPet.IsHave.SetActive(false);
                        HasPlus++;
                        Debug.Log(HasPlus);
                    }
                }
                foreach(int Near in new int[] { PageNum - 1, PageNum + 1 }) {
                    List<UnityEngine.GameObject> AddingPets1 = (List<UnityEngine.GameObject>)AllPetMessga[Near.ToString()];
                    if(AddingPets1 != null) {
                        foreach(UnityEngine.GameObject ss in AddingPets1) {
                            PetListItems TempPet = ss.GetComponent<PetListItems>();
                            if(TempPet != null && TempPet.NowInListNum < NowBagPackConut + 5 && TempPet.NowInListNum > NowBagPackConut) {
                                TempPet.IsHave.SetActive(false);
                                HasPlus++;
                                Debug.Log(HasPlus);
                            }
                        }
                    }
                }
                Debug.Log(HasPlus);
                for(int i = HasPlus; i < NowBagPackConut + 5; i++) {
                    List<UnityEngine.GameObject> SlotPage = (List<UnityEngine.GameObject>)AllPetMessga[(i / 18 + 1).ToString()];
                    if(SlotPage == null) continue;
                    GameObject NoPet = UIClass.GenerateCurrentObj("EmptyGrid_newtest", PetListPlace.transform);
                    NoPet.transform.localPosition = new Vector3(-352 + 143 * (i % 6), 50 - 132 * (i / 6), 0);
                    SlotPage.Add(NoPet);
                    Debug.Log(i);
                }
                UnLock.transform.localPosition = new Vector3(-352 + 143 * ((NowBagPackConut + 5) % 6), 50 - 132 * ((NowBagPackConut + 5) / 6), 0);
            }
        }
        // Reads the capacity LoadBasic refreshed, so later builds use the larger bag.
        NowBagPackConut = SystemConfig.ConfigInfo.bag_space + PlayerConfig.UserBasic.additional_bag_space;
        BagPackKongJian.text = PlayerConfig.UserPetList.Count.ToString() + "/" + (SystemConfig.ConfigInfo.bag_space + PlayerConfig.UserBasic.additional_bag_space).ToString();
    }
    /// <summary>
    /// Posts the chosen pets to the bag API's decompose path and shows the rewards. Frame and
    /// quick-pick colliders stay off from here until ZiDongMove, so no new picks can start
    /// meanwhile.
    /// </summary>
    IEnumerator ChaiJiePet()
    {
        for(int i = 0; i < 6; i++) {
            ChaiJie_KuangPet[i].gameObject.GetComponent<Collider>().enabled = false;
        }
        Btn_ChaiJie_QuitChoose.gameObject.GetComponent<Collider>().enabled = false;
        string ChaiPet = string.Empty;
        if(isQuickChai) {
            foreach(PlayerStruct.WagnerPet ss in PetNameList) {
                ChaiPet = ChaiPet + ss.AutoPetID + "|";
            }
        } else if(!isQuickChai) {
            foreach(PlayerStruct.WagnerPet chaipet in SelectPetList) {
                ChaiPet = ChaiPet + chaipet.AutoPetID + "|";
            }
        }
        ChaiGetList.Clear();
        // Drops the trailing separator; picks with AutoPetID 101 and 205 post upids=101|205.
        // ChaiJiePets stops on an empty choice, so there is a character to remove.
        ChaiPet = ChaiPet.Remove(ChaiPet.Length - 1);
        Debug.Log("ChaiPet = " + ChaiPet);
        string postString = "userid=" + PlayerConfig.UserID + "&upids=" + ChaiPet;
        string[] HttpParame = HttpClass.FilterPostString(BasicConfig.ClientBagApi + "/decompose", postString, false);
        string requesetText = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(HttpParame[0], delegate (string value) {
            requesetText = value;
        }, HttpParame[1]));
        Debug.Log("ChaiJie>>>>>>>>" + requesetText);
        getBackJsons = HttpClass.WebReturnDelegate(requesetText, this, "ChaiJiePet");
        if(getBackJsons == null) {
            yield break;
        }
        // Pet and item lists are reloaded only when the reply carries them.
        if(getBackJsons.ContainsKey("pet") && getBackJsons.GetArray("pet") != null)
            LoadData.ReLoadPetList(getBackJsons.GetArray("pet"));
        if(getBackJsons.ContainsKey("item") && getBackJsons.GetArray("item") != null)
            LoadData.ReLoadItemList(getBackJsons.GetArray("item"));
        // Each get_items entry is itself an array, parsed again from its string form.
        foreach(JSONValue ritem in getBackJsons.GetArray("get_items")) {
            JSONArray temp = JSONArray.Parse(ritem.ToString());
            // 1. pet ID 2. item id, 3. item nums 4.item type
            SystemStruct.ChaiJieGet rank = new SystemStruct.ChaiJieGet();
            rank.PetId = temp[0].Str;
            rank.ItemId = temp[1].Str;
            rank.ItemNums = temp[2].Str;
            rank.ItemTypes = temp[3].Str;
            ChaiGetList.Add(rank);
        }
        // Splitting on '|' yields the same IDs that were posted, which are then removed from the
        // local pet list.
        LoadData.RemovePetFromList(ChaiPet.Split('|'));
        // All pick and paging state is cleared; the grid is not rebuilt here, but
        // IsFirstJoinChaiJie makes the next frame tap rebuild it.
        ChooseChaiJiePetNum = 0;
        SelectPetList.Clear();
        IsFirstJoinChaiJie = true;
        isQuickChai = false;
        IsContainSixing = false;
        IsContainWuxing = false;
        newPetList.Clear();
        AllPetMessga.Clear();
        PageNum = 1;
        QuickChaiJieTemp = 0;
        PetNameList.Clear();
        foreach(GameObject kuangPet in ChaiJie_KuangPet) {
            kuangPet.transform.FindChild("PetIcon").gameObject.SetActive(false);
        }
        SiXingPetName = string.Empty;
        WuXingPetName = string.Empty;
        // Reward i is drawn over frame i; types 4 and 5 get MoneyMove, others IconMove, and both
        // act on the GetItemIcons of the tapped icon's parent.
        for(int i = 0; i < ChaiGetList.Count; i++) {
            GameObject Tips = NGUITools.AddChild(PetChaiJiePanel.transform.GetChild(0).gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("GetItemIcons") as GameObject);
            Vector3 nowpo = ChaiJie_KuangPet[i].transform.localPosition;
            Tips.transform.localPosition = nowpo;
            GetItemIcons tipitem = Tips.GetComponent<GetItemIcons>();
            tipitem.IconNums.text = ChaiGetList[i].ItemNums;
            tipitem.Icons.gameObject.GetComponent<UISprite>().spriteName = ChaiGetList[i].ItemId;
            if(ChaiGetList[i].ItemTypes == "4" || ChaiGetList[i].ItemTypes == "5") {
                tipitem.IsIcon = false;
                tipitem.Icons.gameObject.GetComponent<UIEventListener>().onClick = MoneyMove;
            } else {
                tipitem.IsIcon = true;
                tipitem.Icons.gameObject.GetComponent<UIEventListener>().onClick = IconMove;
            }
        }
        for(int i = 0; i < ChaiJie_KuangPet.Length; i++) {
            ChaiJie_KuangPet[i].transform.FindChild("Sprite").gameObject.SetActive(true);
        }
        // After three seconds ZiDongMove refreshes basic data and enables the frames again.
        Invoke("ZiDongMove", 3);
    }
    /// <summary>
    /// Loads basic from the reply kept in getBackJsons, then re-enables the six frames and the
    /// quick-pick button that ChaiJiePet turned off.
    /// </summary>
    void ZiDongMove()
    {
        // 一樣刷新玩家數據
        LoadData.LoadBasic(getBackJsons["basic"].Array);
        for(int i = 0; i < 6; i++) {
            ChaiJie_KuangPet[i].gameObject.GetComponent<Collider>().enabled = true;
        }
        Btn_ChaiJie_QuitChoose.gameObject.GetComponent<Collider>().enabled = true;
    }
    /// <summary>
    /// Tap on a type 4 or 5 reward: clears IsMove on the parent GetItemIcons and runs its CoinMove.
    /// </summary>
    private void MoneyMove(GameObject go)
    {
        GameObject FatherIcon = go.transform.parent.gameObject;
        FatherIcon.GetComponent<GetItemIcons>().IsMove = false;
        FatherIcon.GetComponent<GetItemIcons>().CoinMove();
    }
    /// <summary>
    /// Tap on any other reward: clears IsMove on the parent GetItemIcons and runs its IconMove.
    /// </summary>
    private void IconMove(GameObject go)
    {
        GameObject FatherIcon = go.transform.parent.gameObject;
        FatherIcon.GetComponent<GetItemIcons>().IsMove = false;
        FatherIcon.GetComponent<GetItemIcons>().IconMove();
    }
    /// <summary>
    /// Opens the sort panel under this object's parent and routes each of its sort buttons to
    /// ListPetControlls.
    /// </summary>
    private void ReListPet(GameObject go)
    {
        if(!CanPress) {
            return;
        } else {
            CanPress = false;
            Invoke("CanPreeBtn", 0.3f);
        }
        GameObject SortPetPanel = UIClass.GenerateCurrentObj("PetSortPanel", base.gameObject.transform.parent.transform);
        foreach(UIEventListener sortBtn in SortPetPanel.GetComponent<UIPetWarehouseSort>().SortEventHandle) {
            sortBtn.onClick = ListPetControlls;
        }
    }
    /// <summary>
    /// Maps the sort button's name to PetListType 1 to 6; an unknown name keeps the previous type.
    /// Paging goes back to page 1, the grid is rebuilt, then the sort panel, two levels above the
    /// button, is destroyed.
    /// </summary>
    private void ListPetControlls(GameObject go)
    {
        if(!CanPress) {
            return;
        } else {
            CanPress = false;
            Invoke("CanPreeBtn", 0.3f);
        }
        switch(go.name) {
            case "qua_btn": PetListType = 1; break;
            case "atk_btn": PetListType = 2; break;
            case "hp_btn": PetListType = 3; break;
            case "level_btn": PetListType = 4; break;
            case "prop_btn": PetListType = 5; break;
            case "time_btn": PetListType = 6; break;
        }
        PageNum = 1;
        ShowPetInList();
        Destroy(go.transform.parent.parent.gameObject);
    }
    /// <summary>
    /// Sorts the list in place for sort type Index; any other value leaves it as is. Every type
    /// orders first by the table's pet_type ascending; within a type the keys run highest first: 0
    /// by StarLevel, MainProperty, Level; 1 by StarLevel, Level; 2 by AtkValue, StarLevel, Level; 3
    /// by HpValue, StarLevel, Level; 4 by Level, StarLevel; 5 by MainProperty, StarLevel, Level.
    /// Type 6 alone runs ascending, by AutoPetID read as a number.
    /// </summary>
    private void ListPetSelect(int Index, List<PlayerStruct.WagnerPet> allpet)
    {
        switch(Index) {
            case 4:          // 等級
                allpet.Sort(delegate (PlayerStruct.WagnerPet pets1, PlayerStruct.WagnerPet pets2) {
                    SystemStruct.Pet petTable1 = (SystemStruct.Pet)SystemConfig.PetTable[pets1.PetID];
                    SystemStruct.Pet petTable2 = (SystemStruct.Pet)SystemConfig.PetTable[pets2.PetID];
                    int petType1 = int.Parse(petTable1.pet_type);
                    int petType2 = int.Parse(petTable2.pet_type);
                    if(petType1 == petType2) {
                        int petlevel1 = int.Parse(pets1.Level);
                        int petlevel2 = int.Parse(pets2.Level);
                        // Same pet_type and Level: StarLevel 5 comes before 3, since comparing the
                        // second pet with the first reverses the order.
                        if(petlevel2 == petlevel1) {
                            int BPetstar1 = int.Parse(pets1.StarLevel);
                            int BPetstar2 = int.Parse(pets2.StarLevel);
                            return BPetstar2.CompareTo(BPetstar1);
                        }
                        return petlevel2.CompareTo(petlevel1);
                    }
                    return petType1.CompareTo(petType2);    // 兩個不相等的
                });
                break;
            case 3:
                allpet.Sort(delegate (PlayerStruct.WagnerPet pets1, PlayerStruct.WagnerPet pets2) {
                    SystemStruct.Pet petTable1 = (SystemStruct.Pet)SystemConfig.PetTable[pets1.PetID];
                    SystemStruct.Pet petTable2 = (SystemStruct.Pet)SystemConfig.PetTable[pets2.PetID];
                    int petType1 = int.Parse(petTable1.pet_type);
                    int petType2 = int.Parse(petTable2.pet_type);
                    if(petType1 == petType2) {
                        int petlevel1 = int.Parse(pets1.HpValue);
                        int petlevel2 = int.Parse(pets2.HpValue);
                        if(petlevel2 == petlevel1) {
                            int BPetstar1 = int.Parse(pets1.StarLevel);
                            int BPetstar2 = int.Parse(pets2.StarLevel);
                            if(BPetstar1 == BPetstar2) {
                                int petlevel11 = int.Parse(pets1.Level);
                                int petlevel22 = int.Parse(pets2.Level);
                                return petlevel22.CompareTo(petlevel11);
                            }
                            return BPetstar2.CompareTo(BPetstar1);
                        }
                        return petlevel2.CompareTo(petlevel1);
                    }
                    return petType1.CompareTo(petType2);    // 兩個不相等的
                });
                break;
            case 2:
                allpet.Sort(delegate (PlayerStruct.WagnerPet pets1, PlayerStruct.WagnerPet pets2) {
                    SystemStruct.Pet petTable1 = (SystemStruct.Pet)SystemConfig.PetTable[pets1.PetID];
                    SystemStruct.Pet petTable2 = (SystemStruct.Pet)SystemConfig.PetTable[pets2.PetID];
                    int petType1 = int.Parse(petTable1.pet_type);
                    int petType2 = int.Parse(petTable2.pet_type);
                    if(petType1 == petType2) {
                        int petlevel1 = int.Parse(pets1.AtkValue);
                        int petlevel2 = int.Parse(pets2.AtkValue);
                        if(petlevel2 == petlevel1) {
                            int BPetstar1 = int.Parse(pets1.StarLevel);
                            int BPetstar2 = int.Parse(pets2.StarLevel);
                            if(BPetstar1 == BPetstar2) {
                                int petlevel11 = int.Parse(pets1.Level);
                                int petlevel22 = int.Parse(pets2.Level);
                                return petlevel22.CompareTo(petlevel11);
                            }
                            return BPetstar2.CompareTo(BPetstar1);
                        }
                        return petlevel2.CompareTo(petlevel1);
                    }
                    return petType1.CompareTo(petType2);    // 兩個不相等的
                });
                break;
            case 1:
                allpet.Sort(delegate (PlayerStruct.WagnerPet pets1, PlayerStruct.WagnerPet pets2) {
                    SystemStruct.Pet petTable1 = (SystemStruct.Pet)SystemConfig.PetTable[pets1.PetID];
                    SystemStruct.Pet petTable2 = (SystemStruct.Pet)SystemConfig.PetTable[pets2.PetID];
                    int petType1 = int.Parse(petTable1.pet_type);
                    int petType2 = int.Parse(petTable2.pet_type);
                    if(petType1 == petType2) {
                        int petlevel1 = int.Parse(pets1.StarLevel);
                        int petlevel2 = int.Parse(pets2.StarLevel);
                        if(petlevel2 == petlevel1) {
                            int BPetstar1 = int.Parse(pets1.Level);
                            int BPetstar2 = int.Parse(pets2.Level);
                            return BPetstar2.CompareTo(BPetstar1);
                        }
                        return petlevel2.CompareTo(petlevel1);
                    }
                    return petType1.CompareTo(petType2);    // 兩個不相等的
                });
                break;
            case 5:
                allpet.Sort(delegate (PlayerStruct.WagnerPet pets1, PlayerStruct.WagnerPet pets2) {
                    SystemStruct.Pet petTable1 = (SystemStruct.Pet)SystemConfig.PetTable[pets1.PetID];
                    SystemStruct.Pet petTable2 = (SystemStruct.Pet)SystemConfig.PetTable[pets2.PetID];
                    int petType1 = int.Parse(petTable1.pet_type);
                    int petType2 = int.Parse(petTable2.pet_type);
                    if(petType1 == petType2) {
                        int petlevel1 = int.Parse(pets1.MainProperty);
                        int petlevel2 = int.Parse(pets2.MainProperty);
                        if(petlevel2 == petlevel1) {
                            int BPetstar1 = int.Parse(pets1.StarLevel);
                            int BPetstar2 = int.Parse(pets2.StarLevel);
                            if(BPetstar1 == BPetstar2) {
                                int petlevel11 = int.Parse(pets1.Level);
                                int petlevel22 = int.Parse(pets2.Level);
                                return petlevel22.CompareTo(petlevel11);
                            }
                            return BPetstar2.CompareTo(BPetstar1);
                        }
                        return petlevel2.CompareTo(petlevel1);
                    }
                    return petType1.CompareTo(petType2);    // 兩個不相等的
                });
                break;
            case 6:
                allpet.Sort(delegate (PlayerStruct.WagnerPet pets1, PlayerStruct.WagnerPet pets2) {
                    SystemStruct.Pet petTable1 = (SystemStruct.Pet)SystemConfig.PetTable[pets1.PetID];
                    SystemStruct.Pet petTable2 = (SystemStruct.Pet)SystemConfig.PetTable[pets2.PetID];
                    int petType1 = int.Parse(petTable1.pet_type);
                    int petType2 = int.Parse(petTable2.pet_type);
                    if(petType1 == petType2) {
                        int petlevel1 = int.Parse(pets1.AutoPetID);
                        int petlevel2 = int.Parse(pets2.AutoPetID);
                        // Subtraction gives ascending order: IDs 12 and 30 give -18, so 12 comes
                        // first.
                        return petlevel1 - petlevel2;
                    }
                    return petType1.CompareTo(petType2);    // 兩個不相等的
                });
                break;
            case 0:                                                                                  // 預設品質
                allpet.Sort(delegate (PlayerStruct.WagnerPet pets1, PlayerStruct.WagnerPet pets2) {
                    SystemStruct.Pet petTable1 = (SystemStruct.Pet)SystemConfig.PetTable[pets1.PetID];
                    SystemStruct.Pet petTable2 = (SystemStruct.Pet)SystemConfig.PetTable[pets2.PetID];
                    int petType1 = int.Parse(petTable1.pet_type);
                    int petType2 = int.Parse(petTable2.pet_type);
                    if(petType1 == petType2) {
                        int BPetstar1 = int.Parse(pets1.StarLevel);
                        int BPetstar2 = int.Parse(pets2.StarLevel);
                        if(BPetstar1 == BPetstar2) {
                            int Property1 = int.Parse(pets1.MainProperty);
                            int Property2 = int.Parse(pets2.MainProperty);
                            if(Property1 == Property2) {
                                int petlevel1 = int.Parse(pets1.Level);
                                int petlevel2 = int.Parse(pets2.Level);
                                return petlevel2.CompareTo(petlevel1);
                            }
                            return Property2.CompareTo(Property1);
                        }
                        return BPetstar2.CompareTo(BPetstar1);
                    }
                    return petType1.CompareTo(petType2);    // 兩個不相等的
                });
                break;
        }
    }
    /// <summary>
    /// Invoked by name 0.3 seconds after a handled press to reopen the CanPress latch.
    /// </summary>
    private void CanPreeBtn()
    {
        CanPress = true;
    }
    #region NewbieGuide
    /// <summary>
    /// Last pet cell built while the tutorial runs; MainNewGuide points the hand at it and
    /// NewBindCon opens it.
    /// </summary>
    private GameObject newBUgThings;
    private NewbieHandController NewChangeTeam;
    /// <summary>
    /// Tutorial step hook: plays the button sound, then for SelectHaLuo places the hand over
    /// newBUgThings with NewBindCon as callback, or for ChangePageToPetTeam over the library's
    /// first tab with NewBidControll1. Other states only play the sound.
    /// </summary>
    public void MainNewGuide(SystemStruct.NewbieState state)
    {
        MusicCtrl.PlayEffect("button");
        switch(state) {
            case SystemStruct.NewbieState.SelectHaLuo:
                NewChangeTeam = AlertController.NewbieHand(newBUgThings.transform.position, false, false, null, NewBindCon);
                break;
            case SystemStruct.NewbieState.ChangePageToPetTeam:
                AlertController.NewbieHand(WargnerLibraryPanelControlls.Instance.btn_biaoqian[0].transform.position, false, false, null, NewBidControll1);
                break;
        }
    }
    /// <summary>
    /// Opens the stored tutorial cell as if tapped; the CanPress latch still applies.
    /// </summary>
    void NewBindCon()
    {
        ShowPetsAllMessage(newBUgThings);
    }
    /// <summary>
    /// Switches the library to its first tab.
    /// </summary>
    void NewBidControll1()
    {
        WargnerLibraryPanelControlls.Instance.ChangeBiaoQian(WargnerLibraryPanelControlls.Instance.btn_biaoqian[0].gameObject);
    }
    #endregion
}

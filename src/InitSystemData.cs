/*
 * Loads the game's static data tables into SystemConfig after a startup version check, driven by
 * Unity's Start, Update, coroutines and Invoke timers. Start launches CheckSystemDataVersion,
 * which compares client and server versions and then sets startStep, startDownStep and startDown
 * so that Update begins the resource downloads through NetworkResources. When startStep is 1,
 * Update clears every table, opens the bulk request, waits in DataList for a "total" header and
 * for the announced number of rows, then hands the queue to parseData. parseData sends each row by
 * reflection to a JsonDataParse handler chosen by the latest "cmd" row. A five-second watchdog
 * restarts the current step when CurrentLineCount stops moving, and the numbered startDownByStep
 * coroutines load single tables from their own endpoints or from PlayerPrefs caches, steps 2 to 21
 * each setting startStep to the following step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// Must live on an active GameObject, since Start, Update, the coroutines and the Invoke timers all
/// run through this MonoBehaviour; the public static fields (startDown, startStep, startDownStep,
/// DataList and the two line counts) can also be written from other classes, and any such write
/// steers the same state machine.
/// </summary>
public class InitSystemData : MonoBehaviour {

    /// <summary>
    /// Guard that lets Update start a step only once: Update sets it to true when it launches a
    /// step, and the per-table coroutines and the version check set it back to false when they
    /// finish, which lets the next step begin.
    /// </summary>
    public static bool startDown = false;
    /// <summary>
    /// Raw JSON text rows of the bulk download. Update dequeues from the head while looking for the
    /// "total" header, parseData later drains what is left in one pass, and the watchdog clears it
    /// before a restart so a retried download starts from an empty queue.
    /// </summary>
    public static Queue<string> DataList = new Queue<string>();

    /// <summary>
    /// Current loader stage: 0 runs the resource download chosen by startDownStep, 1 runs the bulk
    /// table stream, other positive values name a startDownByStep coroutine that can be started by
    /// string, and -1 means loading has finished, a value no Update branch reacts to.
    /// </summary>
    public static int startStep = 0;
    //startDownStep
    //0：未开始下载
    //1：下载音乐
    //2：下载模型
    //3：下载界面图片
    //4：下载场景
    private bool needDownSystemData = false;

    /// <summary>
    /// Chooses which NetworkResources download Update starts while startStep is 0; the version
    /// check sets it to 1, and Update does nothing with it while it is 0 or above 4.
    /// </summary>
    public static int startDownStep = 0;

    /// <summary>
    /// 10000 is a sentinel meaning no "total" header has been read yet; Update looks for the header
    /// only while the value is exactly 10000, and afterwards it holds twice the announced row
    /// count, e.g. a header of 500 makes it 1000.
    /// </summary>
    public static float TotalLineCount = 1f;
    /// <summary>
    /// Progress counter that the watchdog compares between ticks and that parseData compares
    /// against TotalLineCount to detect the last row.
    /// </summary>
    public static float CurrentLineCount = 0f;
    /// <summary>
    /// Name of the current table section, taken from the latest "cmd" row; parseData appends it to
    /// "JsonDataParse" to find the handler, and startDownByStep1 sends it as the sys_data_act
    /// value.
    /// </summary>
    private string CMDStr = string.Empty;
    /// <summary>
    /// Set once parseData has been started, so the Update branch that launches it cannot start a
    /// second copy while the queue-size condition still holds on later frames.
    /// </summary>
    private bool startParse = false;

    /// <summary>
    /// Holds the request state handed back by startDownByStep1's callback, so the watchdog can
    /// abort that request before restarting the step.
    /// </summary>
    private RequestState webState = new RequestState();


    /// <summary>
    /// Snapshot of CurrentLineCount taken each time parseData meets a "cmd" row.
    /// </summary>
    private float _cmdStrCurrentLineCount = 0f;
    /// <summary>
    /// Value of CurrentLineCount seen at the previous watchdog tick; an unchanged value at the next
    /// tick is treated as a stalled download.
    /// </summary>
    private float _checkLineCount = 0f;
    void Start()
    {
        // Seeds the header sentinel before anything reads the queue, so Update waits for a "total"
        // row instead of comparing the queue against a leftover count.
        TotalLineCount = 10000;
        CurrentLineCount = 0;

        // The version check has to run first, because only its final lines set startDownStep to 1
        // and reset startDown, which is what lets Update start any step.
        StartCoroutine("CheckSystemDataVersion");

        // Watchdog: first tick after five seconds, then every five seconds, until
        // CheckDownLoadDataState or parseData cancels it.
        InvokeRepeating("CheckDownLoadDataState", 5, 5);
    }

    private void CheckDownLoadDataState()
    {
        // The watchdog acts only while the bulk download is flagged as running; startDownByStep1
        // raises that flag and InitSystemDataEnd lowers it.
        if (UIClass.IsInitSystemData)
        {
            // No progress in the last five seconds means CurrentLineCount still equals the
            // previous tick's snapshot. The snapshot is not refreshed on a restart, so the next
            // tick compares the reset counter with the value that triggered the restart.
            if (_checkLineCount == CurrentLineCount)
            {
                // Stops the request whose progress stalled before the queue and counters are reset
                // for a fresh attempt.
                webState.webRequest.Abort();
                // Resets the queue and counters to their Start values, including the 10000 header
                // sentinel, so the restarted step repeats the header wait from scratch.
                DataList.Clear();
                CurrentLineCount = 0f;
                TotalLineCount = 10000;
                //任何阶段下载卡死
                StartCoroutine("startDownByStep" + startStep);
                Debug.Log("reload");
                
            }
            else
            {
                // Progress was made, so the current count becomes the baseline for the next tick.
                _checkLineCount = CurrentLineCount;
            }
        }
        else
        {
            // Once the flag is down, the watchdog cancels itself; only Start arms it, so it does
            // not return during this component's life.
            CancelInvoke("CheckDownLoadDataState");
        }
    }
    /// <summary>
    /// Polled each frame as a small state machine over startStep, startDownStep, startDown and
    /// startParse; the branches form an else-if chain, so at most one runs per frame and their
    /// order matters.
    /// </summary>
    void Update()
    {
        // Stage 0: starts the one NetworkResources download picked by startDownStep, values 1 to
        // 4; startDown then stays true, so this branch does not fire again until startDown,
        // startStep or startDownStep change.
        if (!startDown && startStep == 0 && startDownStep > 0)
        {
            startDown = true;

            if (startDownStep == 1)
            {
                startDownByStep0_1();
            }
            else if (startDownStep == 2)
            {
                startDownByStep0_2();
            }
            else if (startDownStep == 3)
            {
                startDownByStep0_3();
            }
            else if (startDownStep == 4)
            {
                startDownByStep0_4();
            }
        }        
        else if (!startDown && startStep == 1)
        {
            // Stage 1: marks the step as started, empties every SystemConfig table, then opens the
            // bulk request. The clear is needed because most JsonDataParse handlers keep the first
            // row per key, so rows left from an earlier load would block the new ones.
            startDown = true;
            ClearSystemTabel();
            // Started by name, the same string form the watchdog rebuilds from startStep when it
            // restarts a stalled step.
            StartCoroutine("startDownByStep" + startStep);
        }
        else if (startDown && startStep == 1 && DataList.Count > 0 && TotalLineCount == 10000)
        {
            // While the sentinel still holds, one queued row is taken per frame to look for the
            // header. This branch comes before the launch branch and covers every non-empty queue,
            // so parseData cannot start before a header has replaced 10000.
            string tmpStr = DataList.Dequeue();
            if (string.IsNullOrEmpty(tmpStr))
            {
                // An empty row is logged with the current counter value and dropped.
                Debug.LogError(CurrentLineCount);
            }
            else
            {
                // Any row taken here, header or not, is consumed; it is not put back in the queue
                // for parseData.
                JSONArray json = JSONArray.Parse(tmpStr);
                if (json[0].Str == "total")
                {
                    // The header's second element is the row count sent as text; it is doubled, so
                    // "total",500 gives 1000, and the launch branch below then fires once 500 rows
                    // are queued.
                    TotalLineCount = float.Parse(json[1].Str) * 2;

                    Debug.Log(TotalLineCount);
                }
            }
        }
        else if (!startParse && startDown && startStep == 1 && TotalLineCount == DataList.Count * 2)
        {
            // The queue now holds exactly half of TotalLineCount, which is the announced row
            // count. The watchdog is stopped because parsing, not the network, now drives
            // progress, and parseData is started once.
            Debug.Log(CurrentLineCount);
            CancelInvoke("CheckDownLoadDataState");

            startParse = true;
            StartCoroutine("parseData");
        }
    }
    
    /// <summary>
    /// Drains the queue that was present when it started, yields every 50 rows so frames keep
    /// running, and dispatches each row according to the current section name.
    /// </summary>
    IEnumerator parseData()
    {
        // Snapshots the size, so the loop runs a fixed number of times even if the queue changes
        // between yields.
        int data_count = DataList.Count;
        // Lowers the counter by one, once. Each non-empty row below adds one, so completion is
        // reached when the starting value minus one plus the number of non-empty rows equals
        // TotalLineCount, e.g. 501 - 1 + 500 = 1000.
        CurrentLineCount -= 1;
        int length_max = data_count;
        for (int i = 0; i < length_max; i++)
        {
            string tmpStr = DataList.Dequeue();
            if (string.IsNullOrEmpty(tmpStr))
            {
                // Empty rows are skipped without touching CurrentLineCount, so they do not count
                // toward completion.
                continue;
            }

            JSONArray json = JSONArray.Parse(tmpStr);

            // Hands control back to Unity at indices 0, 50, 100 and so on; yielding a plain object
            // resumes on the next frame, so a long table does not freeze the game. The index also
            // counts skipped empty rows.
            if (i % 50 == 0)
            {
                yield return json;
            }
            
            // A "cmd" row switches the section: the rows after it go to JsonDataParse plus this
            // name until the next "cmd" row. The "cmd" row itself still adds one to
            // CurrentLineCount below.
            if (json[0].Str == "cmd")
            {
                CMDStr = json[1].Str;
                _cmdStrCurrentLineCount = CurrentLineCount;
            }
            else
            {
                object[] o = new object[1] { json };
                // GetMethod with only a name finds public methods only, so every handler must stay
                // public. The name is case-sensitive: "cmd","Pet" reaches JsonDataParsePet, while
                // "pet" finds nothing. If several public overloads shared a name, GetMethod would
                // throw AmbiguousMatchException.
                MethodInfo doReflect = this.GetType().GetMethod("JsonDataParse" + CMDStr);
                // A section with no matching handler is passed over row by row, yet its rows still
                // count toward completion.
                if (doReflect != null)
                {
                    doReflect.Invoke(this, o);
                }
            }

            CurrentLineCount++;

            // Exact float equality works here because both values are whole numbers, far below the
            // range where a float stops holding integers exactly.
            if (CurrentLineCount == TotalLineCount)
            {
                CancelInvoke("CheckDownLoadDataState");
                // Finishing is delayed by a short Invoke, and the loop does not break, so any
                // remaining snapshot rows are still processed before or after the end routine
                // runs.
                Invoke("InitSystemDataEnd", 0.2f);
            }
        }
    }
    /// <summary>
    /// Called by Invoke once parsing reaches TotalLineCount. It lowers IsInitSystemData, runs
    /// SystemConfig's pet evolution tree and fight background setup on the filled tables, and sets
    /// startStep to -1 so no Update branch fires again.
    /// </summary>
    void InitSystemDataEnd()
    {
        UIClass.IsInitSystemData = false;
        //pet初始化
        SystemConfig.InitPetEvolutionTree();
        //初始化战斗背景
        SystemConfig.InitFightBGTable();
        startStep = -1;
    }

    // res 固定key 资源id + 多国key都为资源id
    public void JsonDataParseRes(JSONArray d)
    {
        // parseData reads element 0 of every row before it dispatches, so a null never arrives
        // from there; a null from any other caller empties the table instead of adding a row,
        // which is the pattern most handlers below follow.
        if (d == null)
        {
            SystemConfig.ResTable.Clear();
            return;
        }

        // The first row per resource id wins; a later row with the same id is dropped instead of
        // overwriting, which is why the tables are cleared before a bulk load. A row must carry at
        // least nine columns.
        if (!SystemConfig.ResTable.ContainsKey(d[0].Str))
        {
            SystemStruct.ResourceType res = new SystemStruct.ResourceType();
            res.ResID = d[0].Str;
            res.Name = d[1].Str;
            res.Type = d[2].Str;
            res.Star = d[3].Str;
            res.Price = d[4].Str;
            res.Icon = d[5].Str;
            res.Desc = d[6].Str;
            res.Dropdesc = d[7].Str;
            res.Order = d[8].Str;

            // JsonDataParsePet copies Name, Icon, Star and Price back out of this table, so
            // resource rows must come before pet rows in the stream for pets to receive them.
            SystemConfig.ResTable.Add(res.ResID, res);
        }
    }

    public void JsonDataParseUnion(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.GongHuiBasic.Clear();
            return;
        }
        // Keyed by the level string in column 0; a repeated level keeps its first row.
        if (!SystemConfig.GongHuiBasic.ContainsKey(d[0].Str))
        {
            SystemStruct.GongHuiBasic gonghuibasic = new SystemStruct.GongHuiBasic();

            gonghuibasic.Level = d[0].Str;
            gonghuibasic.UpgardExp = d[1].Str;
            gonghuibasic.MemberLimit = d[2].Str;
            gonghuibasic.material_1_rate = d[3].Str;
            gonghuibasic.material_2_rate = d[4].Str;
            gonghuibasic.material_3_rate = d[5].Str;

            SystemConfig.GongHuiBasic.Add(gonghuibasic.Level, gonghuibasic);
        }
    }

    public void JsonDataParseUnionbonus(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.GongHuiBouns.Clear();
            return;
        }
        // Also keyed by level, so only one bonus row per union level is kept and a second item for
        // the same level is dropped.
        if (!SystemConfig.GongHuiBouns.ContainsKey(d[0].Str))
        {
            SystemStruct.GongHuiBouns GongHuiBouns = new SystemStruct.GongHuiBouns();

            GongHuiBouns.level = d[0].Str;
            GongHuiBouns.ItemId = d[1].Str;
            GongHuiBouns.ItemAmount = d[2].Str;

            SystemConfig.GongHuiBouns.Add(GongHuiBouns.level, GongHuiBouns);
        }
    }
    
    public void JsonDataParseUniontec(JSONArray d)
    {
        if (d == null)
        {
            // The id list and the lookup table are cleared together so they stay in step.
            SystemConfig.GonghuiAllScienceId.Clear();
            SystemConfig.GongHuiScience.Clear();
            return;
        }
        // The id is added to GonghuiAllScienceId only when the table accepts the row, so the list
        // holds unique tech ids in arrival order.
        if (!SystemConfig.GongHuiScience.ContainsKey(d[0].Str))
        {
            SystemStruct.GongHuiScience GongHuiScience = new SystemStruct.GongHuiScience();

            GongHuiScience.tec_id = d[0].Str;
            GongHuiScience.tec_name = d[1].Str;
            GongHuiScience.tec_icon = d[2].Str;
            GongHuiScience.tec_des = d[3].Str;
            
            SystemConfig.GonghuiAllScienceId.Add(GongHuiScience.tec_id);

            SystemConfig.GongHuiScience.Add(GongHuiScience.tec_id, GongHuiScience);
        }

    }

    public void JsonDataParseUnionteclevel(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.GongHuiScienceLevel.Clear();
            return;
        }
        // Composite key of tech id and level joined by "+", e.g. tech "7" at level "3" gives
        // "7+3"; the Add below rebuilds the same string from the struct fields.
        if (!SystemConfig.GongHuiScienceLevel.ContainsKey(d[0].Str + "+" + d[1].Str))
        {
            SystemStruct.GongHuiScienceLevel GongHuiScienceLevel = new SystemStruct.GongHuiScienceLevel();

            GongHuiScienceLevel.tec_id = d[0].Str;
            GongHuiScienceLevel.tec_level = d[1].Str;
            GongHuiScienceLevel.tec_effect = d[2].Str;
            GongHuiScienceLevel.union_level_need = d[3].Str;
            GongHuiScienceLevel.upgrade_resume_type = d[4].Str;
            GongHuiScienceLevel.upgrade_resume_amount = d[5].Str;
            
            SystemConfig.GongHuiScienceLevel.Add(GongHuiScienceLevel.tec_id + "+" + GongHuiScienceLevel.tec_level, GongHuiScienceLevel);
        }

    }

    // compose 固定key frag_id
    public void JsonDataParseCompose(JSONArray json)
    {
        if (json == null)
        {
            SystemConfig.ComposeTable.Clear();
            return;
        }
        // Rows are stored under frag_id (d[1]); a repeated fragment is skipped.
        if (!SystemConfig.ComposeTable.ContainsKey(json[1].Str))
        {
            SystemStruct.Compose compose = new SystemStruct.Compose();
            compose.item_id = json[0].Str;
            compose.frag_id = json[1].Str;
            compose.frag_amount = json[2].Str;

            SystemConfig.ComposeTable.Add(compose.frag_id, compose);
        }
    }

    // part 固定key part_id
    public void JsonDataParsePart(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.RefitPartsTable.Clear();
            return;
        }
        // Keyed by part_id in column 0, first row winning; six columns are read.
        if (!SystemConfig.RefitPartsTable.ContainsKey(d[0].Str))
        {
            SystemStruct.RefitParts part = new SystemStruct.RefitParts();
            part.part_id = d[0].Str;
            part.part_type = d[1].Str;
            part.refit_target = d[2].Str;
            part.target_pet_id = d[3].Str;
            part.additional_property_id = d[4].Str;
            part.state_id = d[5].Str;

            SystemConfig.RefitPartsTable.Add(part.part_id, part);
        }
    }

    // pet 固定key pet_id
    public void JsonDataParsePet(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.PetTable.Clear();
            return;
        }
        // Keyed by pet_id in column 0. Columns 0 to 34 are read, so each pet row needs at least 35
        // entries.
        if (!SystemConfig.PetTable.ContainsKey(d[0].Str))
        {
            SystemStruct.Pet pet = new SystemStruct.Pet();
            pet.pet_id = d[0].Str;
            pet.added_level = d[1].Str;
            pet.leadership = d[2].Str;
            pet.max_level = d[3].Str;
            pet.exp_group_id = d[4].Str;
            pet.main_property = d[5].Str;
            pet.secondary_property = d[6].Str;
            pet.move_direction = d[7].Str;
            pet.speed_move_direction = d[8].Str;
            pet.is_flyer = d[9].Str;
            pet.main_skill = d[10].Str; 
            pet.passive_skill = d[11].Str; 
            pet.refit_position_num = d[12].Str; 
            pet.exp_value = d[13].Str; 
            pet.attack_times = d[14].Str; 
            pet.attack_factor_a = d[15].Str; 
            pet.attack_factor_b = d[16].Str; 
            pet.attack_factor_c = d[17].Str; 
            pet.hp_factor_a = d[18].Str; 
            pet.hp_factor_b = d[19].Str; 
            pet.hp_factor_c = d[20].Str; 
            pet.defense_factor_a = d[21].Str; 
            pet.defense_factor_b = d[22].Str; 
            pet.defense_factor_c = d[23].Str; 
            pet.crit_factor_a = d[24].Str; 
            pet.crit_factor_b = d[25].Str; 
            pet.crit_factor_c = d[26].Str; 
            pet.dodge_factor_a = d[27].Str; 
            pet.dodge_factor_b = d[28].Str; 
            pet.dodge_factor_c = d[29].Str; 
            pet.pet_model = d[30].Str; 
            pet.pet_type = d[31].Str; 
            pet.atk_add_limit = d[32].Str; 
            pet.hp_add_limit = d[33].Str; 
            pet.is_def = d[34].Str; 
            // Display name, icon, star and sell price come from the resource row with the same id;
            // if that row has not been parsed yet, these four fields stay unset for this pet.
            if (SystemConfig.ResTable.ContainsKey(pet.pet_id))
            {
                SystemStruct.ResourceType res = (SystemStruct.ResourceType)SystemConfig.ResTable[pet.pet_id];
                pet.pet_name = res.Name;
                pet.pet_icon = res.Icon;
                pet.pet_star = res.Star;
                pet.sell_price = res.Price;
            }

            SystemConfig.PetTable.Add(pet.pet_id, pet);
        }
    }

    // pet_exp 固定key exp_group_id + pet_level
    public void JsonDataParsePetexp(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.PetLevelExpTableList.Clear();
            return;
        }
        // The key joins group and level with "_", e.g. group "3" level "10" gives "3_10", and the
        // value stored is the raw text of column 2.
        if (!SystemConfig.PetLevelExpTableList.ContainsKey(d[0].Str + "_" + d[1].Str))
        {
            SystemConfig.PetLevelExpTableList.Add(d[0].Str + "_" + d[1].Str, d[2].Str);
        }
    }
    // pet_evolution 固定key pet_id
    public void JsonDataParsePetevo(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.PetEvolutionTable.Clear();
            return;
        }
        // Each pet id maps to a list of its evolutions that grows as rows arrive; the one-element
        // list is used only when the pet id is new.
        SystemStruct.PetEvolution evo = new SystemStruct.PetEvolution();
        evo.evolution_id = d[0].Str;
        evo.pet_id = d[1].Str;
        evo.target_pet_id = d[2].Str;
        evo.level_retain = d[3].Str;
        evo.coins_resume = d[4].Str;
        evo.type = d[5].Str;

        List<SystemStruct.PetEvolution> evolist = new List<SystemStruct.PetEvolution>();
        evolist.Add(evo);

        if (SystemConfig.PetEvolutionTable.ContainsKey(evo.pet_id))
        {
            // A repeated evolution is skipped only if List.Contains finds an equal item, so this
            // depends on how PetEvolution compares.
            if (!((List<SystemStruct.PetEvolution>)SystemConfig.PetEvolutionTable[evo.pet_id]).Contains(evo))
            {
                ((List<SystemStruct.PetEvolution>)SystemConfig.PetEvolutionTable[evo.pet_id]).Add(evo);
            }
        }
        else
        {
            SystemConfig.PetEvolutionTable.Add(evo.pet_id, evolist);
        }

    }

    // pet_evolution_materials 固定key evolution_id
    public void JsonDataParsePetmeterial(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.PetEvolutionMeterialTable.Clear();
            return;
        }
        if (!SystemConfig.PetEvolutionMeterialTable.ContainsKey(d[0].Str))
        {
            SystemStruct.PetEvolutionMeterial mat = new SystemStruct.PetEvolutionMeterial();
            mat.evolution_id = d[0].Str;
            mat.item_ids = new List<string>();
            // Column 1 is a nested JSON array of item ids, copied in order into a new list; the
            // first row per evolution id wins.
            foreach (JSONValue v in d[1].Array)
            {
                mat.item_ids.Add(v.Str);
            }
            SystemConfig.PetEvolutionMeterialTable.Add(mat.evolution_id, mat);
        }
    }

    // pet_evolution_tree 固定key pet_id + target_pet_id
    public void JsonDataParsePetevotree(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.PetEvolutionTreeList.Clear();
            return;
        }
        SystemStruct.PetEvolutionTree tree = new SystemStruct.PetEvolutionTree();
        tree.pet_id = d[0].Str;
        tree.target_pet_id = d[1].Str;
        // There is no key column; a tree link is added unless PetEvolutionTreeList.Contains
        // already finds an equal entry.
        if (!SystemConfig.PetEvolutionTreeList.Contains(tree))
        {
            SystemConfig.PetEvolutionTreeList.Add(tree);
        }
    }

    // skill 固定key skill_id
    public void JsonDataParseSkill(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.SkillTable.Clear();
            return;
        }
        // Keyed by skill_id in column 0, first row winning.
        if (!SystemConfig.SkillTable.ContainsKey(d[0].Str))
        {
            SystemStruct.SkillProperty skill = new SystemStruct.SkillProperty();
            skill.skill_id = d[0].Str;
            skill.skill_name = d[1].Str;
            skill.froze_time = d[2].Str;
            skill.effect_target = d[3].Str;
            skill.effect_area = d[4].Str;
            skill.effect_distance = d[5].Str;
            skill.effect_limit = d[6].Str;
            skill.launch_time = d[7].Str;
            skill.harm_property = d[8].Str;
            skill.harm_param = d[9].Str;
            skill.harm_factor_a = d[10].Str;
            skill.harm_factor_b = d[11].Str;
            skill.harm_factor_c = d[12].Str;
            skill.change_other_cur_hp = d[13].Str;
            skill.change_other_max_hp = d[14].Str;
            skill.skill_effect = d[15].Str;
            skill.effect_param_1 = d[16].Str;
            skill.effect_param_2 = d[17].Str;
            // Column 18 holds a nested array and is read separately below, so the plain columns
            // skip from 17 to 19.
            skill.state_hit_rate = d[19].Str;
            skill.skill_desc = d[20].Str;
            skill.skill_fx = d[21].Str;
            skill.skill_type = d[22].Str;
            skill.skill_character_hint = d[23].Str;
            // If column 18 is not an array, state_ids stays null instead of becoming an empty
            // list.
            if (d[18].Array != null)
            {
                skill.state_ids = new List<string>();
                foreach (JSONValue v in d[18].Array)
                {
                    skill.state_ids.Add(v.Str);
                }
            }
            SystemConfig.SkillTable.Add(skill.skill_id, skill);
        }
    }

    // state 固定key state_id
    public void JsonDataParseState(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.StateTable.Clear();
            return;
        }
        // Keyed by state_id in column 0, first row winning; columns 0 to 23 are read.
        if (!SystemConfig.StateTable.ContainsKey(d[0].Str))
        {
            SystemStruct.StateProperty state = new SystemStruct.StateProperty();
            state.state_id = d[0].Str;
            state.state_name = d[1].Str;
            state.state_effect = d[2].Str;
            state.state_icon = d[3].Str;
            state.state_group = d[4].Str;
            state.state_priority = d[5].Str;
            state.state_type = d[6].Str;
            state.state_duration = d[7].Str;
            state.time_gap = d[8].Str;
            state.disappear_type = d[9].Str;
            state.effect_target = d[10].Str;
            state.effect_result = d[11].Str;
            state.result_param = d[12].Str;
            state.no_harm_property = d[13].Str;
            state.not_harm_rate = d[14].Str;
            state.change_move_type = d[15].Str;
            state.additional_property_id = d[16].Str;
            state.event_trigger = d[17].Str;
            state.event_trigger_param = d[18].Str;
            state.is_halo = d[19].Str;
            state.halo_distance = d[20].Str;
            state.state_desc = d[21].Str;
            state.state_fx = d[22].Str;
            state.state_character_hint = d[23].Str;

            SystemConfig.StateTable.Add(state.state_id, state);
        }
    }

    // map 固定key map_id
    public void JsonDataParseMap(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.WorldTable.Clear();
            return;
        }
        // Keyed by map_id in column 0, first row winning; columns 0 to 12 are read.
        if (!SystemConfig.WorldTable.ContainsKey(d[0].Str))
        {
            SystemStruct.World world = new SystemStruct.World();
            world.map_id = d[0].Str;
            world.map_type = d[1].Str;
            world.map_name = d[2].Str;
            world.pre_map = d[3].Str;
            world.bonus_amount = d[4].Str;
            world.times_limit = d[5].Str;
            world.open_date = d[6].Str;
            world.open_time = d[7].Str;
            world.time_duration = d[8].Str;
            world.open_daily = d[9].Str;
            world.is_loop = d[10].Str;
            world.world_id = d[11].Str;
            world.world_name = d[12].Str;
            SystemConfig.WorldTable.Add(world.map_id, world);
        }
    }

    // map_star_bonus 不存在唯一属性
    public void JsonDataParseMapstarbonus(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.WorldBonus.Clear();
            return;
        }
        // There is no key column; a bonus row is added unless WorldBonus.Contains finds an equal
        // entry.
        SystemStruct.WorldBonus wb = new SystemStruct.WorldBonus();
        wb.bonus_1_star = d[0].Str;
        wb.bonus_1_item = d[1].Str;
        wb.bonus_1_amount = d[2].Str;

        if (!SystemConfig.WorldBonus.Contains(wb))
        {
            SystemConfig.WorldBonus.Add(wb);
        }
    }

    // stage 固定key stage_id + map_id
    public void JsonDataParseStage(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.StageList.Clear();
            SystemConfig.StageTable.Clear();
            return;
        }
        // A stage goes into two tables: StageList by stage id, first row winning, and StageTable
        // as a list per map id.
        SystemStruct.Stage stage = new SystemStruct.Stage();
        stage.stage_id = d[0].Str;
        stage.map_id = d[1].Str;
        stage.stage_name = d[2].Str;
        stage.invite_enable = d[3].Str;
        stage.stage_cate = d[4].Str;
        stage.pre_stage = d[5].Str;
        stage.energy = d[6].Str;
        stage.stage_areas = d[7].Str;
        stage.weather_effects = d[8].Str;
        stage.stage_desc = d[9].Str;
        stage.stage_order = d[10].Str;
        // Column 11 is optional: a row with at least 12 columns fills stage_rest, and a shorter
        // row leaves it unset.
        if (d.Length >= 12)
        {
            stage.stage_rest = d[11].Str;
        }
        List<SystemStruct.Stage> list = new List<SystemStruct.Stage>();
        list.Add(stage);

        if (!SystemConfig.StageList.ContainsKey(stage.stage_id))
        {
            SystemConfig.StageList.Add(stage.stage_id, stage);
        }

        if (SystemConfig.StageTable.ContainsKey(stage.map_id))
        {
            // A repeated stage is left out of its map's list only if List.Contains finds an equal
            // Stage.
            if (!((List<SystemStruct.Stage>)SystemConfig.StageTable[stage.map_id]).Contains(stage))
            {
                ((List<SystemStruct.Stage>)SystemConfig.StageTable[stage.map_id]).Add(stage);
            }
        }
        else
        {
            SystemConfig.StageTable.Add(stage.map_id, list);
        }

        
    }

    // stage_drop 固定key stage_id
    public void JsonDataParseStagedrop(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.StageDropTable.Clear();
            return;
        }
        // Drops are grouped by the stage id in column 0, and each stage keeps distinct resource
        // ids from column 1 in arrival order, because string Contains compares by value.
        string dropRes = d[1].Str;

        List<string> dropList = new List<string>();
        dropList.Add(dropRes);
        if (SystemConfig.StageDropTable.ContainsKey(d[0].Str))
        {
            if (!((List<string>)SystemConfig.StageDropTable[d[0].Str]).Contains(dropRes))
            {
                ((List<string>)SystemConfig.StageDropTable[d[0].Str]).Add(dropRes);
            }
        }
        else
        {
            SystemConfig.StageDropTable.Add(d[0].Str, dropList);
        }
    }

    // stage_star 固定key stage_id
    public void JsonDataParseStagestar(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.StageStarTable.Clear();
            return;
        }
        // Keyed by stage_id in column 0, first row winning; three star conditions of three columns
        // each follow.
        if (!SystemConfig.StageStarTable.ContainsKey(d[0].Str))
        {
            SystemStruct.StageStar star = new SystemStruct.StageStar();
            star.stage_id = d[0].Str;
            star.star_1_desc = d[1].Str;
            star.star_1_type = d[2].Str;
            star.star_1_param = d[3].Str;
            star.star_2_desc = d[4].Str;
            star.star_2_type = d[5].Str;
            star.star_2_param = d[6].Str;
            star.star_3_desc = d[7].Str;
            star.star_3_type = d[8].Str;
            star.star_3_param = d[9].Str;

            SystemConfig.StageStarTable.Add(star.stage_id, star);
        }
    }

    // property 固定key additional_property_id
    public void JsonDataParseProperty(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.AdditionalPropertyTable.Clear();
            return;
        }
        // Keyed by additional_property_id in column 0, first row winning.
        if (!SystemConfig.AdditionalPropertyTable.ContainsKey(d[0].Str))
        {
            SystemStruct.PropertyAddition property = new SystemStruct.PropertyAddition();
            property.additional_property_id = d[0].Str;
            property.additional_type = d[1].Str;
            property.param_1 = d[2].Str;
            property.param_value_1 = d[3].Str;

            SystemConfig.AdditionalPropertyTable.Add(property.additional_property_id, property);
        }
    }

    // event 固定key ID
    public void JsonDataParseEvent(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.SpecialEventTable.Clear();
            SystemConfig.SpecialEventKeys.Clear();
            return;
        }
        // SpecialEventKeys gets the id only when the table accepts the row, so the key list
        // mirrors the table's insertion order with no repeats.
        if (!SystemConfig.SpecialEventTable.ContainsKey(d[0].Str))
        {
            SystemStruct.SpecialEvent specialevent = new SystemStruct.SpecialEvent();
            specialevent.ID = d[0].Str;
            specialevent.Type = d[1].Str;
            specialevent.Property = d[2].Str;
            specialevent.Resource = d[3].Str;
            specialevent.Character_Hint = d[4].Str;

            SystemConfig.SpecialEventTable.Add(specialevent.ID, specialevent);
            SystemConfig.SpecialEventKeys.Add(specialevent.ID);
        }
    }

    // level_info 固定key Level
    public void JsonDataParseLevel(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.PlayerLevelTable.Clear();
            return;
        }
        // Keyed by the level string in column 0, first row winning.
        if (!SystemConfig.PlayerLevelTable.ContainsKey(d[0].Str))
        {
            SystemStruct.UserLevelProperty level = new SystemStruct.UserLevelProperty();
            level.Level = d[0].Str;
            level.MaxEnergy = d[1].Str;
            level.MaxLeadership = d[2].Str;
            level.UpgradeNeedExp = d[3].Str;

            SystemConfig.PlayerLevelTable.Add(level.Level, level);
        }
    }

    // monster_ai 固定key type 三个不同条件，"1"为默认
    public void JsonDataParseMonsterai(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.MonsterAI.Clear();
            return;
        }
        // Stores only the text of column 1 under the type in column 0, first row per type winning.
        if (!SystemConfig.MonsterAI.ContainsKey(d[0].Str))
        {
            SystemConfig.MonsterAI.Add(d[0].Str, d[1].Str);
        }
    }

    // monster_ai_event 固定key monster_ai_id
    public void JsonDataParseMonsterevent(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.MonsterAIEvent.Clear();
            return;
        }
        // Events are grouped into a list per monster AI id from column 0.
        SystemStruct.MonsterAIEvent aievent = new SystemStruct.MonsterAIEvent();
        aievent.monster_ai_id = d[0].Str;
        aievent.skill_event_type = d[1].Str;
        aievent.event_param = d[2].Str;
        aievent.event_rate = d[3].Str;
        aievent.event_times = d[4].Str;
        aievent.event_param_adt = d[5].Str;
        // A seventh column is optional; with only six, event_times_round keeps its default.
        if (d.Length > 6)
        {
            aievent.event_times_round = d[6].Str;
        }
        
        List<SystemStruct.MonsterAIEvent> list = new List<SystemStruct.MonsterAIEvent>();
        list.Add(aievent);

        if (SystemConfig.MonsterAIEvent.ContainsKey(aievent.monster_ai_id))
        {
            if (!((List<SystemStruct.MonsterAIEvent>)SystemConfig.MonsterAIEvent[aievent.monster_ai_id]).Contains(aievent))
            {
                ((List<SystemStruct.MonsterAIEvent>)SystemConfig.MonsterAIEvent[aievent.monster_ai_id]).Add(aievent);
            }
        }
        else
        {
            SystemConfig.MonsterAIEvent.Add(aievent.monster_ai_id, list);
        }
    }

    // monster_skill 固定key monster_id
    public void JsonDataParseMonsterskill(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.MonsterSkill.Clear();
            return;
        }
        // Skills are grouped by the monster id in column 0, and each list holds distinct skill ids
        // from column 1.
        List<string> skillList = new List<string>();
        skillList.Add(d[1].Str);
        if (SystemConfig.MonsterSkill.ContainsKey(d[0].Str))
        {
            if (!((List<string>)SystemConfig.MonsterSkill[d[0].Str]).Contains(d[1].Str))
            {
                ((List<string>)SystemConfig.MonsterSkill[d[0].Str]).Add(d[1].Str);
            }
        }
        else
        {
            SystemConfig.MonsterSkill.Add(d[0].Str, skillList);
        }
    }

    // weather 固定key weather_id
    public void JsonDataParseWeather(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.WeatherTable.Clear();
            SystemConfig.WeatherKeys.Clear();
            return;
        }
        // Keyed by weather_id; WeatherKeys is appended only when the table accepts the row,
        // keeping both in step.
        if (!SystemConfig.WeatherTable.ContainsKey(d[0].Str))
        {
            SystemStruct.Weather weather = new SystemStruct.Weather();
            weather.weather_id = d[0].Str;
            weather.weather_effect_type = d[1].Str;
            weather.weather_param = d[2].Str;

            SystemConfig.WeatherTable.Add(weather.weather_id, weather);
            SystemConfig.WeatherKeys.Add(weather.weather_id);
        }
    }
    public void JsonDataParseBosschallenge(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.BossTianzhan.Clear();
            return;
        }
        SystemStruct.BossTiaozhan boss = new SystemStruct.BossTiaozhan();
        boss.Id = d[0].Str;
        boss.stageid = d[1].Str;
        boss.StageDes = d[2].Str;
        boss.Unlock_Type = d[3].Str;
        boss.Unlick_param = d[4].Str;
        boss.BossName = d[5].Str;
        boss.BossModelId = d[6].Str;
        boss.BossIcon = d[7].Str;
        // There is no key column; a boss entry is added unless BossTianzhan.Contains finds an
        // equal entry.
        if (!SystemConfig.BossTianzhan.Contains(boss))
        {
            SystemConfig.BossTianzhan.Add(boss);
        }
    }

   
    // shop 不存在唯一属性
    public void JsonDataParseShop(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.RechargeList.Clear();
            return;
        }
        SystemStruct.Recharge recharge = new SystemStruct.Recharge();
        recharge.product_id = d[0].Str;
        recharge.product_name = d[1].Str;
        recharge.product_desc = d[2].Str;
        recharge.item_id = d[3].Str;
        recharge.item_amount = d[4].Str;
        recharge.item_price = d[5].Str;
        recharge.amount_limit = d[6].Str;
        recharge.recommend_state = d[7].Str;
        recharge.icon = d[8].Str;

        // There is no key column; a product row is added unless RechargeList.Contains finds an
        // equal entry.
        if (!SystemConfig.RechargeList.Contains(recharge))
        {
            SystemConfig.RechargeList.Add(recharge);
        }
    }

    // config_initpet 不存在唯一属性,初始化第一个宠物
    public void JsonDataParseConfiginitpet(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.SelectCaptainList.Clear();
            return;
        }
        // Keeps only columns 0, 1 and 8 of the row, in that order, as a three-element array.
        string[] captain = new string[3];
        captain[0] = d[0].Str;
        captain[1] = d[1].Str;
        captain[2] = d[8].Str;
        if (!SystemConfig.SelectCaptainList.Contains(captain))
        {
            SystemConfig.SelectCaptainList.Add(captain);
        }
    }

    //gooodsprice
    public void JsonDataParseConfiggoodsprice(JSONArray d)
    {
        // Each call overwrites the one ChargesInfo record, so only the last goods-price row in the
        // stream takes effect.
        SystemConfig.ChargesInfo.BagExpansion = d[0].Str;
        SystemConfig.ChargesInfo.Energy = d[1].Str;
        SystemConfig.ChargesInfo.Qiandao = d[2].Str;
        // A fresh list replaces the previous refresh costs; int.Parse throws FormatException on
        // any entry that is not an integer string, and that exception, wrapped by the reflective
        // call, ends parseData.
        SystemConfig.ChargesInfo.BlackShopRefresh = new List<int>();
        foreach (JSONValue v in d[3].Array)
        {
            SystemConfig.ChargesInfo.BlackShopRefresh.Add(int.Parse(v.Str));
        }
        SystemConfig.ChargesInfo.PveClearCD = d[4].Str;
        SystemConfig.ChargesInfo.PveBuyTimes = d[5].Str;
        SystemConfig.ChargesInfo.LotteryOnce1 = d[7].Str;
        SystemConfig.ChargesInfo.LotteryTen1 = d[8].Str;
        SystemConfig.ChargesInfo.LotteryOnce2 = d[9].Str;
        SystemConfig.ChargesInfo.LotteryTen2 = d[10].Str;
        SystemConfig.ChargesInfo.ActivityOpen = d[11].Str;
    }

    //configparams
    public void JsonDataParseConfigparams(JSONArray d)
    {
        // Every column read here goes through int.Parse, so it must be an integer string; each
        // call overwrites ConfigInfo, so the last params row wins.
        SystemConfig.ConfigInfo.init_coins = int.Parse(d[0].Str);
        SystemConfig.ConfigInfo.init_diamond = int.Parse(d[1].Str);
        SystemConfig.ConfigInfo.bag_space = int.Parse(d[2].Str);
        SystemConfig.ConfigInfo.buy_bag_space_onece_add = int.Parse(d[3].Str);
        SystemConfig.ConfigInfo.energy_auto_add_times = int.Parse(d[4].Str);
        SystemConfig.ConfigInfo.OpenWarshipLevel = int.Parse(d[10].Str);
        SystemConfig.ConfigInfo.daily_rand_task_times = int.Parse(d[13].Str);
        SystemConfig.ConfigInfo.daily_boss_challenge_times = int.Parse(d[14].Str);
        
        // The channel id is stored before OpenUmeng runs, so that call can see the value from this
        // row.
        BasicConfig.UmengChannelId = d[9].Str;
        MusicController.Instance.OpenUmeng();
    }

    //mayget
    public void JsonDataParseMayget(JSONArray json)
    {
        // The lottery table is cleared on every call, so only the last mayget row survives;
        // without the clear, the Add calls below would throw on a second row, because the keys
        // repeat.
        SystemConfig.LotteryGetList.Clear();
        List<string> Lotte1 = new List<string>();
        foreach (JSONValue v in json[0].Array)
        {
            Lotte1.Add(v.Str);
        }
        List<string> Lotte2 = new List<string>();
        foreach (JSONValue v in json[1].Array)
        {
            Lotte2.Add(v.Str);
        }
        List<string> Lotte3 = new List<string>();
        foreach (JSONValue v in json[2].Array)
        {
            Lotte3.Add(v.Str);
        }
        // Keys and arrays do not line up one to one: key "1" gets the second array, key "2" the
        // first and key "3" the third.
        SystemConfig.LotteryGetList.Add("1", Lotte2);
        SystemConfig.LotteryGetList.Add("2", Lotte1);
        SystemConfig.LotteryGetList.Add("3", Lotte3);
    }

    //config_vip 不存在唯一属性
    public void JsonDataParseConfigvip(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.VipTable.Clear();
            return;
        }
        
        // Rows are numbered by arrival: the first gets key 0 and VIPLevel "0", the next 1 and "1",
        // and so on, so a row's position in the stream sets its VIP level.
        if (!SystemConfig.VipTable.ContainsKey(SystemConfig.VipTable.Count))
        {
            SystemStruct.VIP vip = new SystemStruct.VIP();
            vip.buy_arena_times = d[0].Str;
            vip.buy_coin_times = d[1].Str;
            vip.buy_energy_times = d[2].Str;
            vip.stage_raids_times = d[3].Str;
            vip.stage_exp_get_addition = d[4].Str;
            vip.stage_coin_get_addition = d[5].Str;
            vip.black_market_level = d[6].Str;
            vip.warship_number = d[7].Str;
            vip.pet_level_up_exp_addition = d[8].Str;
            vip.rmb_cost = d[9].Str;
            vip.black_refresh_times = d[10].Str;
            vip.vip_award_tools = d[11].Str;
            vip.free_lottery_tickets = d[12].Str;
            vip.VIPLevel = SystemConfig.VipTable.Count.ToString();

            SystemConfig.VipTable.Add(SystemConfig.VipTable.Count, vip);
        }
    }

    // config_pvp 不存在唯一属性
    public void JsonDataParseConfigpvp(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.PvpTable.Clear();
            return;
        }
        SystemStruct.PvpLevel pvp = new SystemStruct.PvpLevel();
        pvp.level = d[0].Str;
        pvp.name = d[1].Str;
        pvp.limit = d[2].Str;

        // There is no key column; a level row is added unless PvpTable.Contains finds an equal
        // entry.
        if (!SystemConfig.PvpTable.Contains(pvp))
        {
            SystemConfig.PvpTable.Add(pvp);
        }
    }
    //config_unlock
    public void JsonDataParseConfigunlock(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.UnlockPosPriceList.Clear();
            return;
        }

        // Each of the three integers is added unless it is already present, so a row of 100, 100,
        // 200 contributes 100 and 200, and the list keeps first-appearance order.
        if (!SystemConfig.UnlockPosPriceList.Contains(int.Parse(d[0].Str)))
            SystemConfig.UnlockPosPriceList.Add(int.Parse(d[0].Str));
        if (!SystemConfig.UnlockPosPriceList.Contains(int.Parse(d[1].Str)))
            SystemConfig.UnlockPosPriceList.Add(int.Parse(d[1].Str));
        if (!SystemConfig.UnlockPosPriceList.Contains(int.Parse(d[2].Str)))
            SystemConfig.UnlockPosPriceList.Add(int.Parse(d[2].Str));

    }
    // warship 固定key warship_id
    public void JsonDataParseWarship(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.WarshipList.Clear();
            return;
        }
        SystemStruct.Warship warship = new SystemStruct.Warship();
        warship.warship_id = d[0].Str;
        warship.warship_name = d[1].Str;
        warship.warship_desc = d[2].Str;
        warship.warship_res = d[3].Str;
        warship.open_vip_level = d[4].Str;
        warship.state_1_id = d[5].Str;
        warship.state_1_unlock_item = d[6].Str;
        warship.state_1_unlock_amount = d[7].Str;
        warship.state_2_id = d[8].Str;
        warship.state_2_unlock_item = d[9].Str;
        warship.state_2_unlock_amount = d[10].Str;
        warship.part_1_type = d[11].Str;
        warship.part_1_unlock_item = d[12].Str;
        warship.part_1_unlock_amount = d[13].Str;
        warship.part_2_type = d[14].Str;
        warship.part_2_unlock_item = d[15].Str;
        warship.part_2_unlock_amount = d[16].Str;
        warship.part_3_type = d[17].Str;
        warship.part_3_unlock_item = d[18].Str;
        warship.part_3_unlock_amount = d[19].Str;
        warship.part_4_type = d[20].Str;
        warship.part_4_unlock_item = d[21].Str;
        warship.part_4_unlock_amount = d[22].Str;
        warship.part_5_type = d[23].Str;
        warship.part_5_unlock_item = d[24].Str;
        warship.part_5_unlock_amount = d[25].Str;

        // There is no key column; columns 0 to 25 fill the warship, which is added unless
        // WarshipList.Contains finds an equal entry.
        if (!SystemConfig.WarshipList.Contains(warship))
        {
            SystemConfig.WarshipList.Add(warship);
        }
    }

    // treasure 固定key box_id
    public void JsonDataParseTreasure(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.BoxTable.Clear();
            return;
        }
        // Keyed by box_id in column 0, first row winning.
        if (!SystemConfig.BoxTable.ContainsKey(d[0].Str))
        {
            SystemStruct.Box box = new SystemStruct.Box();
            box.box_id = d[0].Str;
            box.key_id = d[1].Str;
            box.key_amount = d[2].Str;

            SystemConfig.BoxTable.Add(box.box_id, box);
        }
    }

    // pet_fate 不存在唯一属性
    public void JsonDataParsePetfate(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.allPetFriends.Clear();
            return;
        }
        // Rows are appended as they come, with no key check; column 8 is an optional nested array
        // of state ids that leaves state_id null when it is not an array.
        SystemStruct.PetFriend Boss = new SystemStruct.PetFriend();
        Boss.fate_id = d[0].Str;
        Boss.fate_name = d[1].Str;
        Boss.fate_type = d[2].Str;
        Boss.fate_des = d[3].Str;
        Boss.fate_fri1 = d[4].Str;
        Boss.fate_fri2 = d[5].Str;
        Boss.fate_fri3 = d[6].Str;
        Boss.fate_fri4 = d[7].Str;
        if (d[8].Array != null)
        {
            Boss.state_id = new List<string>();
            foreach (JSONValue v in d[8].Array)
            {
                Boss.state_id.Add(v.Str);
            }
        }

        SystemConfig.allPetFriends.Add(Boss);
    }

    // res_origin 固定key res_id
    public void JsonDataParseResorigin(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.ResOriginTable.Clear();
            return;
        }
        // Column 1 is a nested array of origin strings, stored as a list under the resource id,
        // first row per id winning.
        if (!SystemConfig.ResOriginTable.ContainsKey(d[0].Str))
        {
            List<string> list = new List<string>();
            foreach (JSONValue v in d[1].Array)
            {
                list.Add(v.Str);
            }
            SystemConfig.ResOriginTable.Add(d[0].Str, list);
        }
    }

    // pet_decompose 不存在唯一属性
    public void JsonDataParsePetdecompose(JSONArray d)
    {
        if (d == null)
        {
            SystemConfig.CanChaiJiePetLIst.Clear();
            return;
        }
        // Iterates over the row itself: each element is a pet id to add, so one row can carry any
        // number of ids.
        foreach (JSONValue v in d)
        {
            SystemConfig.CanChaiJiePetLIst.Add(v.Str);
        }
    }

    // CheckSystemDataVersion
    public IEnumerator CheckSystemDataVersion()
    {
        // The client's version is sent as a fixed string, and the same literal is compared with
        // the server's answer below.
        string postString = "ver=a0.6.0";
        string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/vercheck", postString, false);
        string requestString = string.Empty;
        // The delegate is the only writer of requestString, so it stays empty if the web call
        // never reports back.
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
            requestString = value;
        }, httpString[1], true));
        Debua.TORVEFEN(requestString);
        // WebReturnDelegateString is given this component and the coroutine name. An empty or null
        // result ends the check without setting the step fields, so Update's stage branches stay
        // idle.
        string request = HttpClass.WebReturnDelegateString(requestString,this, "CheckSystemDataVersion");
        if (string.IsNullOrEmpty(request))
        {
            yield break;
            
        }
        // The reply is a JSON array: element 0 is the data version as an integer string, element 1
        // the server version string and element 2 a nested array.
        JSONArray json = JSONArray.Parse(request);
        int SystemDataVersion = int.Parse(json[0].Str);
        string SystemServerVersion = json[1].Str;
        JSONArray res_ver = json[2].Array;

        // A reply longer than three elements carries optional domains at indices 5 and 6; each
        // non-empty one has its backslashes removed before it is stored, so an escaped "\/"
        // becomes "/".
        if (json.Length > 3)
        {
            Debug.LogError("Now Change ANDROID");
            //第二个线路暂时用来检查的
            if (!string.IsNullOrEmpty(json[5].Str))
            {
                string LoadDown1 = json[5].Str;
                LoadDown1 = LoadDown1.Replace("\\", string.Empty);
                BasicConfig.ResVersionDomain1 = LoadDown1;
            }
            //第三个线路暂时用来下载
            if (!string.IsNullOrEmpty(json[6].Str))
            {
                string LoadDown2 = json[6].Str;
                LoadDown2 = LoadDown2.Replace("\\", string.Empty);
                BasicConfig.ResVersionDomain2 = LoadDown2;
            }
            
            
        }
        
        Debug.Log(res_ver.ToString());
        // Set before the version branch; the older-server path below turns it off again.
        UIClass.IsNeedShowCode = true;

        // Versions that differ are compared by dropping the first character, splitting on dots and
        // joining the parts into one integer, e.g. server "a0.7.0" gives 70 and the client gives
        // 60.
        if (SystemServerVersion != "a0.6.0")
        {
            //执行到此等待更新版本
            string[] _verArr1 = SystemServerVersion.Substring(1, SystemServerVersion.Length - 1).Split('.');
            string[] _verArr2 = "a0.6.0".Substring(1, "a0.6.0".Length - 1).Split('.');
            string _ver1 = string.Empty;
            string _ver2 = string.Empty;
            for (int i = 0; i < _verArr1.Length; i++)
            {
                _ver1 += _verArr1[i];
                // A part that the client's version lacks counts as 0.
                _ver2 += i < _verArr2.Length ? _verArr2[i] : "0";
            }
            Debug.Log(int.Parse(_ver1) + " <<<>>> " + int.Parse(_ver2));
            // A newer server shows the one-button alert and stops here without setting the step
            // fields; a numerically equal or older one, e.g. "a0.5.9" giving 59 against 60, goes
            // to the else branch.
            if (int.Parse(_ver1) > int.Parse(_ver2))
            {
				AlertController.ErrorBtn(ChineseConfig.AlertOneBtn[UIClass.LanguangType][14], MusicController.Instance.cancelLoginAlertCancel);
                yield break;
            }
            else
            {
                UIClass.IsNeedShowCode = false;
                // The else branch points the API at a fixed server entry with sid "9999" and name
                // "S9999", built from BasicConfig.TestGameDomain.
                SystemStruct.ServerList sl = new SystemStruct.ServerList();
                sl.Host = BasicConfig.TestGameDomain;
                sl.Sid = "9999";
                sl.Name = "S9999";
                BasicConfig.InitAPIServer(sl);
            }
        }

        
        // The stored version is reset to 0 just before it is read, so the comparison below is true
        // for any server data version other than 0.
        PlayerPrefs.SetInt("SystemDataVersion", 0);
        
        if (SystemDataVersion != PlayerPrefs.GetInt("SystemDataVersion", 0) )
        {
            needDownSystemData = true;
        }

        if (needDownSystemData)
        {
            // The server's data version is then stored in place of the 0.
            PlayerPrefs.SetInt("SystemDataVersion", SystemDataVersion);
        }
        // These three assignments hand control to Update: with startStep 0 and startDownStep 1, it
        // starts the music download on its next frame.
        startStep = 0;
        startDownStep = 1;
        startDown = false;
    }

    /// <summary>
    /// Empties every table that a JsonDataParse handler fills; ChargesInfo, ConfigInfo and
    /// ServerList are left alone.
    /// </summary>
    void ClearSystemTabel()
    {
        SystemConfig.ResTable.Clear();
        SystemConfig.ComposeTable.Clear();
        SystemConfig.RefitPartsTable.Clear();
        SystemConfig.PetTable.Clear();
        SystemConfig.PetLevelExpTableList.Clear();
        SystemConfig.PetEvolutionTable.Clear();
        SystemConfig.PetEvolutionMeterialTable.Clear();
        SystemConfig.PetEvolutionTreeList.Clear();
        SystemConfig.SkillTable.Clear();
        SystemConfig.StateTable.Clear();
        SystemConfig.WorldTable.Clear();
        SystemConfig.WorldBonus.Clear();
        SystemConfig.StageTable.Clear();
        SystemConfig.StageList.Clear();
        SystemConfig.StageDropTable.Clear();
        SystemConfig.StageStarTable.Clear();
        SystemConfig.AdditionalPropertyTable.Clear();
        SystemConfig.SpecialEventTable.Clear();
        SystemConfig.SpecialEventKeys.Clear();
        SystemConfig.PlayerLevelTable.Clear();
        SystemConfig.MonsterAI.Clear();
        SystemConfig.MonsterAIEvent.Clear();
        SystemConfig.MonsterSkill.Clear();
        SystemConfig.WeatherTable.Clear();
        SystemConfig.WeatherKeys.Clear();
        SystemConfig.RechargeList.Clear();
        SystemConfig.SelectCaptainList.Clear();
        SystemConfig.VipTable.Clear();
        SystemConfig.PvpTable.Clear();
        SystemConfig.UnlockPosPriceList.Clear();
        SystemConfig.WarshipList.Clear();
        SystemConfig.BoxTable.Clear();
        SystemConfig.ResOriginTable.Clear();
        SystemConfig.CanChaiJiePetLIst.Clear();
        SystemConfig.LotteryGetList.Clear();
        SystemConfig.BossTianzhan.Clear();

        SystemConfig.allPetFriends.Clear();

        SystemConfig.GongHuiBasic.Clear();
        SystemConfig.GongHuiBouns.Clear();
        SystemConfig.GongHuiScience.Clear();
        SystemConfig.GonghuiAllScienceId.Clear();
        SystemConfig.GongHuiScienceLevel.Clear();
    }

    /// <summary>
    /// Stage 0 helpers: each forwards to the NetworkResources singleton, and Update calls the one
    /// that matches startDownStep.
    /// </summary>
    public void startDownByStep0_1()
    {
        NetworkResources.GetInstance().startDownloadMusic();
    }
    public void startDownByStep0_2()
    {
        NetworkResources.GetInstance().startDownloadModelRes();
    }
    public void startDownByStep0_3()
    {
        NetworkResources.GetInstance().startDownloaUI();
    }
    public void startDownByStep0_4()
    {
        NetworkResources.GetInstance().startDownloaScene();
    }

    /// <summary>
    /// Raises the watchdog flag, then posts the current section name to the sysdata endpoint;
    /// parsing is left to Update and parseData, which work from DataList.
    /// </summary>
    IEnumerator startDownByStep1()
    {
        // Raising this flag arms the watchdog's stall check and keeps it from cancelling itself.
        UIClass.IsInitSystemData = true;
        string request = string.Empty;

        // On the first run CMDStr is still empty, so the parameter is sent without a value.
        string postString = "sys_data_act=" + CMDStr;
        string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/sysdata", postString, false);
        string requestString = string.Empty;
        // The extra callback hands back the RequestState so the watchdog can abort this request;
        // the fourth argument is false here, while the other calls in this class pass true.
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
            requestString = value;
        }, httpString[1], false, delegate(RequestState value) {
            webState = value;
        }));

        yield break;
    }

    /// <summary>
    /// Loads the compose table on its own: it downloads the table when needDownSystemData is set
    /// and caches the reply in PlayerPrefs, otherwise it reads the cached copy, then refills
    /// ComposeTable and moves startStep to 3.
    /// </summary>
    IEnumerator startDownByStep2()
    {
        string request = string.Empty;
        // needDownSystemData comes from the version check; when it is false, the reply is taken
        // from the PlayerPrefs copy saved by an earlier download.
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/compose", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1],true));
            Debua.TORVEFEN(requestString);
            // The PlayerPrefs key is built from startStep, so it matches this coroutine's number
            // only while startStep equals it.
            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            // The literal text "null" is not cached, so an earlier good copy stays in PlayerPrefs.
            if (request != "null")
            {
                PlayerPrefs.SetString("startDownByStep" + startStep, request);
            }
        }
        else
        {
            // With no cached copy, GetString returns the null default, and the check below then
            // skips parsing and leaves ComposeTable empty.
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
        
        // Cleared before parsing, so a missing cache leaves the table empty rather than stale.
        SystemConfig.ComposeTable.Clear();

        if (request != null)
        {
            JSONArray json = JSONArray.Parse(request);
            foreach (JSONValue val in json)
            {
                // Each element is serialised again and parsed as its own array of item id,
                // fragment id and amount.
                JSONArray d = JSONArray.Parse(val.ToString());

                SystemStruct.Compose compose = new SystemStruct.Compose();
                compose.item_id = d[0].Str;
                compose.frag_id = d[1].Str;
                compose.frag_amount = d[2].Str;

                // A repeated frag_id is skipped, as the bulk handler does.
                if (!SystemConfig.ComposeTable.ContainsKey(compose.frag_id))
                    SystemConfig.ComposeTable.Add(compose.frag_id, compose);
            }
        }

        // Update reacts only to startStep 0 and 1, so this and the later step values are acted on
        // by code that starts "startDownByStep" plus startStep, such as the watchdog restart.
        startStep = 3;
        startDown = false;
    }
    /// <summary>
    /// Same download-or-cache pattern as step 2 for refit parts; afterwards startStep becomes 4.
    /// </summary>
    IEnumerator startDownByStep3()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/part", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);
            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            if (request != "null")
            {
                PlayerPrefs.SetString("startDownByStep" + startStep, request);
            }
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
        
        // Cleared before parsing, so a missing cache leaves the table empty.
        SystemConfig.RefitPartsTable.Clear();

        if (request != null)
        {
            JSONArray json = JSONArray.Parse(request);
            foreach (JSONValue val in json)
            {
                JSONArray d = JSONArray.Parse(val.ToString());
                
                SystemStruct.RefitParts part = new SystemStruct.RefitParts();
                part.part_id = d[0].Str;
                part.part_type = d[1].Str;
                part.refit_target = d[2].Str;
                part.target_pet_id = d[3].Str;
                part.additional_property_id = d[4].Str;
                part.state_id = d[5].Str;

                // Add is called with no key check, so each part_id must be unique in the reply; a
                // repeat throws ArgumentException and ends the coroutine before startStep
                // advances.
                SystemConfig.RefitPartsTable.Add(part.part_id, part);
            }
        }

        startStep = 4;
        startDown = false;
    }
    /// <summary>
    /// Loads the pet group from one reply, a JSON object whose list, exp, evo, meterial, evo_tree
    /// and decompose arrays each refill one table; it then builds the evolution tree and moves
    /// startStep to 5.
    /// </summary>
    IEnumerator startDownByStep4()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/pet", postString, false);
            string requestString =string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);
            request = HttpClass.WebReturnDelegateString(requestString,this,"startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            if (request != "null")
            {
                PlayerPrefs.SetString("startDownByStep" + startStep, request);
            }
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
       
        JSONObject json = JSONObject.Parse(request);
        // A section is processed only if its key exists and is not JSON null; a skipped section
        // keeps what its table held before, because each Clear sits inside its check.
        if (json.ContainsKey("list") && json["list"] != null && json["list"].ToString() != "null")
        {
            Debua.TORVEFEN(json["list"].ToString());
            SystemConfig.PetTable.Clear();
            foreach (JSONValue val in json["list"].Array)
            {
                SystemStruct.Pet pet = new SystemStruct.Pet();

                JSONArray d = JSONArray.Parse(val.ToString());

                pet.pet_id = d[0].Str;
                pet.added_level = d[1].Str;
                pet.leadership = d[2].Str;
                pet.max_level = d[3].Str;
                pet.exp_group_id = d[4].Str;
                pet.main_property = d[5].Str;
                pet.secondary_property = d[6].Str;
                pet.move_direction = d[7].Str;
                pet.speed_move_direction = d[8].Str;
                pet.is_flyer = d[9].Str;
                pet.main_skill = d[10].Str; 
                pet.passive_skill = d[11].Str; 
                pet.refit_position_num = d[12].Str; 
                pet.exp_value = d[13].Str; 
                pet.attack_times = d[14].Str; 
                pet.attack_factor_a = d[15].Str; 
                pet.attack_factor_b = d[16].Str; 
                pet.attack_factor_c = d[17].Str; 
                pet.hp_factor_a = d[18].Str; 
                pet.hp_factor_b = d[19].Str; 
                pet.hp_factor_c = d[20].Str; 
                pet.defense_factor_a = d[21].Str; 
                pet.defense_factor_b = d[22].Str; 
                pet.defense_factor_c = d[23].Str; 
                pet.crit_factor_a = d[24].Str; 
                pet.crit_factor_b = d[25].Str; 
                pet.crit_factor_c = d[26].Str; 
                pet.dodge_factor_a = d[27].Str; 
                pet.dodge_factor_b = d[28].Str; 
                pet.dodge_factor_c = d[29].Str; 
                pet.pet_model = d[30].Str; 
                pet.pet_type = d[31].Str; 
                pet.atk_add_limit = d[32].Str; 
                pet.hp_add_limit = d[33].Str; 
                
                Debug.Log(pet.pet_id);
                // The resource row is looked up with no ContainsKey guard, so ResTable must
                // already hold every pet id in the list for this cast and the reads below to
                // succeed.
                SystemStruct.ResourceType res = (SystemStruct.ResourceType)SystemConfig.ResTable[pet.pet_id];

                pet.pet_name = res.Name;
                pet.pet_icon = res.Icon;
                pet.pet_star = res.Star;
                pet.sell_price = res.Price;

                SystemConfig.PetTable.Add(pet.pet_id, pet);

                
            }
            
        }

        if (json.ContainsKey("exp") && json["exp"] != null && json["exp"].ToString() != "null")
        {
            Debua.TORVEFEN(json["exp"].ToString());
            SystemConfig.PetLevelExpTableList.Clear();
            foreach (JSONValue val in json["exp"].Array)
            {
                SystemStruct.PetLevelExp exp = new SystemStruct.PetLevelExp();

                JSONArray d = JSONArray.Parse(val.ToString());

                exp.exp_group_id = d[0].Str;
                exp.pet_level = d[1].Str;
                exp.upgrade_need_exp = d[2].Str;

                // Uses the same group_level key as the bulk handler, e.g. "3_10"; the value is the
                // upgrade experience string.
                SystemConfig.PetLevelExpTableList.Add(exp.exp_group_id + "_" + exp.pet_level, exp.upgrade_need_exp);

            }
        }
        if (json.ContainsKey("evo") && json["evo"] != null && json["evo"].ToString() != "null")
        {
            Debua.TORVEFEN("evolution : " + json["evo"].ToString());
            SystemConfig.PetEvolutionTable.Clear();
            foreach (JSONValue val in json["evo"].Array)
            {
                SystemStruct.PetEvolution evo = new SystemStruct.PetEvolution();

                JSONArray d = JSONArray.Parse(val.ToString());

                evo.evolution_id = d[0].Str;
                evo.pet_id = d[1].Str;
                evo.target_pet_id = d[2].Str;
                evo.level_retain = d[3].Str;
                evo.coins_resume = d[4].Str;
                evo.type = d[5].Str;

                List<SystemStruct.PetEvolution> evolist = new List<SystemStruct.PetEvolution>();
                evolist.Add(evo);

                // Evolutions are grouped by pet id, with every row appended, repeats included.
                if (SystemConfig.PetEvolutionTable.ContainsKey(evo.pet_id))
                {
                    (SystemConfig.PetEvolutionTable[evo.pet_id] as List<SystemStruct.PetEvolution>).Add(evo);                    
                }
                else
                {
                    SystemConfig.PetEvolutionTable.Add(evo.pet_id, evolist);
                }
                
            }
        }

        if (json.ContainsKey("meterial") && json["meterial"] != null && json["meterial"].ToString() != "null")
        {
            Debua.TORVEFEN(json["meterial"].ToString());
            SystemConfig.PetEvolutionMeterialTable.Clear();
            foreach (JSONValue val in json["meterial"].Array)
            {
                SystemStruct.PetEvolutionMeterial mat = new SystemStruct.PetEvolutionMeterial();

                // Material rows here are objects with "id" and "items" keys, not positional arrays
                // as in the bulk handler.
                JSONObject d = JSONObject.Parse(val.ToString());

                mat.evolution_id = d["id"].Str;
                mat.item_ids = new List<string>();
                foreach(JSONValue v in d["items"].Array)
			    {  
                    mat.item_ids.Add(v.Str);
			    }
                SystemConfig.PetEvolutionMeterialTable.Add(mat.evolution_id, mat);

            }
        }
        // Tree links are appended in reply order with no duplicate check.
        if (json.ContainsKey("evo_tree") && json["evo_tree"] != null && json["evo_tree"].ToString() != "null")
        {
            Debua.TORVEFEN(json["evo_tree"].ToString());
            SystemConfig.PetEvolutionTreeList.Clear();
            foreach (JSONValue val in json["evo_tree"].Array)
            {
                SystemStruct.PetEvolutionTree tree = new SystemStruct.PetEvolutionTree();

                JSONArray d = JSONArray.Parse(val.ToString());

                tree.pet_id = d[0].Str;
                tree.target_pet_id = d[1].Str;
                SystemConfig.PetEvolutionTreeList.Add(tree);
            }
        }
        if (json.ContainsKey("decompose") && json["decompose"] != null && json["decompose"].ToString() != "null")
        {
            Debua.TORVEFEN(json["decompose"].ToString());
            SystemConfig.CanChaiJiePetLIst.Clear();
            foreach (JSONValue val in json["decompose"].Array)
            {
                SystemConfig.CanChaiJiePetLIst.Add(val.Str);
            }
        }

        //pet初始化
        SystemConfig.InitPetEvolutionTree();
        json = null;

        // Moves on to the skill step.
        startStep = 5;
        startDown = false;
    }
    /// <summary>
    /// Same download-or-cache pattern for skills; columns match JsonDataParseSkill, with column 18
    /// as the nested state-id array.
    /// </summary>
    IEnumerator startDownByStep5()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/skill", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);
            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            if (request != "null")
            {
                PlayerPrefs.SetString("startDownByStep" + startStep, request);
            }
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
       
        if (request != null)
        {
            JSONArray json = JSONArray.Parse(request);
            Debua.TORVEFEN(json.ToString());
            // Cleared only inside the non-null branch, so a missing cache leaves the previous
            // skills in place.
            SystemConfig.SkillTable.Clear();
            foreach (JSONValue val in json)
            {
                SystemStruct.SkillProperty skill = new SystemStruct.SkillProperty();
                JSONArray d = JSONArray.Parse(val.ToString());

                skill.skill_id = d[0].Str;
                skill.skill_name = d[1].Str;
                skill.froze_time = d[2].Str;
                skill.effect_target = d[3].Str;
                skill.effect_area = d[4].Str;
                skill.effect_distance = d[5].Str;
                skill.effect_limit = d[6].Str;
                skill.launch_time = d[7].Str;
                skill.harm_property = d[8].Str;
                skill.harm_param = d[9].Str;
                skill.harm_factor_a = d[10].Str;
                skill.harm_factor_b = d[11].Str;
                skill.harm_factor_c = d[12].Str;
                skill.change_other_cur_hp = d[13].Str;
                skill.change_other_max_hp = d[14].Str;
                skill.skill_effect = d[15].Str;
                skill.effect_param_1 = d[16].Str;
                skill.effect_param_2 = d[17].Str;
                skill.state_hit_rate = d[19].Str;
                skill.skill_desc = d[20].Str;
                skill.skill_fx = d[21].Str;
                skill.skill_type = d[22].Str;
                skill.skill_character_hint = d[23].Str;
                if (d[18].Array != null)
                {
                    skill.state_ids = new List<string>();
                    foreach (JSONValue v in d[18].Array)
                    {
                        skill.state_ids.Add(v.Str);
                    }
                }
                // Add has no key check, so each skill_id must be unique in the reply.
                SystemConfig.SkillTable.Add(skill.skill_id, skill);

                
            }
        }

        startStep = 6;
        startDown = false;
    }
    /// <summary>
    /// Same pattern for states; afterwards startStep becomes 7.
    /// </summary>
    IEnumerator startDownByStep6()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/state", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);
            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            // Caches the reply even when it is the text "null", unlike the steps that check for it
            // first.
            PlayerPrefs.SetString("startDownByStep" + startStep, request);
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
       
        // Cleared before parsing, so a missing cache leaves the table empty.
        SystemConfig.StateTable.Clear();

        if (request != null)
        {
            JSONArray json = JSONArray.Parse(request);
            
            foreach (JSONValue val in json)
            {
                JSONArray d = JSONArray.Parse(val.ToString());
                SystemStruct.StateProperty state = new SystemStruct.StateProperty();
                state.state_id = d[0].Str;
                state.state_name = d[1].Str;
                state.state_effect = d[2].Str;
                state.state_icon = d[3].Str;
                state.state_group = d[4].Str;
                state.state_priority = d[5].Str;
                state.state_type = d[6].Str;
                state.state_duration = d[7].Str;
                state.time_gap = d[8].Str;
                state.disappear_type = d[9].Str;
                state.effect_target = d[10].Str;
                state.effect_result = d[11].Str;
                state.result_param = d[12].Str;
                state.no_harm_property = d[13].Str;
                state.not_harm_rate = d[14].Str;
                state.change_move_type = d[15].Str;
                state.additional_property_id = d[16].Str;
                state.event_trigger = d[17].Str;
                state.event_trigger_param = d[18].Str;
                state.is_halo = d[19].Str;
                state.halo_distance = d[20].Str;
                state.state_desc = d[21].Str;
                state.state_fx = d[22].Str;
                state.state_character_hint = d[23].Str;

                SystemConfig.StateTable.Add(state.state_id, state);
            }
        }
        
        startStep = 7;
        startDown = false;
    }
    /// <summary>
    /// Same pattern for maps; the reply is an object with list and star_bonus arrays.
    /// </summary>
    IEnumerator startDownByStep7()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/map", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);
            request = HttpClass.WebReturnDelegateString(requestString, this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            PlayerPrefs.SetString("startDownByStep" + startStep, request);
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
       
        // Both map tables are cleared up front, and each array refills its table only when
        // GetArray finds it.
        SystemConfig.WorldTable.Clear();
        SystemConfig.WorldBonus.Clear();
        
        JSONObject json = JSONObject.Parse(request);
         
        if (json.GetArray("list") != null)
        {
            foreach (JSONValue val in json.GetArray("list"))
            {
                JSONArray d = JSONArray.Parse(val.ToString());
                SystemStruct.World world = new SystemStruct.World();
                world.map_id = d[0].Str;
                world.map_type = d[1].Str;
                world.map_name = d[2].Str;
                world.pre_map = d[3].Str;
                world.bonus_amount = d[4].Str;
                world.times_limit = d[5].Str;
                world.open_date = d[6].Str;
                world.open_time = d[7].Str;
                world.time_duration = d[8].Str;
                world.open_daily = d[9].Str;
                world.is_loop = d[10].Str;
                world.world_id = d[11].Str;
                world.world_name = d[12].Str;
                // Add has no key check, so each map_id must be unique in the reply.
                SystemConfig.WorldTable.Add(world.map_id, world);
            }
        }
        if (json.GetArray("star_bonus") != null)
        {
            foreach (JSONValue val in json.GetArray("star_bonus"))
            {
                JSONArray d = JSONArray.Parse(val.ToString());
                SystemStruct.WorldBonus world_bonus = new SystemStruct.WorldBonus();
                world_bonus.bonus_1_star = d[0].Str;
                world_bonus.bonus_1_item = d[1].Str;
                world_bonus.bonus_1_amount = d[2].Str;
                SystemConfig.WorldBonus.Add(world_bonus);
            }
        }

        json = null;

        startStep = 8;
        startDown = false;
    }
    /// <summary>
    /// Same pattern for stages; the reply object carries list, drop and star arrays.
    /// </summary>
    IEnumerator startDownByStep8()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/stage", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            PlayerPrefs.SetString("startDownByStep" + startStep, request);
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
        
        // All four stage tables are cleared up front, so sections missing from the reply leave
        // their tables empty.
        SystemConfig.StageTable.Clear();
        SystemConfig.StageList.Clear();
        SystemConfig.StageDropTable.Clear();
        SystemConfig.StageStarTable.Clear();
        if (request != null)
        {
            JSONObject json = JSONObject.Parse(request);
            if (json.ContainsKey("list") && json.GetArray("list") != null)
            {
                foreach (JSONValue val in json.GetArray("list"))
                {
                    JSONArray d = JSONArray.Parse(val.ToString());
                    SystemStruct.Stage stage = new SystemStruct.Stage();
                    stage.stage_id = d[0].Str;
                    stage.map_id = d[1].Str;
                    stage.stage_name = d[2].Str;
                    stage.invite_enable = d[3].Str;
                    stage.stage_cate = d[4].Str;
                    stage.pre_stage = d[5].Str;
                    stage.energy = d[6].Str;
                    stage.stage_areas = d[7].Str;
                    stage.weather_effects = d[8].Str;
                    stage.stage_desc = d[9].Str;
                    stage.stage_order = d[10].Str;
                    if (d.Length >= 12)
                    {
                        stage.stage_rest = d[11].Str;
                    }
                    List<SystemStruct.Stage> list = new List<SystemStruct.Stage>();
                    list.Add(stage);
                    // StageList.Add has no key check, so stage ids must be unique in the reply;
                    // StageTable groups stages by map id, appending every row.
                    SystemConfig.StageList.Add(stage.stage_id, stage);
                    if (SystemConfig.StageTable.ContainsKey(stage.map_id))
                    {
                        (SystemConfig.StageTable[stage.map_id] as List<SystemStruct.Stage>).Add(stage);
                    }
                    else
                    {
                        SystemConfig.StageTable.Add(stage.map_id, list);
                    }
                }
            }

            if (json.ContainsKey("drop") && json.GetArray("drop") != null)
            {
                foreach (JSONValue val in json.GetArray("drop"))
                {
                    JSONArray d = JSONArray.Parse(val.ToString());

                    string dropRes = d[1].Str;

                    List<string> dropList = new List<string>();
                    dropList.Add(dropRes);
                    // Drops are grouped by stage id, with repeated resource ids appended again,
                    // unlike the bulk handler.
                    if (SystemConfig.StageDropTable.ContainsKey(d[0].Str))
                    {
                        (SystemConfig.StageDropTable[d[0].Str] as List<string>).Add(dropRes);
                    }
                    else
                    {
                        SystemConfig.StageDropTable.Add(d[0].Str, dropList);
                    }
                }
            }
            if (json.ContainsKey("star") && json.GetArray("star") != null)
            {
                foreach (JSONValue val in json.GetArray("star"))
                {
                    JSONArray d = JSONArray.Parse(val.ToString());
                    SystemStruct.StageStar star = new SystemStruct.StageStar();
                    star.stage_id = d[0].Str;
                    star.star_1_desc = d[1].Str;
                    star.star_1_type = d[2].Str;
                    star.star_1_param = d[3].Str;
                    star.star_2_desc = d[4].Str;
                    star.star_2_type = d[5].Str;
                    star.star_2_param = d[6].Str;
                    star.star_3_desc = d[7].Str;
                    star.star_3_type = d[8].Str;
                    star.star_3_param = d[9].Str;

                    // Add has no key check, so each stage id may appear only once in the star
                    // array.
                    SystemConfig.StageStarTable.Add(star.stage_id, star);
                }
            }

            json = null;
        }
       

        startStep = 9;
        startDown = false;
    }
    /// <summary>
    /// Same pattern for additional properties; afterwards startStep becomes 10.
    /// </summary>
    IEnumerator startDownByStep9()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/property", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            PlayerPrefs.SetString("startDownByStep" + startStep, request);
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
       
        // Cleared, then refilled from a top-level array; each additional_property_id must be
        // unique in the reply.
        SystemConfig.AdditionalPropertyTable.Clear();
        JSONArray json = JSONArray.Parse(request);
        foreach (JSONValue val in json)
        {
            JSONArray d = JSONArray.Parse(val.ToString());
            SystemStruct.PropertyAddition property = new SystemStruct.PropertyAddition();
            property.additional_property_id = d[0].Str;
            property.additional_type = d[1].Str;
            property.param_1 = d[2].Str;
            property.param_value_1 = d[3].Str;

            SystemConfig.AdditionalPropertyTable.Add(property.additional_property_id, property);
        }
        json = null;
        
        startStep = 10;
        startDown = false;
    }
    /// <summary>
    /// Same pattern for special events; afterwards startStep becomes 11.
    /// </summary>
    IEnumerator startDownByStep10()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/event", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            PlayerPrefs.SetString("startDownByStep" + startStep, request);
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
       
        // If the reply is the text "null", both event tables keep what they held; otherwise they
        // are cleared and refilled together, so the key list stays in step with the table.
        if (request != "null")
        {
            SystemConfig.SpecialEventTable.Clear();
            SystemConfig.SpecialEventKeys.Clear();
            JSONArray json = JSONArray.Parse(request);
            foreach (JSONValue val in json)
            {
                JSONArray d = JSONArray.Parse(val.ToString());
                SystemStruct.SpecialEvent specialevent = new SystemStruct.SpecialEvent();
                specialevent.ID = d[0].Str;
                specialevent.Type = d[1].Str;
                specialevent.Property = d[2].Str;
                specialevent.Resource = d[3].Str;
                specialevent.Character_Hint = d[4].Str;

                SystemConfig.SpecialEventTable.Add(specialevent.ID, specialevent);
                SystemConfig.SpecialEventKeys.Add(specialevent.ID);
            }
            json = null;
        }
        
        startStep = 11;
        startDown = false;
    }
    /// <summary>
    /// Same pattern for player levels; afterwards startStep becomes 12.
    /// </summary>
    IEnumerator startDownByStep11()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/level", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            PlayerPrefs.SetString("startDownByStep" + startStep, request);
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
        
        // The reply is a top-level array; each level string must be unique, since Add has no key
        // check.
        JSONArray json = JSONArray.Parse(request);
        SystemConfig.PlayerLevelTable.Clear();
        foreach (JSONValue val in json)
        {
            JSONArray d = JSONArray.Parse(val.ToString());
            SystemStruct.UserLevelProperty level = new SystemStruct.UserLevelProperty();
            level.Level = d[0].Str;
            level.MaxEnergy = d[1].Str;
            level.MaxLeadership = d[2].Str;
            level.UpgradeNeedExp = d[3].Str;

            SystemConfig.PlayerLevelTable.Add(level.Level, level);
        }

        startStep = 12;
        startDown = false;
    }
    /// <summary>
    /// Fetches the monster AI reply with act=ai; the object carries ai and event arrays.
    /// </summary>
    IEnumerator startDownByStep12()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=ai";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/monster", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            PlayerPrefs.SetString("startDownByStep" + startStep, request);
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
       
        JSONObject json = JSONObject.Parse(request);
        // MonsterAI is cleared even when the ai section is absent, leaving it empty.
        SystemConfig.MonsterAI.Clear();
        if (json.ContainsKey("ai") && json.GetArray("ai") != null)
        {
            foreach (JSONValue val in json.GetArray("ai"))
            {
                JSONArray d = JSONArray.Parse(val.ToString());
                // Stores column 1 under the type in column 0; a repeated type would make Add
                // throw.
                SystemConfig.MonsterAI.Add(d[0].Str, d[1].Str);
            }
        }
        SystemConfig.MonsterAIEvent.Clear();
        if (json.ContainsKey("event") && json.GetArray("event") != null)
        {
            foreach (JSONValue val in json.GetArray("event"))
            {
                JSONArray d = JSONArray.Parse(val.ToString());
                SystemStruct.MonsterAIEvent aievent = new SystemStruct.MonsterAIEvent();
                aievent.monster_ai_id = d[0].Str;
                aievent.skill_event_type = d[1].Str;
                aievent.event_param = d[2].Str;
                aievent.event_rate = d[3].Str;
                aievent.event_times = d[4].Str;
                aievent.event_param_adt = d[5].Str;
                // A seventh column is optional; with only six, event_times_round keeps its
                // default.
                if (d.Length > 6)
                {
                    aievent.event_times_round = d[6].Str;
                }
                
                List<SystemStruct.MonsterAIEvent> list = new List<SystemStruct.MonsterAIEvent>();
                list.Add(aievent);

                // Events are grouped by monster AI id, with every row appended.
                if (SystemConfig.MonsterAIEvent.ContainsKey(aievent.monster_ai_id))
                {
                    (SystemConfig.MonsterAIEvent[aievent.monster_ai_id] as List<SystemStruct.MonsterAIEvent>).Add(aievent);
                }
                else
                {
                    SystemConfig.MonsterAIEvent.Add(aievent.monster_ai_id, list);
                }
            }

        }

        startStep = 13;
        startDown = false;
    }
    /// <summary>
    /// Fetches monster skills from the same endpoint with act=skill; afterwards startStep becomes
    /// 14.
    /// </summary>
    IEnumerator startDownByStep13()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=skill";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/monster", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            PlayerPrefs.SetString("startDownByStep" + startStep, request);
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
       
        JSONArray json = JSONArray.Parse(request);
        SystemConfig.MonsterSkill.Clear();
        foreach (JSONValue val in json)
        {
            JSONArray d = JSONArray.Parse(val.ToString());
            List<string> skillList = new List<string>();
            skillList.Add(d[1].Str);
            // Skills are grouped by monster id; unlike the bulk handler, a repeated skill id is
            // appended again.
            if (SystemConfig.MonsterSkill.ContainsKey(d[0].Str))
            {
                (SystemConfig.MonsterSkill[d[0].Str] as List<string>).Add(d[1].Str);
            }
            else
            {
                SystemConfig.MonsterSkill.Add(d[0].Str, skillList);
            }
        }

        startStep = 14;
        startDown = false;
    }
    /// <summary>
    /// Same pattern for weather; afterwards startStep becomes 15.
    /// </summary>
    IEnumerator startDownByStep14()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/weather", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            PlayerPrefs.SetString("startDownByStep" + startStep, request);
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
       
        // If the reply is the text "null", both weather tables keep what they held; otherwise they
        // are cleared and refilled together.
        if (request != "null")
        {
            SystemConfig.WeatherTable.Clear();
            SystemConfig.WeatherKeys.Clear();
            JSONArray json = JSONArray.Parse(request);
            foreach (JSONValue val in json)
            {
                JSONArray d = JSONArray.Parse(val.ToString());
                SystemStruct.Weather weather = new SystemStruct.Weather();
                weather.weather_id = d[0].Str;
                weather.weather_effect_type = d[1].Str;
                weather.weather_param = d[2].Str;

                SystemConfig.WeatherTable.Add(weather.weather_id, weather);
                SystemConfig.WeatherKeys.Add(weather.weather_id);
            }
            json = null;
        }

        
        startStep = 15;
        startDown = false;
    }
    /// <summary>
    /// Same pattern for shop products; afterwards startStep becomes 16.
    /// </summary>
    IEnumerator startDownByStep15()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/shop", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            if (request != "null")
            {
                PlayerPrefs.SetString("startDownByStep" + startStep, request);
            }
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
        
        JSONArray json = JSONArray.Parse(request);
        // Products are appended in reply order with no duplicate check.
        SystemConfig.RechargeList.Clear();
        foreach (JSONValue val in json)
        {
            JSONArray d = JSONArray.Parse(val.ToString());
            SystemStruct.Recharge  recharge= new SystemStruct.Recharge();
            recharge.product_id=d[0].Str;
            recharge.product_name =d[1].Str;
            recharge.product_desc=d[2].Str;
            recharge.item_id=d[3].Str;
            recharge.item_amount =d[4].Str;
            recharge.item_price=d[5].Str;
            recharge.amount_limit=d[6].Str;
            recharge.recommend_state=d[7].Str;
            recharge.icon = d[8].Str;

            SystemConfig.RechargeList.Add(recharge);
        }

        startStep = 16;
        startDown = false;
    }
    /// <summary>
    /// Loads the config reply, an object with init_pet, goods_price, params, vip, pvp and unlock
    /// sections; afterwards startStep becomes 17.
    /// </summary>
    IEnumerator startDownByStep16()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/config", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            PlayerPrefs.SetString("startDownByStep" + startStep, request);
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
        
        JSONObject json = JSONObject.Parse(request);
        // Four list tables are cleared first, while ChargesInfo and ConfigInfo are only
        // overwritten when their sections are present.
        SystemConfig.SelectCaptainList.Clear();
        SystemConfig.VipTable.Clear();
        SystemConfig.PvpTable.Clear();
        SystemConfig.UnlockPosPriceList.Clear();
        if (json.ContainsKey("init_pet") && json.GetArray("init_pet") != null)
        {
            foreach (JSONValue val in json.GetArray("init_pet"))
            {
                // init_pet entries are objects read by key name here, not positional arrays as in
                // the bulk handler.
                JSONObject d = JSONObject.Parse(val.ToString());

                string[] captain = new string[3];
                captain[0] = d["captain"].Str;
                captain[1] = d["captain_level"].Str;
                captain[2] = d["show_model"].Str;

                SystemConfig.SelectCaptainList.Add(captain);
            }
        }

        if (json.ContainsKey("goods_price") && json.GetArray("goods_price") != null)
        {
            JSONArray d = json.GetArray("goods_price");
            SystemConfig.ChargesInfo.BagExpansion = d[0].Str;
            SystemConfig.ChargesInfo.Energy = d[1].Str;
            SystemConfig.ChargesInfo.Qiandao = d[2].Str;
            SystemConfig.ChargesInfo.BlackShopRefresh = new List<int>();
            foreach (JSONValue v in d[3].Array)
            {
                SystemConfig.ChargesInfo.BlackShopRefresh.Add(int.Parse(v.Str));
            }
            SystemConfig.ChargesInfo.PveClearCD = d[4].Str;
            SystemConfig.ChargesInfo.PveBuyTimes = d[5].Str;
            // In this reply, column 6 of goods_price fills CreateUnion.
            SystemConfig.ChargesInfo.CreateUnion = d[6].Str;
            SystemConfig.ChargesInfo.LotteryOnce1 = d[7].Str;
            SystemConfig.ChargesInfo.LotteryTen1 = d[8].Str;
            SystemConfig.ChargesInfo.LotteryOnce2 = d[9].Str;
            SystemConfig.ChargesInfo.LotteryTen2 = d[10].Str;
            SystemConfig.ChargesInfo.ActivityOpen = d[11].Str;
        }
        if (json.ContainsKey("params") && json.GetArray("params") != null)
        {
            JSONArray d = json.GetArray("params");
            // Each params column read goes through int.Parse and must be an integer string.
            SystemConfig.ConfigInfo.init_coins = int.Parse(d[0].Str);
            SystemConfig.ConfigInfo.init_diamond = int.Parse(d[1].Str);
            SystemConfig.ConfigInfo.bag_space = int.Parse(d[2].Str);
            SystemConfig.ConfigInfo.buy_bag_space_onece_add = int.Parse(d[3].Str);
            SystemConfig.ConfigInfo.energy_auto_add_times = int.Parse(d[4].Str);
            SystemConfig.ConfigInfo.OpenWarshipLevel = int.Parse(d[10].Str);
            SystemConfig.ConfigInfo.daily_rand_task_times = int.Parse(d[13].Str);
            SystemConfig.ConfigInfo.daily_boss_challenge_times = int.Parse(d[14].Str);
            
            MusicController.Instance.OpenUmeng();
        }
        if (json.ContainsKey("vip") && json.GetArray("vip") != null)
        {
            foreach (JSONValue val in json.GetArray("vip"))
            {
                JSONArray d = JSONArray.Parse(val.ToString());
                SystemStruct.VIP vip = new SystemStruct.VIP();
                vip.buy_arena_times = d[0].Str;
                vip.buy_coin_times = d[1].Str;
                Debua.TORVEFEN(vip.buy_coin_times);
                vip.buy_energy_times = d[2].Str;
                vip.stage_raids_times = d[3].Str;
                vip.stage_exp_get_addition = d[4].Str;
                vip.stage_coin_get_addition = d[5].Str;
                vip.black_market_level = d[6].Str;
                vip.warship_number = d[7].Str;
                vip.pet_level_up_exp_addition = d[8].Str;
                vip.rmb_cost = d[9].Str;
                vip.black_refresh_times = d[10].Str;
                vip.vip_award_tools = d[11].Str;
                vip.free_lottery_tickets = d[12].Str;
                // VIP rows are numbered by arrival, as in the bulk handler: the first gets key 0
                // and VIPLevel "0".
                vip.VIPLevel = SystemConfig.VipTable.Count.ToString();

                SystemConfig.VipTable.Add(SystemConfig.VipTable.Count, vip);
            }
        }
        if (json.ContainsKey("pvp") && json.GetArray("pvp") != null)
        {
            foreach (JSONValue val in json.GetArray("pvp"))
            {
                JSONArray d = JSONArray.Parse(val.ToString());
                SystemStruct.PvpLevel pvp = new SystemStruct.PvpLevel();
                pvp.level = d[0].Str;
                pvp.name = d[1].Str;
                pvp.limit = d[2].Str;

                SystemConfig.PvpTable.Add(pvp);
            }
        }
        if (json.ContainsKey("unlock") && json.GetArray("unlock") != null)
        {
            JSONArray d = json.GetArray("unlock");
            // All three values are appended without a duplicate check, unlike the bulk handler.
            SystemConfig.UnlockPosPriceList.Add(int.Parse(d[0].Str));
            SystemConfig.UnlockPosPriceList.Add(int.Parse(d[1].Str));
            SystemConfig.UnlockPosPriceList.Add(int.Parse(d[2].Str));
        }

        startStep = 17;
        startDown = false;
    }
    /// <summary>
    /// Same pattern for warships; afterwards startStep becomes 18.
    /// </summary>
    IEnumerator startDownByStep17()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/warship", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            if (request != "null")
            {
                PlayerPrefs.SetString("startDownByStep" + startStep, request);
            }
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
       
        JSONObject json = JSONObject.Parse(request);
        SystemConfig.WarshipList.Clear();
        // GetArray's result is iterated directly, so the reply must contain a list array for this
        // loop to run.
        foreach (JSONValue val in json.GetArray("list"))
        {
            JSONArray d = JSONArray.Parse(val.ToString());
            SystemStruct.Warship warship = new SystemStruct.Warship();
            warship.warship_id = d[0].Str;
            warship.warship_name = d[1].Str;
            warship.warship_desc = d[2].Str;
            warship.warship_res = d[3].Str;
            warship.open_vip_level = d[4].Str;
            warship.state_1_id = d[5].Str;
            warship.state_1_unlock_item = d[6].Str;
            warship.state_1_unlock_amount = d[7].Str;
            warship.state_2_id = d[8].Str;
            warship.state_2_unlock_item = d[9].Str;
            warship.state_2_unlock_amount = d[10].Str;
            warship.part_1_type = d[11].Str;
            warship.part_1_unlock_item = d[12].Str;
            warship.part_1_unlock_amount = d[13].Str;
            warship.part_2_type = d[14].Str;
            warship.part_2_unlock_item = d[15].Str;
            warship.part_2_unlock_amount = d[16].Str;
            warship.part_3_type = d[17].Str;
            warship.part_3_unlock_item = d[18].Str;
            warship.part_3_unlock_amount = d[19].Str;
            warship.part_4_type = d[20].Str;
            warship.part_4_unlock_item = d[21].Str;
            warship.part_4_unlock_amount = d[22].Str;
            warship.part_5_type = d[23].Str;
            warship.part_5_unlock_item = d[24].Str;
            warship.part_5_unlock_amount = d[25].Str;

            SystemConfig.WarshipList.Add(warship);
        }
        
        startStep = 18;
        startDown = false;
    }
    /// <summary>
    /// Same pattern for treasure boxes; afterwards startStep becomes 19.
    /// </summary>
    IEnumerator startDownByStep18()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/treasure", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            if (request != "null")
            {
                PlayerPrefs.SetString("startDownByStep" + startStep, request);
            }
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
        
        JSONObject json = JSONObject.Parse(request);
        SystemConfig.BoxTable.Clear();
        foreach (JSONValue val in json.GetArray("list"))
        {
            JSONArray d = JSONArray.Parse(val.ToString());
            SystemStruct.Box box = new SystemStruct.Box();
            box.box_id = d[0].Str;
            box.key_id = d[1].Str;
            box.key_amount = d[2].Str;

            // Add has no key check, so each box_id must be unique in the reply.
            SystemConfig.BoxTable.Add(box.box_id, box);
        }

        startStep = 19;
        startDown = false;
    }
    /// <summary>
    /// Same pattern for the lottery lists; afterwards startStep becomes 20.
    /// </summary>
    IEnumerator startDownByStep19()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/mayget", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            if (request != "null")
            {
                PlayerPrefs.SetString("startDownByStep" + startStep, request);
            }
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
        
        // The reply is an object keyed "1", "2" and "3".
        JSONObject json = JSONObject.Parse(request);
        Debug.LogError("<><><><><><><><><><><>");
        SystemConfig.LotteryGetList.Clear();
        List<string> Lotte1 = new List<string>();
        foreach (JSONValue val in json["1"].Array)
        {
            Lotte1.Add(val.Str);
        }
        List<string> Lotte2 = new List<string>();
        foreach (JSONValue val in json["2"].Array)
        {
            Lotte2.Add(val.Str);
        }
        List<string> Lotte3 = new List<string>();
        foreach (JSONValue val in json["3"].Array)
        {
            Lotte3.Add(val.Str);
        }
        // As in the bulk handler, array "1" is stored under key "2" and array "2" under key "1".
        SystemConfig.LotteryGetList.Add("1", Lotte2);
        SystemConfig.LotteryGetList.Add("2", Lotte1);
        SystemConfig.LotteryGetList.Add("3", Lotte3);

        startStep = 20;
        startDown = false;
    }

    /// <summary>
    /// Same pattern for boss challenges; afterwards startStep becomes 21.
    /// </summary>
    IEnumerator startDownByStep20()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = "act=list";
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/bosschallenge", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            if (request != "null")
            {
                PlayerPrefs.SetString("startDownByStep" + startStep, request);
            }
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }
       
        JSONObject json = JSONObject.Parse(request);
        Debug.LogError(">>>>>>>>>>>>>>");
        SystemConfig.BossTianzhan.Clear();
        foreach (JSONValue val in json.GetArray("list"))
        {
            SystemStruct.BossTiaozhan Boss = new SystemStruct.BossTiaozhan();
            JSONArray d = JSONArray.Parse(val.ToString());
            Boss.Id = d[0].Str;
            Boss.stageid = d[1].Str;
            Boss.StageDes = d[2].Str;
            Boss.Unlock_Type = d[3].Str;
            Boss.Unlick_param = d[4].Str;
            Boss.BossName = d[5].Str;
            Boss.BossModelId = d[6].Str;
            Boss.BossIcon = d[7].Str;
            // Bosses are appended in reply order with no duplicate check.
            SystemConfig.BossTianzhan.Add(Boss);
        }

        startStep = 21;
        startDown = false;
    }

    /// <summary>
    /// Same pattern for union data, posted with an empty body; afterwards startStep becomes 22.
    /// </summary>
    IEnumerator startDownByStep21()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = string.Empty;
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/union", postString, false);
            string requestString=string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            if (request != "null")
            {
                PlayerPrefs.SetString("startDownByStep" + startStep, request);
            }
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }

        // The reply object carries list, bonus, tec and tec_level arrays, and each table is
        // cleared right before its own array is read.
        JSONObject json = JSONObject.Parse(request);
        SystemConfig.GongHuiBasic.Clear();
        foreach (JSONValue val in json.GetArray("list"))
        {
            JSONArray d = JSONArray.Parse(val.ToString());

            SystemStruct.GongHuiBasic gonghuibasic = new SystemStruct.GongHuiBasic();
            gonghuibasic.Level = d[0].Str;
            gonghuibasic.UpgardExp = d[1].Str;
            gonghuibasic.MemberLimit = d[2].Str;
            gonghuibasic.material_1_rate = d[3].Str;
            gonghuibasic.material_2_rate = d[4].Str;
            gonghuibasic.material_3_rate = d[5].Str;

            SystemConfig.GongHuiBasic.Add(gonghuibasic.Level, gonghuibasic);
        }

        SystemConfig.GongHuiBouns.Clear();
        foreach (JSONValue val in json.GetArray("bonus"))
        {
            JSONArray d = JSONArray.Parse(val.ToString());

            SystemStruct.GongHuiBouns GongHuiBouns = new SystemStruct.GongHuiBouns();
            GongHuiBouns.level = d[0].Str;
            GongHuiBouns.ItemId = d[1].Str;
            GongHuiBouns.ItemAmount = d[2].Str;

            SystemConfig.GongHuiBouns.Add(GongHuiBouns.level, GongHuiBouns);
        }

        SystemConfig.GonghuiAllScienceId.Clear();
        SystemConfig.GongHuiScience.Clear();
        foreach (JSONValue val in json.GetArray("tec"))
        {
            JSONArray d = JSONArray.Parse(val.ToString());

            SystemStruct.GongHuiScience GongHuiScience = new SystemStruct.GongHuiScience();

            GongHuiScience.tec_id = d[0].Str;
            GongHuiScience.tec_name = d[1].Str;
            GongHuiScience.tec_icon = d[2].Str;
            GongHuiScience.tec_des = d[3].Str;


            // The id list and the science table are filled together, so they keep the same order.
            SystemConfig.GonghuiAllScienceId.Add(d[0].Str);

            SystemConfig.GongHuiScience.Add(GongHuiScience.tec_id, GongHuiScience);
        }

        SystemConfig.GongHuiScienceLevel.Clear();
        foreach (JSONValue val in json.GetArray("tec_level"))
        {
            JSONArray d = JSONArray.Parse(val.ToString());
            

            SystemStruct.GongHuiScienceLevel GongHuiScienceLevel = new SystemStruct.GongHuiScienceLevel();

            GongHuiScienceLevel.tec_id = d[0].Str;
            GongHuiScienceLevel.tec_level = d[1].Str;
            GongHuiScienceLevel.tec_effect = d[2].Str;
            GongHuiScienceLevel.union_level_need = d[3].Str;
            GongHuiScienceLevel.upgrade_resume_type = d[4].Str;
            GongHuiScienceLevel.upgrade_resume_amount = d[5].Str;

            // Same "+" composite key as the bulk handler, e.g. "7+3"; each tech and level pair
            // must be unique in the reply.
            SystemConfig.GongHuiScienceLevel.Add(GongHuiScienceLevel.tec_id + "+" + GongHuiScienceLevel.tec_level, GongHuiScienceLevel);
        }
        startStep = 22;
        startDown = false;
    }

    /// <summary>
    /// Same pattern for pet fates, posted with an empty body.
    /// </summary>
    IEnumerator startDownByStep22()
    {
        string request = string.Empty;
        if (needDownSystemData)
        {
            string postString = string.Empty;
            string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/fate", postString, false);
            string requestString = string.Empty;
            yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
                requestString = value;
            }, httpString[1], true));
            Debua.TORVEFEN(requestString);

            request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
            if (string.IsNullOrEmpty(request))
            {
                yield break;
            }
            if (request != "null")
            {
                PlayerPrefs.SetString("startDownByStep" + startStep, request);
            }
        }
        else
        {
            request = PlayerPrefs.GetString("startDownByStep" + startStep, null);
        }

        JSONObject json = JSONObject.Parse(request);
        SystemConfig.allPetFriends.Clear();
        foreach (JSONValue val in json.GetArray("list"))
        {
            SystemStruct.PetFriend Boss = new SystemStruct.PetFriend();
            JSONArray d = JSONArray.Parse(val.ToString());
            Boss.fate_id = d[0].Str;
            Boss.fate_name = d[1].Str;
            Boss.fate_type = d[2].Str;
            Boss.fate_des = d[3].Str;
            Boss.fate_fri1 = d[4].Str;
            Boss.fate_fri2 = d[5].Str;
            Boss.fate_fri3 = d[6].Str;
            Boss.fate_fri4 = d[7].Str;
            // Column 8 is an optional nested array of state ids; if it is not an array, state_id
            // stays null.
            if (d[8].Array != null)
            {
                Boss.state_id = new List<string>();
                foreach (JSONValue v in d[8].Array)
                {
                    Boss.state_id.Add(v.Str);
                }
            }
            SystemConfig.allPetFriends.Add(Boss);

            Debug.LogError(Boss.fate_id + "/" + Boss.fate_name + "/" + Boss.fate_type + "/" + Boss.fate_des + "/" + Boss.fate_fri1 + "/" + Boss.fate_fri2 + "/" + Boss.fate_fri3 + "/" + Boss.fate_fri4 + "/");
        }

        // Last per-table step: marks loading as finished and builds the fight background table.
        startStep = -1;
        startDown = false;
        SystemConfig.InitFightBGTable();
    }



    /// <summary>
    /// Fetches the server list rather than a data table: it always downloads, keeps no PlayerPrefs
    /// cache and does not look at needDownSystemData.
    /// </summary>
    IEnumerator startDownByStep190()
    {
        string postString = "act=list";
        string[] httpString = HttpClass.FilterPostString(BasicConfig.SystemApi + "/serverlist", postString, false);
        string requestString = string.Empty;
        yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
            requestString = value;
        }, httpString[1], true));
        Debua.TORVEFEN(requestString);

        string request = HttpClass.WebReturnDelegateString(requestString,this, "startDownByStep" + startStep);
        if (string.IsNullOrEmpty(request))
        {
            yield break;
        }
        JSONObject json = JSONObject.Parse(request);
        SystemConfig.ServerList.Clear();
        foreach (JSONValue val in json.GetArray("list"))
        {
            // Each server entry is an object read by key name: sid, name, host, state and alias.
            JSONObject ja = JSONObject.Parse(val.ToString());
            SystemStruct.ServerList sl = new SystemStruct.ServerList();
            sl.Sid = ja["sid"].Str;
            sl.Name = ja["name"].Str;
            sl.Host = ja["host"].Str;
            sl.State = ja["state"].Str;
            sl.Alias = ja["alias"].Str;

            SystemConfig.ServerList.Add(sl);
        }

        // Ends like step 22, by building the fight background table and setting startStep to -1.
        SystemConfig.InitFightBGTable();
        startStep = -1;
        startDown = false;
        Debua.TORVEFEN("Down end");
    }
}

/*
 * Exercises the battle rules directly, without a running scene: damage and combo sums, the attack
 * and cross-damage links on a 16-grid board, movement grids, win checks, state timing, skill areas
 * and targets, a four-grid boss and monster skill choice. Board registers a GameController,
 * sixteen grids and a fresh PetManager with ApplicationBase, and must run before Unit, which
 * creates units through that manager. State and Skill write rows into the shared SystemConfig
 * tables, so each test sets up the static data it reads. The expected results read grid n as row n
 * / 4 and column n % 4, so grid 9 is directly below grid 5.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The battle's rules: damage and combo, stats, who attacks whom, where a unit can move, the end checks.</summary>
public class BattleRulesTests : GameTest
{
    /// <summary>
    /// Builds one side of a blow: attack, defence, main property (f_PA), secondary property (f_NA)
    /// and blow count, with an empty state list that tests add states to before the call.
    /// </summary>
    static BattleValue.InputAtkValue Side(int atk, int def, int property, int times = 1, int secondary = 0)
    {
        return new BattleValue.InputAtkValue { i_Atk = atk, i_Def = def, f_PA = property, f_NA = secondary, i_AtkTimes = times, list_State = new List<BattleValue.StateAttribute>() };
    }

    [Fact]
    public void DamageIsAttackLessDefenceByPropertyComboCritMissAndAdditions()
    {
        BattleValue rules = BattleValue.GetInstance();
        BattleValue.InputAtkValue defender = Side(0, 100, 2);
        // property 1 beats 2 (x1.25), 2 beats 3 (x0.75); the second attacker adds 0.1 to the combo rate
        BattleValue.ReturnValue r = rules.GetNormalATK(defender, new List<BattleValue.InputAtkValue> { Side(300, 0, 1, 2), Side(150, 0, 3) });
        // The first attacker deals (300 − 100) × 1.25 = 250 a blow; the second deals (150 − 100) ×
        // 0.75 = 37.5, times its combo rate 1.1, giving 41.25 truncated to 41.
        Assert.Equal(new[] { 250, 41 }, r.AtkList.Select(a => a.i_AtkEnemy_1));
        // The total counts both of the first attacker's blows: 250 × 2 + 41 = 541.
        Assert.Equal(541f, r.multply);
        Assert.Equal(new[] { 1f, 1.1f }, r.comboTimes);
        // The second entry carries running totals: 500 after the first attacker's two blows, 541
        // after its own.
        Assert.Equal(new[] { 500, 541 }, r.AtkList[1].i_Atk);
        // propertyRestraintConverter turns the first attacker's x1.25 factor into two flags, true
        // then false.
        Assert.Equal(new List<bool> { true, false }, ApplicationBase.analysis.propertyRestraintConverter(r.AtkList[0].f_multply_1));

        // a sure crit x1.5; a sure dodge is a miss (0); a weak blow still deals 1
        BattleValue.InputAtkValue crit = Side(200, 0, 0);
        crit.f_Cri = 100f;
        // Property 0 applies no factor here: (200 − 100) × 1.5 = 150 with f_Cri at 100.
        Assert.Equal(150, rules.GetNormalATK(defender, new List<BattleValue.InputAtkValue> { crit }).AtkList[0].i_AtkEnemy_1);
        BattleValue.InputAtkValue dodging = Side(0, 100, 0);
        dodging.f_Miss = 100f;
        // f_Miss 100 on the defender turns a 500 attack into a blow flagged isMiss that deals
        // nothing.
        BattleValue.OutAtkValue missed = rules.GetNormalATK(dodging, new List<BattleValue.InputAtkValue> { Side(500, 0, 0) }).AtkList[0];
        Assert.True(missed.isMiss);
        Assert.Equal(0, missed.i_AtkEnemy_1);
        // 50 − 100 is negative, yet the blow is floored at 1.
        Assert.Equal(1, rules.GetNormalATK(defender, new List<BattleValue.InputAtkValue> { Side(50, 0, 0) }).AtkList[0].i_AtkEnemy_1);

        // both with a secondary property: half a blow more by its own factor (3 beats 4)
        BattleValue.OutAtkValue both = rules.GetNormalATK(Side(0, 100, 0, 1, 4), new List<BattleValue.InputAtkValue> { Side(300, 0, 0, 1, 3) }).AtkList[0];
        // The main blow stays 300 − 100 = 200, both main properties being 0.
        Assert.Equal(200, both.i_AtkEnemy_1);
        // The secondary blow is half the main one, by secondary 3 against 4 at x1.25: 200 × 0.5 ×
        // 1.25 = 125.
        Assert.Equal(125, both.i_AtkEnemy_2);

        // additions: attack +50 and +100 per mille on the attacker, damage reduction 100 per mille on the defender
        BattleValue.InputAtkValue added = Side(200, 0, 0);
        added.list_State.Add(new BattleValue.StateAttribute { id = 1, value = 50, type = 1 });
        added.list_State.Add(new BattleValue.StateAttribute { id = 2, value = 100, type = 1 });
        BattleValue.InputAtkValue reduced = Side(0, 100, 0);
        reduced.list_State.Add(new BattleValue.StateAttribute { id = 6, value = 100, type = 1 });
        // The expected 153 fits the per-mille bonus first, then the flat one, then defence, then
        // the reduction: 200 × 1.1 = 220, + 50 = 270, − 100 = 170, × 0.9 = 153.
        Assert.Equal(153, rules.GetNormalATK(reduced, new List<BattleValue.InputAtkValue> { added }).AtkList[0].i_AtkEnemy_1);
        // a defender that takes no damage (a state) takes none
        reduced.avoid = true;
        // With avoid set, the total is 0 although the same pair dealt 153 just above.
        Assert.Equal(0f, rules.GetNormalATK(reduced, new List<BattleValue.InputAtkValue> { added }).multply);
    }

    [Fact]
    public void ComboCountsAttackersOrBlowsAndStatsFollowTheLevelFormula()
    {
        List<BattleValue.InputAtkValue> attackers = new List<BattleValue.InputAtkValue> { Side(1, 0, 0, 2), Side(1, 0, 0, 1), Side(1, 0, 0, 3) };
        // Without blow counting the combo is the number of attackers, 3; with it, their i_AtkTimes
        // summed, 2 + 1 + 3 = 6.
        Assert.Equal(3, BattleValue.GetInstance().GetComboCount(attackers, false));
        Assert.Equal(6, BattleValue.GetInstance().GetComboCount(attackers, true));
        // GetBasisValue is pinned to 315 for these four inputs, so any change to the level formula
        // shows here.
        Assert.Equal(315f, Adapter.GetBasisValue(12, 0.4f, 14f, 90f));
    }

    /// <summary>
    /// Gives each board test a GameController object, sixteen grids numbered 0 to 15 at
    /// Defines.GridPosition, each registered with ApplicationBase, and a new PetManager set as the
    /// current one.
    /// </summary>
    PetManager Board()
    {
        new GameObject("GameController").AddComponent<GameController>();
        for (int n = 0; n < 16; n++)
        {
            Grid grid = new GameObject("grid" + n).AddComponent<Grid>();
            grid.gridNum = n;
            grid.mAttribute.position = Defines.GridPosition(n);
            ApplicationBase.AddGrid(grid);
        }
        PetManager manager = new PetManager();
        ApplicationBase.SetPetManager(manager);
        return manager;
    }

    /// <summary>
    /// Creates a unit with 100 of 100 HP on the given grid and side; move_direction and
    /// speed_move_drection are direction bit masks, monster_id defaults to "m" plus the grid, and
    /// size "2" gives the four-grid footprint tested below.
    /// </summary>
    static Pet Unit(PetManager manager, EPetType side, int grid, string directions, string dash = "0", string id = null, string size = "1")
    {
        PetInformation info = new PetInformation { PetType = (int)side, initStation = grid, HP = 100, MaxHP = 100 };
        info.staticAttribute.monsterTable = new SystemStruct.Monster
        {
            monster_id = id ?? "m" + grid, monster_size = size, move_direction = directions, speed_move_drection = dash,
            attack_times = "1", main_proprety = "1", secondery_property = "0", monster_model = "YZ_GW_101_STD"
        };
        return manager.createPet(info);
    }

    [Fact]
    public void UnitsAttackTheEnemyNextToThemInTheirDirectionsAndCrossDamageTakesTheSideRow()
    {
        PetManager manager = Board();
        // directions: 1 up, 4 right, 8 down-right, 16 down, 64 left, 85 the four straight ones
        Pet pet9 = Unit(manager, EPetType.pet, 9, "1");
        Pet pet10 = Unit(manager, EPetType.pet, 10, "85");
        Pet monster5 = Unit(manager, EPetType.monster, 5, "16");
        Pet monster4 = Unit(manager, EPetType.monster, 4, "8");
        Pet monster6 = Unit(manager, EPetType.monster, 6, "0");
        Pet monster0 = Unit(manager, EPetType.monster, 0, "4");
        AttackDetermine.UpdateAttackInfo();

        // An enemy is attacked only by units whose directions reach its grid: pet 9 up to 5, pet
        // 10 up to 6; nothing reaches 4 or 0.
        Assert.Equal(new[] { pet9 }, monster5.attackers);
        Assert.Equal(new[] { pet10 }, monster6.attackers);
        Assert.Empty(monster4.attackers);
        Assert.Empty(monster0.attackers);
        // Monster 5 strikes down to 9 and monster 4 down-right to 9; monster 0 faces right onto
        // empty grid 1 and monster 6 has no directions, so nobody strikes pet 10.
        Assert.Equal(new[] { monster5, monster4 }, pet9.attackers);
        Assert.Empty(pet10.attackers);
        // monster 4 stands beside monster 5 in its row and is not attacked: it takes pet 9's cross damage;
        // monster 6 is attacked itself
        Assert.Equal(new[] { monster4 }, monster5.petsCanCross);
        // crossAttacker names the pet whose blow spills sideways onto monster 4.
        Assert.Same(pet9, monster4.crossAttacker);
        Assert.Empty(monster6.petsCanCross);
    }

    [Fact]
    public void AUnitStepsInItsDirectionsAndDashesUntilBlocked()
    {
        PetManager manager = Board();
        // steps up and right from grid 12; dashes up-right until the unit on grid 3
        Pet pet = Unit(manager, EPetType.pet, 12, "5", "2");
        Unit(manager, EPetType.monster, 3, "0");
        List<int> grids = ApplicationBase.analysis.possibleGridsCanMove(pet, 12);
        grids.Sort();
        // Steps give 8 (up) and 13 (right); the dash runs up-right through 9 and 6 and stops short
        // of the unit on 3.
        Assert.Equal(new List<int> { 6, 8, 9, 13 }, grids);
    }

    [Fact]
    public void TheWinCheckCountsOnlyRealMonsters()
    {
        PetManager manager = Board();
        Unit(manager, EPetType.pet, 3, "0");
        // a pet turned to the monsters' side is a placeholder monster: only such left counts as all dead
        Unit(manager, EPetType.monster, 0, "0", id: "pet");
        // The only monster-side unit has id "pet", so the check passes while it is still alive.
        Assert.True(manager.isMonsterAllDeath());
        Pet monster = Unit(manager, EPetType.monster, 4, "0");
        Assert.False(manager.isMonsterAllDeath());

        // the HP fraction the rules read is a fraction
        monster.mAttribute.HP = 25;
        // HP 25 of MaxHP 100 gives f_HP_P 0.25, not 25.
        Assert.Equal(0.25f, new Converter().convert2InputAtkValue(monster).f_HP_P);
    }

    /// <summary>
    /// Writes a state row into SystemConfig.StateTable under id; a duration of "0" sets
    /// disappear_type "0", any other duration "1", and event_trigger_param carries the least combo
    /// an Attack state needs.
    /// </summary>
    static void State(string id, EStateTriggerType trigger, string gap, string duration, string result, string group = "0", string priority = "1", string combo = "0", string addition = "0")
    {
        SystemConfig.StateTable[id] = new SystemStruct.StateProperty
        {
            state_id = id, state_icon = "state_" + id, state_group = group, state_priority = priority, state_type = "1", state_duration = duration,
            time_gap = gap, disappear_type = duration == "0" ? "0" : "1", effect_target = "31", effect_result = result, result_param = "90",
            additional_property_id = addition, event_trigger = ((int)trigger).ToString(), event_trigger_param = combo, state_fx = "fx_state"
        };
    }

    /// <summary>
    /// Returns the ids of the states acting on event e; each call also counts as one occurrence of
    /// that event, so calls in a row advance gaps and durations.
    /// </summary>
    static List<int> Acting(Pet pet, EStateTriggerType e, int combo = 0)
    {
        return pet.buffsWillTrigger(e, combo).Select(b => b.effect.id).ToList();
    }

    static List<string> On(Pet pet) { return pet.mAttribute.buff.buffs.Select(b => b.buffStruct.stateProperty.state_id).ToList(); }

    [Fact]
    public void StatesActOnTheirEventsEveryTimeGapLastTheirDurationAndGiveWayInTheirGroup()
    {
        PetManager manager = Board();
        Pet unit = Unit(manager, EPetType.monster, 0, "0");
        unit.init();
        GameController.instance.isPetControl = true;
        State("1", EStateTriggerType.Normal, "1", "2", PetBuff.ResultLoseHP);
        State("2", EStateTriggerType.Normal, "2", "0", PetBuff.ResultHeal);
        State("3", EStateTriggerType.Move, "0", "0", PetBuff.ResultHeal);
        State("4", EStateTriggerType.Attack, "0", "0", PetBuff.ResultHeal, combo: "2");
        State("5", EStateTriggerType.BeAtttack, "0", "0", PetBuff.ResultNoDamage);
        State("6", EStateTriggerType.Death, "0", "0", PetBuff.ResultSkill);
        foreach (int id in new[] { 1, 2, 3, 4, 5, 6 }) Adapter.AddBuff(unit, id);
        // Putting on state 5, whose result is ResultNoDamage, sets noDmg at once.
        Assert.True(unit.mAttribute.buff.stateInfo.noDmg);

        // round starts: 1 each round for its 2 rounds, 2 every second round for the battle
        Assert.Equal(new List<int> { 1 }, Acting(unit, EStateTriggerType.Normal));
        // Second round start: state 1 (gap 1) acts again and state 2 (gap 2) acts for the first
        // time.
        Assert.Equal(new List<int> { 1, 2 }, Acting(unit, EStateTriggerType.Normal));
        // State 1 has used its duration of 2 and is taken off.
        Assert.DoesNotContain("1", On(unit));
        // Third round start: state 1 is gone and state 2 waits for its next second round.
        Assert.Empty(Acting(unit, EStateTriggerType.Normal));
        // the other events, each time; an attack in a combo of at least 2
        Assert.Equal(new List<int> { 3 }, Acting(unit, EStateTriggerType.Move));
        Assert.Empty(Acting(unit, EStateTriggerType.Attack, 1));
        Assert.Empty(Acting(unit, EStateTriggerType.Attack, 0));
        // State 4's trigger param 2 is the least combo, so only the call with combo 2 fires it.
        Assert.Equal(new List<int> { 4 }, Acting(unit, EStateTriggerType.Attack, 2));
        Assert.Equal(new List<int> { 5 }, Acting(unit, EStateTriggerType.BeAtttack));
        Assert.Equal(new List<int> { 6 }, Acting(unit, EStateTriggerType.Death));
        // Only the ResultSkill state (6) can trigger a skill; the ResultNoDamage one (5) cannot.
        Assert.True(ApplicationBase.analysis.canBuffTriggerSkill(6));
        Assert.False(ApplicationBase.analysis.canBuffTriggerSkill(5));

        // put on while the player has not the round, a timed state lasts one round more
        GameController.instance.isPetControl = false;
        Adapter.AddBuff(unit, 1);
        Acting(unit, EStateTriggerType.Normal);
        Acting(unit, EStateTriggerType.Normal);
        // State 1 was put on while isPetControl was false, so it survives two round starts.
        Assert.Contains("1", On(unit));
        Acting(unit, EStateTriggerType.Normal);
        // It goes at the third, one round past its duration of 2.
        Assert.DoesNotContain("1", On(unit));

        // one group: a lower priority does not take, an equal or higher one replaces
        State("7", EStateTriggerType.Normal, "0", "0", "1", "9", "2");
        State("8", EStateTriggerType.Normal, "0", "0", "1", "9", "1");
        State("9", EStateTriggerType.Normal, "0", "0", "1", "9", "2");
        Adapter.AddBuff(unit, 7);
        Adapter.AddBuff(unit, 8);
        // States 7, 8 and 9 share group 9 with priorities 2, 1 and 2, so 8 is refused while 7
        // holds.
        Assert.Contains("7", On(unit));
        Assert.DoesNotContain("8", On(unit));
        Adapter.AddBuff(unit, 9);
        // Equal priority 2 lets 9 replace 7.
        Assert.DoesNotContain("7", On(unit));
        Assert.Contains("9", On(unit));

        // a state's stat addition and a seal hold while it lasts
        SystemConfig.AdditionalPropertyTable["77"] = new SystemStruct.PropertyAddition { additional_property_id = "77", additional_type = "1", param_1 = "1", param_value_1 = "50" };
        State("10", EStateTriggerType.Normal, "0", "1", PetBuff.ResultSeal, addition: "77");
        GameController.instance.isPetControl = true;
        unit.gainNewBuff(10);
        // ResultSeal sets FlagBuffClosure, and addition 77 joins the unit's additional properties,
        // reaching the converter as one state of value 50.
        Assert.True(unit.mAttribute.FlagBuffClosure);
        Assert.Equal(new[] { "77" }, unit.mAttribute.additionalProperty.Select(a => a.additional_property_id));
        Assert.Equal(50, new Converter().convert2InputAtkValue(unit).list_State.Single().value);
        Acting(unit, EStateTriggerType.Normal);
        // Duration 1 with isPetControl true: a single round start ends the seal and removes the
        // addition.
        Assert.False(unit.mAttribute.FlagBuffClosure);
        Assert.Empty(unit.mAttribute.additionalProperty);
    }

    /// <summary>
    /// Builds skill row 99 with cooldown froze_time 3, power 1.5 × attack + 20 from factors b and
    /// c, and state 1 at hit rate 100; area, distance, target, limit and effect vary per call.
    /// </summary>
    static SystemStruct.SkillProperty Skill(string area, string distance, string target, string limit, string effect)
    {
        return new SystemStruct.SkillProperty
        {
            skill_id = "99", froze_time = "3", effect_area = area, effect_distance = distance, effect_target = target, effect_limit = limit,
            skill_effect = effect, harm_property = "0", harm_param = "100", harm_factor_a = "0", harm_factor_b = "1.5", harm_factor_c = "20",
            change_other_cur_hp = "0", change_other_max_hp = "0", state_ids = new List<string> { "1" }, state_hit_rate = "100", skill_type = "1"
        };
    }

    [Fact]
    public void ASkillCoversItsAreaReachesItsTargetsNearestFirstAndDealsWhatItsRowSays()
    {
        PetManager manager = Board();
        Pet skiller = Unit(manager, EPetType.pet, 10, "68");
        Pet friend = Unit(manager, EPetType.pet, 11, "0");
        Pet near = Unit(manager, EPetType.monster, 9, "0");
        Pet far = Unit(manager, EPetType.monster, 8, "0");
        Pet corner = Unit(manager, EPetType.monster, 4, "0");
        SkillValue rules = new SkillValue();

        // 1: straight on in its directions (right and left) 2 grids; 2: the square round it; 3: the board
        List<int> line = rules.MapCalculate(skiller, Skill("1", "2", "1", "0", "1")).mapIndex;
        line.Sort();
        // Area 1 runs distance 2 along directions 68 (right and left) from grid 10: 9 and 8 on the
        // left, 11 on the right, and 10 itself.
        Assert.Equal(new List<int> { 8, 9, 10, 11 }, line);
        List<int> square = rules.MapCalculate(skiller, Skill("2", "1", "1", "0", "1")).mapIndex;
        square.Sort();
        // Area 2 with distance 1 is the 3 × 3 square round grid 10: rows 1 to 3, columns 1 to 3.
        Assert.Equal(new List<int> { 5, 6, 7, 9, 10, 11, 13, 14, 15 }, square);
        SkillTarget board = rules.MapCalculate(skiller, Skill("3", "0", "1", "0", "1"));
        Assert.True(ApplicationBase.analysis.isFullScreenSkill(skiller, board));
        // Only the area-3 result counts as full screen; the square does not.
        Assert.False(ApplicationBase.analysis.isFullScreenSkill(skiller, new SkillTarget { mapIndex = square }));

        // enemies nearest first (of equal ones the lower grid) up to the limit; its side with itself; itself
        SkillInformation hit = new SkillInformation(skiller, Skill("3", "0", "1", "2", "1"), true);
        hit.skillTarget = board;
        // Limit 2 of three enemies: near on 9 comes first; far on 8 and corner on 4 both lie two
        // steps off when a diagonal counts as one, so the lower grid 4 is taken.
        Assert.Equal(new[] { near, corner }, SkillResultState.GetInstacne().targets(hit, board.mapIndex));
        hit.skillTarget.target = ESkillTarget.Friend;
        // Friend targets list the skiller first, then the pet on 11.
        Assert.Equal(new[] { skiller, friend }, SkillResultState.GetInstacne().targets(hit, board.mapIndex));
        hit.skillTarget.target = ESkillTarget.Self;
        Assert.Equal(new[] { skiller }, SkillResultState.GetInstacne().targets(hit, board.mapIndex));

        // damage: (1.5 x attack 100 + 20) by property 1 against 2 (x1.25); none for a unit that takes none;
        // a heal is the power; the state lands at 100 %
        skiller.mAttribute.ATK = 100;
        near.mAttribute.staticAttribute.monsterTable.main_proprety = "2";
        SkillBack back = rules.SkillCalculate(near, Skill("1", "1", "1", "1", SkillValue.EffectDamage), 1, skiller);
        // (1.5 × 100 + 20) × 1.25 = 212.5, truncated to 212, with state 1 landing at 100 %.
        Assert.Equal(212, back.damage);
        Assert.Equal(new List<int> { 1 }, back.states);
        near.mAttribute.buff.stateInfo.noDmg = true;
        Assert.Equal(0, rules.SkillCalculate(near, Skill("1", "1", "1", "1", SkillValue.EffectDamage), 1, skiller).damage);
        // A heal on a friend gives the power with no property factor: 1.5 × 100 + 20 = 170.
        Assert.Equal(170, rules.SkillCalculate(friend, Skill("1", "1", "2", "1", SkillValue.EffectHeal), 1, skiller).heal);

        // under fog a hidden enemy is out of a skill's reach
        far.isAroundFog = true;
        ApplicationBase.GetGrid(8).mAttribute.flagFog = true;
        hit.skillTarget.target = ESkillTarget.Enemy;
        // Far on grid 8 is hidden in fog, so of the whole board only the enemies on 4 and 9 stay
        // in reach.
        Assert.Equal(new List<int> { 4, 9 }, Adapter.ValidSkillMap(hit).OrderBy(n => n).ToList());
    }

    [Fact]
    public void ABossStandsOnFourGridsIsStruckFromAnyStrikesAllRoundAndMovesWhereItFits()
    {
        PetManager manager = Board();
        Pet boss = Unit(manager, EPetType.monster, 5, "85", size: "2");
        boss.init();
        Pet right = Unit(manager, EPetType.pet, 7, "64");
        Pet above = Unit(manager, EPetType.pet, 1, "16");
        Pet below = Unit(manager, EPetType.pet, 14, "0");
        Pet aside = Unit(manager, EPetType.pet, 11, "0");
        // Size 2 at grid 5 fills 5, 6, 9 and 10, each of those grids pointing at the boss.
        Assert.All(new[] { 5, 6, 9, 10 }, n => Assert.Same(boss, ApplicationBase.GetGrid(n).pet));
        AttackDetermine.UpdateAttackInfo();
        // Pet 1 (down) reaches 5 and pet 7 (left) reaches 6; pets 11 and 14 have no directions and
        // do not attack.
        Assert.Equal(new[] { above, right }, boss.attackers.OrderBy(p => p.grid.gridNum));
        // The boss strikes every pet next to its footprint, 11 and 14 included, not only those
        // striking it.
        Assert.Equal(new[] { above, right, aside, below }, boss.petStructCanAttack.OrderBy(p => p.grid.gridNum));
        // up, right and down its footprint would cover a pet; left it fits
        Assert.Equal(new List<int> { 4 }, ApplicationBase.analysis.possibleGridsCanMove(boss, 5));
    }

    [Fact]
    public void AMonstersSkillWaitsItsCooldownAndItsAiPicksSkillsByItsEvents()
    {
        PetManager manager = Board();
        Pet monster = Unit(manager, EPetType.monster, 0, "0", id: "m9");
        SystemStruct.SkillProperty a = Skill("1", "1", "1", "1", "1"), b = Skill("1", "1", "1", "1", "1");
        b.skill_id = "98";
        SystemConfig.SkillTable["99"] = a;
        SystemConfig.SkillTable["98"] = b;
        SystemConfig.MonsterSkill["m9"] = new List<string> { "99", "98" };
        monster.mAttribute.petSkill = a;

        // PVE (a player's team): its skill when its cooldown is out and it is not sealed, which starts the cooldown again (froze_time 3)
        GameController.instance.FightMode = EFightMode.PVE;
        // With one round of cooldown left, no skill is chosen.
        monster.mAttribute.SkillCD = 1;
        Assert.Empty(Adapter.monsterSkillAI(monster));
        monster.mAttribute.SkillCD = 0;
        monster.mAttribute.FlagBuffClosure = true;
        Assert.Empty(Adapter.monsterSkillAI(monster));
        monster.mAttribute.FlagBuffClosure = false;
        // Cooldown 0 and unsealed: the skill is used and SkillCD restarts at froze_time 3.
        Assert.Equal(new[] { a }, Adapter.monsterSkillAI(monster));
        Assert.Equal(3, monster.mAttribute.SkillCD);

        // a stage's monsters: its AI's events; at most 2 skills a round (skill_times); the HP event once a round
        GameController.instance.FightMode = EFightMode.STAGE;
        monster.mAttribute.staticAttribute.monsterTable.monster_ai_id = "7";
        // MonsterAI's value for AI 7 caps the skills a round at 2.
        SystemConfig.MonsterAI["7"] = "2";
        // The expected skills fit event_param_adt as the index into MonsterSkill["m9"]: the HP
        // event (type 2, param 50) picks 98, the unconditioned type 1 event picks 99.
        SystemConfig.MonsterAIEvent["7"] = new List<SystemStruct.MonsterAIEvent>
        {
            new SystemStruct.MonsterAIEvent { monster_ai_id = "7", skill_event_type = "2", event_param = "50", event_rate = "100", event_times = "1", event_param_adt = "1", event_times_round = "1" },
            new SystemStruct.MonsterAIEvent { monster_ai_id = "7", skill_event_type = "1", event_param = "0", event_rate = "100", event_times = "3", event_param_adt = "0" }
        };
        // At full HP only the type 1 event fires, twice, up to the cap of 2.
        Assert.Equal(new[] { "99", "99" }, Adapter.monsterSkillAI(monster).Select(s => s.skill_id));
        monster.mAttribute.HP = 40;
        // At 40 of 100 HP the HP event fires first and adds 98, and the type 1 event fills the
        // second slot.
        Assert.Equal(new[] { "98", "99" }, Adapter.monsterSkillAI(monster).Select(s => s.skill_id));
        // HP is still 40, yet the HP event, limited by event_times 1 and event_times_round 1, does
        // not fire again, so the call gives 99 twice.
        Assert.Equal(new[] { "99", "99" }, Adapter.monsterSkillAI(monster).Select(s => s.skill_id));
    }
}

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The battle's rules: damage and combo, stats, who attacks whom, where a unit can move, the end checks.</summary>
public class BattleRulesTests : GameTest
{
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
        Assert.Equal(new[] { 250, 41 }, r.AtkList.Select(a => a.i_AtkEnemy_1));
        Assert.Equal(541f, r.multply);
        Assert.Equal(new[] { 1f, 1.1f }, r.comboTimes);
        Assert.Equal(new[] { 500, 541 }, r.AtkList[1].i_Atk);
        Assert.Equal(new List<bool> { true, false }, ApplicationBase.analysis.propertyRestraintConverter(r.AtkList[0].f_multply_1));

        // a sure crit x1.5; a sure dodge is a miss (0); a weak blow still deals 1
        BattleValue.InputAtkValue crit = Side(200, 0, 0);
        crit.f_Cri = 100f;
        Assert.Equal(150, rules.GetNormalATK(defender, new List<BattleValue.InputAtkValue> { crit }).AtkList[0].i_AtkEnemy_1);
        BattleValue.InputAtkValue dodging = Side(0, 100, 0);
        dodging.f_Miss = 100f;
        BattleValue.OutAtkValue missed = rules.GetNormalATK(dodging, new List<BattleValue.InputAtkValue> { Side(500, 0, 0) }).AtkList[0];
        Assert.True(missed.isMiss);
        Assert.Equal(0, missed.i_AtkEnemy_1);
        Assert.Equal(1, rules.GetNormalATK(defender, new List<BattleValue.InputAtkValue> { Side(50, 0, 0) }).AtkList[0].i_AtkEnemy_1);

        // both with a secondary property: half a blow more by its own factor (3 beats 4)
        BattleValue.OutAtkValue both = rules.GetNormalATK(Side(0, 100, 0, 1, 4), new List<BattleValue.InputAtkValue> { Side(300, 0, 0, 1, 3) }).AtkList[0];
        Assert.Equal(200, both.i_AtkEnemy_1);
        Assert.Equal(125, both.i_AtkEnemy_2);

        // additions: attack +50 and +100 per mille on the attacker, damage reduction 100 per mille on the defender
        BattleValue.InputAtkValue added = Side(200, 0, 0);
        added.list_State.Add(new BattleValue.StateAttribute { id = 1, value = 50, type = 1 });
        added.list_State.Add(new BattleValue.StateAttribute { id = 2, value = 100, type = 1 });
        BattleValue.InputAtkValue reduced = Side(0, 100, 0);
        reduced.list_State.Add(new BattleValue.StateAttribute { id = 6, value = 100, type = 1 });
        Assert.Equal(153, rules.GetNormalATK(reduced, new List<BattleValue.InputAtkValue> { added }).AtkList[0].i_AtkEnemy_1);
        // a defender that takes no damage (a state) takes none
        reduced.avoid = true;
        Assert.Equal(0f, rules.GetNormalATK(reduced, new List<BattleValue.InputAtkValue> { added }).multply);
    }

    [Fact]
    public void ComboCountsAttackersOrBlowsAndStatsFollowTheLevelFormula()
    {
        List<BattleValue.InputAtkValue> attackers = new List<BattleValue.InputAtkValue> { Side(1, 0, 0, 2), Side(1, 0, 0, 1), Side(1, 0, 0, 3) };
        Assert.Equal(3, BattleValue.GetInstance().GetComboCount(attackers, false));
        Assert.Equal(6, BattleValue.GetInstance().GetComboCount(attackers, true));
        Assert.Equal(315f, Adapter.GetBasisValue(12, 0.4f, 14f, 90f));
        Assert.Equal(PlayerConfig.CaculateValue("2.6", "80", "800", "15"), (int)Adapter.GetBasisValue(15, 2.6f, 80f, 800f));
    }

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

    static Pet Unit(PetManager manager, EPetType side, int grid, string directions, string dash = "0", string id = null)
    {
        PetInformation info = new PetInformation { PetType = (int)side, initStation = grid, HP = 100, MaxHP = 100 };
        info.staticAttribute.monsterTable = new SystemStruct.Monster
        {
            monster_id = id ?? "m" + grid, monster_size = "1", move_direction = directions, speed_move_drection = dash,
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

        Assert.Equal(new[] { pet9 }, monster5.attackers);
        Assert.Equal(new[] { pet10 }, monster6.attackers);
        Assert.Empty(monster4.attackers);
        Assert.Empty(monster0.attackers);
        Assert.Equal(new[] { monster5, monster4 }, pet9.attackers);
        Assert.Empty(pet10.attackers);
        // monster 4 stands beside monster 5 in its row and is not attacked: it takes pet 9's cross damage;
        // monster 6 is attacked itself
        Assert.Equal(new[] { monster4 }, monster5.petsCanCross);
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
        Assert.Equal(new List<int> { 6, 8, 9, 13 }, grids);
    }

    [Fact]
    public void TheWinCheckCountsOnlyRealMonsters()
    {
        PetManager manager = Board();
        Unit(manager, EPetType.pet, 3, "0");
        // a pet turned to the monsters' side is a placeholder monster: only such left counts as all dead
        Unit(manager, EPetType.monster, 0, "0", id: "pet");
        Assert.True(manager.isMonsterAllDeath());
        Pet monster = Unit(manager, EPetType.monster, 4, "0");
        Assert.False(manager.isMonsterAllDeath());

        // the HP fraction the rules read is a fraction
        monster.mAttribute.HP = 25;
        Assert.Equal(0.25f, new Converter().convert2InputAtkValue(monster).f_HP_P);
    }
}

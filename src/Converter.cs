using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 类型转换
/// </summary>
public class Converter
{
    public Converter()
    { }
    /// <summary>
    /// 怪物信息
    /// </summary>
    /// <returns>The monster info.</returns>
    public PetInformation getMonsterInfo(string monsterID)
    {
        PetInformation information = new PetInformation();
        information.PetType = (int)ECharacterType.mstChara;
        information.staticAttribute.monsterTable = HashCenter.monster(monsterID);
        return information;
    }
    /// <summary>
    /// 怪物信息 PVP
    /// </summary>
    /// <returns>The monster info.</returns>
    public PetInformation convert2MonsterInfoPVP(PlayerStruct.Fight fight)
    {
        PetInformation information = convert2pet(fight);
        information.PetType = (int)ECharacterType.mstChara;
		// Enemies in PVP face the other way, so both direction masks are mirrored.
		information.staticAttribute.petTable.move_direction = mirrorDirection(information.staticAttribute.petTable.move_direction);
		information.staticAttribute.petTable.speed_move_direction = mirrorDirection(information.staticAttribute.petTable.speed_move_direction);
        information.initStation = this.monsterStation(information.teamOrder);
        information.gonghuiKeJi = fight.GHuiScien;
        information.fateList = fight.Petfriend;
        return information;
    }

    /// <summary>
    /// 类型转换
    /// FIGHT->PetInfor
    /// </summary>
    /// <returns>The to pet.</returns>
    /// <param name='fight'>
    /// Fight.
    /// </param>
    public PetInformation convert2pet(PlayerStruct.Fight fight)
    {
        PetInformation information = new PetInformation();
        information.Level = int.Parse(fight.petLevel);
        information.PetType = (int)ECharacterType.player;
        information.refitParts = fight.refitParts;
        information.isLeader = fight.isLeader > 0 ? true : false;
        information.staticAttribute.petTable = HashCenter.pet(fight.petID);

        information.teamOrder = int.Parse(fight.atkOrder);//宠物站位
        information.ATK_add = fight.atkAdd;
        information.HP_add = fight.hpAdd;
        information.AutoPetId = int.Parse(fight.autoPetID);
        information.initStation = this.petStation(information.teamOrder);
        information.gonghuiKeJi = fight.GHuiScien;
        information.fateList = fight.Petfriend;
        return information;
    }
    /// <summary>
    /// 掉落信息转换
    /// </summary>
    /// <returns>The monster drop.</returns>
    /// <param name='drop'>
    /// Drop.
    /// </param>
    public DropInformation convert2MonsterDrop(SystemStruct.StageAreaMonsterAndDropItem drop)
    {
        return new DropInformation()
        {
            monsterID = drop.monster_id,
            itemID = drop.item_id,
            dropCount = drop.item_amount
        };
    }
    /// <summary>
    /// 宠物和云里等机关的转换
    /// </summary>
    /// <returns>The to event attribute.</returns>
    /// <param name='e'>
    /// E.
    /// </param>
    public EventAttribute convert2EventAttribute(SystemStruct.SpecialEvent e)
    {
        return new EventAttribute()
        {
            ID = int.Parse(e.ID),
            type = int.Parse(e.Type),
            param = int.Parse(e.Property),
            resource = e.Resource,
            character_hint = e.Character_Hint
        };
    }
    /// <summary>
    /// 环境类型转换
    /// </summary>
    /// <returns>The weat att.</returns>
    /// <param name='w'>
    /// W.
    /// </param>
    public WeatherAttribute convert2WeatherAtt(SystemStruct.Weather w)
    {
        return new WeatherAttribute()
        {
            ID = int.Parse(w.weather_id),
            param = int.Parse(w.weather_param),
            type = int.Parse(w.weather_effect_type)
        };
    }

	/// <summary>
	/// 转换
	/// </summary>
	/// <returns>The input value.</returns>
	/// <param name='pet'>
	/// Pet.
	/// </param>
	public BattleValue.InputAtkValue convert2InputAtkValue(Pet pet)
	{
		BattleValue.InputAtkValue input = new BattleValue.InputAtkValue();
		input.i_Atk = pet.mAttribute.ATK;
		input.i_Def = pet.mAttribute.Defense;
		input.f_Cri = pet.mAttribute.CritProbability;
		input.i_AtkTimes = int.Parse(pet.mAttribute.staticAttribute.attack_times);
		input.f_Miss = pet.mAttribute.Miss;
		if(pet.mAttribute.MaxHP != 0)
		{
			// The HP fraction, in floating point. MaxHP 0 is skipped, which leaves the field at its
			// default.
			input.f_HP_P = (float)pet.mAttribute.HP/pet.mAttribute.MaxHP;
		}
		input.f_PA = int.Parse(pet.mAttribute.staticAttribute.main_property);
		input.f_NA = int.Parse(pet.mAttribute.staticAttribute.secondary_property);
		input.i_Level = pet.mAttribute.Level;
		input.list_State = new List<BattleValue.StateAttribute>();
		input.avoid = pet.mAttribute.buff.stateInfo.noDmg;
		foreach(SystemStruct.PropertyAddition pa in pet.mAttribute.additionalProperty)
		{
			input.list_State.Add(convert2AdditionalProperty(pa));
		}

		input.pet = pet;
		return input;
	}
	BattleValue.StateAttribute convert2AdditionalProperty(SystemStruct.PropertyAddition p)
	{
		return new BattleValue.StateAttribute()
		{
			id = int.Parse(p.param_1),
			value = int.Parse(p.param_value_1),
			type = int.Parse(p.additional_type)
		};
	}
	/// <summary>
	/// 镜像格子
	/// </summary>
	/// <returns>The grid.</returns>
	/// <param name='gridnum'>
	/// Gridnum.
	/// </param>
	public int mirrorGrid(int gridnum){
		// Mirrors the column on a 4-wide board and keeps the row; for example, grid 5 (row 1,
		// column 1) becomes 6.
		int column = gridnum % Defines.BoardColumns;
		int row = gridnum / Defines.BoardColumns;
		
		column=Defines.BoardColumns-1-column;
		
		int result = row*Defines.BoardColumns+column;
		return result;
	}
	/// <summary>
	/// 镜像方向
	/// </summary>
	/// <returns>The direction.</returns>
	/// <param name='directions'>
	/// Directions.
	/// </param>
	public int mirrorDirection(int directions){
		int result = 0;
		DirectionClass dc = new DirectionClass();
		List<int> directionList = dc.directions(directions);
		foreach(int i in directionList){
			//镜像操作
			int value = (8-i)%8;
			result+=(int)dc.intToDirection(value);
		}
		return result;
	}
	
	public string mirrorDirection(string dir){
		return mirrorDirection(int.Parse(dir)).ToString();
	}
	
	/// <summary>
	/// slot to gridnum
	/// </summary>
	/// <returns>The station.</returns>
	/// <param name='standNum'>
	/// Stand number.
	/// </param>
	private int petStation(int standNum){

        // Slot numbers start at 1. Slot 1 becomes x 0, y 3, so grid 3; slot 5 becomes x 0, y 2, so
        // grid 2.
        int x = (standNum - 1) % 4;
        int y = 4 - (standNum - 1) / 4 - 1;
        int result = x * 4 + y;
        return result;
    }
	/// <summary>
	/// petStation的镜像转换
	/// </summary>
	/// <returns>The station.</returns>
	/// <param name='standNum'>
	/// Stand number.
	/// </param>
	private int monsterStation(int standNum){

        int x = (standNum - 1) % 4;
        // The row is not flipped, so slot 1 becomes grid 0 and slot 5 becomes grid 1.
        int y = (standNum - 1) / 4;
        int result = x * 4 + y;
        return result;
    }

}

/*
 * Static bridge between battle objects and the calculation classes. Most methods turn Pet data
 * into the inputs that BattleValue, SkillValue, analysis or the AI classes expect, then hand back
 * their results. One static Converter builds the attack input records for every call. The buff
 * methods apply buff changes, then release every buff ID queued in roundDel_ID and clear that
 * queue. ValidSkillMap filters a skill's target cells by target type and fog.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Adapter : 适配器模式
/// 
/// C#中调用GameBase时，需要此适配器进行类型转换
/// Adapter 集合 与GameBase交互的方法
/// </summary>
public class Adapter : ApplicationBase
{
	static Converter convert = new Converter();

    /// <summary>
    /// 发起计算请求 
	/// 计算可移动格子
	/// </summary>
    public static void pathFinding()
    {
		// Once the game is over nothing is recalculated, so pets keep their last CanStayIndex and
		// BossMoveHint.
		if( GameController.instance.GameState == EGameState.GameOver)
		{
			return;
		}

		List<Pet> allPet = ApplicationBase.GetPetManager().getAll();
		foreach (Pet pet in allPet)
		{
			if (pet == null)
			{
				// A null entry stops the whole loop, so pets listed after it keep whatever
				// movement data they already had.
				break;
			}

			pet.CanStayIndex  = analysis.possibleGridsCanMove(pet, pet.grid.gridNum);	//计算可移动格子
			// Reads the CanStayIndex written on the line above, so these two assignments must stay
			// in this order.
			pet.BossMoveHint = analysis.gridsShowMove(pet, pet.CanStayIndex);	//计算整体移动的格子
		}
    }
	
	/// <summary>
	/// AI砍下来的类型
	/// </summary>
	public static StructAI monsterAI(){
		StructAI ai = new StructAI();
		List<int> l = new List<int>();
		// An actionType of 1 on the tutorial switches to the scripted TutorialAI; every other
		// value uses NextAI.
		if(Tutorial.instance.actionType == 1){
			l = new TutorialAI().monsterAI();
		}else{
			l = new NextAI().ai();
		}
		// An empty AI result is replaced by index 0 and the current grid number of the first entry
		// from getMonsters(), so the caller still gets a move. This reads element 0, so at least
		// one monster must exist.
		if(l.Count == 0)
		{
			Debug.LogError("get none aiinfo ");

			l.Add(0);
			l.Add(ApplicationBase.GetPetManager().getMonsters()[0].grid.gridNum);
		}
		// The list is read by position: element 0 becomes monsterIndex and element 1 becomes
		// toIndex.
		ai.monsterIndex = l[0];
		ai.toIndex = l[1];
		return ai;
	}

	public static StructAI petAI(){
		StructAI ai = new StructAI();
		List<int> l = new NextAI().ai();
		if(l.Count == 0)
		{
			Debug.LogError("get none aiinfo ");

			// Same fallback as monsterAI, but the grid comes from the first entry of getPets(),
			// and NextAI is used whatever the tutorial state.
			l.Add(0);
			l.Add(ApplicationBase.GetPetManager().getPets()[0].grid.gridNum);
		}

		ai.monsterIndex = l[0];
		ai.toIndex = l[1];
		return ai;
	}
	
	/// <summary>
	/// Monsters the skill A.
	/// </summary>
	/// <returns>
	/// The skill A.
	/// </returns>
	/// <param name='monster'>
	/// Monster.
	/// </param>
	public static List<SystemStruct.SkillProperty> monsterSkillAI(Pet monster){
		List<SystemStruct.SkillProperty> sk = new List<SystemStruct.SkillProperty>();
		//PVP模式下，怪物无技能
		if (GameController.instance.FightMode == EFightMode.PVP)
		{
			return sk;
		}
		// PVE
		else if (GameController.instance.FightMode == EFightMode.PVE)
		{
			// In PVE a skill is offered only when its cooldown is 0 and FlagBuffClosure is false.
			// Offering it resets SkillCD from the static skill_cd text at once: "3" gives 3. The
			// skill is then not returned again until SkillCD is back at 0.
			if(monster.mAttribute.SkillCD == 0 && monster.mAttribute.FlagBuffClosure == false)
			{
				monster.mAttribute.SkillCD = int.Parse( monster.mAttribute.staticAttribute.skill_cd );
				sk.Add( monster.mAttribute.petSkill );
			}
			return sk;
		}
		
		// Modes other than PVP and PVE get skill IDs from MasterAIClass and look each one up
		// through HashCenter.skill.
		List<string> skillIdList = new List<string>();
		skillIdList = MasterAIClass.SetCurrentMasterSkillAI(monster);
		
		// 将 技能ID 转化为 skillProperty
		foreach(string id in skillIdList)
		{
			SystemStruct.SkillProperty skillProperty = HashCenter.skill( id );
			Debug.Log(skillProperty.skill_id + " " + skillProperty.skill_desc + "  " + skillProperty.skill_name);
			sk.Add( skillProperty );
		}
		
		return sk;
	}
        

	/// <summary>
	/// 获取队伍中技能可用的宠物
	/// </summary>
	/// <returns>
	/// The skill A.
	/// </returns>
	public static List<SystemStruct.SkillProperty> petSkillAi(){
		List<SystemStruct.SkillProperty> skillList = new List<SystemStruct.SkillProperty>();
		List<Pet> ps = ApplicationBase.GetPetManager().getPets();
		foreach(Pet p in ps){
			// Unlike monsterSkillAI, this only collects ready skills and leaves SkillCD untouched.
			if(p.mAttribute.SkillCD == 0 && p.mAttribute.FlagBuffClosure == false)
			{
				skillList.Add( p.mAttribute.petSkill );
			}
		}
        return skillList;
	}
	
	
	/// <summary>
	/// 获取本次攻击连击数
	/// </summary>
	/// <returns>
	/// The combo.
	/// </returns>
	/// <param name='attackers'>
	/// Attackers.
	/// </param>
	public static int GetCombo(List<Pet> attackers){
		List<BattleValue.InputAtkValue> inputs = new List<BattleValue.InputAtkValue>();
		foreach(Pet p in attackers){
			inputs.Add(convert.convert2InputAtkValue(p));
		}
		return BattleValue.GetInstance().GetComboCount(inputs,false);
	}

	/// <summary>
	/// 获取普通攻击伤害值
	/// </summary>
	/// <returns>
	/// The normal A.
	/// </returns>
	/// <param name="beAttacker">
	/// Be attacker.
	/// </param>
	/// <param name="attackers">
	/// Attackers.
	/// </param>
	public static BattleValue.ReturnValue GetNormalATK(Pet beAttacker, List<Pet> attackers)
	{
		List<BattleValue.InputAtkValue> atkValues = new List<BattleValue.InputAtkValue>();
		foreach(Pet p in attackers){
			atkValues.Add(convert.convert2InputAtkValue(p));
		}

		BattleValue.InputAtkValue inputBeAtk = convert.convert2InputAtkValue(beAttacker);
		return BattleValue.GetInstance().GetNormalATK(inputBeAtk,atkValues);
	}
	
	/// <summary>
	/// 根据等级取数值
	/// </summary>
	/// <returns>
	/// 取出的值
	/// </returns>
	public static float GetBasisValue(int level, float a,float b,float c){
		return BattleValue.GetInstance().GetPetValue(level,a,b,c);
	}
	public static string GetBasisValue(int level, string a,string b,string c){
		// String overload: parses the three coefficients as floats, calls the float version and
		// returns the result as text. A non-numeric string makes float.Parse throw.
		return GetBasisValue(level,float.Parse(a),float.Parse(b),float.Parse(c)).ToString();
	}

	/// <summary>
	/// Skills the target.
	/// </summary>
	/// <returns>
	/// The target.
	/// </returns>
	public static SkillTarget SkillTarget(Pet pet, SystemStruct.SkillProperty skill){
		return new SkillValue().MapCalculate(pet, skill);
	}

	/// <summary>
	/// The skiller's main_property text is parsed to an int and passed as the attack value; the
	/// skiller itself is also passed along.
	/// </summary>
	public static SkillBack SkillCalculate(Pet beSkiller, Pet skiller, SystemStruct.SkillProperty skill){
		//将怪物atk转换成int
		return new SkillValue().SkillCalculate(beSkiller, skill, int.Parse(skiller.mAttribute.staticAttribute.main_property), skiller);
	}

	/// <summary>
	/// 和此宠物有关系的buff
	/// 同时让buff执行了一回合
	/// </summary>
	/// <returns>
	/// The will trigger.
	/// </returns>
	/// <param name='pet'>
	/// Pet.
	/// </param>
	//buffEvent为buff的状态（开始，回合开始，回合结束）
	public static List<BaseBuff> BuffsWillTrigger(Pet pet, EStateTriggerType buffEvent, int combo){
		List<BuffResult> fr = new List<BuffResult>();
		List<BaseBuff> result = new List<BaseBuff>();
		// RoundADD advances the pet's buffs for this event and combo count and returns the effects
		// to show. The buff container receives the integer value of buffEvent.
		fr = pet.mAttribute.buff.RoundADD((int)buffEvent, combo);
		foreach(BuffResult b in fr){
			// Each effect gets its own carrier object, created from the asset named "stateCarrier"
			// plus the effect type. A BaseBuff component on it holds the target pet and the
			// effect.
			GameObject o = ResourceCenter.create("BuffImplication", "stateCarrier"+b.type);
			BaseBuff bf = o.AddComponent<BaseBuff>();
			bf.targetPet = pet;
			bf.effect = b;
			result.Add(bf);
		}
		// Buffs whose IDs sit in roundDel_ID are released only after the effect objects exist.
		// Clearing the queue afterwards stops the next call from releasing them again.
		List<int> arr = pet.mAttribute.buff.roundDel_ID;
		foreach(int i in arr){
			pet.releaseBuff(i);
		}
		pet.mAttribute.buff.roundDel_ID.Clear();
		return result;
	}

	public static void AddBuff(AbstractPet pet, int buffID)
	{
		MachineBuff mb = new MachineBuff();
		SystemStruct.StateProperty statePro = HashCenter.state( buffID.ToString() );
		StructBuff sb = BuffFunction.convert2Buff( statePro );
		BuffInformation bio = pet.mAttribute.buff.stateInfo;
		bio.target = pet;
		mb.duration = int.Parse(statePro.state_duration);
		// When isPetControl is false and the duration is neither "0" nor "-1", one extra round is
		// added, so "2" becomes 3. Durations of 0 and -1 stay as read.
		if(GameController.instance.isPetControl == false && statePro.state_duration != "0" && statePro.state_duration != "-1")
		{
			mb.duration = int.Parse(statePro.state_duration) + 1;
		}
		mb.cycle = int.Parse( statePro.time_gap );
		mb.buffStruct = sb;
		mb.setBuffInformation( bio );
		int[] property = new int[]{int.Parse(pet.mAttribute.staticAttribute.main_property), int.Parse(pet.mAttribute.staticAttribute.secondary_property)};
		
		pet.mAttribute.buff.AddBuff( mb, property );
		
		List<int> arr = pet.mAttribute.buff.roundDel_ID;
		foreach(int i in arr){
			pet.releaseBuff(i);
		}
		pet.mAttribute.buff.roundDel_ID.Clear();
	}
	
	/// <summary>
	/// 发消息显示飘血
	/// </summary>
	/// <param name="attacker">
	/// Attacker.
	/// </param>
	/// <param name="beAttacker">
	/// Be attacker.
	/// </param>
	/// <param name="damageValue">
	/// Damage value.
	/// </param>
	/// <param name="attackerProperty">
	/// Attacker property.
	/// </param>
	/// <param name="isPropertyRestraint">
	/// Is property restraint.
	/// </param>
	/// <param name="isBeRestrainted">
	/// Is be restrainted.
	/// </param>
	public static SystemStruct.Damage showDamage(Pet attacker, Pet beAttacker, int damageValue, string attackerProperty, bool isPropertyRestraint, bool isBeRestrainted, bool isCrit){
		return new  SystemStruct.Damage(){
			attackerProperty = int.Parse(attackerProperty),
			damageValue = damageValue,
			isCrit = isCrit,
			isMiss = damageValue ==0 ? true : false,
			isSelfSurmount = isBeRestrainted,
			isSurmount = isPropertyRestraint,
			pos = Physics3D.worldToNGUI(beAttacker.transform.localPosition)
		};

	}

	/// <summary>
	/// 检查清洁模式下，检测是否有效的范围数据
	/// </summary>
	/// <returns>The map.</returns>
	/// <param name="skillInfo">Skill info.</param>
    public static List<int> ValidSkillMap(SkillInformation skillInfo)
    {
        //是否有全屏技能类型
        bool bFull = analysis.isFullScreenSkill(skillInfo.skiller, skillInfo.skillTarget);

        bool bAdd = false;
        List<int> map = new List<int>();
		
		if(skillInfo.skillTarget.mapIndex == null){
			return map;
		}
		
        //循环检查技能范围
        foreach (int gridNum in skillInfo.skillTarget.mapIndex)
        {
		    Grid curGrid = GetGrid(gridNum);
		    if(curGrid == null){
				continue;
			}

            //全屏范围技能
            if (skillInfo.skillTarget.target == ESkillTarget.BattleField)
            {

                // A BattleField target accepts every existing cell and skips the fog rules below.
                bAdd = true;

            }
			else
			{
				//非全屏技能，检测施放目标类型
				if(!bFull)
				{
					// When isFullScreenSkill is false, every cell is kept. Otherwise only the
					// cells that isGridSkillTarget accepts for this skiller and target type are
					// kept.
					bAdd = true;
				}
				else if(analysis.isGridSkillTarget(skillInfo.skiller, skillInfo.skillTarget.target, curGrid))
				{
					bAdd = true;
				}
				else
				{
					bAdd = false;
				}
				
				//如果有雾存在，只能有效自己
				if(curGrid.mAttribute.flagFog)
				{
					//有宠物
					if(curGrid.pet)
					{
						//处于雾效果的宠物，且不是自己的技能，移除
						if(curGrid.pet.isAroundFog || curGrid.pet.mAttribute.isStateInvisible)
						{
							if(curGrid.pet.mAttribute != skillInfo.skiller.mAttribute)
							{
								bAdd = false;
							}
							else
							{
								bAdd = true;
							}
						}
					}
					else//没有宠物
					{
						//四周有雾效力触及格子，自试图移除
						bAdd = false;
					}
				}
			}
            if (bAdd)
            {
                map.Add(gridNum);
            }
        }
        return map;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's numbers: a stat at a level, the combo of an attack and the damage of a normal
/// attack on one defender by all its attackers.
/// </summary>
public class BattleValue
{
	/// <summary>The combo rate rises by this much with each further attacker of the same defender.</summary>
	public const float ComboStep = 0.1f;
	/// <summary>A critical blow's factor.</summary>
	public const float CritFactor = 1.5f;
	/// <summary>The factor of a property that beats the defender's, and of one the defender's beats.</summary>
	public const float RestrainFactor = 1.25f;
	public const float RestrainedFactor = 0.75f;
	/// <summary>The share of a blow that the secondary property adds.</summary>
	public const float SecondaryShare = 0.5f;

	static BattleValue instance;

	public static BattleValue GetInstance()
	{
		if (instance == null) {
			instance = new BattleValue();
		}
		return instance;
	}

	/// <summary>One side of an attack as the rules read it (Converter.convert2InputAtkValue fills it).</summary>
	public class InputAtkValue
	{
		public int i_Atk;
		public int i_Def;
		public float f_Cri;
		public int i_AtkTimes;
		public float f_Miss;
		public float f_HP_P;
		public int f_PA;
		public int f_NA;
		public int i_Level;
		public List<StateAttribute> list_State;
		public bool avoid;
		public Pet pet;
	}

	/// <summary>An addition to a unit's stats: id is the stat (param_1: 1 attack, 2 attack per mille, 3 crit per mille, 4 HP, 5 HP per mille, 6 damage reduction per mille), type 1 a stat addition.</summary>
	public class StateAttribute
	{
		public int id;
		public int value;
		public int type;
	}

	/// <summary>The damage one attacker deals in an attack: per blow of its main and secondary property, their factors, a crit, its lifesteal and the running totals of the attack.</summary>
	public class OutAtkValue
	{
		public int i_AtkEnemy_1;
		public int i_AtkEnemy_2;
		public float f_multply_1 = 1f;
		public float f_multply_2 = 1f;
		public bool isCri;
		public bool isMiss;
		public int heal;
		/// <summary>The defender's damage so far after each attacker of the attack (index = attacker).</summary>
		public List<int> i_Atk = new List<int>();
	}

	/// <summary>An attack on one defender: the whole damage (multply), each attacker's combo rate and its damage.</summary>
	public class ReturnValue
	{
		public float multply;
		public List<float> comboTimes = new List<float>();
		public List<OutAtkValue> AtkList = new List<OutAtkValue>();
	}

	/// <summary>A stat at a level from its a/b/c factors: the same rule as PlayerConfig.CaculateValue (a*L^2+b*L+c, rounded down).</summary>
	public float GetPetValue(int level, float a, float b, float c)
	{
		return PlayerConfig.CaculateValue(a.ToString("R"), b.ToString("R"), c.ToString("R"), level.ToString());
	}

	/// <summary>The combo of an attack: the number of attackers of one defender, or with countTimes the number of their blows.</summary>
	public int GetComboCount(List<InputAtkValue> attackers, bool countTimes)
	{
		if (!countTimes) {
			return attackers.Count;
		}
		int blows = 0;
		foreach (InputAtkValue a in attackers) {
			blows += a.i_AtkTimes;
		}
		return blows;
	}

	/// <summary>
	/// The damage of a normal attack of the attackers, in order, on the defender. Each blow:
	/// misses when a roll falls under the defender's dodge (percent); else deals the attack (with
	/// its additions) less the defence, at least 1, times the property factor (main property
	/// against main property; the secondary property, when both have one, adds half a blow with
	/// its own factor), the combo rate (1 for the first attacker, + ComboStep for each next one),
	/// the crit factor when a roll falls under the crit rate (percent), less the defender's damage
	/// reduction. An attacker deals its blow attack_times times. A defender that takes no damage
	/// (a state) takes 0.
	/// </summary>
	public ReturnValue GetNormalATK(InputAtkValue defender, List<InputAtkValue> attackers)
	{
		ReturnValue result = new ReturnValue();
		List<int> totals = new List<int>();
		float reduction = addition(defender, 6) * 0.001f;
		int total = 0;

		for (int i = 0; i < attackers.Count; i++) {
			InputAtkValue a = attackers[i];
			OutAtkValue value = new OutAtkValue();
			float comboRate = 1f + ComboStep * i;

			int atk = a.i_Atk + addition(a, 1) + (int)Mathf.Floor(a.i_Atk * addition(a, 2) * 0.001f);
			float crit = a.f_Cri + addition(a, 3) * 0.1f;
			value.isMiss = Random.value * 100f < defender.f_Miss;
			value.isCri = !value.isMiss && Random.value * 100f < crit;
			value.f_multply_1 = restraint(a.f_PA, defender.f_PA);
			bool secondary = a.f_NA != 0 && defender.f_NA != 0;
			value.f_multply_2 = secondary ? restraint(a.f_NA, defender.f_NA) : 1f;

			if (!value.isMiss && !defender.avoid) {
				float blow = Mathf.Max(atk - defender.i_Def, 1) * comboRate * (value.isCri ? CritFactor : 1f) * (1f - reduction);
				value.i_AtkEnemy_1 = Mathf.Max((int)(blow * value.f_multply_1), 1);
				if (secondary) {
					value.i_AtkEnemy_2 = (int)(blow * SecondaryShare * value.f_multply_2);
				}
			}

			total += (value.i_AtkEnemy_1 + value.i_AtkEnemy_2) * a.i_AtkTimes;
			totals.Add(total);
			value.i_Atk = totals;
			result.comboTimes.Add(comboRate);
			result.AtkList.Add(value);
		}

		result.multply = total;
		return result;
	}

	/// <summary>The factor of property p against property q: properties 1-5 go round, each beating the next (5 beats 1); 0 is none.</summary>
	public float restraint(int p, int q)
	{
		if (p <= 0 || q <= 0) {
			return 1f;
		}
		if (q == p % 5 + 1) {
			return RestrainFactor;
		}
		if (p == q % 5 + 1) {
			return RestrainedFactor;
		}
		return 1f;
	}

	int addition(InputAtkValue v, int id)
	{
		int sum = 0;
		if (v.list_State != null) {
			foreach (StateAttribute s in v.list_State) {
				if (s.type == 1 && s.id == id) {
					sum += s.value;
				}
			}
		}
		return sum;
	}
}

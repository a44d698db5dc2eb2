using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared pet helpers: the sprite names of a pet's frame, stars and properties, the player's pets
/// as WagnerPets (an owned pet joined with its table row), a pet's team and lock state, and an
/// item's details.
/// </summary>
public class GlobalPetsController
{
	public static string GetCurrentFrameName(string star)
	{
		return "003_kuang" + star;
	}

	public static string GetCurrentStar(string star)
	{
		return "003_xing" + star;
	}

	public static string GetCurrentMainPropName(string property)
	{
		return "003_shuxing" + property;
	}

	public static string GetCurrentSecondPropName(string property)
	{
		return "003_shuxing_fu" + property;
	}

	/// <summary>
	/// Every pet of PlayerConfig.UserPetList with its table values: attack and HP at its level
	/// (plus what was added to them), stars, properties, skills, moves and its team station.
	/// </summary>
	public static List<PlayerStruct.WagnerPet> TurnPlayerPetBeWagnerPet()
	{
		List<PlayerStruct.WagnerPet> list = new List<PlayerStruct.WagnerPet>();
		foreach(PlayerStruct.Pet pet in PlayerConfig.UserPetList.Values)
		{
			SystemStruct.Pet sys_pet = (SystemStruct.Pet)SystemConfig.PetTable[pet.PetID];
			PlayerStruct.WagnerPet wp = new PlayerStruct.WagnerPet();
			wp.Pet = pet;
			wp.AutoPetID = pet.AutoPetID;
			wp.PetID = pet.PetID;
			wp.GroupID = sys_pet.exp_group_id;
			wp.ModleID = sys_pet.pet_model;
			wp.Name = sys_pet.pet_name;
			wp.ICon = sys_pet.pet_icon;
			wp.LeaderValue = sys_pet.leadership;
			wp.Level = pet.Level;
			wp.StarLevel = sys_pet.pet_star;
			wp.AtkValue = (PlayerConfig.CaculateValue(sys_pet.attack_factor_a, sys_pet.attack_factor_b, sys_pet.attack_factor_c, pet.Level) + int.Parse(pet.AtkAdded)).ToString();
			wp.AtkTimes = sys_pet.attack_times;
			wp.HpValue = (PlayerConfig.CaculateValue(sys_pet.hp_factor_a, sys_pet.hp_factor_b, sys_pet.hp_factor_c, pet.Level) + int.Parse(pet.HpAdded)).ToString();
			wp.NomalMove = sys_pet.move_direction;
			wp.HighMove = sys_pet.speed_move_direction;
			wp.IsFly = sys_pet.is_flyer;
			wp.IsLeader = "0";
			wp.TeamOrder = "0";
			wp.SkillID = sys_pet.passive_skill;
			wp.MainSkillID = sys_pet.main_skill;
			wp.PassiveSkillID = sys_pet.passive_skill;
			wp.FightValue = pet.Fight;
			wp.Station = setCurrentPetStation(pet.AutoPetID);
			wp.MainProperty = sys_pet.main_property;
			wp.SecondProperty = sys_pet.secondary_property;
			wp.ExpCoefficient = sys_pet.exp_value;
			wp.SellPrice = sys_pet.sell_price;
			wp.MaxLevel = sys_pet.max_level;
			wp.CurrentExp = pet.Exp;
			wp.RefitStation = PlayerConfig.UserRefitList.ContainsKey(pet.AutoPetID) ? "1" : "0";
			wp.Amount = "1";
			list.Add(wp);
		}
		return list;
	}

	/// <summary>The player's pets as above; with sort true, the strongest (FightValue) first.</summary>
	public static List<PlayerStruct.WagnerPet> TurnPlayerPetBeWagnerPet(bool sort)
	{
		List<PlayerStruct.WagnerPet> list = TurnPlayerPetBeWagnerPet();
		if(sort)
			list.Sort(delegate(PlayerStruct.WagnerPet x, PlayerStruct.WagnerPet y) {
				return int.Parse(y.FightValue).CompareTo(int.Parse(x.FightValue));
			});
		return list;
	}

	/// <summary>"1" when the pet is in one of the player's teams (it cannot be broken down or sent away), "0" otherwise.</summary>
	public static string setCurrentPetStation(string autoPetID)
	{
		return PlayerConfig.UserPetAutoIDInTeam.Contains(autoPetID) ? "1" : "0";
	}

	/// <summary>
	/// True when the pet is not locked. A pet is locked while PlayerPrefs holds the key UserID +
	/// AutoPetID; lock "1" sets that key, "0" deletes it, null only reads it.
	/// </summary>
	public static bool setCurrentPetLockStation(string autoPetID, string lockStation)
	{
		string key = PlayerConfig.UserID + autoPetID;
		if(lockStation == "1")
			PlayerPrefs.SetInt(key, 1);
		else if(lockStation == "0")
			PlayerPrefs.DeleteKey(key);
		return !PlayerPrefs.HasKey(key);
	}

	/// <summary>An item's resource row and the amount the player has of it ("0" when none).</summary>
	public static PlayerStruct.WagnerItem GetCurrentItemDetail(string itemID)
	{
		SystemStruct.ResourceType res = (SystemStruct.ResourceType)SystemConfig.ResTable[itemID];
		PlayerStruct.WagnerItem item = new PlayerStruct.WagnerItem();
		item.ID = itemID;
		item.Name = res.Name;
		item.Icon = res.Icon;
		item.SellPrice = res.Price;
		item.Desc = res.Desc;
		item.StarLevel = res.Star;
		item.ResourceDes = res.Dropdesc;
		item.Amount = PlayerConfig.UserItemList.ContainsKey(itemID) ? ((PlayerStruct.Item)PlayerConfig.UserItemList[itemID]).Amount : "0";
		return item;
	}
}

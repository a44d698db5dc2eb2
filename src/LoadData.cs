/*
 * Turns server JSON, mostly positional arrays read by fixed index, into the static tables in
 * PlayerConfig, SystemConfig and UIClass, and builds per-creature fight lists from those tables.
 * Most Load methods empty their target table first, while the ReLoad and Remove methods patch an
 * existing table by key. The fight builders only read what the loaders stored:
 * InitFightTeamPropertyList needs the pet, team and refit tables filled,
 * InitWarshipFightTeamPropertyList reads FightPetTeamList instead of the team table, and
 * InitPlayer2FightData needs the opponent tables filled by LoadPlayer2Info. ShowIsFriend works
 * out, for each creature, which bond state ids apply given the other creatures in its line-up.
 * Numeric fields are mostly kept as strings and parsed with int.Parse only where needed, so a
 * non-numeric value at those points throws FormatException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;
using Debug = UnityEngine.Debug;

public class LoadData{

	
	
	public LoadData(){
		
	}
	/// <summary>
	/// Copies the basic profile row into PlayerConfig.UserBasic by fixed index; indices 1, 2 and 4
	/// are not read, and the assignments do not follow index order. After storing, it resets
	/// UIClass.staTime to the current Time.time truncated to whole seconds and AddVal to 0. It
	/// refreshes the Main scene's player panel and energy countdown only when that scene is loaded.
	/// </summary>
	public static void LoadBasic(JSONArray json){
		PlayerConfig.UserBasic.user_id=json[0].Str;
			
		PlayerConfig.UserBasic.nickname=json[3].Str;
			
		PlayerConfig.UserBasic.user_level=json[5].Str;
			
		PlayerConfig.UserBasic.user_diamond=json[6].Str;
			
		PlayerConfig.UserBasic.user_coins=json[7].Str;
			
		PlayerConfig.UserBasic.current_exp=json[8].Str;
			
		// int.Parse here and on the flag fields below requires those entries to be numeric
		// strings.
		PlayerConfig.UserBasic.additional_bag_space= int.Parse(json[9].Str);
			
		PlayerConfig.UserBasic.vip_level=json[10].Str;
			
		PlayerConfig.UserBasic.energy=json[11].Str;
			
		PlayerConfig.UserBasic.energy_update_time=json[12].Str;
		
		

		PlayerConfig.UserBasic.sex=json[13].Str;
		
		PlayerConfig.UserBasic.user_diamond_debris=json[18].Str;

		PlayerConfig.UserBasic.month_ticket_remain=int.Parse(json[19].Str);
		
		PlayerConfig.UserBasic.NewMsg=int.Parse(json[14].Str);
		
		PlayerConfig.UserBasic.NewBonus=int.Parse(json[15].Str);
		
		// Sign is the inverse of its flag: 0, or any value not above 0, gives true, while 1 gives
		// false.
		PlayerConfig.UserBasic.Sign= int.Parse(json[16].Str)>0?false:true;

		// This flag is read directly: any value above 0 gives true.
		PlayerConfig.UserBasic.NewActivityBouns=int.Parse(json[20].Str)>0?true:false;

        PlayerConfig.UserBasic.Unlock_times = int.Parse(json[17].Str);
		
		UIClass.staTime=(int)Time.time;
		
		UIClass.AddVal=0;
		Debua.TORVEFEN("Application.loadedLevelName  >>  "+Application.loadedLevelName);
		
		// In any other scene MainSceneContoller.Instance is not touched, so the values are only
		// stored.
		if(Application.loadedLevelName=="Main"){
				MainSceneContoller.Instance.BindPlayerInfo();
				
				MainSceneContoller.Instance.TiLiDaoJiTime();
		}
			
	}
	/// <summary>
	/// Rebuilds the owned-creature table from scratch; each row is [AutoPetID, PetID, Level, Exp,
	/// Fight, AtkAdded, HpAdded]. PetCountList is rebuilt at the same time and holds each distinct
	/// PetID once, so two creatures of the same species add one entry.
	/// </summary>
	public static void LoadPetList(JSONArray json){
		PlayerConfig.UserPetList.Clear();
		
		PlayerConfig.PetCountList.Clear();
		
		foreach(JSONValue v in json){
			JSONArray t=JSONArray.Parse(v.ToString());
			
			PlayerStruct.Pet pet=new PlayerStruct.Pet();
			
			pet.AutoPetID=t[0].Str;
			
			pet.PetID=t[1].Str;
			
			pet.Level=t[2].Str;
			
			pet.Exp=t[3].Str;
			
			pet.Fight=t[4].Str;
			
			pet.AtkAdded=t[5].Str;
			
			pet.HpAdded=t[6].Str;
			
			
			
			// Inserted with Add, unlike ReLoadPetList's indexer, so after the Clear above each row
			// is expected to carry its own AutoPetID.
			PlayerConfig.UserPetList.Add(pet.AutoPetID,pet);
			
			
			if(!PlayerConfig.PetCountList.Contains(pet.PetID)){
				
				PlayerConfig.PetCountList.Add(pet.PetID);
			}
					
		}

	}
	/// <summary>
	/// Merges rows of the same layout into UserPetList without clearing it: a known AutoPetID is
	/// overwritten and a new one is inserted. With show set, UIClass.petList is emptied first and
	/// then receives exactly the creatures in this batch, in row order. PetCountList is not updated
	/// here.
	/// </summary>
	public static void ReLoadPetList(JSONArray json,bool show=false){
			if(show)
				UIClass.petList.Clear();
			foreach(JSONValue v in json){
				JSONArray t=JSONArray.Parse(v.ToString());
				
				PlayerStruct.Pet pet=new PlayerStruct.Pet();

				pet.AutoPetID=t[0].Str;
				
				pet.PetID=t[1].Str;
				
				pet.Level=t[2].Str;
				
				pet.Exp=t[3].Str;
				
				pet.Fight=t[4].Str;
				
				pet.AtkAdded=t[5].Str;
				
				pet.HpAdded=t[6].Str;
				
				if(show)
					UIClass.petList.Add(pet);
				
				PlayerConfig.UserPetList[pet.AutoPetID]=pet;
				
			
			}

	}

	/// <summary>
	/// These three overloads drop owned creatures by AutoPetID, taking a single id, a string array
	/// or a JSON array of id strings; the team, refit and PetCountList tables are left as they are.
	/// </summary>
	public static void RemovePetFromList(string AutoPetID){
		
		PlayerConfig.UserPetList.Remove(AutoPetID);
	}

	public static void RemovePetFromList(string[] AutoPetIDS){
		foreach(string AutoPetID in AutoPetIDS){
			PlayerConfig.UserPetList.Remove(AutoPetID);
		}
		
	}

	public static void RemovePetFromList(JSONArray AutoPetIDS){
		foreach(JSONValue PetID in AutoPetIDS ){
			PlayerConfig.UserPetList.Remove(PetID.Str);
		}
	}
	

	/// <summary>
	/// Sets one owned resource to the remaining count reported for it: 0 removes the entry, and
	/// anything else replaces it with a new Item carrying that count as a string. Ids missing from
	/// SystemConfig.ResTable are ignored, and surplusNum must parse as an integer.
	/// </summary>
	public static void RemoveResFromItemList(string itemID,string surplusNum){
		Debua.TORVEFEN("itemID : "+itemID+"surplusNum : "+surplusNum);
		 if(SystemConfig.ResTable.ContainsKey(itemID)){
			 
			string type=((SystemStruct.ResourceType)SystemConfig.ResTable[itemID]).Type;
			
			// For example surplusNum "0" removes itemID, while "12" stores Amount "12" whatever
			// amount was held before.
			if(int.Parse(surplusNum)==0){
				PlayerConfig.UserItemList.Remove(itemID);
			}else{
				PlayerStruct.Item res=new PlayerStruct.Item();
				
				res.ItemID=itemID;
				
				res.Amount=surplusNum;
				
				PlayerConfig.UserItemList[itemID]=res;
			}
		
		}
		
	}

	/// <summary>
	/// Batch form of the method above: each row is [itemID, remaining] and is handled the same way.
	/// </summary>
	public static void RemoveResFromItemList(JSONArray json){
		foreach(JSONValue v in json){
			JSONArray t=JSONArray.Parse(v.ToString());
			Debug.Log("<<<<<<<<1"+t[0].Str);
			if(SystemConfig.ResTable.ContainsKey(t[0].Str)){
				
				string type=((SystemStruct.ResourceType)SystemConfig.ResTable[t[0].Str]).Type;
				
				if(int.Parse(t[1].Str)==0){
					PlayerConfig.UserItemList.Remove(t[0].Str);
				}else{
					PlayerStruct.Item res=new PlayerStruct.Item();
					
					res.ItemID=t[0].Str;
					
					res.Amount=t[1].Str;
					
					PlayerConfig.UserItemList[t[0].Str]=res;
				}
					

			
			}
				
		}
		
	}

	/// <summary>
	/// Groups team rows [TeamID, AutoPetID, AtkOrder, Leader] by TeamID after both team tables are
	/// cleared. A leader row ("1") for a team that already exists is put at the front of that
	/// team's list, and other rows keep arrival order.
	/// </summary>
	public static void LoadTeamList(JSONArray json){
		//读取数据之前先清空
		PlayerConfig.UserPetTeamList.Clear();

		
		PlayerConfig.UserPetAutoIDInTeam.Clear();
		
		foreach(JSONValue v in json){
			JSONArray t=JSONArray.Parse(v.ToString());
			
			PlayerStruct.PetTeam pt=new PlayerStruct.PetTeam();
			
			pt.TeamID=t[0].Str;
			
			pt.AutoPetID=t[1].Str;
			
			pt.AtkOrder=t[2].Str;
			
			pt.Leader=t[3].Str;

			// A one-element list is built for every row but is only stored when the team is new.
			List<PlayerStruct.PetTeam> petTeamList=new List<PlayerStruct.PetTeam>();
			
			petTeamList.Add(pt);
			
			//是否存在Teamid，没有则新建，有则追加
			if(PlayerConfig.UserPetTeamList.ContainsKey(pt.TeamID)){
				
				// For rows B (not leader), A (leader) and C in the same team, the list grows [B],
				// then [A,B], then [A,B,C].
				if(pt.Leader=="1"){
					((List<PlayerStruct.PetTeam>)PlayerConfig.UserPetTeamList[pt.TeamID]).Insert(0,pt);
				}else{
					((List<PlayerStruct.PetTeam>)PlayerConfig.UserPetTeamList[pt.TeamID]).Add(pt);
				}
				
			}else
				PlayerConfig.UserPetTeamList.Add(pt.TeamID,petTeamList);
			
			// UserPetAutoIDInTeam collects every AutoPetID placed in any team, once, even if it
			// appears in several teams.
			if(!PlayerConfig.UserPetAutoIDInTeam.Contains(pt.AutoPetID)){
				PlayerConfig.UserPetAutoIDInTeam.Add(pt.AutoPetID);
				
			}
					
		}
	}

	/// <summary>
	/// Replaces UIClass.rushGetitemList with the [itemID, amount] rows given; the owned item table
	/// is not touched.
	/// </summary>
	public static void ReLoadItemListByRush(JSONArray json){
		UIClass.rushGetitemList.Clear();
		foreach(JSONValue v in json){
			JSONArray t=JSONArray.Parse(v.ToString());			
				PlayerStruct.Item item=new PlayerStruct.Item();				
				item.ItemID=t[0].Str;				
				item.Amount=t[1].Str;
				Debug.LogError("item.ItemID"+item.ItemID+"item.Count"+item.Amount);
				UIClass.rushGetitemList.Add(item);						
		}
	}
	/// <summary>
	/// Builds PlayerConfig.FightList for the line-up stored under the warship key in
	/// FightPetTeamList, one Fight per entry in list order. Each entry's AutoPetID must exist in
	/// UserPetList, since PetID, level and stats are read from there. If the key is absent
	/// FightList stays empty, and IsPVEForUnoinWar is set to true in both cases.
	/// </summary>
	public static void InitWarshipFightTeamPropertyList(string warship,JSONArray warshipRefit=null){
		//3V3战斗结束后再次进入战斗准备页面
		PlayerConfig.FightList.Clear();

		//根据不同编队查找生物信息
		if(PlayerConfig.FightPetTeamList.ContainsKey(warship)){
			List<PlayerStruct.PetTeam> list=(List<PlayerStruct.PetTeam>)PlayerConfig.FightPetTeamList[warship];

			foreach(PlayerStruct.PetTeam pt in list){
				
				
				PlayerStruct.Fight  fight=new PlayerStruct.Fight();
				
				PlayerStruct.Pet pet=(PlayerStruct.Pet)PlayerConfig.UserPetList[pt.AutoPetID];
				
				fight.autoPetID=pt.AutoPetID;
				
				fight.atkOrder=pt.AtkOrder;
				
				fight.isLeader=int.Parse(pt.Leader);
				
				fight.petID=pet.PetID;
				
				fight.petLevel=pet.Level;
				//生物装配列表
				fight.refitParts=new List<PlayerStruct.RefitPart>();
				
				// These stats are stored as strings on the pet and must parse as integers.
				fight.petFight=int.Parse(pet.Fight);
				
				fight.atkAdd=int.Parse(pet.AtkAdded);

                fight.hpAdd=int.Parse(pet.HpAdded);
                
				fight.GHuiScien = new List<PlayerStruct.GongHuiScience>();
				
				// Bonds are judged against the whole warship line-up, including this creature.
				fight.Petfriend=ShowIsFriend(pet.PetID,list);
				
				// refitParts starts with the creature's own fitted parts, and the warship's parts
				// are appended after them further down.
				if(PlayerConfig.UserRefitList.ContainsKey(pt.AutoPetID)){
					foreach(PlayerStruct.RefitPart rp in (List<PlayerStruct.RefitPart>)PlayerConfig.UserRefitList[pt.AutoPetID]){
						
						fight.refitParts.Add(rp);
					}
				}
				
				
				// Guild research is taken in GonghuiAllScienceId order, and only entries present
				// in UIClass.GongHuiScience with level 1 or more are kept, so level 0 research is
				// left out.
				for(int k=0;k<SystemConfig.GonghuiAllScienceId.Count;k++){
                    string ID = SystemConfig.GonghuiAllScienceId[k];
                    if (UIClass.GongHuiScience.ContainsKey(ID))
                    {
                        PlayerStruct.GongHuiScience gong = (PlayerStruct.GongHuiScience)UIClass.GongHuiScience[SystemConfig.GonghuiAllScienceId[k]];

                        if (int.Parse(gong.scienceLevel) >= 1){
                            fight.GHuiScien.Add(gong);
                        }
                    }
				}
				
				// Each warship part id becomes a RefitPart with only PartID set, so every creature
				// in the line-up gets the same warship parts after its own.
				if(warshipRefit!=null){
					foreach(JSONValue jv in warshipRefit){
						PlayerStruct.RefitPart rp=new PlayerStruct.RefitPart();
						
						rp.PartID = jv.Str;
						
						fight.refitParts.Add(rp);
						
						
					}
				}
				
				PlayerConfig.FightList.Add(fight);
			}
		}
		UIClass.IsPVEForUnoinWar=true;
	}
	
	/// <summary>
	/// Merges [itemID, amount] rows into UserItemList, replacing any held amount with the new one
	/// rather than adding to it. With show set, UIClass.itemList is emptied and then receives just
	/// this batch in row order.
	/// </summary>
	public static void ReLoadItemList(JSONArray json,bool show=false){
		if(show)
			UIClass.itemList.Clear();
		
		foreach(JSONValue v in json){
			JSONArray t=JSONArray.Parse(v.ToString());
			
			PlayerStruct.Item item=new PlayerStruct.Item();
			
			item.ItemID=t[0].Str;
			
			item.Amount=t[1].Str;
			
			if(show)
				UIClass.itemList.Add(item);
			
			if(PlayerConfig.UserItemList.ContainsKey(item.ItemID))
				PlayerConfig.UserItemList[item.ItemID]=item;
			else
				PlayerConfig.UserItemList.Add(item.ItemID,item);
					
			
		}
	}

	/// <summary>
	/// Full reload of owned items with the same [itemID, amount] rows, each itemID added once after
	/// the Clear.
	/// </summary>
	public static void LoadItemList(JSONArray json){
		PlayerConfig.UserItemList.Clear();
		
		foreach(JSONValue v in json){
			JSONArray t=JSONArray.Parse(v.ToString());
			
			PlayerStruct.Item item=new PlayerStruct.Item();
			
			item.ItemID=t[0].Str;
			
			item.Amount=t[1].Str;
			
			PlayerConfig.UserItemList.Add(item.ItemID,item);
					
			
		}
	}
	
	/// <summary>
	/// Merges refit rows [AutoPartID, AutoPetID, PartID] into UserRefitList, which holds one list
	/// of parts per AutoPetID. Any part in that creature's list with the same AutoPartID is removed
	/// before the new row is appended, so sending a part again replaces it instead of duplicating
	/// it.
	/// </summary>
	public static void ReLoadRefitList(JSONArray json){
		foreach(JSONValue v in json){
			JSONArray t=JSONArray.Parse(v.ToString());
			
			PlayerStruct.RefitPart rp=new PlayerStruct.RefitPart();
			
			rp.AutoPartID=t[0].Str;
			
			rp.AutoPetID=t[1].Str;
			
			rp.PartID=t[2].Str;
			
			List<PlayerStruct.RefitPart> refitPartList=new List<PlayerStruct.RefitPart>();
			
			refitPartList.Add(rp);
			
			if(PlayerConfig.UserRefitList.ContainsKey(rp.AutoPetID)){
				
				List<PlayerStruct.RefitPart> temp=(List<PlayerStruct.RefitPart>)PlayerConfig.UserRefitList[rp.AutoPetID];
				
				// The list is walked from the end so RemoveAt does not shift entries still to be
				// checked; if a creature holds parts X and Y and a row for X arrives, its list
				// becomes [Y, X].
				for(int i=temp.Count-1;i>=0;i--){
					if(temp[i].AutoPartID==rp.AutoPartID){
						temp.RemoveAt(i);
					}
				}
				
				((List<PlayerStruct.RefitPart>)PlayerConfig.UserRefitList[rp.AutoPetID]).Add(rp);
				
			}else{
				
				PlayerConfig.UserRefitList.Add(rp.AutoPetID,refitPartList);
			}
					
		}
	}

	/// <summary>
	/// Full reload of UserRefitList with the same row layout, grouping parts by AutoPetID in row
	/// order with no duplicate check.
	/// </summary>
	public static void LoadRefitList(JSONArray json){
		PlayerConfig.UserRefitList.Clear();
		
		foreach(JSONValue v in json){
			JSONArray t=JSONArray.Parse(v.ToString());
			
			PlayerStruct.RefitPart rp=new PlayerStruct.RefitPart();
			
			rp.AutoPartID=t[0].Str;
			
			rp.AutoPetID=t[1].Str;
			
			rp.PartID=t[2].Str;
			
			List<PlayerStruct.RefitPart> refitPartList=new List<PlayerStruct.RefitPart>();
			
			refitPartList.Add(rp);
			
			if(PlayerConfig.UserRefitList.ContainsKey(rp.AutoPetID)){
			
				((List<PlayerStruct.RefitPart>)PlayerConfig.UserRefitList[rp.AutoPetID]).Add(rp);
			
			}else{
				
				PlayerConfig.UserRefitList.Add(rp.AutoPetID,refitPartList);
			}
					
		}
	}
	
	/// <summary>
	/// Groups invite bonus rows [BID, ItemID, ItemCount] into lists keyed by BID, so one bonus id
	/// can grant several items.
	/// </summary>
	public static void LoadInviteBonus(JSONArray json){
		PlayerConfig.UserInviteBonusList.Clear();
		
		foreach(JSONValue v in json){
			JSONArray t=JSONArray.Parse(v.ToString());
			
			Debug.Log(t[0].Str);
			
			PlayerStruct.InviteBonus ivb=new PlayerStruct.InviteBonus();
			
			ivb.BID = t[0].Str;
			
			ivb.ItemID = t[1].Str;
			
			ivb.ItemCount = t[2].Str;
			
			List<PlayerStruct.InviteBonus> InviteBonusList=new List<PlayerStruct.InviteBonus>();
			
			
			InviteBonusList.Add(ivb);
			
			if(PlayerConfig.UserInviteBonusList.ContainsKey(ivb.BID)){
				
				((List<PlayerStruct.InviteBonus>)PlayerConfig.UserInviteBonusList[ivb.BID]).Add(ivb);
				
			}else{
				
				PlayerConfig.UserInviteBonusList.Add(ivb.BID,InviteBonusList);
			}
					
		}
	}
	

	
	/// <summary>
	/// Loads the opponent's creatures and their refit parts, then builds their fight data with the
	/// warship parts and guild research given. refitList is keyed by AutoPetID, and creatures without a key get no parts.
	/// </summary>
	public static void LoadPlayer2Info(JSONArray petList,JSONObject refitList,JSONArray warshipRefitList=null,JSONArray cludTecList=null){
		//读取对战玩家之前先清空
		PlayerConfig.Player2RefitTable.Clear();

		// Opponent rows are [AutoPetID, PetID, Level, AtkPos, IsLeader, Fight, AtkAdded, HpAdded],
		// so attack position and leader flag come with each creature rather than from a team
		// table.
		PlayerConfig.Player2PetTable.Clear();

		foreach(JSONValue v in petList){
			JSONArray t=JSONArray.Parse(v.ToString());
			
			PlayerStruct.Player2Pet pp=new PlayerStruct.Player2Pet();
			
			pp.AutoPetID=t[0].Str;
			
			pp.PetID=t[1].Str;
			
			pp.Level=t[2].Str;
			
			pp.AtkPos=t[3].Str;
			
			pp.IsLeader=t[4].Str;
			
			pp.Fight=t[5].Str;
			
			pp.AtkAdded=t[6].Str;
			
			pp.HpAdded=t[7].Str;
			
			PlayerConfig.Player2PetTable.Add(pp.AutoPetID,pp);
			
		}
		
		// Refits are looked up per opponent creature, so refitList entries for ids not in petList
		// are ignored. Each part row is [AutoPartID, PartID], and the creature id is taken from
		// the key.
		foreach(string key in  PlayerConfig.Player2PetTable.Keys){
			if(refitList!=null&& refitList.ContainsKey(key)){
				JSONArray parts=refitList.GetArray(key);
				if(parts!=null){

					foreach(JSONValue v in parts){
						JSONArray t=JSONArray.Parse(v.ToString());
						
						PlayerStruct.RefitPart rp=new PlayerStruct.RefitPart();
						
						rp.AutoPartID=t[0].Str;
						
						rp.AutoPetID=key;
						
						rp.PartID=t[1].Str;
						
						
						
						List<PlayerStruct.RefitPart> refitPartList=new List<PlayerStruct.RefitPart>();
						
						refitPartList.Add(rp);
						
						if(PlayerConfig.Player2RefitTable.ContainsKey(key)){
						
							((List<PlayerStruct.RefitPart>)PlayerConfig.Player2RefitTable[key]).Add(rp);
						
						}else{
							PlayerConfig.Player2RefitTable.Add(key,refitPartList);
						}
						
						
					}

				}
			}
		}
		// Fight data is built only after both opponent tables are filled, because it reads them.
		InitPlayer2FightData(warshipRefitList,cludTecList);
	}
	
	/// <summary>
	/// Builds Player2FightList from Player2PetTable and Player2RefitTable, so it relies on
	/// LoadPlayer2Info having filled them. Every creature gets the same warship parts and the same
	/// guild research rows, and the research is added with no level filter, unlike the own-side
	/// builders.
	/// </summary>
	public static void InitPlayer2FightData( JSONArray warshipRefitList=null,JSONArray cludTecList=null){
		PlayerConfig.Player2FightList.Clear();

		// A flat copy of the opponent creatures is passed to ShowIsFriend with a null team, which
		// makes it match PetIDs against this list instead of UserPetList.
		List<PlayerStruct.Player2Pet> pet2PetList=new List<PlayerStruct.Player2Pet>();
				      foreach(PlayerStruct.Player2Pet p2P in PlayerConfig.Player2PetTable.Values ){
						     pet2PetList.Add(p2P);
					  }
		foreach(PlayerStruct.Player2Pet pp in PlayerConfig.Player2PetTable.Values ){
			PlayerStruct.Fight  fight=new PlayerStruct.Fight();
			
			fight.autoPetID=pp.AutoPetID;
			
			fight.atkOrder=pp.AtkPos;
			
			fight.isLeader=int.Parse(pp.IsLeader);
			
			fight.petID=pp.PetID;
			
			fight.petLevel=pp.Level;
			
			fight.refitParts=new List<PlayerStruct.RefitPart>();
		
			fight.petFight=int.Parse(pp.Fight);
			
			fight.atkAdd=int.Parse(pp.AtkAdded);

            fight.hpAdd=int.Parse(pp.HpAdded);
            
            fight.Petfriend=ShowIsFriend(pp.PetID,null,pet2PetList);
            
            fight.GHuiScien = new List<PlayerStruct.GongHuiScience>();
			
			if(PlayerConfig.Player2RefitTable.ContainsKey(pp.AutoPetID)){
				fight.refitParts.AddRange((List<PlayerStruct.RefitPart>)PlayerConfig.Player2RefitTable[pp.AutoPetID]);
			}
			if(warshipRefitList!=null){
				foreach(JSONValue jv in warshipRefitList){
					Debug.Log("warshipRefitList : "+jv.Str);
					PlayerStruct.RefitPart rp=new PlayerStruct.RefitPart();
					
					rp.PartID = jv.Str;
					
					fight.refitParts.Add(rp);
					
					
				}
			}
			
			if(cludTecList!=null){
				foreach(JSONValue js in cludTecList){
					// Each research row is [ScienceId, scienceLevel], and a new object is made for
					// each creature.
					var jarry = JSONArray.Parse(js.ToString());
					PlayerStruct.GongHuiScience tws = new PlayerStruct.GongHuiScience();
					tws.ScienceId=jarry[0].Str;
					tws.scienceLevel=jarry[1].Str;
					
					fight.GHuiScien.Add(tws);
				}
			}
			
			PlayerConfig.Player2FightList.Add(fight);
		}
	}
	
	/// <summary>
	/// Rebuilds AwardList so tasks ready to claim (get_bonus "0" and is_done "1") come before all
	/// others, which keep arrival order at the end. Among ready tasks, task "1001" goes to index 0.
	/// Ready tasks seen after it go to index 1 so it stays first, and ready tasks seen before it
	/// are each inserted at index 0, which reverses their order.
	/// </summary>
	public static void LoadAwardList(JSONArray json){
		PlayerConfig.AwardList.Clear();
		bool isRank = false;
		foreach(JSONValue v in json){
			JSONArray t=JSONArray.Parse(v.ToString());
			
			PlayerStruct.Award award=new PlayerStruct.Award();
			
			award.AutoTaskID=t[0].Str;
			
			award.task_id=t[1].Str;
			
			award.task_schedule_value=t[2].Str;
			
			award.is_done=t[3].Str;
			
			award.task_type=t[4].Str;
			
			award.task_name=t[5].Str;
			
			award.task_icon=t[6].Str;
			
			award.target_value=t[7].Str;
			
			award.target_desc=t[8].Str;

			
			award.get_bonus=t[9].Str;
			
			// 可领取 在开始
			if(award.get_bonus=="0"&&award.is_done=="1"){
				//  新手任务
				if(award.task_id=="1001"){
					// Example: rows A ready, B not ready, C ready with id 1001, then D ready give
					// [A], [A,B], [C,A,B], then [C,D,A,B].
					PlayerConfig.AwardList.Insert(0,award);
					isRank = true;
				
				}else if(isRank){
					// isRank is only set after 1001 was inserted, so the list already holds an
					// element and index 1 is valid.
					PlayerConfig.AwardList.Insert(1,award);
					
				}else{
					PlayerConfig.AwardList.Insert(0,award);
				
				}
				
			}else{
				PlayerConfig.AwardList.Add(award);
			}
					
		}
	}

	/// <summary>
	/// Groups bonus rows [task_id, bonus_id, bonus_amount] by task_id, so each task maps to all of
	/// its rewards.
	/// </summary>
	public static void LoadAwardBonusList(JSONArray json){
		//读取数据之前先清空
		PlayerConfig.AwardBonusList.Clear();
		
		foreach(JSONValue v in json){
			JSONArray t=JSONArray.Parse(v.ToString());
			
			PlayerStruct.AwardBonus AwardBonus=new PlayerStruct.AwardBonus();
			
			AwardBonus.task_id=t[0].Str;
			
			AwardBonus.bonus_id=t[1].Str;
			
			AwardBonus.bonus_amount=t[2].Str;

			
			List<PlayerStruct.AwardBonus> awardBonusList=new List<PlayerStruct.AwardBonus>();
			
			awardBonusList.Add(AwardBonus);
			
			//是否存在task_id，没有则新建，有则追加
			if(PlayerConfig.AwardBonusList.ContainsKey(AwardBonus.task_id)){
				((List<PlayerStruct.AwardBonus>)PlayerConfig.AwardBonusList[AwardBonus.task_id]).Add(AwardBonus);
			}else
				PlayerConfig.AwardBonusList.Add(AwardBonus.task_id,awardBonusList);
			
		}
	}
	
	/// <summary>
	/// Full reload of stage progress rows [stage_id, stage_star, is_current_stage], keyed by
	/// stage_id.
	/// </summary>
	public static void LoadStageHistory(JSONArray json){
		PlayerConfig.StageHistory.Clear();
		
		foreach(JSONValue v in json){
			JSONArray t=JSONArray.Parse(v.ToString());
			
			PlayerStruct.Stage stage=new PlayerStruct.Stage();
			
			stage.stage_id=t[0].Str;
			
			stage.stage_star=t[1].Str;
			
			stage.is_current_stage=t[2].Str;
			
			PlayerConfig.StageHistory.Add(stage.stage_id,stage);
					
		}
	}
	
	/// <summary>
	/// Drops from StageHistory every stage whose world in SystemConfig.WorldTable has map_type "6";
	/// each history key must exist in StageList and its map_id in WorldTable. Keys are copied to a
	/// list first so entries can be removed without changing the collection being enumerated.
	/// </summary>
	public static void ClearStageHistoryByFightEt(){
		
		List<string> keys=new List<string>();
		
		foreach(string key in PlayerConfig.StageHistory.Keys){
			keys.Add(key);
		}
		
		foreach(string key in keys){
			
			string mapid=((SystemStruct.Stage)SystemConfig.StageList[key]).map_id;
			
			if(((SystemStruct.World)SystemConfig.WorldTable[mapid]).map_type=="6"){
				PlayerConfig.StageHistory.Remove(key);
			}
		
		}
		
		
	}

	/// <summary>
	/// Records a stage just played: every stored stage is first marked not current, then stageID is
	/// added with stageStar or, if already known, marked current. The stored stars are replaced
	/// only when UIClass.convertStageStarNum ranks the new value at least as high as the old one,
	/// so an equal rank also overwrites and a worse result keeps the old stars.
	/// </summary>
	public static void LoadStageHistoryAddPlus(string stageID,string stageStar="0"){
		
		// clear
		List<string> keys=new List<string>();
		
		// The keys are snapshotted because the loop below writes back into StageHistory.
		foreach(string key in PlayerConfig.StageHistory.Keys){
			keys.Add(key);
		}
		
		
		foreach(string key in keys){
			PlayerStruct.Stage st=(PlayerStruct.Stage)PlayerConfig.StageHistory[key];
			st.is_current_stage="0";
			// The changed record is stored back under its key.
			PlayerConfig.StageHistory[key]=st;
		
		}
		
		if(!PlayerConfig.StageHistory.ContainsKey(stageID)){
			PlayerStruct.Stage stage=new PlayerStruct.Stage();
			
			stage.stage_id=stageID;
			
			stage.stage_star=stageStar;
			
			stage.is_current_stage="1";
			
			PlayerConfig.StageHistory.Add(stage.stage_id,stage);
		}else{
			
			PlayerStruct.Stage stage=(PlayerStruct.Stage)PlayerConfig.StageHistory[stageID];
			
			stage.is_current_stage="1";
			
			if(UIClass.convertStageStarNum(int.Parse(stageStar))>=UIClass.convertStageStarNum(int.Parse(stage.stage_star))){
				stage.stage_star=stageStar;
			}
			
			PlayerConfig.StageHistory[stageID]=stage;
			
			
		}
	}
	/// <summary>
	/// Rebuilds the mailbox from "list" rows [MessageID, IsRead, Type, Addresser, Title, Body,
	/// Date] in row order, and the attachments from "bonus" rows [MessageID, ItemID, Count] grouped
	/// by MessageID. Both tables are emptied first, so a missing key leaves its table empty.
	/// </summary>
	public static void LoadMail(JSONObject json){
		
		PlayerConfig.UserMailList.Clear();
		PlayerConfig.MailBonusList.Clear();
		if(json.ContainsKey("list")&&json.GetArray("list")!=null){
			JSONArray arr=json.GetArray("list");
			
			foreach(JSONValue v in arr){
				JSONArray t=JSONArray.Parse(v.ToString());
					
				PlayerStruct.MailItem mItem=new PlayerStruct.MailItem();
				
				mItem.MessageID=t[0].Str;
				
				mItem.IsRead=t[1].Str;
				
				mItem.Type=t[2].Str;
				
				mItem.Addresser=t[3].Str;
				
				mItem.Title=t[4].Str;
				
				mItem.Body=t[5].Str;
				
				mItem.Date=t[6].Str;
				
				PlayerConfig.UserMailList.Add(mItem);
						
			}
		}
		
		if(json.ContainsKey("bonus")){
			JSONArray arr=json.GetArray("bonus");
			
			foreach(JSONValue v in arr){
				JSONArray t=JSONArray.Parse(v.ToString());
					
				PlayerStruct.MailBonus mBonus=new PlayerStruct.MailBonus();
				
				mBonus.MessageID=t[0].Str;
				
				mBonus.ItemID=t[1].Str;
				
				mBonus.Count=t[2].Str;
					
				List<PlayerStruct.MailBonus> mailBonusList=new List<PlayerStruct.MailBonus>();
				
				mailBonusList.Add(mBonus);
				
				//是否存在，没有则新建，有则追加
				if(PlayerConfig.MailBonusList.ContainsKey(mBonus.MessageID)){
					((List<PlayerStruct.MailBonus>)PlayerConfig.MailBonusList[mBonus.MessageID]).Add(mBonus);
				}else
					PlayerConfig.MailBonusList.Add(mBonus.MessageID,mailBonusList);
						
			}
		}
		
	}

	/// <summary>
	/// Builds PlayerConfig.FightList for the player's own team teamID from UserPetTeamList, in that
	/// team's list order. Each creature gets its own parts, guild research of level 1 or more, and,
	/// in FightET mode, the warship's refit_list parts too. When the team is not stored and teamID
	/// is 1001, a fixed newbie line-up is built instead, and any other missing team leaves
	/// FightList empty.
	/// </summary>
	public static void InitFightTeamPropertyList(int teamID){
		//3V3战斗结束后再次进入战斗准备页面
		PlayerConfig.FightList.Clear();
		//根据不同编队查找生物信息
		if(PlayerConfig.UserPetTeamList.ContainsKey(teamID.ToString())){
			
			List<PlayerStruct.PetTeam> list=(List<PlayerStruct.PetTeam>)PlayerConfig.UserPetTeamList[teamID.ToString()];
			
			foreach(PlayerStruct.PetTeam pt in list){
				
				
				PlayerStruct.Fight  fight=new PlayerStruct.Fight();
				
				PlayerStruct.Pet pet=(PlayerStruct.Pet)PlayerConfig.UserPetList[pt.AutoPetID];
				
				fight.autoPetID=pt.AutoPetID;
				
				fight.atkOrder=pt.AtkOrder;
				
				fight.isLeader=int.Parse(pt.Leader);
				
				fight.petID=pet.PetID;
				
				fight.petLevel=pet.Level;
				//生物装配列表
				fight.refitParts=new List<PlayerStruct.RefitPart>();
				
				fight.petFight=int.Parse(pet.Fight);
				
				fight.atkAdd=int.Parse(pet.AtkAdded);

                fight.hpAdd=int.Parse(pet.HpAdded);
                // Bonds are checked against this team's list only, so creatures outside the team
                // never count.
                fight.Petfriend=ShowIsFriend(pet.PetID,list);
                
				fight.GHuiScien = new List<PlayerStruct.GongHuiScience>();
				
				if(PlayerConfig.UserRefitList.ContainsKey(pt.AutoPetID)){
					foreach(PlayerStruct.RefitPart rp in (List<PlayerStruct.RefitPart>)PlayerConfig.UserRefitList[pt.AutoPetID]){
						
						fight.refitParts.Add(rp);
					}
				}
				
				
				// Same research filter as the warship builder: GonghuiAllScienceId order, level 1
				// or more.
				for(int k=0;k<SystemConfig.GonghuiAllScienceId.Count;k++){
                    string ID = SystemConfig.GonghuiAllScienceId[k];
                    if (UIClass.GongHuiScience.ContainsKey(ID))
                    {
                        PlayerStruct.GongHuiScience gong = (PlayerStruct.GongHuiScience)UIClass.GongHuiScience[SystemConfig.GonghuiAllScienceId[k]];

                        if (int.Parse(gong.scienceLevel) >= 1)
                        {
                            fight.GHuiScien.Add(gong);
                        }
                    }
				}

				// Warship parts are added only in FightET mode and only when refit_list has
				// entries; each becomes a RefitPart with just PartID set.
				if(UIClass.GameMethod==SystemStruct.GameMethod.FightET
					&&PlayerConfig.WarshipInfo.refit_list!=null	&&PlayerConfig.WarshipInfo.refit_list.Count>0){
					foreach(string jv in PlayerConfig.WarshipInfo.refit_list){
						PlayerStruct.RefitPart rp=new PlayerStruct.RefitPart();

						rp.PartID = jv;

						fight.refitParts.Add(rp);
						
						
					}
				}
				
				PlayerConfig.FightList.Add(fight);
			}
		}else if(teamID==1001){
			// Newbie line-up: ids from UIClass.NewbieStagePlayer1Team, in list order, get attack
			// order "1", "2", "3" and so on. The first is leader, all share
			// NewbieStagePlayer1PetLevel and a fight value of 1000, autoPetID is "0", and
			// GHuiScien and Petfriend are not set.
			int i = 1;
			foreach(string ss in UIClass.NewbieStagePlayer1Team){
				PlayerStruct.Fight  fight=new PlayerStruct.Fight();

				SystemStruct.Pet pet = (SystemStruct.Pet)SystemConfig.PetTable[ss];
				
				fight.autoPetID="0";
				
				fight.atkOrder=i.ToString();

                fight.isLeader = (i == 1) ? 1 : 0;

				
				fight.petID=ss;
				
				fight.petLevel=UIClass.NewbieStagePlayer1PetLevel;

				fight.refitParts=new List<PlayerStruct.RefitPart>();

				fight.petFight = 1000;
				i++;
				PlayerConfig.FightList.Add(fight);
			}

		}
	}
	
	/// <summary>
	/// Rebuilds SystemConfig.ServerList from server objects read by field name. Every backslash is
	/// stripped from resurl, so an escaped "\/" becomes "/".
	/// </summary>
	public static void LoadServerList(JSONArray json){
		SystemConfig.ServerList.Clear();
		foreach(JSONValue vv in json){
			
			JSONObject t=JSONObject.Parse(vv.ToString());
			
			SystemStruct.ServerList sl=new SystemStruct.ServerList();
			
			sl.Sid = t["sid"].Str;
			
			sl.Index = t["index"].Str;
			
			sl.Name = t["name"].Str;
			
			sl.Host = t["host"].Str;
			
			sl.State = t["state"].Str;
			
			sl.Alias = t["alias"].Str;
			
			sl.ResVer = t["resver"].Str;
			
			sl.ResUrl = t["resurl"].Str.Replace(@"\","");
			
			SystemConfig.ServerList.Add(sl);
			
			
			t=null;
		}

		json=null;
	}
	/// <summary>
	/// Prepares tables for the stage in UIClass.CurrentStageID: area layout, monsters, per-area
	/// monster and drop rows, weather, clear id and records. Those tables are emptied, and
	/// CurrentStageFirstClear is computed, before the error check, so an error above 0 returns with
	/// empty tables but a set flag. With directClear set, areas, monsters, weather and hid are
	/// skipped, while area_monster drops and records are still loaded.
	/// </summary>
	public static void LoadStageEntry(JSONObject json,bool directClear=false){
		// 关卡结束后载入 战斗准备用
		
		
		SystemConfig.StageArea.Clear();
		
		SystemConfig.Monster.Clear();
		
		SystemConfig.StageMonsterAndDropItem.Clear();
		
		SystemConfig.StageWeatherList.Clear();
		
		SystemConfig.StageRecordList.Clear();
		
		// True when the stage id has no entry in StageHistory, as that table stands at this call.
		UIClass.CurrentStageFirstClear=!PlayerConfig.StageHistory.ContainsKey(UIClass.CurrentStageID.ToString());
		
		UIClass.CurrentStageClearID="";
		
		UIClass.CurrentStageDropItem.Clear();
		
		if(json.ContainsKey("error")&&json.GetNumber("error")>0){
			return ;
		}
		
		
		// Area rows are [area_pos, is_boss_area, is_init, special_events, res, pet_pos_limit,
		// event limits].
		if(!directClear&&json.ContainsKey("area_list")&&json.GetArray("area_list")!=null){
			foreach(JSONValue v in json.GetArray("area_list")){
				
				JSONArray t=JSONArray.Parse(v.ToString());
				
				SystemStruct.StageArea st=new SystemStruct.StageArea();
				
				
				st.area_pos=t[0].Str;
				
				st.is_boss_area=t[1].Str;
				
				st.is_init=t[2].Str;
				
				st.special_events=t[3].Str;
				
				st.res=t[4].Str;
				
				st.pet_pos_limit=t[5].Str;
			

				
				// An empty event list arrives as an empty JSON string, whose text form is two
				// quote characters, so that case and empty text are both skipped; otherwise each
				// inner pair becomes a two-element string array.
				if( !string.IsNullOrEmpty(t[6].ToString()) && t[6].ToString()!="\"\""  ){
					
					ArrayList ar=new ArrayList();
					
					JSONArray arrEvent=JSONArray.Parse(t[6].ToString());
					
					foreach(JSONValue v2 in arrEvent){
						JSONArray arr2=JSONArray.Parse(v2.ToString());
						ar.Add(new string[]{ arr2[0].Str,arr2[1].Str  });
					
					}
					
					
					st.special_event_pos_limit=ar;
				
				}
				
				
				SystemConfig.StageArea.Add(st);
				
				t=null;
			}
		}
		
		
		
		// Monster rows hold twenty scalar fields at indices 0 to 19, then an optional self-buff
		// list at index 20, and are keyed by monster_id.
		if(!directClear&&json.ContainsKey("monster")&&json.GetArray("monster")!=null){
			foreach(JSONValue v in json.GetArray("monster")){
				
				
				JSONArray t=JSONArray.Parse(v.ToString());
				
				SystemStruct.Monster monster=new SystemStruct.Monster();
				
				monster.monster_id=t[0].Str;
				
				monster.monster_name=t[1].Str;
				
				monster.monster_type=t[2].Str;
				
				monster.monster_size=t[3].Str;
				
				monster.main_proprety=t[4].Str;
				
				monster.secondery_property=t[5].Str;
				
				monster.move_direction=t[6].Str;
				
				monster.speed_move_drection=t[7].Str;
				
				monster.is_flyer=t[8].Str;
				
				monster.attack_times=t[9].Str;
				
				monster.monster_atk=t[10].Str;
				
				monster.monster_hp=t[11].Str;
				
				monster.monster_defense=t[12].Str;
				
				monster.crit_rate=t[13].Str;
				
				monster.dodge_rate=t[14].Str;
				
				monster.coins_value=t[15].Str;
				
				monster.exp_value=t[16].Str;
				
				monster.monster_ai_id=t[17].Str;
				
				monster.monster_model=t[18].Str;
				
				monster.is_def=t[19].Str;
				
				// Same empty-string test as the area events; each buff is stored as its string
				// value.
				if(!string.IsNullOrEmpty(t[20].ToString())  && t[20].ToString()!="\"\"" ){
					
					ArrayList mon=new ArrayList();
					
					JSONArray buffList=JSONArray.Parse(t[20].ToString());
					
					foreach(JSONValue v2 in buffList){
						mon.Add(v2.Str);
					
					}
					
					
					monster.self_buffs=mon;
				
				}
				
				
				SystemConfig.Monster.Add(monster.monster_id,monster);
				
				t=null;
			}
		}
		
		
		
		// Each area_monster entry is one area's list of [monster_id, item_id, item_amount,
		// monster_pos_limit], stored under the area's index as a string, so the first area is key
		// "0".
		if(json.ContainsKey("area_monster")&&json.GetArray("area_monster")!=null){
			for(int i=0;i<json.GetArray("area_monster").Length;i++){
				
				JSONArray t=JSONArray.Parse(json.GetArray("area_monster")[i].ToString());
				
				List<SystemStruct.StageAreaMonsterAndDropItem> monsterList=new List<SystemStruct.StageAreaMonsterAndDropItem>();
				
				foreach(JSONValue v in t){
					JSONArray mt=JSONArray.Parse(v.ToString());
				
					SystemStruct.StageAreaMonsterAndDropItem monsterItem=new SystemStruct.StageAreaMonsterAndDropItem();
					
					monsterItem.monster_id=mt[0].Str;
					
					monsterItem.item_id=mt[1].Str;
					
					monsterItem.item_amount=mt[2].Str;
					
					monsterItem.monster_pos_limit=mt[3].Str;
					
					monsterList.Add(monsterItem);
					
					
					// save temp itemid
					if(mt[1].Str!="0"){
						// Item id "0" means no drop. Each drop is saved as [itemID, amount, star],
						// where star is the resource's Star only for type "1" and "0" otherwise;
						// the id must be a key in ResTable. ClearStageAddRes reads this list.
						string[] cum=new string[]{mt[1].Str,mt[2].Str,""};
						
						SystemStruct.ResourceType res=((SystemStruct.ResourceType)SystemConfig.ResTable[mt[1].Str]);
						
						if(res.Type=="1"){
							cum[2]=res.Star;
						}else{
							cum[2]="0";
						}
						
						
						UIClass.CurrentStageDropItem.Add(cum);
					}
							
		
					
					mt=null;
				}
				
				SystemConfig.StageMonsterAndDropItem.Add(i.ToString(),monsterList);
				
				t=null;
			
			}
		}
		
		
		
		if(!directClear&&json.ContainsKey("weather")&&json.GetArray("weather")!=null){
			foreach(JSONValue s in json.GetArray("weather")){
				
				
				SystemConfig.StageWeatherList.Add(s.Str);
			
			
			}
		
		}
		
		
		
		// hid becomes CurrentStageClearID; it stays empty when absent or when directClear is set.
		if(!directClear&&json.ContainsKey("hid")&&json.GetString("hid")!=null){
			UIClass.CurrentStageClearID=json["hid"].Str;
		}
		
		// Record rows [record_id, record_type, type_value] are read from the array value directly
		// rather than parsed again from text.
		if(json.ContainsKey("record")&&json.GetArray("record")!=null){
			foreach(JSONValue eve in json.GetArray("record")){
				JSONArray eveArry=eve.Array;
				
				SystemStruct.Record record=new SystemStruct.Record();
				
				record.record_id=eveArry[0].Str;
				
				record.record_type=eveArry[1].Str;
				
				record.type_value=eveArry[2].Str;
				
				SystemConfig.StageRecordList.Add(record);
				
				Debug.Log(record.record_id+" "+record.record_type+" "+record.type_value);
			}
		}
			
		json=null;
		
	}

	/// <summary>
	/// Adds the drops saved by LoadStageEntry to the owned item table; each drop id must be in
	/// ResTable. Only resource types 2, 3, 9, 10 and 12 to 20 are added, all falling through to the
	/// same code, and other types are skipped.
	/// </summary>
	public static void ClearStageAddRes(){
		if(UIClass.CurrentStageDropItem.Count>0){
			foreach(string[] t in UIClass.CurrentStageDropItem){
				Debua.TORVEFEN(t[0],t[1]);
				
				string type=((SystemStruct.ResourceType)SystemConfig.ResTable[t[0]]).Type;
				
				switch(type){
					case "9":
					
					case "10":
					
					case "12":
					
					case "13":

					case "14":
					
					case "15":

					case "16":
					
					
					case "17":

					case "18":

					case "19":

					case "20":
					
					
					
					case "2":
					
					case "3":
						
						// The new amount is the drop plus what is held, so 5 held and 3 dropped
						// stores "8"; an item not held starts from 0.
						int surplusNUm=0;
						
						if(PlayerConfig.UserItemList.ContainsKey(t[0]))
							surplusNUm=int.Parse(((PlayerStruct.Item)PlayerConfig.UserItemList[t[0]]).Amount);
						
						
						PlayerStruct.Item item=new PlayerStruct.Item();
						
						item.ItemID=t[0];
						
						item.Amount=(int.Parse(t[1])+surplusNUm).ToString();
						
						PlayerConfig.UserItemList[t[0]]=item;

					
						break;
					
					default:
						break;
				
				}
			
			}
		
		}
		

	
	}
	/// <summary>
	/// Replaces the male nickname list when isMale is 1 and the female list for any other value,
	/// keeping the order of json.
	/// </summary>
	public static void LoadNickname(JSONArray json,int isMale=1){
		if(isMale==1){
			SystemConfig.MaleNicknameList.Clear();
			foreach(JSONValue v in json)
               SystemConfig.MaleNicknameList.Add(v.Str);
            
			json=null;
		}else{
			SystemConfig.FemaleNicknameList.Clear();
			
			foreach(JSONValue v in json)
               SystemConfig.FemaleNicknameList.Add(v.Str);
			
			json=null;
		
		}
		
	}
	
	/// <summary>
	/// Adds species ids to PetCountList without clearing it. With isPet false each value is an id
	/// and is appended even if already listed. With isPet true each value is a creature row whose
	/// index 1 is the PetID, and only ids not yet listed are added.
	/// </summary>
	public static void LoadPetCount(JSONArray json,bool isPet=false){
		
		if(!isPet){
			
			foreach(JSONValue v in json){
               PlayerConfig.PetCountList.Add(v.Str);
			}
		
		}else{
			foreach(JSONValue v in json){
				
				JSONArray arr=JSONArray.Parse(v.ToString());
				
			  if(!PlayerConfig.PetCountList.Contains(arr[1].Str))
               PlayerConfig.PetCountList.Add(arr[1].Str);
			}
		
		}
		
		json=null;

	}
	
	/// <summary>
	/// Empties WarshipTable and reads the state_unlock, position_unlock and refit_part arrays from
	/// json.
	/// </summary>
	public static void LoadWarship(JSONObject json){

		PlayerConfig.WarshipTable.Clear();

		JSONArray stateIdArr=json.GetArray("state_unlock");
		
		JSONArray positionUnlockArr=json.GetArray("position_unlock");
		
		JSONArray refitPropertyArr=json.GetArray("refit_part");
		
		if(stateIdArr!=null){
			foreach(JSONValue si in stateIdArr){
				foreach(JSONValue pu in positionUnlockArr){
				
					JSONArray arryPu=JSONArray.Parse(pu.ToString());
					
				}
			
			}
		}

		
	}

    //宠物羁绊
    public static List<string> ShowIsFriend(string petId, List<PlayerStruct.PetTeam> team, List<PlayerStruct.Player2Pet> Player2Pet=null)
    {
        // Returns the bond state ids that apply to petId given its line-up: team for own
        // creatures, resolved through UserPetList, or the Player2Pet list when team is null. Each
        // bond has up to four slots, where "0" means unused and ';' separates alternative ids, and
        // a slot is met when any of its ids is in the line-up. A type "2" bond fires when petId is
        // in slot 1 and slots 2 to 4 are all met; any other bond fires when petId is in some slot
        // and every other slot is met. Repeats across bonds stay in the result.
        List<string> AllFate = new List<string>();

        for (int i = 0; i < SystemConfig.allPetFriends.Count; i++)
        {
            SystemStruct.PetFriend temp = (SystemStruct.PetFriend)SystemConfig.allPetFriends[i];
            // Type "2": slot 1 only lists the triggering creatures. Example: fate_fri1 "A;B",
            // fate_fri2 "C" and the rest "0": for petId "B" the bond fires only if C is in the
            // line-up.
            if (temp.fate_type == "2")
            {
                //判断该编队是否有触发条件id
                bool HaveFriend = false;

                if (temp.fate_fri1.Contains(";")==false)
                {
                    if (temp.fate_fri1 == petId)
                    {
                        HaveFriend = true;
                    }
                }
                else
                {
                    string[] str = temp.fate_fri1.Split(new char[] { ';' });
                    for (int kk = 0; kk < str.Length; kk++)
                    {
                        if (str[kk]==petId)
                        {
                            HaveFriend = true;
                        }

                    }
                }
             
                if (HaveFriend)
                {
                    List<string> petIdList = new List<string>();
                    //将羁绊生物id先加入列表
                    if (temp.fate_fri2 != "0")
                    {
                        petIdList.Add(temp.fate_fri2);
                    }
                    if (temp.fate_fri3 != "0")
                    {
                        petIdList.Add(temp.fate_fri3);
                    }
                    if (temp.fate_fri4 != "0")
                    {
                        petIdList.Add(temp.fate_fri4);
                    }
                    //遍历两种出击编队
                    bool haveFriend2 = petIdList.Count > 0;//是否开启羁绊
                    // haveFriend2 starts false when there are no partner slots, so a type "2" bond
                    // with only slot 1 never fires.
                    for (int j = 0; j < petIdList.Count; j++)
                    {
                        if (petIdList[j].Contains(";") == false)
                        {
                            // Counts line-up members with this PetID; every team entry's AutoPetID
                            // must be a key in UserPetList.
                            int ss = 0;
                            
                            if (team!=null)
                            {
                                foreach (PlayerStruct.PetTeam pt in team)
                                {
                                    PlayerStruct.Pet pet = (PlayerStruct.Pet)PlayerConfig.UserPetList[pt.AutoPetID];
                                    if (pet.PetID == petIdList[j])
                                    {
                                        ss++;
                                    }
                                }
                            }
                            else
                            {
                                for (int k=0;k<Player2Pet.Count;k++)
                                {
                                    if (Player2Pet[k].PetID == petIdList[j])
                                    {
                                        ss++;
                                    }
                                }
                            }
                            
                            if (ss == 0)
                            {
                              
                                haveFriend2 = false;
                            }
                        }
                        else
                        {
                            // For a slot with alternatives, one match of any listed id is enough.
                            string[] str = petIdList[j].Split(new char[] { ';' });
                            int matches = 0;
                            if (team!=null)
                            {
                                for (int gg = 0; gg < str.Length; gg++)
                                {
                                    foreach (PlayerStruct.PetTeam pt in team)
                                    {
                                        PlayerStruct.Pet pet = (PlayerStruct.Pet)PlayerConfig.UserPetList[pt.AutoPetID];
                                        if (pet.PetID == str[gg])
                                        {
                                            matches++;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                for (int gg = 0; gg < str.Length; gg++)
                                {
                                    for (int ss = 0; ss < Player2Pet.Count; ss++)
                                    {
                                        if (Player2Pet[ss].PetID == str[gg])
                                        {
                                            matches++;
                                        }
                                    }
                                }
                            }
                            if (matches == 0)
                            {                                
                                haveFriend2 = false;
                            }
                        }
                    }
                    if (haveFriend2)
                    {
                        for (int aa = 0; aa < temp.state_id.Count; aa++)
                        {
                            AllFate.Add(temp.state_id[aa]);

                            UnityEngine.Debug.LogError(temp.state_id[aa]);
                        }

                      

                    }
                }



               
            }
            else
            {
                List<string> petIdList = new List<string>();
                //将羁绊生物id先加入列表
                if (temp.fate_fri1 != "0")
                {
                    petIdList.Add(temp.fate_fri1);
                }
                if (temp.fate_fri2 != "0")
                {
                    petIdList.Add(temp.fate_fri2);
                }
                if (temp.fate_fri3 != "0")
                {
                    petIdList.Add(temp.fate_fri3);
                }
                if (temp.fate_fri4 != "0")
                {
                    petIdList.Add(temp.fate_fri4);
                }
                //判断该编队是否有触发条件id
                int HaveFriend = -1;
                // HaveFriend ends as the last slot containing petId, and that slot is skipped by
                // the checks below.
                for (int j = 0; j < petIdList.Count; j++)
                {
                    if (petIdList[j].Contains(";") == false)
                    {
                        if (petId == petIdList[j])
                        {
                            HaveFriend = j;
                        }
                    }
                    else
                    {
                        string[] str = petIdList[j].Split(new char[] { ';' });
                        for (int gg = 0; gg < str.Length; gg++)
                        {
                            if (petId == str[gg])
                            {
                                HaveFriend = j;
                            }
                        }
                    }
                }

                // Example: slots "A", "B;C", "0", "0" and petId "C": HaveFriend is 1, so only slot
                // 0 is checked and the bond fires when A is in the line-up. A bond whose only slot
                // holds petId fires with no further check.
                if (HaveFriend != -1)
                {                    
                    //遍历两种出击编队
                    bool haveFriend2 = true;//是否开启羁绊
                    for (int j = 0; j < petIdList.Count; j++)
                    {
                        if (j != HaveFriend)
                        {
                            if (petIdList[j].Contains(";") == false)
                            {
                                int ss = 0;
                                
                                if (team!=null)
                                {
                                    foreach (PlayerStruct.PetTeam pt in team)
                                    {
                                        PlayerStruct.Pet pet = (PlayerStruct.Pet)PlayerConfig.UserPetList[pt.AutoPetID];
                                        if (pet.PetID == petIdList[j])
                                        {
                                            ss++;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int k=0;k<Player2Pet.Count;k++)
                                    {
                                        if (Player2Pet[k].PetID == petIdList[j])
                                        {
                                            ss++;
                                        }
                                    }
                                }
                                
                                if (ss == 0)
                                {                                  
                                    haveFriend2 = false;
                                }
                            }
                            else
                            {
                                string[] str = petIdList[j].Split(new char[] { ';' });
                                int matches = 0;
                                
                                if (team!=null)
                                {
                                    for (int gg = 0; gg < str.Length; gg++)
                                    {
                                        foreach (PlayerStruct.PetTeam pt in team)
                                        {
                                            PlayerStruct.Pet pet = (PlayerStruct.Pet)PlayerConfig.UserPetList[pt.AutoPetID];
                                            if (pet.PetID == str[gg])
                                            {
                                                matches++;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    for (int gg = 0; gg < str.Length; gg++)
                                    {
                                        for (int ss = 0; ss < Player2Pet.Count; ss++)
                                        {
                                            if (Player2Pet[ss].PetID == str[gg])
                                            {
                                                matches++;
                                            }
                                        }
                                    }
                                }
                                if (matches == 0)
                                {                                    
                                    haveFriend2 = false;
                                }
                            }
                        }
                 
                    }
                    if (haveFriend2)
                    {
                        for (int aa = 0; aa < temp.state_id.Count; aa++)
                        {
                            AllFate.Add(temp.state_id[aa]);
                            UnityEngine.Debug.LogError(temp.state_id[aa]);
                        }
                    }
                }
            }
        }
        // Logs the count on every call and returns the list, which is empty when no bond fires.
        UnityEngine.Debug.LogError("AllFate.cout="+AllFate.Count+"petid="+petId);
        return AllFate;
    }
	
}

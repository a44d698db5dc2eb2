/*
 * Fills one leaderboard row from a PlayerStruct.ListBangInfo and a 1-based rank. Bind first hides
 * every rank widget, then shows the rank as sprites (1 to 3, 4 to 9, 10 to 99) or as plain text
 * from 100 up. It puts the player's name and leader pet into an icon that ignores touches, and
 * fills the labels of every board type. It then hides all five board groups and shows only the one
 * Type picks. On several boards a row whose key value is "0" is destroyed unless IsYourself was
 * set before Bind.
 */
using System;
using UnityEngine;

/// <summary>
/// 榜单 item的类
/// </summary>
public class AllPaiHangBangItems : MonoBehaviour
{
	//字标或字
	public UISprite ShiWei,  //十位
					GeWei,   //个位
					QianShan;//千,11~19
	public UILabel Mingci;    	//玩家名次
	public GameObject  WuMing; //未上榜 
	public UIPetIcon  PetIcon;//头像
	public UILabel Pet_Name;//头像

	public GameObject List_yuanzheng,List_Pve,List_pvp,List_zhandouli,List_fuben;//5个item类型

	public UILabel 	Pve_DuizhanNums, //Pve胜利场数 4
	  				Pve_Shenglv,
					Pvp_ChangeThings,//根据不同的pvp榜单，更换以下内容/5 
					Pvp_ShengLv,
					Pvp_Rank;
	public UISprite Pvp_duanwei;      //pvp段位 5
	public UILabel  Stars_changeThings,//3 
					FuBen_Stars,        //13周赛5星个数
			        FuBen_GuanQiaNums, //13周赛关卡
					FuBen_VipLevel,  //13复本-世界关卡数  15
					YuanZ_VipLevel, //17
					YuanZ_GuanQiaNum; //17

	/// <summary>
	/// Set before Bind on the local player's row; it keeps a zero-value row on screen that would
	/// otherwise be destroyed.
	/// </summary>
	public bool IsYourself;


	// Use this for initialization
	void Start () {
	
	}
	
	#region 排行榜榜单item绑定
	/// <summary>
	/// 绑定！！传入 1.对象  2名次   3榜单（练习，伙伴个数，练习，经验）
	/// </summary>
	public void Bind(PlayerStruct.ListBangInfo Items,int ListNums,int Type)
	{
		//全清
		QianShan.gameObject.SetActive(false);
		GeWei.gameObject.SetActive(false);
		ShiWei.gameObject.SetActive(false);
		if(Mingci!=null)
			Mingci.gameObject.SetActive(false);
		
		#region 根据名次排序，显示
		//11~19图片位
		if(ListNums<=3)
		{
			QianShan.gameObject.SetActive(true);
			// Ranks 1 to 3 count down from 19 to pick the sprite: rank 1 gives "009_wenzi18" and
			// rank 3 gives "009_wenzi16".
			QianShan.spriteName = "009_wenzi" + (19 - ListNums).ToString();  //反过来
			QianShan.MakePixelPerfect();
		}
		else if(ListNums<10)//1~9数字图片位
		{
			GeWei.gameObject.SetActive(true);
			GeWei.spriteName = "009_shuzi_1" + ListNums.ToString();
			GeWei.MakePixelPerfect();

		}
		else if(ListNums<100)//10~99数字图片位
		{
			// _shiwei gets the units digit and _gewei the tens digit. Rank 47 gives 7 and 4, so
			// GeWei shows "009_shuzi_17" and ShiWei shows "009_shuzi_14".
			int _shiwei = ListNums%10;//10~19 10:此处10是1（需要图片处理）
			int _gewei = ListNums/10;//
			
			GeWei.gameObject.SetActive(true);
			GeWei.spriteName = "009_shuzi_1" + _shiwei.ToString();
			if(_shiwei==0) //20的情况：20带入公式应该为0
			{
				// Every multiple of ten has units digit 0, so rank 30 also puts "009_shuzi_20" on
				// GeWei instead of "009_shuzi_10".
				GeWei.spriteName = "009_shuzi_20";
			}
			GeWei.MakePixelPerfect();
			
			ShiWei.gameObject.SetActive(true);
			ShiWei.spriteName = "009_shuzi_1" + _gewei.ToString(); 
			ShiWei.MakePixelPerfect();
		}
		else //其他数字label
		{
			Mingci.gameObject.SetActive(true);
			Mingci.text = ListNums.ToString();
		}
		#endregion

		Pet_Name.text = Items.Name;
		PetIcon.Pet.AutoPetID = "0";
		PetIcon.Pet.PetID = Items.LeaderPetId;
		PetIcon.Pet.Level = Items.LeaderLevel;
		PetIcon.SetPetInfo();
		// With press action off, state cleared and the collider disabled, the icon takes no
		// touches.
		PetIcon.DisablePressAction = true;
		PetIcon.ClearStateAndLock = true;
		PetIcon.GetComponent<Collider>().enabled = false;

		// The labels of every board type are filled on each call, whatever Type is; only the group
		// shown below makes them visible.
		FuBen_GuanQiaNums.text = Items.NormalGuanqiaNums;
		FuBen_Stars.text = Items.NormalStarsNums;
		FuBen_VipLevel.text =  Items.VipLevel;
		YuanZ_VipLevel.text =  Items.VipLevel;
		YuanZ_GuanQiaNum.text = Items.YuanZGuanQiaNums;
		/*13.14添加*/

		Pve_DuizhanNums.text = Items.PveWinTimes;
		Pve_Shenglv.text = Items.PveShenglv+"%";
		Pvp_ShengLv.text = Items.PvpShenglV+"%";
		Pvp_Rank.text = Items.PvpJiFen;

		// All five groups are hidden first, so a row shows at most one group; a Type outside 1 to
		// 10 leaves every group hidden.
		List_Pve.SetActive(false);
		List_pvp.SetActive(false);
		List_zhandouli.SetActive(false);
		List_fuben.SetActive(false);
		List_yuanzheng.SetActive(false);


		switch(Type)
		{
			case 1:
				List_Pve.SetActive(true);
				break;
			case 2:
				if(Items.PvpJiFen == "0" && !IsYourself)//如果为0,且不为个人的item，即不显示
				{
					// Destroy takes effect after the current update loop, so the rest of this case
					// still runs on the row being removed.
					GameObject.Destroy(gameObject);
				}else if(Items.PvpJiFen == "0" && IsYourself)
				{
					QianShan.gameObject.SetActive(false);
					GeWei.gameObject.SetActive(false);
					ShiWei.gameObject.SetActive(false);
					Pvp_Rank.text = ChineseConfig.CompeteBeginTime[UIClass.LanguangType][2];
				}
				List_pvp.SetActive(true);
				Pvp_duanwei.gameObject.SetActive(true);
				// The score is parsed and turned into a ladder level, and that level number is
				// appended to "009_duanwei" to pick the tier sprite.
				SystemStruct.PvpLevel Level1 =  UIClass.GetCurrentLadderLevel(int.Parse(Items.PvpJiFen));
				Pvp_duanwei.spriteName =  "009_duanwei"+ Level1.level;
				break;
			case 3:
				if(Items.PvpLiansheng == "0" && !IsYourself)//如果为0,且不为个人的item，即不显示
				{
					GameObject.Destroy(gameObject);
				}else if(Items.PvpLiansheng == "0" && IsYourself)
				{
					QianShan.gameObject.SetActive(false);
					GeWei.gameObject.SetActive(false);
					ShiWei.gameObject.SetActive(false);
					Pvp_Rank.text = ChineseConfig.CompeteBeginTime[UIClass.LanguangType][2];
				}
				List_pvp.SetActive(true);
				Pvp_duanwei.gameObject.SetActive(false);
				Pvp_ChangeThings.text = Items.PvpLiansheng;
				break;
			case 4:
				if(Items.PvpWinTimes == "0" && !IsYourself)//如果为0,且不为个人的item，即不显示
				{
					GameObject.Destroy(gameObject);
				}else if(Items.PvpWinTimes == "0" && IsYourself)
				{
					QianShan.gameObject.SetActive(false);
					GeWei.gameObject.SetActive(false);
					ShiWei.gameObject.SetActive(false);
					Pvp_Rank.text = ChineseConfig.CompeteBeginTime[UIClass.LanguangType][2];
				}
				List_pvp.SetActive(true);
				Pvp_duanwei.gameObject.SetActive(false);
				Pvp_ChangeThings.text = Items.PvpWinTimes;
				break;
			case 5:
				List_zhandouli.SetActive(true);
				Stars_changeThings.text = Items.AllPetZhanli;
				break;
			case 6:
				List_zhandouli.SetActive(true);
				Stars_changeThings.text = Items.TeamPetZhanli;
				break;
			case 7:
				List_zhandouli.SetActive(true);
				Stars_changeThings.text = Items.AllPetStars;
				break;
			//13.14新增
			case 8:
			case 9:
				List_fuben.SetActive(true);
				// These two boards drop another player's row only when both stars and stages are
				// "0". The own row stays, with its rank sprites still shown.
				if(Items.NormalStarsNums == "0" && Items.NormalGuanqiaNums == "0" && !IsYourself)//如果为0,且不为个人的item，即不显示
				{
					GameObject.Destroy(gameObject);
				}
				break;
			//13.14新增
			case 10:
				List_yuanzheng.SetActive(true);
				if(Items.YuanZGuanQiaNums == "0" && !IsYourself)//如果为0,且不为个人的item，即不显示
				{
					GameObject.Destroy(gameObject);
				}else if(Items.YuanZGuanQiaNums == "0" && IsYourself)
				{
					QianShan.gameObject.SetActive(false);
					GeWei.gameObject.SetActive(false);
					ShiWei.gameObject.SetActive(false);
				}
				break;
		}
		
		
	}
	#endregion

}

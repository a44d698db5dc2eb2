/*
 * Runs the victory screen after a won fight: an explosion and light sweep, the earned stars flying
 * in, the panels sliding apart, and then a summary of experience, coins, dropped items and any
 * level-up. ShowWin starts a chain in which each tween's finish callback or an Invoke timer
 * triggers the next step: delay, showStarAnimation, the repeated ShowAnimation calls,
 * ReadyToStep1, Setp1, ReadyToStep2 and finally Setp2 or PVPWin. Start must run first so the
 * buttons are wired and hidden to suit UIClass.GameMethod. The coin, experience and level values
 * that UIClass held before the fight are the baseline that Setp2 compares with PlayerConfig.
 * Replay, Next and the tutorial path each request a stage entry from the server and then enter a
 * fight, while Continue returns to the main scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIFightWin : MonoBehaviour {
		public UILabel lblTipsInfo;
		public UITweenSpriteAnimation baozha;
		public UIEventListener btnright,btnleft;
		public GameObject top,bottom,darkbg,winTitle,winTitleBG,liuguang,winTitleIcon;
		public GameObject getInfoPanel;
		public UILabel lblmoney,lv;
		public UIEventListener btnReplayer;
		public UIEventListener btnContinue;
		public UIEventListener btnPlayNext;
		public UILabel lblUserNickName,lblNeedEXP;
		public UISprite spEXP;
		public GameObject GuanDian;
		/// <summary>
		/// Pixel width of the experience bar for the player's current experience; Update grows the
		/// bar until it reaches this value.
		/// </summary>
		private int getAllExp;
		/// <summary>
		/// Current bar width in pixels, 0 to 262, which Update increases by 10 each frame.
		/// </summary>
		private int tempExp;
		/// <summary>
		/// While true, Update animates the experience bar; it is set in Setp2 and cleared once the
		/// bar reaches getAllExp.
		/// </summary>
		private bool isAdd;
		/// <summary>
		/// True when the player gained a level, so Update first fills the bar to the end and wraps
		/// it to 0 before growing to getAllExp.
		/// </summary>
		private bool isUpdate;
		/// <summary>
		/// Diamond reward popup created by ReadyToStep2; JiXu destroys it.
		/// </summary>
		private GameObject alert;
		private bool isFirstGetBouns = false; // 宝箱打开满足条件的第一次打开
		public GameObject getItemsPanel;

		public GameObject pvpPanel;
		public UIFightPVP pvpcs;

		/// <summary>
		/// Experience values passed to ShowWin, stored until PVPWin hands them to the PVP panel.
		/// </summary>
		private int pvpPreExp;
		private int pvpGetExp;

		

		public UISprite spUserFace;

		public	GameObject[] Stars;
		
		private int currentStageGetStars;//当前关卡获得的星星数

	/// <summary>
	/// Must be a key of SystemConfig.StageList when Next is pressed; the value "0" makes Setp2 hide
	/// the Next button.
	/// </summary>
	public string nextStageID;
	public GameObject  UIAlertGo;

		/// <summary>
		/// Number of five-item pages of dropped items, computed in Setp2; changePage hides the
		/// right arrow on the page at index allpagecount-1.
		/// </summary>
		int allpagecount;
		/// <summary>
		/// Zero-based page currently shown, starting at 0; changePage keeps it from going below 0.
		/// </summary>
		int currentpageindex;


	public UILabel[] StarsDes;

	
		public UISprite[] StarsShow;
		public GameObject allThreeStar;
		public GameObject AllStarGam;


		public GameObject[] StarsAniamtionShow;

		/// <summary>
		/// Star slots 1 to 3 to animate, in order, filled by ShowStageStars from the star bitmask.
		/// </summary>
		List<int> StarPos = new List<int>();
		/// <summary>
		/// Index into StarPos of the next star for ShowAnimation to fly in.
		/// </summary>
		int SHowNum ;
		
		void Start () {
				// Fills the tip text and the three star condition labels; the labels stay
				// unchanged when StageStarTable has no entry for the current stage.
				lblTipsInfo.text = ChineseConfig.FightWin[UIClass.LanguangType][0];
				if(SystemConfig.StageStarTable.ContainsKey(UIClass.CurrentStageID.ToString()))
				{
						SystemStruct.StageStar StarDes = (SystemStruct.StageStar)SystemConfig.StageStarTable[UIClass.CurrentStageID.ToString()];
						StarsDes[0].text = StarDes.star_1_desc;
						StarsDes[1].text = StarDes.star_2_desc;
						StarsDes[2].text = StarDes.star_3_desc;
				}

				btnReplayer.onClick = RePlay;
				btnContinue.onClick = Continue;
				btnPlayNext.onClick = Next;
				btnleft.onClick = changePage;
				btnright.onClick= changePage;
				// A sex value of "1" selects the first frame sprite, and any other value selects
				// the second.
				if(PlayerConfig.UserBasic.sex == "1"){
						spUserFace.spriteName = "002_touxiangkuang7";
				}else{
						spUserFace.spriteName = "002_touxiangkuang4";
				}

			// Each mode block hides the parts it does not use; when the Next or Replay button is
			// hidden, the Continue button moves to x = 0 so it sits centered.
			if(UIClass.GameMethod == SystemStruct.GameMethod.Pvp)
			{
				NGUITools.SetActive(allThreeStar,false);
			
			}
			
			if(UIClass.GameMethod == SystemStruct.GameMethod.BossAndRandom)
			{
				NGUITools.SetActive(allThreeStar,false);
				NGUITools.SetActive(btnReplayer.gameObject,false);
				NGUITools.SetActive(btnPlayNext.gameObject,false);
				btnContinue.transform.localPosition = new Vector3(0,btnContinue.transform.localPosition.y,btnContinue.transform.localPosition.z);

			}

			if(UIClass.GameMethod == SystemStruct.GameMethod.FindGold)
			{
				NGUITools.SetActive(allThreeStar,false);
				NGUITools.SetActive(btnReplayer.gameObject,false);
				NGUITools.SetActive(btnPlayNext.gameObject,false);
				btnContinue.transform.localPosition = new Vector3(0,btnContinue.transform.localPosition.y,btnContinue.transform.localPosition.z);
			}

			if(UIClass.GameMethod == SystemStruct.GameMethod.Tower)
			{
				NGUITools.SetActive(allThreeStar,false);
				NGUITools.SetActive(btnReplayer.gameObject,false);
				NGUITools.SetActive(btnPlayNext.gameObject,false);
				btnContinue.transform.localPosition = new Vector3(0,btnContinue.transform.localPosition.y,btnContinue.transform.localPosition.z);

			}
			
			if(UIClass.GameMethod == SystemStruct.GameMethod.FightET)
			{
				NGUITools.SetActive(allThreeStar,false);
				NGUITools.SetActive(btnReplayer.gameObject,false);
				// FightET keeps the Next button but moves it to the left slot that Replay frees.
				btnPlayNext.transform.localPosition = new Vector3( - 220f, - 210f, 0);
			}
			
			if(UIClass.GameMethod == SystemStruct.GameMethod.QuickFightET)
			{
				NGUITools.SetActive(allThreeStar,false);
				NGUITools.SetActive(btnReplayer.gameObject,false);
				NGUITools.SetActive(btnPlayNext.gameObject,false);
				btnContinue.transform.localPosition = new Vector3(0,  - 210f,0);
			}
		
			if(UIClass.GameMethod == SystemStruct.GameMethod.Pve)
			{
				NGUITools.SetActive(allThreeStar,false);
				NGUITools.SetActive(btnReplayer.gameObject,false);
				NGUITools.SetActive(btnPlayNext.gameObject,false);
				btnContinue.transform.localPosition = new Vector3(0,btnContinue.transform.localPosition.y,btnContinue.transform.localPosition.z);
			}
			

				if(NewbieController.Instance != null)
				{
						// Tutorial stages at indices 0 and 2 of NewbieStageList also lose the star
						// display; the block after this one hides Replay and Next for every stage
						// while the tutorial controller exists.
						if(UIClass.CurrentStageID == UIClass.NewbieStageList[0] || UIClass.CurrentStageID == UIClass.NewbieStageList[2] )
						{
							NGUITools.SetActive(allThreeStar,false);
							NGUITools.SetActive(btnReplayer.gameObject,false);
							NGUITools.SetActive(btnPlayNext.gameObject,false);
							btnContinue.transform.localPosition = new Vector3(0,btnContinue.transform.localPosition.y,btnContinue.transform.localPosition.z);
						}
				}
			
				if(NewbieController.Instance != null)
				{
						NGUITools.SetActive(btnReplayer.gameObject,false);
						NGUITools.SetActive(btnPlayNext.gameObject,false);
						btnContinue.transform.localPosition = new Vector3(0,btnContinue.transform.localPosition.y,btnContinue.transform.localPosition.z);
				}
				

				if(UIClass.MusicActive == 1)
				{
						MusicCtrl.PlayEffect("FightWin");
				}
		}
		/// <summary>
		/// OK handler of the diamond reward popup: removes the popup and resumes the sequence at
		/// the summary step.
		/// </summary>
		public void JiXu(GameObject go){
				MusicCtrl.PlayEffect("button");
			Destroy(alert);
				Setp2();
		}
	
		void testwin()
		{
				// 6 is binary 110, so stars 2 and 3 are shown and the stage counts 2 stars.
				ShowWin(0,0,6);
		}

	//根据关卡得到星数计算完成关卡得到的星星数
		int CalculateGetStageStar(int star )
		{
			
			// Treats star as a 3-bit mask and returns how many bits are set, for example 5 (101)
			// gives 2; any value outside 1 to 7 returns 0, and showStarAnimation then skips the
			// star animation.
			int stageNum = 0 ;
			switch(star)
				{
				case 1:
				case 2:
				case 4:
					stageNum = 1;
				break;
				case 3:
				case 5:
				case 6:
					stageNum = 2;
				break;
				case 7:
					stageNum = 3;
				break;
			
				}
			return stageNum;
		}

		void ShowStageStars(int StarNum)
		{
				// Turns the same bitmask into slot numbers: bit 1 is slot 1, bit 2 is slot 2, and
				// bit 4 is slot 3. For example, 6 adds slots 2 and 3, and 0 adds none.
				switch(StarNum)
				{
				case 1:
					StarPos.Add(1);
				break;
				case 2:
					StarPos.Add(2);
				break;
				case 3:
					StarPos.Add(1);
					StarPos.Add(2);
				break;
				case 4:
					StarPos.Add(3);
				break;
				case 5:
					StarPos.Add(1);
					StarPos.Add(3);
				break;
				case 6:
					StarPos.Add(2);
					StarPos.Add(3);
				break;
				case 7:
					StarPos.Add(1);
					StarPos.Add(2);
					StarPos.Add(3);
				break;

				}
		}

		void TweenStar()
	{
		// Slides the star group and the title left; only the star tween's finish calls back, which
		// starts the per-star chain.
		TweenPosition tp = TweenPosition.Begin(AllStarGam,0.25f,new Vector3(-140,0,0));
		TweenPosition.Begin(winTitle.gameObject,0.25f,new Vector3(-200,0,0));
		
		tp.eventReceiver = this.gameObject;
	
		tp.callWhenFinished = "ShowAnimation";
		
	}

	void ShowAnimation()
	{
		Debug.Log(StarPos.Count);
		Vector3 des ;
		des = new Vector3();
		int Count = 0;
		// Maps the slot to its target height and to its object in StarsAniamtionShow (slot 1 to
		// index 0, and so on); StarPos is not empty here because showStarAnimation only begins
		// this chain when at least one star was earned.
		switch(StarPos[SHowNum])
		{
		case 1:
			 des = new Vector3(300,60,0);
		     Count = 0 ;
			break;
			case 2:
			 des = new Vector3(300,3,0);
			
			 Count =1;
			break;
			case 3:
			 des = new Vector3(300,-55,0);
			 	
			 Count = 2;
			break;
			
		}
		
		 StarsAniamtionShow[Count].SetActive(true);
			TweenPosition tp = TweenPosition.Begin(StarsAniamtionShow[Count], 0.25f, new Vector3(des.x,des.y,des.z));
			TweenScale.Begin(StarsAniamtionShow[Count],0.25f,new Vector3(1,1,1));
			TweenAlpha.Begin(StarsAniamtionShow[Count],0.25f,1);
			tp.eventReceiver = this.gameObject;
			// The tween of the last star hands over to ReadyToStep1, and each earlier tween calls
			// this method again for the next slot, so the stars appear one after another.
			SHowNum ++;
			if(SHowNum == StarPos.Count)
			{
				tp.callWhenFinished = "ReadyToStep1";
			}else{
				tp.callWhenFinished = "ShowAnimation";
			}
	}

		/// <summary>
		/// Entry point of the victory sequence. getStar is the 3-bit star mask, and the two
		/// experience values are used only by the PVP panel. StarPos is cleared so a second call
		/// does not animate old slots.
		/// </summary>
		public void ShowWin(int preExperience = 0,int GetExperience = 0,int getStar = 0){
				pvpPreExp = preExperience;
				pvpGetExp = GetExperience;
				currentStageGetStars = CalculateGetStageStar(getStar);

				StarPos.Clear();
				ShowStageStars(getStar);

				NGUITools.SetActive(baozha.gameObject,true);
				baozha.enabled = true;
				// When the light sweep tween finishes, it calls delay, which waits 0.5 seconds
				// before the stars.
				TweenPosition tp = TweenPosition.Begin(liuguang,0.25f,new Vector3(900,0,0));
				tp.eventReceiver = this.gameObject;
				tp.callWhenFinished = "delay";
		}

		void delay()
		{
				Invoke("showStarAnimation",0.5f);
		}

		void showStarAnimation()
		{
			if(currentStageGetStars > 0)
			{
				// Resets the chain index so ShowAnimation begins at the first slot in StarPos.
				SHowNum = 0;
					
					TweenStar();
					
			}else{
						ReadyToStep1();
				}
		}

		void ReadyToStep1()
		{
				// Scales the title in, then slides the panels 0.5 seconds later.
				winTitle.GetComponent<TweenScale>().enabled = true;
				winTitle.GetComponent<TweenScale>().PlayForward();
			
				Invoke("Setp1",0.5f);
		}

		void Setp1(){
				// Moves the top and bottom panels to y = 142 and y = -142; the top tween's finish
				// leads to the mode-specific step.
				TweenPosition tp = TweenPosition.Begin(top,0.5f,new Vector3(0,142,0));
				TweenPosition.Begin(bottom,0.5f,new Vector3(0,-142,0));
				tp.eventReceiver = this.gameObject;
				tp.callWhenFinished = "ReadyToStep2";
		}
	

		void ReadyToStep2(){
				// Chooses how each mode reaches the summary: Pve, QuickFightET and FightET go
				// straight to Setp2, Pvp shows its own panel, and Stage, Tower, BossAndRandom and
				// FindGold first show a diamond popup when diamonds were earned, or otherwise wait
				// one second. A mode with no case here takes no further step.
				switch(UIClass.GameMethod)
					{
					case SystemStruct.GameMethod.Pve:
						Setp2();
					break;
				
					case SystemStruct.GameMethod.QuickFightET:
						Setp2();
						break;
					case SystemStruct.GameMethod.Stage:

						
						if(UIClass.CurrentStageClearDiamondNum > 0)
						{
							alert = NGUITools.AddChild(this.gameObject.transform.parent.gameObject,NetworkResources.GetInstance().UIBundle.LoadAsset("FinishStageBounsAlert") as GameObject);
							alert.GetComponent<FinishStageBounsAlert>().lblCount.text = "x"+UIClass.CurrentStageClearDiamondNum.ToString();
							alert.GetComponent<FinishStageBounsAlert>().btnOK.onClick = JiXu;
							// Resets the diamond count once the popup shows it, so it is not shown
							// again for a later win.
							UIClass.CurrentStageClearDiamondNum = 0;
						}else{
							Invoke("Setp2",1);
						}
					break;
				
					
					case SystemStruct.GameMethod.Pvp:
						PVPWin();
					break;
					case SystemStruct.GameMethod.Tower:
						btnContinue.gameObject.transform.localPosition = new Vector3(0f, - 210f, 0);
						NGUITools.SetActive(btnReplayer.gameObject,false);
						if(UIClass.CurrentStageClearDiamondNum > 0)
						{
							alert = NGUITools.AddChild(this.gameObject.transform.parent.gameObject,NetworkResources.GetInstance().UIBundle.LoadAsset("FinishStageBounsAlert") as GameObject);
							alert.GetComponent<FinishStageBounsAlert>().lblCount.text = "x"+UIClass.CurrentStageClearDiamondNum.ToString();
							alert.GetComponent<FinishStageBounsAlert>().btnOK.onClick = JiXu;
							UIClass.CurrentStageClearDiamondNum = 0;
						}else{
							Invoke("Setp2",1);
						}
					break;
					case SystemStruct.GameMethod.BossAndRandom:
					case SystemStruct.GameMethod.FindGold:
					btnContinue.gameObject.transform.localPosition = new Vector3(0f, - 210f, 0);
					NGUITools.SetActive(btnReplayer.gameObject,false);
					if(UIClass.CurrentStageClearDiamondNum > 0)
					{
						alert = NGUITools.AddChild(this.gameObject.transform.parent.gameObject,NetworkResources.GetInstance().UIBundle.LoadAsset("FinishStageBounsAlert") as GameObject);
						alert.GetComponent<FinishStageBounsAlert>().lblCount.text = "x"+UIClass.CurrentStageClearDiamondNum.ToString();
						alert.GetComponent<FinishStageBounsAlert>().btnOK.onClick = JiXu;
						UIClass.CurrentStageClearDiamondNum = 0;
					}else{
						Invoke("Setp2",1);
					}
					break;
					case SystemStruct.GameMethod.FightET:
						Setp2();
						break;
					}
				
				
	}
		
		void PVPWin(){
				NGUITools.SetActive(winTitle,false);
				NGUITools.SetActive(winTitleBG,false);
				NGUITools.SetActive(pvpPanel,true);
				// Hands the stored experience to the PVP panel and makes its OK button act as
				// Continue.
				pvpcs.BindData(pvpPreExp,pvpGetExp);
				pvpcs.btnOK.onClick = Continue;
		}

		void Setp2(){

			NGUITools.SetActive(allThreeStar,false);
			NGUITools.SetActive(winTitle,false);
			NGUITools.SetActive(winTitleBG,false);
				NGUITools.SetActive(winTitleIcon,true);
				NGUITools.SetActive(darkbg,true);
				// A next stage ID of "0" hides the Next button, and in FightET the Continue button
				// then moves to the center spot.
				if(nextStageID == "0"){//下一关为0 的情况
						NGUITools.SetActive(btnPlayNext.gameObject,false);

					if(UIClass.GameMethod == SystemStruct.GameMethod.FightET)
					{
						btnContinue.transform.localPosition = new Vector3( 0f, - 210f, 0);
					}
				}
				


				Debug.Log("FIGHT WIN");
				Debug.Log("___PlayerLV"+PlayerConfig.UserBasic.user_level);
				Debug.Log("____PlayerConfig.UserBasic.user_coins"+PlayerConfig.UserBasic.user_coins +"UIClass.CurrentMoney__"+UIClass.CurrentMoney);
				Debug.Log("____PlayerConfig.UserBasic.current_exp"+PlayerConfig.UserBasic.current_exp +"UIClass.CurrentEXP__"+UIClass.CurrentEXP);
				lblUserNickName.text = PlayerConfig.UserBasic.nickname;
				
				// The level table is keyed by the level string, and its entry gives the experience
				// needed for the next level.
				SystemStruct.UserLevelProperty nextLVP = (SystemStruct.UserLevelProperty)SystemConfig.PlayerLevelTable[PlayerConfig.UserBasic.user_level];
				lblNeedEXP .text = PlayerConfig.UserBasic.current_exp.ToString()+"/"+nextLVP.UpgradeNeedExp;

				// The bar is 262 pixels wide at full experience. It starts at the experience held
				// before the fight (UIClass.CurrentEXP) and grows toward the current experience.
				// For example, with 1000 needed, 250 before and 500 now, it starts at 65 pixels
				// and targets 131.
				tempExp = (int)(262f * (UIClass.CurrentEXP/float.Parse( nextLVP.UpgradeNeedExp)));
				spEXP.width = tempExp;
				GuanDian.transform.localPosition = new Vector3(spEXP.width-12,0,0);

			getAllExp = (int)(262f * (float.Parse(PlayerConfig.UserBasic.current_exp)/float.Parse( nextLVP.UpgradeNeedExp)));
				// Coins gained are the current coins minus the snapshot taken before the fight.
				int getMoney = int.Parse(PlayerConfig.UserBasic.user_coins) - UIClass.CurrentMoney;
				lblmoney.text = "+"+getMoney.ToString();
				lv.text = PlayerConfig.UserBasic.user_level ;
		
				Debug.Log("Fight Win Get Item Count = "+UIClass.CurrentStageDropItem.Count);
				int count = 0; 
				count = UIClass.CurrentStageDropItem.Count;
			// Five items make one page, so 10 items give 2 pages, 7 items give 2 pages, and 0
			// items give 0 pages.
			if(count % 5 == 0)
			{
					allpagecount = count /5;
			}else{
					allpagecount = count/5 +1;
			}

				//奖励的道具
				if(allpagecount >1)
				{
						NGUITools.SetActive(btnright.gameObject ,true);
				}
				for(int i = 0 ; i < count ; i++)
				{
						string goodid = UIClass.CurrentStageDropItem[i][0];
						string goodCount = UIClass.CurrentStageDropItem[i][1];
						GameObject item = NGUITools.AddChild(getItemsPanel,NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
						item.GetComponent<TipItem>().BindIcon(goodid,int.Parse(goodCount));
						// Items sit 100 units apart starting at x = -200, so one page of five
						// spans 500 units, the distance changePage slides per click.
						item.transform.localPosition = new Vector3(-200 + i * 100,1 ,0) ;
						// Removes the UIPanel on the item, which leaves getItemsPanel to handle
						// the item.
						Destroy(item.gameObject.GetComponent<UIPanel>());
				}
				
			// Turns on the first currentStageGetStars objects in Stars; which slots were earned
			// does not matter here, only how many.
			for(int i =0 ; i < currentStageGetStars;i ++)
			{
				GameObject go = Stars[i];
				NGUITools.SetActive(go,true);
			}
				
				NGUITools.SetActive(getInfoPanel,true);
				
				if(UIClass.GameMethod == SystemStruct.GameMethod.Pve)
				{
					lblmoney.text = string.Empty;
				}else if(UIClass.GameMethod != SystemStruct.GameMethod.QuickFightET){
						// A level above the one in the snapshot schedules the level-up window and
						// makes the bar wrap once; Pve shows no coin line, and neither Pve nor
						// QuickFightET animates the bar.
						int nextLV  = int.Parse(PlayerConfig.UserBasic.user_level);
						int a  =  nextLV - UIClass.CurrentUserLV;
						if(a > 0)
						{
								isUpdate = true;
								Invoke("ShowLvUp",1.5f);
						}
						isAdd = true;
				}
				
				// Empties the drop list so the next win screen does not show these items again.
				UIClass.CurrentStageDropItem.Clear();
		}
		
		void Update(){
				if(isAdd){
						// Level-up pass: fills to 262 at 10 pixels per frame and wraps to 0. For
						// example, starting at 65, the bar reaches 265 after 20 frames, resets,
						// and the next pass grows it to getAllExp.
						if(isUpdate){
								tempExp += 10;
								spEXP.width = tempExp;
								if(tempExp >= 262){
										spEXP.width = 0;
										isUpdate = false;
										tempExp = 0;
								}

						}else{
								tempExp += 10;
								spEXP.width = tempExp;
								// Stops at the target width exactly, because 10-pixel steps can
								// overshoot; starting from 65 with a target of 131, the seventh
								// step reaches 135 and the bar is set to 131.
								if(tempExp >= getAllExp){
										isAdd = false;
										spEXP.width = getAllExp;
								}
						}
				}
				// Keeps the marker 12 units inside the right end of the bar on every frame.
				GuanDian.transform.localPosition = new Vector3(spEXP.width-12,0,0);
				
		}
		
		void ShowLvUp()
		{
				
				
				// Opens the level-up window as a child of this screen, passing the new level.
				int nextLV  = int.Parse(PlayerConfig.UserBasic.user_level);
				
				//创建升级界面
				GameObject Prefab = NetworkResources.GetInstance().UIBundle.LoadAsset("UIUpdateLV", typeof(GameObject)) as GameObject;
				
				GameObject nextLvWindow = NGUITools.AddChild(this.gameObject,Prefab);
				nextLvWindow.GetComponent<UIUpdateLv>().Bind(nextLV);
		}
		
		
		void RePlay(GameObject go){
				// Blocks repeat clicks while the request runs, then takes a new snapshot of coins,
				// experience and level to serve as the baseline for the next victory screen.
				btnReplayer.GetComponent<Collider>().enabled = false;
				UIClass.CurrentMoney = int.Parse(PlayerConfig.UserBasic.user_coins);
				UIClass.CurrentEXP = int.Parse(PlayerConfig.UserBasic.current_exp);
				UIClass.CurrentUserLV = int.Parse(PlayerConfig.UserBasic.user_level);
				StartCoroutine("EntryStage");
		}
		
		public IEnumerator EntryStage(){
			// Asks the stage entry endpoint for the same stage again; the callback stores the
			// response so it is available after the yield.
			string        postString = "userid=" + PlayerConfig.UserID + "&stageid=" + UIClass.CurrentStageID.ToString();
			string[]   httpString = HttpClass.FilterPostString(BasicConfig.ClientStageApi + "/entry", postString);
			string requestString = string.Empty;
			yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
				requestString = value; } , httpString[1], true));
			Debua.TORVEFEN(requestString);
				// The button is enabled again before the response is checked, so it can be used
				// again when the request returns no JSON.
				btnReplayer.GetComponent<Collider>().enabled = true;
				Boomlagoon.JSON.JSONObject json = HttpClass.WebReturnDelegate(requestString,this,"EntryStage");
				if (json == null)
					yield break;
			
			LoadData.LoadStageEntry(json);
			
				SceneController.enterFight();
				
		}
		
		void Continue(GameObject go = null){
				// Called by the Continue button and the PVP panel's OK button; it disables the
				// clicked button's collider to stop repeat clicks.
				go.GetComponent<Collider>().enabled = false;
		 		MusicCtrl.PlayEffect("button");
				// A quick fight stays in the current scene: it removes this screen and refreshes
				// the warship data instead of loading a scene.
				if(UIClass.GameMethod == SystemStruct.GameMethod.QuickFightET){
						Destroy(this.gameObject);
						WarshipContoller.Instance.lastStageCount = WarshipContoller.Instance.userHistoryStageCount;
						WarshipContoller.Instance.ReLoadWarShipInfo();
						return;
				}

				Debug.Log(UIClass.CurrentStageID);
				// During the first tutorial level, continuing starts the next tutorial stage.
				// Otherwise an end flag for the mode is set before the Main scene loads.
				if (TutorialTable.isLevel0_0 ()) {
					UIClass.CurrentStageID = UIClass.NewbieStageList [1];
					StartCoroutine (loadFight ());
					
				} else {
					if (UIClass.GameMethod == SystemStruct.GameMethod.Pve) {
						UIClass.pve_end = true;
					} else if (UIClass.GameMethod == SystemStruct.GameMethod.Pvp) {
						GameController.instance.releaseGame ();
						UIClass.pvp_end = true;
					} else if (UIClass.GameMethod == SystemStruct.GameMethod.FightET) {
						UIClass.warship_end = true;
					}
					Application.LoadLevel ("Main");
				}
		}
		
		void Next(GameObject go){
				MusicCtrl.PlayEffect("button");
				btnPlayNext.gameObject.GetComponent<Collider>().enabled = false;
				
				SystemStruct.Stage nextStagePrefab = (SystemStruct.Stage)SystemConfig.StageList[nextStageID];
				// The player's energy plus UIClass.AddVal must cover the next stage's energy cost;
				// otherwise a purchase prompt appears and the button is enabled again.
				if(int.Parse(PlayerConfig.UserBasic.energy) + UIClass.AddVal < int.Parse(nextStagePrefab.energy)){
						UIAlertGo = AlertController.ErrorTwoBtn(ChineseConfig.AlertInfo[UIClass.LanguangType][0],ShowBuyEnergy);
						btnPlayNext.gameObject.GetComponent<Collider>().enabled = true;
						return;
				}
				if(!PlayerConfig.CheckBagSpace()){
						string bagSpaceInfo = string.Format(ChineseConfig.AlertInfo[UIClass.LanguangType][4],SystemConfig.ChargesInfo.BagExpansion);
						UIClass.AlertObj = AlertController.ErrorTwoBtn(bagSpaceInfo,AlertController.instance.BuyBag);
						btnPlayNext.gameObject.GetComponent<Collider>().enabled = true;
						return;
				}
				
				// Switches to the next stage and takes a new snapshot of coins, experience and
				// level before the request, so the next victory screen measures only the new
				// fight.
				UIClass.CurrentStageID = int.Parse(nextStageID);
				UIClass.CurrentMoney = int.Parse(PlayerConfig.UserBasic.user_coins);
				UIClass.CurrentEXP = int.Parse(PlayerConfig.UserBasic.current_exp);
				UIClass.CurrentUserLV = int.Parse(PlayerConfig.UserBasic.user_level);
				StartCoroutine("NextStage");
		}
		
		/// <summary>
		/// Purchase callback of the low-energy alert: closes the alert if it still exists, then
		/// opens the energy popup.
		/// </summary>
		void ShowBuyEnergy(GameObject go)
		{
			Debug.Log("ShowBuyEnergy");

			if(UIAlertGo)
			{
				NGUITools.Destroy(UIAlertGo);
			}			
				AlertController.TempPopup("energy");
		}
		
		public IEnumerator NextStage(){
			string        postString = "userid=" + PlayerConfig.UserID + "&stageid=" + UIClass.CurrentStageID.ToString();
			string  shipid = string.Empty;
			if(UIClass.GameMethod == SystemStruct.GameMethod.FightET)
			{
				// FightET also sends a ship ID of 1000 plus the selected tab, so tab 2 sends
				// "1002".
				shipid = (1000 + WarshipContoller.Instance.currentSelectTab).ToString();
				postString += "&shipid=" + shipid;
			}
			string[]   httpString = HttpClass.FilterPostString(BasicConfig.ClientStageApi + "/entry", postString);
			string requestString = string.Empty;
			yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
				requestString = value; } , httpString[1], true));
			Debua.TORVEFEN(requestString);
				Boomlagoon.JSON.JSONObject json = HttpClass.WebReturnDelegate(requestString,this,"NextStage");
				if (json == null)
					yield break;
				
			LoadData.LoadStageEntry(json);
			LoadData.InitFightTeamPropertyList(UIClass.currentTeamIndex);
			
			// The button is enabled again and the summary overlay hidden only after the stage data
			// has loaded.
			btnPlayNext.gameObject.GetComponent<Collider>().enabled = true;
			
			NGUITools.SetActive(winTitleIcon,false);
			NGUITools.SetActive(darkbg,false);
			NGUITools.SetActive(getInfoPanel,false);

				SceneController.enterFight();
		}
		
		void changePage(GameObject go)
		{
				
				// Disables both arrows for the 0.5-second slide; CanClickButton enables them again
				// on the same timer.
				btnleft.gameObject.GetComponent<Collider>().enabled = false;
				btnright.gameObject.GetComponent<Collider>().enabled = false;
				
				// Tells the buttons apart by GameObject name, so the arrow objects must be named
				// exactly "btnLeft" and "btnRight".
				switch(go.name)
				{
				case "btnLeft":
						// Moving left shifts the items 500 units right. The index never drops
						// below 0, and page 0 hides the left arrow.
						TweenPosition.Begin(getItemsPanel,0.5f,new Vector3(getItemsPanel.transform.localPosition.x + 500,0f,0));
					currentpageindex --;
					if(currentpageindex < 0)
					{
						currentpageindex = 0;
					}
					
					if(currentpageindex == 0)
					{
						NGUITools.SetActive(btnleft.gameObject , false);
					}
						NGUITools.SetActive(btnright.gameObject,true);
				break;
				
				case "btnRight" :
						TweenPosition.Begin(getItemsPanel,0.5f,new Vector3(getItemsPanel.transform.localPosition.x - 500,0f,0));
					// With 12 items there are 3 pages: two right clicks reach index 2, which
					// equals allpagecount - 1, so the right arrow is hidden.
					currentpageindex ++;
					if(currentpageindex == allpagecount-1)
					{
						NGUITools.SetActive(btnright.gameObject,false);
					}
					NGUITools.SetActive(btnleft.gameObject, true);
				break;
				}
				
				Invoke("CanClickButton",0.5f);
		}
		
		void CanClickButton()
		{
				btnleft.gameObject.GetComponent<Collider>().enabled = true;
				btnright.gameObject.GetComponent<Collider>().enabled = true;
		}
		
public IEnumerator loadFight()
	{
		// Tutorial path: the mode comes from world 1001's map_type, where "5" means Boss and any
		// other value means Stage, and then the stage that Continue set is loaded.
		string mapid = "1001";		
		Debua.TORVEFEN("type    "+((SystemStruct.World)SystemConfig.WorldTable[mapid]).map_type);			
			if(((SystemStruct.World)SystemConfig.WorldTable[mapid]).map_type == "5"){
					UIClass.GameMethod = SystemStruct.GameMethod.Boss;
			}else{
					UIClass.GameMethod = SystemStruct.GameMethod.Stage;
			}
				Debua.TORVEFEN(UIClass.GameMethod);
			string        postString = "userid=" + PlayerConfig.UserID + "&stageid=" + UIClass.CurrentStageID.ToString();
			string[]   httpString = HttpClass.FilterPostString(BasicConfig.ClientStageApi + "/entry", postString);
			string requestString = string.Empty;
			yield return StartCoroutine(WebAsync.CheckForMissingURL(httpString[0], delegate(string value) {
				requestString = value; } , httpString[1], true));
			Debua.TORVEFEN(requestString);
				Boomlagoon.JSON.JSONObject json = HttpClass.WebReturnDelegate(requestString,this,"loadFight");
				if (json == null)
					yield break;
				
			// On success, loads the stage data, hides the summary overlay and enters the fight; if
			// the response yields no JSON, the coroutine ends before this point.
			LoadData.LoadStageEntry(json);
			
			NGUITools.SetActive(winTitleIcon,false);
			NGUITools.SetActive(darkbg,false);
			NGUITools.SetActive(getInfoPanel,false);

				SceneController.enterFight();
		}
}

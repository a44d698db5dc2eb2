/*
 * Fills an NGUI pet icon from a player pet record and its config row, and turns touches on the
 * icon into opening a pet property panel. SetPetInfo must run after Pet is assigned. It sets the
 * sprites and labels, chooses the star row or a stat label by SortType, wires click handling and
 * the collider, and sets the lock and state badges. Start hooks press events, and a long press or
 * a click reaches showPetDetail through timed Invoke calls. The flags eventAction, pressAction and
 * showPetAction are shared between these calls so that repeated touches do not open the panel more
 * than once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPetIcon : MonoBehaviour
{
	/// <summary>
	/// When set, this callback runs on click instead of opening the default detail panel.
	/// </summary>
	public delegate void OtherClick(GameObject go);
	
	public UnityEngine.GameObject RedTag;		
	public UISprite LockStation;		
	public UISprite Icon;			
	public UISprite IconBG;			
	public UISprite Border;			
	public UISprite PetStar;		
	public UILabel PetLevel;		
	public UILabel PetProp;			
	public UISprite MainProp;		
	public UISprite SecdProp;		
	public UnityEngine.GameObject State;		
	public UISprite TuPoLevel;		
	public UISprite TuPoBorder;		
	public GameObject PetType;
	
	public UIEventListener PressEventHandle;
	public PlayerStruct.Pet Pet;		
	
	public bool OpenClick = false;				
	public OtherClick OtherOnClick = null;		
	/// <summary>
	/// Values other than 2 or 3 behave like 1: the stars are shown and the PetProp text is left
	/// unchanged.
	/// </summary>
	public int SortType = 1;					////// 顯示宠物相关资讯类型 1 = Star ； 2 = atk ； 3 = hp
	public bool ShowRed = false;		
	public bool ClearStateAndLock = false;      
	public bool DisablePressAction = false;
	public bool newPetAction = false;
	public bool ShowPetType = false;
	
	//动画
	public bool ShowLevelAndStarAnimation = false;
	public float ShowLevelAndStarAnimationTime = 2.0f;
	
		
	/// <summary>
	/// eventAction is false during the UIClass.EventGap debounce. pressAction is true from
	/// press-down until release or click. showPetAction is true for 0.5 s after a panel opens, or
	/// until the next click clears it.
	/// </summary>
	bool eventAction = true;
	bool pressAction = false;
	bool showPetAction = false;
	bool animationStep = false;

	/// <summary>
	/// Phase of the level/star animation, from 1 to 4; it wraps back to 1 after 4.
	/// </summary>
	int showAnimationStep = 1;
	
	public bool NeedColider = false;			//此值视为在bgDetail上使用
	
	// Use this for initialization
	void Start()
	{
		// The press handler is attached only here, so setting DisablePressAction later does not
		// detach it.
		if(PressEventHandle != null && !DisablePressAction)
		{
			PressEventHandle.onPress = DetailEventHandleFunction;
		}	
		
		// In animation mode the cycle starts with the stat label visible and the stars hidden.
		if(ShowLevelAndStarAnimation)
		{
			NGUITools.SetActive(PetStar.gameObject,false);
			NGUITools.SetActive(PetProp.gameObject,true);
			
		}
	}

	public void SetPetInfo()
	{
		// If AutoPetID is null nothing is updated, and the icon keeps whatever it showed before.
		if(Pet.AutoPetID != null)
		{
			// The config row is looked up by PetID, and every sprite set below comes from it.
			SystemStruct.Pet sys_pet = (SystemStruct.Pet)SystemConfig.PetTable[Pet.PetID];		

			if(PetLevel == null)
				PetLevel = transform.FindChild("level").GetComponent<UILabel>();
			
			PetLevel.text = Pet.Level;
			Icon.spriteName = sys_pet.pet_icon;
			Border.spriteName = GlobalPetsController.GetCurrentFrameName(sys_pet.pet_star);
			
			
			// int.Parse throws on non-numeric text. A pet_type of "2" shows PetType, while "1"
			// hides it.
			if(int.Parse(sys_pet.pet_type) > 1)
			{
				this.ShowPetType = true;
			}
			else
			{
				this.ShowPetType = false;
			}
			
			NGUITools.SetActive(PetType,ShowPetType);
			PetStar.spriteName = GlobalPetsController.GetCurrentStar(sys_pet.pet_star);
			PetStar.MakePixelPerfect();

			_setPropLabel(sys_pet);
			
			if(ShowLevelAndStarAnimation)
			{
				// animationStep is never reset, so repeated SetPetInfo calls never start a second,
				// overlapping cycle.
				if(!animationStep)
				{
					animationStep = true;
					Invoke("_setLeveAndStar", ShowLevelAndStarAnimationTime);
				}
			}
			else
			{
					
				if(SortType == 2 || SortType == 3)
				{
					NGUITools.SetActive(PetStar.gameObject,false);
					NGUITools.SetActive(PetProp.gameObject,true);
				}
				else
				{
					NGUITools.SetActive(PetStar.gameObject,true);
					NGUITools.SetActive(PetProp.gameObject,false);
				}
			}
			
		
			MainProp.spriteName = GlobalPetsController.GetCurrentMainPropName(sys_pet.main_property);
			// For example, main_property "3" gives the sprite "avatar_bg3".
			IconBG.spriteName = "avatar_bg" + sys_pet.main_property;
			
			// The string "0" means the pet has no secondary property.
			if(sys_pet.secondary_property != "0")
			{
				NGUITools.SetActive(SecdProp.gameObject,true);
				SecdProp.spriteName = GlobalPetsController.GetCurrentSecondPropName(sys_pet.secondary_property);
			}
			else
				NGUITools.SetActive(SecdProp.gameObject,false);
			
			// A non-zero added_level shows TuPoBorder and a digit sprite whose name ends with that
			// level.
			if(sys_pet.added_level != "0")
			{
				NGUITools.SetActive(TuPoBorder.gameObject,true);
				NGUITools.SetActive(TuPoLevel.gameObject,true);
				TuPoLevel.spriteName = "004_shuzi" + sys_pet.added_level;
			}
			else
			{
				NGUITools.SetActive(TuPoBorder.gameObject,false);
				NGUITools.SetActive(TuPoLevel.gameObject,false);
			}
			
			// In effect the collider is enabled when DisablePressAction is false or NeedColider is
			// true. For example, with DisablePressAction true and NeedColider false, it is
			// disabled.
			bool needCollider = false;	//如果没有任何事件触发，但是需要整个null框碰撞的话，就要开
			if(OpenClick && !DisablePressAction)
			{
				needCollider = true;
				if(PressEventHandle != null)
					PressEventHandle.onClick = onClickEventHandle;
			}
			else if(PressEventHandle != null)
				PressEventHandle.onClick = null;
			
			if(!DisablePressAction || NeedColider)
				needCollider = true;
			
			if(needCollider)
				gameObject.GetComponent<Collider>().enabled = true;
			else
				gameObject.GetComponent<Collider>().enabled = false;
			
			NGUITools.SetActive(RedTag,ShowRed);
			
			if(ClearStateAndLock)
			{
				NGUITools.SetActive(LockStation.gameObject,false);	
				NGUITools.SetActive(State,false);
			}
			else
			{
				// A true result hides the lock sprite. The second argument is passed as null.
				if(GlobalPetsController.setCurrentPetLockStation(Pet.AutoPetID,null))
					NGUITools.SetActive(LockStation.gameObject,false);
				else
					NGUITools.SetActive(LockStation.gameObject,true);
				
				_setFreeStation();
			}
			
		}
	
	}

	
	void onClickEventHandle(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		// The first click after a panel opens is swallowed and clears the flag, so releasing a
		// long press does not also trigger OtherOnClick.
		if(showPetAction)
		{
			showPetAction = false;
			return;
		}
		pressAction = false;
		
		if(OtherOnClick != null)
		{
			OtherOnClick(go);
		}
		else
		{
			showPetDetail();
		}
	}
	

	void DetailEventHandleFunction(GameObject pt,bool press)
	{
		// Only a single-finger press-down starts the timers. Multi-touch or release clears
		// pressAction, so a later showPetDetail does nothing unless OpenClick is set with no
		// OtherOnClick.
		if( eventAction && UnityEngine.Input.touchCount < 2 && press)
		{
			
			pressAction = true;
			eventAction = false;
			Invoke("activeEventAction",UIClass.EventGap);
			Invoke("showPetDetail",UIClass.PressEventTime);
		}
		else
			pressAction = false;
	}
	
	void activeEventAction()
	{
		eventAction = true;
	}
	
	void showPetDetail()
	{
	
		// A newbie_state of 4 or 8 blocks the panel.
		if(PlayerConfig.UserBasic.newbie_state == 4 || PlayerConfig.UserBasic.newbie_state == 8 )
			return;
		if(!showPetAction)
		{
			if(pressAction || (OpenClick && OtherOnClick == null))
			{
				
				showPetAction = true;
				// With newPetAction, the panel opens in preview mode keyed by the config PetID
				// instead of the player's AutoPetID.
				if(!newPetAction)
				{
					Debug.Log("sss");
					GameObject ui = NGUITools.AddChild(UnityEngine.GameObject.FindWithTag("UIParent"),NetworkResources.GetInstance().UIBundle.LoadAsset("PetPropertyPanel") as GameObject);
					ui.GetComponent<PetPropertyController>().PetAutoID = Pet.AutoPetID;
				}
				else
				{
					GameObject ui = NGUITools.AddChild(UnityEngine.GameObject.FindWithTag("UIParent"),NetworkResources.GetInstance().UIBundle.LoadAsset("PetPropertyPanel") as GameObject);
					ui.GetComponent<PetPropertyController>().PetID = Pet.PetID;
					ui.GetComponent<PetPropertyController>().IsPreview = true;
				
				}
				// Keeps a second panel from opening for 0.5 s.
				Invoke("setShowPetAction",0.5f);
			}
		}
		
	}
	
	void setShowPetAction()
	{

		showPetAction = false;
	}
	
	
	private void _setPropLabel(SystemStruct.Pet sys_pet)
	{
		switch(SortType)
		{
		
		case 2:
			// Attack is shown as CaculateValue multiplied by attack_times; int.Parse throws on
			// non-numeric text.
			PetProp.text = (PlayerConfig.CaculateValue(sys_pet.attack_factor_a, sys_pet.attack_factor_b, 
			                                  		sys_pet.attack_factor_c, this.Pet.Level)*int.Parse(sys_pet.attack_times)).ToString();
			break;
		case 3:
			PetProp.text = PlayerConfig.CaculateValue(sys_pet.hp_factor_a, sys_pet.hp_factor_b, sys_pet.hp_factor_c, this.Pet.Level).ToString();
			break;
		default:
			break;
			
		}
		
	}
	
	//等级与星星切换动画
	private void _setLeveAndStar()
	{
		// The cycle runs: 1 fades the stat label out over 0.5 s; 2 fades the stars in and holds 2
		// s; 3 fades the stars out; 4 fades the stat in and holds 2 s. One full loop takes about 5
		// s.
		switch(showAnimationStep)
		{
		case 1:
			
			if(!PetProp.gameObject.activeSelf)
				NGUITools.SetActive(PetProp.gameObject,true);
			TweenAlpha.Begin(PetProp.gameObject,.5f,0);
			Invoke("_setLeveAndStar",.5f);
			break;
			
		case 2:
			if(!PetStar.gameObject.activeSelf)
				NGUITools.SetActive(PetStar.gameObject,true);
			TweenAlpha.Begin(PetStar.gameObject,.5f,1);
			Invoke("_setLeveAndStar",2.0f);
			break;
			
		case 3:
			
			TweenAlpha.Begin(PetStar.gameObject,.5f,0);
			Invoke("_setLeveAndStar",.5f);
			break;
			
		case 4:
			TweenAlpha.Begin(PetProp.gameObject,.5f,1);
			Invoke("_setLeveAndStar",2.0f);
			break;
		}
		
		// The step advances after the next call is scheduled, so the invoked call runs the
		// following phase.
		showAnimationStep ++ ;
		
		if(showAnimationStep > 4)
			showAnimationStep = 1;
		
	}
	
	
	
	private void _setFreeStation()
	{
		// A free pet shows no state; the icon may have shown another pet before.
		State.SetActive(false);
		// A found pet shows State. The sprite is set on its first child, or through
		// ChangeLanguageTypeSp01 if State has no children.
		if(PlayerConfig.allFindPet.Contains(Pet.AutoPetID))
		{
			State.SetActive(true);
			
			if(State.transform.childCount!=0)
				State.transform.GetChild(0).GetComponent<UISprite>().spriteName = "017_wenzi_4";
			else
				State.GetComponent<ChangeLanguageTypeSp01>().UispName = "017_wenzi_4";
			Invoke("TeamStateAnimation",.5f);
		}
		
		// A pet that is in any team also shows State and gets the fade animation.
		if(_checkPetInTeam())
		{
			State.SetActive(true);
			Invoke("TeamStateAnimation",.5f);
		}
		
	}
	
	void TeamStateAnimation()
	{
		// Without a child there is nothing to tween.
		if(State.transform.childCount == 0)
		{
			return;
		}
		TweenAlpha tweenAlpha = TweenAlpha.Begin(State.transform.GetChild(0).gameObject, 1.0f, 0.0f);
		tweenAlpha.from = 1.0f;
		tweenAlpha.to = 0.0f;
		// PingPong makes the fade run back and forth repeatedly.
		tweenAlpha.style = UITweener.Style.PingPong;
	}
	
	bool _checkPetInTeam()
	{
		// Scans every team list and returns true on the first matching AutoPetID.
		foreach(List<PlayerStruct.PetTeam> pet_team_list in PlayerConfig.UserPetTeamList.Values)//遍历玩家已经放置宠物的阵法信息
		{
			foreach(PlayerStruct.PetTeam pet_team in pet_team_list)
			{
				if(pet_team.AutoPetID == Pet.AutoPetID)
				{
					return true;
				}
			}
		}
		
		return false;
		
	}
}

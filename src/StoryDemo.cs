/*
 * Plays one story scene as a sequence of dialogue steps. PlayStory loads the steps for an index,
 * and Test shows the next step: background, speaker name, a portrait at one of three positions,
 * and body text revealed by ShowText one character every 0.05 s. A tap on the background or the
 * fast button completes the current text and calls reset, which moves to the next step or, after
 * the last one, finishes through DelaySkip. The skip button ends the scene at once through Skip.
 * Finishing notifies NewbieController when needed, runs the callback and releases this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryDemo : MonoBehaviour
{
	public static StoryDemo Instance;
	
	public UILabel lblRoleName;
    public GameObject rolename;

	public UILabel lblbody;

	public GameObject rolePicM;

	public GameObject rolePicW;
	
	public bool isOver;
	
	public UIEventListener btnSkip;
	public UIEventListener bgSkip;
	public UIEventListener btnFast;
	
	/// <summary>
	/// Index of the step on screen; -1 until Test shows the first one.
	/// </summary>
	private int playstep = -1;
	
	private List<SystemStruct.StorySetp> list = new List<SystemStruct.StorySetp>();
	
	/// <summary>
	/// Portrait spots chosen by a step's RolePos: 1 is left, 2 is right, 3 is centre.
	/// </summary>
	private Vector3[] RolePos = new []{new Vector3(-330,-320,0), new Vector3(300,-320,0), new Vector3(0,-320,0)}; 
	
	StoryXML sx;
	
	/// <summary>
	/// Number of characters ShowText has revealed; reset to 0 when a step's text completes.
	/// </summary>
	int textlen;
	
	void Start ()
	{
		Instance = this;
		btnSkip.onClick = Skip;
		bgSkip.onClick = SkipByBG;
		btnFast.onClick = SkipByBG;
		// The text background is made 300 units wider than the screen.
		textbg.width = Screen.width + 300;
		
		if (Application.loadedLevelName == "Main")
			gameObject.transform.localPosition = new Vector3(0, 0, -1000);
	}

	void Skip(GameObject go)
	{
	    // All three colliders are disabled so that no further tap reaches this scene while it is
	    // being released.
	    go.GetComponent<Collider>().enabled = false;
		bgSkip.GetComponent<Collider>().enabled = false;
		btnFast.GetComponent<Collider>().enabled = false;
        MusicCtrl.PlayEffect("button");
		// While newbie_state is below 9, NewbieController is told the story ended.
		if (PlayerConfig.UserBasic.newbie_state < 9)
		{
		    NewbieController.Instance.Callback();			
		}
       
        // Unlike DelaySkip, this also requires StoryController's stored callback to be non-null.
        // Both references are cleared so the callback runs at most once.
        if(GameController.instance != null && callback != null && StoryController.Instance.tempcallback !=null)
        {
			this.callback();
            this.callback = null;
            StoryController.Instance.tempcallback = null;
        }
		MemoryManager.release(this.gameObject, true);
	}

	/// <summary>
	/// Ends the scene after the last step with the same steps as Skip, but with no sound and no
	/// check of StoryController's callback.
	/// </summary>
	void DelaySkip()
	{
		btnSkip.GetComponent<Collider>().enabled = false;
		bgSkip.GetComponent<Collider>().enabled = false;
		btnFast.GetComponent<Collider>().enabled = false;

		if (PlayerConfig.UserBasic.newbie_state < 9)
		{
			NewbieController.Instance.Callback();			
		}
		
		if(GameController.instance != null && callback != null)
		{
			this.callback();
			this.callback = null;
			StoryController.Instance.tempcallback = null;
		}
		MemoryManager.release(this.gameObject, true);
	}
	
	void SkipByBG(GameObject go)
	{
	    MusicCtrl.PlayEffect("button");
        // The background collider stays off until Test starts the next step and enables it again,
        // so a double tap advances only one step.
        bgSkip.gameObject.GetComponent<Collider>().enabled = false;
		// Does nothing before the first step starts.
		if (playstep >= list.Count ||playstep == -1)
		{
			return;
		}
		
		SystemStruct.StorySetp s = list[playstep];
		
		// Stops the typing and shows the whole body before reset moves on.
		CancelInvoke("ShowText");
		lblbody.text = s.Body;
		textlen = 0;
		reset();
	}
	
	#region ScriptPlay

	/// <summary>
	/// 播放动画
	/// </summary>
	/// <param name="index">动画的索引</param>
	public void PlayStory(int index)
	{
		Debug.Log("Play_story_" + index);
	    sx = new StoryXML(index);
		ReadyToBegin();
	}
	
	private void ReadyToBegin()
	{
		list = sx.list;
		Test();	
	}
	
	
	/// <summary>
	/// Called only at the start or from reset, which finishes the scene instead at the last step,
	/// so the incremented playstep stays within list.
	/// </summary>
	public void Test()
	{
		if (playstep == -1)
		{
			bgSkip.gameObject.GetComponent<Collider>().enabled = false;
		}
		else
		{
			bgSkip.gameObject.GetComponent<Collider>().enabled = true;
		}
        
		playstep++;
		
		bgSkip.gameObject.GetComponent<Collider>().enabled = true;
		
		SystemStruct.StorySetp s = list[playstep];
        
        // A BGImage of "1" selects the storyBG1 atlas; any other value falls back to defaultBG.
        if(s.BGImage == "1")
        {
            bgSkip.gameObject.GetComponent<UISprite>().atlas = storyBG1;
            bgSkip.gameObject.GetComponent<UISprite>().spriteName = "001_baozhadeshiyanshi";
        }
        else
        {
            bgSkip.gameObject.GetComponent<UISprite>().atlas = defaultBG;
            bgSkip.gameObject.GetComponent<UISprite>().spriteName = "004_zhanwei";
        }
		// RoleTpye 1 means the player speaks: the nickname is shown, or a localized default when
		// it is empty. The portrait is picked by sex, where 1 gives rolePicM.
		if (int.Parse(s.RoleTpye) == 1)
		{
			if(string.IsNullOrEmpty(PlayerConfig.UserBasic.nickname))
				lblRoleName.text = ChineseConfig.Story[UIClass.LanguangType][0];
			else
				lblRoleName.text = PlayerConfig.UserBasic.nickname;
			
			int sex = int.Parse(PlayerConfig.UserBasic.sex);
			if (RoleUser == null)
			{
				if (sex == 1)
                {
					RoleUser = NGUITools.AddChild(this.gameObject, rolePicM);
				}
				else
                {
					RoleUser = NGUITools.AddChild(this.gameObject, rolePicW);                    
				}
			}
			LastGo = RoleUser;
		}
		else
		{
			lblRoleName.text = s.RoleName;
            string sr = string.Empty;
            Debug.Log("current role = " + s.RoleImage); 
			// The first switch picks the prefab name to load. The second keeps one instance per
			// character, created on first use and reused by later steps.
			switch (s.RoleImage)
			{
				case "-1":
				break;
				case "1":
				sr = "RoleAsilan";
				break;
			    case "2":
			        sr = "RoleXiaYa";
			        break;
			    case "3":
			        sr = "RoleJiLa";
			        break;
			    case "4":
			        sr = "RoleBlackMan";
			        break;
			    case "5":
			        sr = "RoleKaiwen";
			        break;
			    case "6":
			        sr = "RoleKaiwenBlack";
			        break;
			    case "7":
			        sr = "RoleDr";
			        break;
                case "8":
			        sr = "RoleAI";
			        break;
                case "9":
			        sr = "RoleLisi";
			        break;
				default:
				sr = "Roleboy";
				break;
			}
            GameObject roleobj = (NetworkResources.GetInstance().UIBundle.LoadAsset(sr) as GameObject);


			switch (s.RoleImage)
			{
				case "1":
				if (RoleAsLan == null)
				{
					RoleAsLan = NGUITools.AddChild(this.gameObject, roleobj);  
				}
				LastGo = RoleAsLan;
				break;
				case "2":
				if (RoleXiaya == null)
				{
					RoleXiaya = NGUITools.AddChild(this.gameObject, roleobj); 
				}
				LastGo = RoleXiaya;
				break;
				case "3":
			    if (RoleJila == null)
			    {
			        RoleJila = NGUITools.AddChild(this.gameObject, roleobj); 
			    }
			    LastGo = RoleJila;
			    break;
				case "4":
				if (RoleBlackMan == null)
				{
					RoleBlackMan = NGUITools.AddChild(this.gameObject, roleobj); 
				}
				LastGo = RoleBlackMan;
				break;
				case "5":
			    if (RoleKaiwen== null)
			    {
                    RoleKaiwen = NGUITools.AddChild(this.gameObject, roleobj); 
			    }
			    LastGo = RoleKaiwen;
			    break;
				case "6":
			    if (RoleKaiwenBlack== null)
			    {
                    RoleKaiwenBlack = NGUITools.AddChild(this.gameObject, roleobj); 
			    }
			    LastGo = RoleKaiwenBlack;
			    break;
				case "7":
			    if (RoleDr == null)
				{
                    RoleDr = NGUITools.AddChild(this.gameObject, roleobj); 
				}
				LastGo = RoleDr;
				break;
                case "8":
			    if (RoleAI == null)
				{
                    RoleAI = NGUITools.AddChild(this.gameObject, roleobj); 
				}
				LastGo = RoleAI;
				break;
                case "9":
			    if (RoleLisi== null)
				{
                    RoleLisi = NGUITools.AddChild(this.gameObject, roleobj); 
				}
				LastGo = RoleLisi;
				break;
				// Unknown images, including "-1", leave LastGo null, so the step shows no
				// portrait.
				default:
				
				LastGo = null;
				break;
			}
			if (LastGo != null)
				LastGo.GetComponent<UISprite>().depth = 1;
		}
		
		if (LastGo != null)
		{
			// RolePos is 1-based. The portrait is also made fully opaque again after reset hid it.
			LastGo.transform.localPosition = RolePos[int.Parse(s.RolePos) - 1];
			LastGo.GetComponent<UISprite>().color = new Color(1,1,1,1);
		}

		// ShowText reveals the body, with its first tick after 0.05 s.
		InvokeRepeating("ShowText", 0.05f, 0.05f);
	}
	
	public UISprite textbg;
	/// <summary>
	/// For a body "Hi!": tick 1 shows "Hi", tick 2 shows "Hi!", and tick 3 reaches length 3, stops
	/// the repeat and resets textlen.
	/// </summary>
	void ShowText()
	{
		textlen ++;
		SystemStruct.StorySetp s = list[playstep];
		if (textlen >= s.Body.Length)
		{
			CancelInvoke("ShowText");
			textlen = 0;
		}
		else
			lblbody.text = s.Body.Substring(0, textlen + 1);
	}
	
	#endregion
	
    /// <summary>
    /// 播放动画后执行的回调
    /// </summary>
    public voidDelegate callback;
	
	public void reset()
	{
		// At the last step the scene finishes. Otherwise the current portrait is made transparent
		// and Test shows the next step.
		if (playstep == list.Count - 1)
		{
			DelaySkip();
			return;
		}

		if (int.Parse(list[playstep].IsHide) == 1 && LastGo != null)
		{		
			LastGo.GetComponent<UISprite>().color = new Color(1,1,1,0);	
		}
		else if(LastGo != null)
			LastGo.GetComponent<UISprite>().color = new Color(1,1,1,0);	
		
		Test();
	}
	
	
	
	public UIAtlas defaultBG;
	public UIAtlas storyBG1;
	
	#region STORY ROLE
	
	/// <summary>
	/// Portrait instances, one per character, kept so a speaker who appears in several steps is
	/// created only once. LastGo is the portrait for the current step.
	/// </summary>
	private GameObject RoleUser;
	private GameObject RoleAsLan;
	private GameObject RoleJila;
	private GameObject RoleXiaya;

	private GameObject RoleBlackMan;
	private GameObject RoleKaiwen;
	private GameObject RoleKaiwenBlack;

	private GameObject RoleDr;
    private GameObject RoleAI;
    private GameObject RoleLisi;

	private GameObject LastGo;
	#endregion
}

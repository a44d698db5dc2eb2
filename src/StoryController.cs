/*
 * Decides which story scenes to play and launches them. CheckStory takes the configured stories of
 * one trigger type from StoryConfigXML. It matches each against the current stage and screen, the
 * player's level or a task id, and hands each match to PlayerStoryByType, which records per user
 * in PlayerPrefs that the story was shown. PlayerStory then adds the UIStory prefab under the
 * UIParent object and passes it the callback that CheckStory stored.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StoryController : MonoBehaviour
{
	public static StoryController Instance;
	public StoryConfigXML storyconfigxml;

    public voidDelegate tempcallback;

	void Start ()
	{
		Instance = this;
		storyconfigxml = new StoryConfigXML();	
	}

	/// <summary>
	/// The key gets the user id appended, so each account on the device sees a story once. The
	/// first call plays it and stores 1, and a stored 1 then blocks it. A stored value other than 1
	/// plays it again without updating the key.
	/// </summary>
	bool PlayerStoryByType(string key,int storyid)
	{
		bool hasPlay = false;
		key += PlayerConfig.UserBasic.user_id;
		
		if(!PlayerPrefs.HasKey(key))
		{
			hasPlay = PlayerStory(storyid);
			PlayerPrefs.SetInt(key,1);		
		}
		else if(PlayerPrefs.GetInt(key) != 1)
		{
			hasPlay = PlayerStory(storyid);	
		}
		return hasPlay;		
	}
	
	public bool CheckStory(int type,string taskid = "-1",voidDelegate callback = null)
	{
	    bool played = false;
	    // Kept on the controller because PlayerStory reads it when it creates the story object.
	    tempcallback = callback;

		List<SystemStruct.StoryConfig> configList = SortList(type);

		if (type == 1 || type == 2)
		{
			foreach (SystemStruct.StoryConfig config in configList)
			{
				// currentScreen is compared plus one, so screen index 0 matches a parma2 of "1".
				if (int.Parse(config.parma1) == UIClass.CurrentStageID && int.Parse(config.parma2) == Cloud.instance.currentScreen + 1)
				{
					string key = "sotry" + config.id;
					// played keeps only the result of the last match, while several matching
					// configs each start their own story.
					played = PlayerStoryByType(key, int.Parse(config.id));
				}
			}
		}
		else if (type == 3)
		{
			foreach (SystemStruct.StoryConfig config in configList)
			{
				if (config.parma1 == PlayerConfig.UserBasic.user_level)
				{
					string key = "sotry" + config.id;
					played = PlayerStoryByType(key, int.Parse(config.id));
				}
			}
		}
		else if (type == 4)
		{
			foreach (SystemStruct.StoryConfig config in configList)
			{
				if (config.parma1 == taskid)
				{
					string key = "sotry" + config.id;
				    played = PlayerStoryByType(key, int.Parse(config.id));
				}
			}
		}
		else if (type == 5)
		{}

        return played;
	}

	List<SystemStruct.StoryConfig> SortList(int t)
	{
		List<SystemStruct.StoryConfig> newConfig = new List<SystemStruct.StoryConfig>();

		foreach (SystemStruct.StoryConfig config in storyconfigxml.list)
		{
			if (int.Parse(config.type) == t)
			{
				newConfig.Add(config);
			}
		}

		return newConfig;
	}

	/// <summary>
	/// 播放动画
	/// </summary>
	/// <returns><c>true</c>, if story was played, <c>false</c> otherwise.</returns>
	/// <param name="index">Index.</param>
	public bool PlayerStory( int index )
	{
		GameObject uiParentObj = GameObject.FindGameObjectWithTag("UIParent");
		bool isplay = false;

		if (uiParentObj != null)
		{
			isplay = true;
			GameObject demoobj = NGUITools.AddChild(uiParentObj,(NetworkResources.GetInstance().UIBundle.LoadAsset("UIStory") as GameObject));
			demoobj.GetComponent<StoryDemo>().PlayStory(index);
			demoobj.GetComponent<StoryDemo>().callback = tempcallback;				
		}
		return isplay;
	}

	void TestFinish(GameObject go)
	{
		NewbieController.Instance.Callback();		
	}
}

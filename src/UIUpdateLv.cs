using UnityEngine;

/// <summary>The level-up panel over the result screen: the new level with its energy cap and leadership (its row of the level table); btnClose closes it.</summary>
public class UIUpdateLv : MonoBehaviour
{
	public UILabel lblLevel;
	public UILabel lblMaxEnergy;
	public UILabel lblMaxLeadership;
	public UIEventListener btnClose;

	void Start()
	{
		btnClose.onClick = Close;
	}

	public void Bind(int level)
	{
		SystemStruct.UserLevelProperty row = (SystemStruct.UserLevelProperty)SystemConfig.PlayerLevelTable[level.ToString()];
		lblLevel.text = level.ToString();
		lblMaxEnergy.text = row.MaxEnergy;
		lblMaxLeadership.text = row.MaxLeadership;
	}

	void Close(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		Destroy(gameObject);
		StoryController.Instance.CheckStory(3);
	}
}

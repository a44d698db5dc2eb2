using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of the tasks panel (AwardControlls): the task's icon, name and goal, its progress
/// (task_schedule_value / target_value) and the award's items (PlayerConfig.AwardBonusList); the
/// claim button stays until the award is claimed.
/// </summary>
public class AwardItems : MonoBehaviour
{
	public PlayerStruct.Award award;
	public UISprite spIcon;
	public UILabel lblName;
	public UILabel lblDesc;
	public UILabel lblSchedule;
	public GameObject BonusGrid;		//奖励容器
	public UIEventListener btnGet;

	void Start()
	{
		btnGet.onClick = GetAward;
	}

	public void Bind(PlayerStruct.Award task)
	{
		award = task;
		spIcon.spriteName = award.task_icon;
		lblName.text = award.task_name;
		lblDesc.text = award.target_desc;
		lblSchedule.text = award.task_schedule_value + "/" + award.target_value;
		List<PlayerStruct.AwardBonus> bonus = (List<PlayerStruct.AwardBonus>)PlayerConfig.AwardBonusList[award.task_id];
		for (int i = 0; bonus != null && i < bonus.Count; i++)
		{
			GameObject icon = NGUITools.AddChild(BonusGrid, NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
			icon.transform.localPosition = new Vector3(100 * i, 0, 0);
			icon.GetComponent<TipItem>().BindIcon(bonus[i].bonus_id, int.Parse(bonus[i].bonus_amount));
		}
		NGUITools.SetActive(btnGet.gameObject, award.get_bonus == "0");
	}

	void GetAward(GameObject go)
	{
		AwardControlls.Instance.GetAward(award);
	}
}

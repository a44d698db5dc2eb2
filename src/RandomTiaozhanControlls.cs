using UnityEngine;

/// <summary>
/// One slot of the random challenge (ActStageContoller.RandomGaunqias): one of today's random
/// stages (UIClass.RanomGuanQia) with its icon, its stage's name and its stars.
/// </summary>
public class RandomTiaozhanControlls : MonoBehaviour
{
	public UISprite StageIcon;
	public UILabel StageName;
	public UILabel StageStar;
	public PlayerStruct.RandomGuanqia Guanqia;

	public void Bind()
	{
		SystemStruct.Stage stage = (SystemStruct.Stage)SystemConfig.StageList[Guanqia.Stage_id];
		StageIcon.spriteName = Guanqia.randIcon;
		StageName.text = stage.stage_name;
		StageStar.text = Guanqia.StageStar;
	}
}

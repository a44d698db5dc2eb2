/// <summary>The tutorial's battles: isLevel0_0 is the first of them (the first of UIClass.NewbieStageList while the tutorial runs).</summary>
public class TutorialTable
{
	public static bool isLevel0_0()
	{
		return NewbieController.Instance != null && UIClass.CurrentStageID == UIClass.NewbieStageList[0];
	}
}

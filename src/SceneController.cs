/// <summary>The scene changes between screens: enterFight opens the Fight scene (the stage's entry and the team already loaded) through the loading screen.</summary>
public class SceneController
{
	public static void enterFight()
	{
		UIClass.LoadingClose(2);
	}
}

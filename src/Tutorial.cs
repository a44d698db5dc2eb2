/// <summary>The battle's tutorial: actionType 1 while a tutorial battle dictates the monsters' moves (TutorialAI); 0 otherwise.</summary>
public class Tutorial
{
	public static Tutorial instance = new Tutorial();

	public int actionType;
}

/// <summary>
/// The battle's shared state. release() lets go of the last battle's state when the player is
/// back in the Main city; what a battle keeps here comes with the battle (step 12).
/// </summary>
public class ApplicationBase
{
	public static void release()
	{
	}
}

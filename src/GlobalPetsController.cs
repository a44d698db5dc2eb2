/// <summary>
/// Shared pet helpers: the sprite names of a pet's frame (by stars) and of its main and second
/// property.
/// </summary>
public class GlobalPetsController
{
	public static string GetCurrentFrameName(string star)
	{
		return "003_kuang" + star;
	}

	public static string GetCurrentMainPropName(string property)
	{
		return "003_shuxing" + property;
	}

	public static string GetCurrentSecondPropName(string property)
	{
		return "003_shuxing_fu" + property;
	}
}

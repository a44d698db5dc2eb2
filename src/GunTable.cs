/// <summary>
/// Which units fire guns: a model's name ends in its weapon ("_GSQ" gun, "_GSJJQ" machine gun,
/// "_GSP" cannon; others use a sword). A gunner steps back to fire, a cannon fires where it stands.
/// </summary>
public class GunTable
{
	public static bool isUsingGun(Pet pet)
	{
		string model = pet.mAttribute.staticAttribute.pet_model ?? "";
		return model.EndsWith("_GSQ") || model.EndsWith("_GSJJQ") || model.EndsWith("_GSP");
	}

	public static bool isCannon(Pet pet)
	{
		string model = pet.mAttribute.staticAttribute.pet_model ?? "";
		return model.EndsWith("_GSP");
	}
}

/// <summary>The combo display fading from a defender as the blows land.</summary>
public class ComboDisappearAnimation
{
	public static void init(Pet pet)
	{
		pet.comboAnim.release();
	}
}

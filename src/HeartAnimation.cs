/// <summary>The effect of a unit being healed.</summary>
public class HeartAnimation
{
	public static void create(Pet pet)
	{
		BattleEffect.play("fx_heart", pet.transform.localPosition);
	}
}

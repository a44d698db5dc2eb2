/// <summary>The effect of a unit's death, on its grid.</summary>
public class DeathPE
{
	public void show(Pet pet)
	{
		BattleEffect.play("fx_death", pet.transform.localPosition);
	}
}

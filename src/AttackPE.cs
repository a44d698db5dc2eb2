/// <summary>The effect of a unit's strike.</summary>
public class AttackPE
{
	public void show(Pet pet)
	{
		BattleEffect.play(pet.isGun() ? "fx_gun" : "fx_sword", pet.transform.localPosition);
	}
}

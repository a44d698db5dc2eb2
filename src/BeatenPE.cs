/// <summary>The effect of a blow on a unit.</summary>
public class BeatenPE
{
	public void show(Pet attacker, Pet beAttacker)
	{
		BattleEffect.play("fx_beaten", beAttacker.transform.localPosition);
	}
}

/// <summary>The effect of a boss's strike.</summary>
public class BossAttackPE
{
	public void show(Pet pet)
	{
		BattleEffect.play("fx_boss_attack", pet.transform.localPosition);
	}
}

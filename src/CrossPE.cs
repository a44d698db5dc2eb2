/// <summary>The effect of cross damage passing from the defender to its side-row neighbour.</summary>
public class CrossPE
{
	public void show(Pet attacker, Pet friend, float delay)
	{
		BattleEffect.play("fx_cross", friend.transform.localPosition);
	}
}

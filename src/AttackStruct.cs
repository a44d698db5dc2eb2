/// <summary>One enemy able to attack a unit in the coming attack phase.</summary>
public class AttackStruct
{
	public Pet attacker;
}

/// <summary>The boss war's tally: the damage the player's side dealt to the monsters in this battle.</summary>
public class CommunicationBossWar
{
	public static CommunicationBossWar instance = new CommunicationBossWar();

	public int totalDamage;

	public void notifyDamage(Pet pet, int damage, int animationIndex)
	{
		if (pet.mAttribute.PetType == (int)EPetType.monster) {
			totalDamage += damage;
		}
	}
}

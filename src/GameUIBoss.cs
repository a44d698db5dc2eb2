using UnityEngine;

/// <summary>
/// The Fight scene's boss panel (GameUIController.UIBoss): the damage the player's side has dealt
/// in this battle (CommunicationBossWar's tally) and its standing against the boss, the share of
/// the boss's HP that damage makes ("0%" with no boss in sight).
/// </summary>
public class GameUIBoss : MonoBehaviour
{
	public int selfTotalDamage {
		get { return CommunicationBossWar.instance.totalDamage; }
	}

	public string selfRankInformation {
		get {
			int maxHP = 0;
			foreach (Pet monster in ApplicationBase.GetPetManager().getMonsters()) {
				if (monster.isBoss()) maxHP += monster.mAttribute.MaxHP;
			}
			return (maxHP == 0 ? 0 : selfTotalDamage * 100 / maxHP) + "%";
		}
	}
}

using UnityEngine;

/// <summary>
/// The Fight scene's UI ("UI Root"): the pets' heads (uiHead), the hint layer of floating numbers
/// (UIHint), the boss panel (UIBoss), the round, the coins and loot the battle has won so far,
/// and the auto-fight button.
/// </summary>
public class GameUIController : MonoBehaviour
{
	public static GameUIController instance;

	public UIHead uiHead;
	public GameObject UIHint;
	public GameObject UIBoss;
	public UILabel lblRound;
	public UILabel lblCoin;
	public UILabel lblDrop;
	public GameObject btnAutoFight;
	public UILabel lblAutoFight;

	/// <summary>The coins and experience of the monsters killed so far (the win adds them to the player's).</summary>
	public int coins;
	public int exp;
	int drops;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		UIEventListener.Get(btnAutoFight).onClick = switchAutoFight;
		lblCoin.text = "0";
		lblDrop.text = "0";
		showAutoFight();
	}

	/// <summary>Auto-fight on or off: the AI moves the player's pets; turned on in the player's move phase, it takes that move.</summary>
	void switchAutoFight(GameObject go)
	{
		GameController game = GameController.instance;
		game.enableAutoFight = !game.enableAutoFight;
		showAutoFight();
		if (game.enableAutoFight && game.controlPower && game.isPetControl) {
			game.controlPower = false;
			game.gameManager.petManager.transitToMovePhase();
		}
	}

	void showAutoFight()
	{
		lblAutoFight.text = GameController.instance.enableAutoFight ? "Auto: on" : "Auto: off";
	}

	public void updateRound(int round)
	{
		lblRound.text = "Round " + round;
	}

	/// <summary>A dead monster's coins go to the battle's coins, its experience to the battle's; a beaten pet of the other side gives its pet row's experience.</summary>
	public void changeCoinNum(Pet pet)
	{
		if (pet.mAttribute.PetType != (int)EPetType.monster) return;
		if (!pet.mAttribute.staticAttribute.isMonster) {
			exp += int.Parse(pet.mAttribute.staticAttribute.petTable.exp_value);
			return;
		}
		coins += int.Parse(pet.mAttribute.staticAttribute.monsterTable.coins_value);
		exp += int.Parse(pet.mAttribute.staticAttribute.monsterTable.exp_value);
		lblCoin.text = coins.ToString();
	}

	/// <summary>A drop picked up goes to the battle's loot.</summary>
	public void addDrop(DropInformation drop)
	{
		drops++;
		lblDrop.text = drops.ToString();
	}
}

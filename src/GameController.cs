using UnityEngine;

/// <summary>
/// The battle's controller in the Fight scene (instance is null outside a battle). pvpConnect is
/// the PvP ladder's link to the other player, null in other fights.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController instance;

	public EGameState GameState;
	public PvpConnect pvpConnect;
}

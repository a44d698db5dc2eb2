using UnityEngine;

/// <summary>The base of the game's behaviours.</summary>
public class GameBase : MonoBehaviour
{
}

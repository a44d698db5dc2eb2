/// <summary>The state of a battle.</summary>
public enum EGameState
{
	Playing,
	GameOver
}

/// <summary>How a battle is played: against a player's team (PVE, the guild war), against another player (PVP), against a stage's monsters (STAGE), or replayed.</summary>
public enum EFightMode
{
	PVE,
	PVP,
	PVEVIDEO,
	VIDEO,
	STAGE
}

/// <summary>How a battle is played: against the stage's monsters (PVE), against another player (PVP), or replayed.</summary>
public enum EFightMode
{
	PVE,
	PVP,
	PVEVIDEO,
	VIDEO
}

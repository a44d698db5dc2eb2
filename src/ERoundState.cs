/// <summary>What a battle unit is doing in the round, as its animation shows it.</summary>
public enum ERoundState
{
	roundStart,
	idle,
	attack,
	prepareAttack,
	beAttacked,
	skill,
	death,
	win
}

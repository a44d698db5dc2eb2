/// <summary>The side a battle unit fights on: the player's pets or the monsters.</summary>
public enum EPetType
{
	pet = 1,
	monster = 2
}

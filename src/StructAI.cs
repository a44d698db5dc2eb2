/// <summary>An AI's move: the unit's index in its side's queue and the grid it goes to.</summary>
public class StructAI
{
	public int monsterIndex;
	public int toIndex;
}

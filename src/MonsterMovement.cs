/// <summary>A monster's move (and an auto-fighting AI's choice): to the grid the AI chose.</summary>
public class MonsterMovement : BaseMovement
{
	public void autoMove(Grid grid)
	{
		moveTo(grid);
	}
}

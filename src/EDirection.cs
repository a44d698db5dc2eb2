/// <summary>
/// The eight directions of the board as bit flags, clockwise from up: a table's move_direction is
/// their sum (85 = the four straight ones, 255 = all eight). Index i of DirectionClass is 1 << i.
/// </summary>
public enum EDirection
{
	none = 0,
	up = 1,
	upRight = 2,
	right = 4,
	downRight = 8,
	down = 16,
	downLeft = 32,
	left = 64,
	upLeft = 128
}

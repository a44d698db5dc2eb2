using System.Collections.Generic;

/// <summary>
/// The board's eight directions: index i (0 up, then clockwise: 1 up-right, 2 right, 3 down-right,
/// 4 down, 5 down-left, 6 left, 7 up-left) is the flag 1 << i of EDirection. A table's direction
/// mask is read into its indices; neighbour gives the grid one step away in a direction.
/// </summary>
public class DirectionClass
{
	// Row and column steps of each index; a row is gridNum / 4, a column gridNum % 4, up is row - 1.
	static readonly int[] rowStep = { -1, -1, 0, 1, 1, 1, 0, -1 };
	static readonly int[] columnStep = { 0, 1, 1, 1, 0, -1, -1, -1 };

	/// <summary>The direction indices in a mask, in order.</summary>
	public List<int> directions(int mask)
	{
		List<int> list = new List<int>();
		for (int i = 0; i < 8; i++) {
			if ((mask & (1 << i)) != 0) {
				list.Add(i);
			}
		}
		return list;
	}

	public List<int> directions(string mask)
	{
		return directions(string.IsNullOrEmpty(mask) ? 0 : int.Parse(mask));
	}

	public EDirection intToDirection(int index)
	{
		return (EDirection)(1 << index);
	}

	/// <summary>The grid one step from gridNum in the direction index, or -1 off the board.</summary>
	public static int neighbour(int gridNum, int index)
	{
		int row = gridNum / Defines.BoardColumns + rowStep[index];
		int column = gridNum % Defines.BoardColumns + columnStep[index];
		if (row < 0 || row >= Defines.BoardRows || column < 0 || column >= Defines.BoardColumns) {
			return -1;
		}
		return row * Defines.BoardColumns + column;
	}
}

using UnityEngine;

/// <summary>
/// The battle's fixed sizes. The board is 4 x 4 grids (Converter mirrors columns on a 4-wide
/// board and maps team slots 1-8 onto rows 0-3): grid n is row n / 4, column n % 4; the player's
/// pets stand on columns 2-3 (right), the monsters on columns 0-1 (left).
/// </summary>
public class Defines
{
	public const int BoardRows = 4;
	public const int BoardColumns = 4;
	/// <summary>The distance between two grids' centres, in world units.</summary>
	public const float GridSize = 1.5f;
	/// <summary>Screen pixels per world unit (Physics3D maps the board onto the NGUI screen).</summary>
	public const float PixelsPerUnit = 100f;

	public static Vector3 PetScale = Vector3.one;
	/// <summary>Where a player pet starts its entry from, relative to its grid: off the right edge.</summary>
	public static Vector3 AdmissionPosition = new Vector3(4f * GridSize, 0f, 0f);

	/// <summary>The centre of grid n on the board.</summary>
	public static Vector3 GridPosition(int gridNum)
	{
		int row = gridNum / BoardColumns;
		int column = gridNum % BoardColumns;
		return new Vector3((column - (BoardColumns - 1) * 0.5f) * GridSize, 0f, ((BoardRows - 1) * 0.5f - row) * GridSize);
	}
}

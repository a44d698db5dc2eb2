using System.Collections.Generic;

/// <summary>
/// The battle's shared state: the board's grids, the rules (analysis) and the running PetManager.
/// The Fight scene fills it (Cloud the grids, GameController the manager); release() lets go of
/// the last battle's state when the player is back in the Main city.
/// </summary>
public class ApplicationBase
{
	public static NumericalAnalysis analysis = new NumericalAnalysis();
	private static PetManager petManager;
	private static List<Grid> grids = new List<Grid>();

	public static PetManager GetPetManager()
	{
		return petManager;
	}

	public static void SetPetManager(PetManager manager)
	{
		petManager = manager;
	}

	/// <summary>The grid of that number, or null off the board.</summary>
	public static Grid GetGrid(int num)
	{
		if (num < 0 || num >= grids.Count) {
			return null;
		}
		return grids[num];
	}

	public static List<Grid> GetGrids()
	{
		return grids;
	}

	public static void AddGrid(Grid grid)
	{
		grids.Add(grid);
	}

	public static void release()
	{
		if (petManager != null) {
			petManager.release();
		}
		petManager = null;
		grids.Clear();
	}
}

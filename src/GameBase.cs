using UnityEngine;

/// <summary>The base of the game's behaviours: the battle's rules (analysis) and the scene helpers (sim).</summary>
public class GameBase : MonoBehaviour
{
	public static iSimple sim = new iSimple();

	public static NumericalAnalysis analysis {
		get { return ApplicationBase.analysis; }
	}
}

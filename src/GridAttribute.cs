using UnityEngine;

/// <summary>What a board grid knows: its centre, whether a unit stands on it, whether fog covers it.</summary>
public class GridAttribute
{
	public Vector3 position;
	public bool flagPet;
	public bool flagFog;
}

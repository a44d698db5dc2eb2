using UnityEngine;

/// <summary>Maps the battle board onto the NGUI screen (the board's x and z to the screen's x and y).</summary>
public class Physics3D
{
	public static Vector3 worldToNGUI(Vector3 position)
	{
		return new Vector3(position.x * Defines.PixelsPerUnit, position.z * Defines.PixelsPerUnit, 0f);
	}
}

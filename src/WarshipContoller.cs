using UnityEngine;

/// <summary>The warship (expedition) screen; Instance is the open one, null for a new account.</summary>
public class WarshipContoller : MonoBehaviour
{
	public static WarshipContoller Instance;
}

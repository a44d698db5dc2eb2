using UnityEngine;

/// <summary>Frees what a game object holds: the object goes, and with collect the memory it held is collected.</summary>
public class MemoryManager
{
	public static void release(GameObject go, bool collect)
	{
		Object.Destroy(go);
		if(collect)
			System.GC.Collect();
	}
}

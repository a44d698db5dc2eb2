using UnityEngine;

/// <summary>The energy gift's popup (TiLIGetPanel): item shows what was got.</summary>
public class GetTiLIPal : MonoBehaviour
{
	public GameObject item;
}

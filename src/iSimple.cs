using UnityEngine;
using System.Collections.Generic;

/// <summary>Small scene helpers: finding children by name, layers, interpolation, releasing objects.</summary>
public class iSimple
{
	/// <summary>Puts the object and all its children on the layer.</summary>
	public static void setLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform) {
			setLayer(child.gameObject, layer);
		}
	}

	/// <summary>The first child of that name at any depth under t, else t.Find(name) (a loaded asset's part), or null.</summary>
	public Transform search(Transform t, string name)
	{
		Transform found = depthSearch(t, name);
		return found != null ? found : t.Find(name);
	}

	Transform depthSearch(Transform t, string name)
	{
		foreach (Transform child in t) {
			if (child.name == name) {
				return child;
			}
			Transform found = depthSearch(child, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	/// <summary>Every child at any depth under t whose name contains the text.</summary>
	public List<GameObject> fuzzySearch(Transform t, string text)
	{
		List<GameObject> list = new List<GameObject>();
		foreach (Transform child in t) {
			if (child.name.Contains(text)) {
				list.Add(child.gameObject);
			}
			list.AddRange(fuzzySearch(child, text));
		}
		return list;
	}

	public Vector3 lerp(Vector3 from, Vector3 to, float t)
	{
		return from + (to - from) * t;
	}

	public void release(GameObject go)
	{
		MemoryManager.release(go, false);
	}
}

using UnityEngine;

/// <summary>Makes the drop of a dead monster at its place.</summary>
public class DropCreater
{
	public static Drop createDrop(Vector3 position, DropInformation information)
	{
		GameObject go = ResourceCenter.create("drop", "drop" + information.itemID);
		go.transform.localPosition = position;
		Drop drop = go.AddComponent<Drop>();
		drop.information = information;
		return drop;
	}
}

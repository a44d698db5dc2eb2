using UnityEngine;

/// <summary>The battle's objects made from the game's resources: pets' frames, effects, the UI's pieces.</summary>
public class ResourceCenter
{
	public static GameObject create(string name)
	{
		return (GameObject)Object.Instantiate(Resources.Load(name));
	}

	/// <summary>An instance named as given.</summary>
	public static GameObject create(string name, string instanceName)
	{
		GameObject go = create(name);
		go.name = instanceName;
		return go;
	}

	/// <summary>A UI piece of the UI bundle under the parent.</summary>
	public static GameObject createUI(string name, GameObject parent)
	{
		return NGUITools.AddChild(parent, NetworkResources.GetInstance().UIBundle.LoadAsset(name, typeof(GameObject)) as GameObject);
	}
}

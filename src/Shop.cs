using UnityEngine;

/// <summary>The shop panel (bundle asset Shop).</summary>
public class Shop : MonoBehaviour
{
	public void InitVip()
	{
		throw new System.NotImplementedException("step 4: the Main city's panels");
	}
}

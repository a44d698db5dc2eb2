using UnityEngine;

/// <summary>The online reward's button and countdown in the Main city.</summary>
public class OnlineAwardControlls : MonoBehaviour
{
	public static OnlineAwardControlls Instance;

	void Awake()
	{
		Instance = this;
	}

	public void ReFresh()
	{
		throw new System.NotImplementedException("step 4: the Main city's panels");
	}
}

using UnityEngine;

/// <summary>The help view that the SDK shows over the game.</summary>
public class UIHelpTipsController : MonoBehaviour
{
	public void sdkCloseCallback(string param)
	{
		throw new System.NotImplementedException("step 4: the Main city's panels");
	}
}

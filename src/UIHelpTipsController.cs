using UnityEngine;

/// <summary>The help view that the SDK shows over the game.</summary>
public class UIHelpTipsController : MonoBehaviour
{
	/// <summary>The SDK has closed its help view: the game's panel for it goes too.</summary>
	public void sdkCloseCallback(string param)
	{
		NGUITools.Destroy(gameObject);
	}
}

using UnityEngine;

/// <summary>The captain choice of a new player (bundle asset UISelectGirl).</summary>
public class UISelectGirlScript : MonoBehaviour
{
	public UIEventListener btnSelect;
}

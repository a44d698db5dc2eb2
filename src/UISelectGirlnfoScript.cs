using UnityEngine;

/// <summary>A captain's card on the captain choice.</summary>
public class UISelectGirlnfoScript : MonoBehaviour
{
}

using UnityEngine;

/// <summary>The pet team panel; ShipSetting names its type for a static Instance that nothing sets.</summary>
public class UIPetTeamControlls : MonoBehaviour
{
}

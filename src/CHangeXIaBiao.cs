using UnityEngine;

/// <summary>An empty seat of a ship team (bundle asset EmptyMember): the squad mark it shows.</summary>
public class CHangeXIaBiao : MonoBehaviour
{
	public UISprite XiaBiao;
}

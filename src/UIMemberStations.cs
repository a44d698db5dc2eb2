using UnityEngine;

/// <summary>
/// The seat a card's pet takes on the ship's formation, marked on the card: orders 1 and 2 are the
/// middle, 3 and 4 the vanguard, 5 to 7 the seats bought with diamonds, 8 the leader's.
/// </summary>
public class UIMemberStations : MonoBehaviour
{
	public UISprite Station;

	public void SetCurrentMemberStations(int order)
	{
		Station.spriteName = "004_zhanwei" + order;
	}
}

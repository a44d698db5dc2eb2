using UnityEngine;

/// <summary>
/// The tutorial driver of a new player (added to the UIGlobleController object while the
/// player's newbie_state is under 14). Step is the tutorial step (SystemStruct.NewbieState),
/// localStep the step inside it, FightStep the step reported to the server.
/// </summary>
public class NewbieController : MonoBehaviour
{
	public static NewbieController Instance;

	public int Step;
	public int localStep;
	public int FightStep;

	void Awake()
	{
		Instance = this;
	}

	public void Callback()
	{
		throw new System.NotImplementedException("step 11: the tutorial");
	}
}

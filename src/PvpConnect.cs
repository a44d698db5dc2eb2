/// <summary>The PvP ladder's link to the other player during a battle.</summary>
public class PvpConnect
{
	/// <summary>Asks again for the round the other player played while this one was away.</summary>
	public void waitRoundData()
	{
		throw new System.NotImplementedException("step 14: the PvP ladder");
	}
}

using UnityEngine;

/// <summary>The battle speed: the game's time scale (UIClass.TimeScale) applied to the engine.</summary>
public class TimeScaleState
{
	static TimeScaleState instance;

	public static TimeScaleState GetInstance()
	{
		if (instance == null)
			instance = new TimeScaleState();
		return instance;
	}

	public void changeState(float scale)
	{
		Time.timeScale = scale;
	}

	/// <summary>A close-up stops the battle's time (true); after it the battle goes on at its speed (false).</summary>
	public void Enter(bool pause)
	{
		changeState(pause ? 0f : UIClass.TimeScale);
	}
}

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
}

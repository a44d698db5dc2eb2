using UnityEngine;

/// <summary>A weather over the battlefield: effectEachRoundStart acts and then reports to PetManager.weatherFinishCallback; updateEffect keeps its effect on the board up to date (WeatherController).</summary>
public abstract class AbstractWeather : MonoBehaviour
{
	public WeatherAttribute mAttribute;

	public abstract void effectEachRoundStart();

	public abstract void updateEffect();
}

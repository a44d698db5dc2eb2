using UnityEngine;

/// <summary>A weather over the battlefield; effectEachRoundStart acts and then reports to PetManager.weatherFinishCallback (weathers come with step 13).</summary>
public abstract class AbstractWeather : MonoBehaviour
{
	public WeatherAttribute mAttribute;

	public abstract void effectEachRoundStart();
}

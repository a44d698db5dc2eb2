/// <summary>
/// Keeps the stage's weather's effect on the board up to date when the board changes (a death, a
/// summon). Seam for step 13 (weather): a battle has no weather before it.
/// </summary>
public class WeatherController
{
	public void updateWeather()
	{
	}
}

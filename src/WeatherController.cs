using System.Collections.Generic;

/// <summary>
/// Keeps the battle's weathers' effect on the board up to date when the board changes: when the
/// units have come in, after a move, a death or a summon.
/// </summary>
public class WeatherController
{
	List<AbstractWeather> weathers = new List<AbstractWeather>();

	public void add(AbstractWeather weather)
	{
		weathers.Add(weather);
	}

	public void updateWeather()
	{
		weathers.RemoveAll(w => w == null);
		foreach (AbstractWeather weather in weathers) {
			weather.updateEffect();
		}
	}
}

/// <summary>A weather's row as the battle reads it: its id, its parameter and its kind (weather_effect_type, StageWeather; 3 acts at each player round's start).</summary>
public class WeatherAttribute
{
	public int ID;
	public int param;
	public int type;
}

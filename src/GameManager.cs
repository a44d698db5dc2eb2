/// <summary>What a battle runs on: its PetManager and its weather.</summary>
public class GameManager
{
	public PetManager petManager;
	public WeatherController weatherController = new WeatherController();
}

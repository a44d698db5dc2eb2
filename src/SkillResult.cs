/// <summary>What a skill leaves on the battlefield besides its damage.</summary>
public enum SkillResult
{
	None,
	SummonPet,
	SummonWeather,
	SummonEvent
}

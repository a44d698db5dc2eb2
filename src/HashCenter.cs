/// <summary>The battle's look-ups of the system tables by id: pets, the stage's monsters, states, skills.</summary>
public class HashCenter
{
	public static SystemStruct.Pet pet(string id)
	{
		return (SystemStruct.Pet)SystemConfig.PetTable[id];
	}

	public static SystemStruct.Monster monster(string id)
	{
		return (SystemStruct.Monster)SystemConfig.Monster[id];
	}

	public static SystemStruct.StateProperty state(string id)
	{
		return (SystemStruct.StateProperty)SystemConfig.StateTable[id];
	}

	public static SystemStruct.SkillProperty skill(string id)
	{
		return (SystemStruct.SkillProperty)SystemConfig.SkillTable[id];
	}
}

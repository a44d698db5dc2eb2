using System.Collections.Generic;

/// <summary>The skills a monster chooses by its AI rows in modes other than PVE and PVP (step 13: AI).</summary>
public class MasterAIClass
{
	public static List<string> SetCurrentMasterSkillAI(Pet monster)
	{
		throw new System.NotImplementedException("step 13: AI");
	}
}

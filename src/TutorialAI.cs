using System.Collections.Generic;

/// <summary>The monsters' moves a tutorial battle dictates (step 13: AI).</summary>
public class TutorialAI
{
	public List<int> monsterAI()
	{
		throw new System.NotImplementedException("step 13: AI");
	}
}

/// <summary>The close-up cut-in of a big skill: both models face each other, then callback runs (step 13: skills).</summary>
public class CloseUp
{
	public delegate void Callback();

	public Callback callback;
	public string PetModelName;
	public string EnemyModelName;
	public SkillInformation skillInfo;

	public static CloseUp create(string fx)
	{
		throw new System.NotImplementedException("step 13: skills and buffs");
	}
}

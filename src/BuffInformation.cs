/// <summary>What a unit's states amount to now: the unit, and whether it takes no damage (a state whose effect_result is 3).</summary>
public class BuffInformation
{
	public AbstractPet target;
	public bool noDmg;
}

/// <summary>What a unit's states amount to now: the unit, and whether it takes no damage.</summary>
public class BuffInformation
{
	public AbstractPet target;
	public bool noDmg;
}

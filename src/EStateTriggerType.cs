/// <summary>The battle events on which a unit's states (buffs) act.</summary>
public enum EStateTriggerType
{
	Normal,
	Move,
	Attack,
	BeAtttack,
	Death
}

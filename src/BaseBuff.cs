using UnityEngine;

/// <summary>
/// A state acting on its unit, carried by a "stateCarrier" object: buffResult plays the state's
/// effect (state_fx) on the unit and does what its effect_result says (PetBuff): HP lost or
/// gained, or the unit's skill result_param (a skill hits all its targets at once, so such a
/// state runs alone: NumericalAnalysis.canBuffTriggerSkill). It then reports to
/// PetManager.buffFinishCallback, after the effect's time or once the skill has played out.
/// </summary>
public class BaseBuff : MonoBehaviour
{
	[System.NonSerialized]
	public Pet targetPet;
	public BuffResult effect;
	bool acted;
	bool waitSkill;

	public void buffResult()
	{
		// buffMoveNext may reach a state that already acts with others of its id: it acts once.
		if (acted) return;
		acted = true;
		SystemStruct.StateProperty state = HashCenter.state(effect.id.ToString());
		Pet pet = targetPet;
		if (pet == null) {
			Invoke("finish", 0f);
			return;
		}
		BattleEffect.play(state.state_fx, pet.transform.localPosition);
		bool alive = pet.mAttribute.HP > 0 && !pet.hasDead;
		switch (state.effect_result) {
		case PetBuff.ResultLoseHP:
			if (alive) {
				pet.SetDamage(int.Parse(state.result_param));
				// The HP lost is no blow: the unit dies straight away, not after a hit.
				if (pet.mAttribute.HP <= 0) {
					pet.deathAction();
				}
			}
			break;
		case PetBuff.ResultHeal:
			if (alive) {
				pet.SetDamage(-int.Parse(state.result_param));
			}
			break;
		case PetBuff.ResultSkill:
			pet.currentSkill = new SkillInformation(pet, HashCenter.skill(state.result_param), true);
			pet.launchSkill();
			waitSkill = true;
			return;
		}
		// A state acting on its unit's death without a skill: the unit need not wait for it any more.
		if (pet.deathWithBuff) {
			pet.deathWithBuff = false;
			if (!pet.GetPetManager().getAll().Contains(pet)) {
				pet.release();
			}
		}
		Invoke("finish", BattleEffect.EffectTime);
	}

	void Update()
	{
		// The skill has played out once its unit has nothing pending (a dead unit is gone by then).
		if (waitSkill && (targetPet == null || !targetPet.IsInvoking())) {
			waitSkill = false;
			finish();
		}
	}

	void finish()
	{
		PetManager manager = ApplicationBase.GetPetManager();
		if (manager != null) {
			manager.buffFinishCallback(this);
		}
		release();
	}

	public void release()
	{
		MemoryManager.release(gameObject, false);
	}
}

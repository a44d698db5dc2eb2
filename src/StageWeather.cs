using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A weather of the stage (its entry's weather list) or of a skill, as its row says
/// (weather_effect_type): 1 fog: the grids further than weather_param grids from every player
/// pet lie under fog, and a monster on one is hidden (isAroundFog) until a pet comes near; 2 from
/// its coming every unit holds the stat addition weather_param (an additional property); 3 at
/// each player round's start every unit loses weather_param HP.
/// </summary>
public class StageWeather : AbstractWeather
{
	public const int TypeFog = 1;
	public const int TypeProperty = 2;

	List<Pet> added = new List<Pet>();

	public override void effectEachRoundStart()
	{
		foreach (Pet pet in new List<Pet>(ApplicationBase.GetPetManager().getAll())) {
			if (!fighting(pet)) continue;
			pet.SetDamage(mAttribute.param);
			// The HP lost is no blow: the unit dies straight away, not after a hit.
			if (pet.mAttribute.HP <= 0) {
				pet.deathAction();
			}
		}
		BattleEffect.play("fx_weather" + mAttribute.ID, transform.localPosition);
		Invoke("finish", BattleEffect.EffectTime);
	}

	void finish()
	{
		ApplicationBase.GetPetManager().weatherFinishCallback(this);
	}

	public override void updateEffect()
	{
		List<Pet> all = ApplicationBase.GetPetManager().getAll();
		if (mAttribute.type == TypeProperty) {
			string id = mAttribute.param.ToString();
			foreach (Pet pet in all) {
				// A unit that has not started yet would lose the addition to its own init.
				if (pet == null || pet.ac == null || added.Contains(pet)) continue;
				added.Add(pet);
				pet.mAttribute.additionalProperty.Add((SystemStruct.PropertyAddition)SystemConfig.AdditionalPropertyTable[id]);
			}
		} else if (mAttribute.type == TypeFog) {
			List<int> sight = new List<int>();
			foreach (Pet pet in all) {
				if (fighting(pet) && pet.mAttribute.PetType == (int)EPetType.pet) {
					sight.Add(pet.grid.gridNum);
				}
			}
			foreach (Grid grid in ApplicationBase.GetGrids()) {
				grid.mAttribute.flagFog = sight.Count == 0 || SkillValue.steps(sight, grid.gridNum) > mAttribute.param;
			}
			foreach (Pet pet in all) {
				if (!fighting(pet) || !pet.isOpponentPet() || pet.grid.mAttribute.flagFog == pet.isAroundFog) continue;
				pet.isAroundFog = pet.grid.mAttribute.flagFog;
				// The fog's first look comes before the units' entry, which shows only the unfogged ones.
				if (pet.isAroundFog) {
					pet.invisible();
				} else {
					pet.visible();
					pet.recoveryArrows();
				}
			}
		}
	}

	static bool fighting(Pet pet)
	{
		return pet != null && !pet.hasDead && pet.mAttribute.HP > 0 && pet.grid != null;
	}
}

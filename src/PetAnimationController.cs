using UnityEngine;

/// <summary>
/// A battle unit's animation controller (AbstractPet.ac): it plays one clip at a time for the
/// clip's length, then goes back to the idle clip ("idle_fly" for a flyer, "idle_stand" else);
/// the death clip goes on to "afterDeath" and stays. Pet.updateAction polls the clip name.
/// </summary>
public class PetAnimationController : MonoBehaviour
{
	[System.NonSerialized] public Pet pet;
	public string clip = "";
	public int bossAtkIndex;
	float left;

	// Clip lengths in seconds of battle time (Time.timeScale speeds them up).
	public const float AttackTime = 0.3f;
	public const float BossAttackTime = 0.5f;
	public const float PrepareAttackTime = 0.3f;
	public const float BeAttackedTime = 0.3f;
	public const float MoveTime = 0.3f;
	public const float DeathTime = 0.5f;
	public const float SkillTime = 0.6f;
	public const float WinTime = 0.8f;

	string idleClip {
		get { return pet != null && pet.mAttribute.staticAttribute.is_flyer == "1" ? "idle_fly" : "idle_stand"; }
	}

	void play(string name, float length)
	{
		clip = name;
		left = length;
	}

	void Update()
	{
		if (left <= 0f) return;
		left -= Time.deltaTime;
		if (left <= 0f) {
			clip = clip == "death" ? "afterDeath" : idleClip;
		}
	}

	public void transitToIdleAnimation() { play(idleClip, 0f); }
	public void transitToAttackAnimation() { play("attack", AttackTime); }
	public void transitToPrepareAttackAnimation() { play("prepareAttack", PrepareAttackTime); }
	public void transitToBeAttackedAnimation() { play("beAttacked", BeAttackedTime); }
	public void transitToDefenseAnimation(int defenseType) { play("Defense" + defenseType, BeAttackedTime); }
	public void transitToMoveAnimation() { play("move", MoveTime); }
	public void transitToDeathAnimation() { play("death", DeathTime); }
	public void transitToSkillAnimation(SkillInformation skill) { play("skill", SkillTime); }
	public void transitToWinAnimation() { play("win", WinTime); }

	/// <summary>A boss strikes with its three attacks in turn ("bossAttack0".."bossAttack2").</summary>
	public void transitToBossAttackAnimation()
	{
		play("bossAttack" + bossAtkIndex, BossAttackTime);
		bossAtkIndex = (bossAtkIndex + 1) % 3;
	}

	public void resetBossAtk()
	{
		bossAtkIndex = 0;
	}
}

using UnityEngine;

/// <summary>
/// A special event standing on a grid of the board, as its row says (Type): 1 a chest holding
/// the item Resource, 2 a shrine giving the stat addition Property (an additional property).
/// It shows once the screen's units have come in, with its Character_Hint; a player's pet that
/// stands on its grid sets it off in the event phase after the move: the chest's item goes into
/// the battle's loot (and the stage's drops), the shrine's addition to the pet; then it goes.
/// </summary>
public class StageEvent : AbstractSpecialEvent
{
	public const int TypeChest = 1;
	public const int TypeShrine = 2;

	public Grid grid;
	bool shown;
	bool queued;
	Pet finder;

	public override void admission()
	{
		if (shown) return;
		shown = true;
		transform.localPosition = grid.mAttribute.position;
		GameObject hint = new GameObject("hint");
		hint.transform.parent = transform;
		hint.AddComponent<UILabel>().text = mAttribute.character_hint;
		Invoke("admitted", BattleEffect.EffectTime * 0.5f);
	}

	void admitted()
	{
		ApplicationBase.GetPetManager().admissionCallback(this);
	}

	void Update()
	{
		if (!shown || queued || grid.pet == null) return;
		Pet pet = grid.pet;
		if (pet.mAttribute.PetType == (int)EPetType.pet && !pet.hasDead && pet.mAttribute.HP > 0) {
			queued = true;
			finder = pet;
			ApplicationBase.GetPetManager().addEventsWillTrigger(this);
		}
	}

	public override void triggerEvent()
	{
		if (mAttribute.type == TypeChest) {
			DropInformation drop = new DropInformation() { itemID = mAttribute.resource, dropCount = "1" };
			SystemStruct.ResourceType res = (SystemStruct.ResourceType)SystemConfig.ResTable[drop.itemID];
			UIClass.CurrentStageDropItem.Add(new string[] { drop.itemID, drop.dropCount, res.Type == "1" ? res.Star : "0" });
			GameUIController.instance.addDrop(drop);
		} else if (mAttribute.type == TypeShrine && finder != null) {
			finder.mAttribute.additionalProperty.Add((SystemStruct.PropertyAddition)SystemConfig.AdditionalPropertyTable[mAttribute.param.ToString()]);
		}
		BattleEffect.play("fx_event" + mAttribute.type, transform.localPosition);
		Invoke("finish", BattleEffect.EffectTime);
	}

	void finish()
	{
		ApplicationBase.GetPetManager().eventFinishCallback(this);
		Destroy(gameObject);
	}
}

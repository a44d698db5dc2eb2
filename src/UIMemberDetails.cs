using UnityEngine;

/// <summary>
/// A pet's card in the guild-war ship team editor (bundle assets MemberDetail, MemberLongDetail and
/// MemberAdjustDetail): the pet it stands for (CurrentActionMember, whose order and leader flag the
/// editor changes in place), its place on the formation (CurrentOrder, 1 to 8), the pet's icon, the
/// squad mark (XiaBiao), the order mark of the formation list (TeamOrder), the row's background
/// (BgSprite) and the formation seat it shows (StationsController).
/// </summary>
public class UIMemberDetails : MonoBehaviour
{
	public UIPetIcon PetIcon;
	public UISprite XiaBiao;
	public UISprite TeamOrder;
	public ChangeLanguageTypeSp01 BgSprite;
	public UIMemberStations StationsController;
	public PlayerStruct.WagnerPet CurrentActionMember;
	public int CurrentOrder;

	/// <summary>A member of a saved ship team: the owned pet, with the team's order and leader flag.</summary>
	public void SetCurrentMemberInfo(PlayerStruct.PetTeam member)
	{
		foreach (PlayerStruct.WagnerPet pet in GlobalPetsController.TurnPlayerPetBeWagnerPet())
		{
			if (pet.AutoPetID == member.AutoPetID)
			{
				CurrentActionMember = pet;
			}
		}
		CurrentActionMember.TeamOrder = member.AtkOrder;
		CurrentActionMember.IsLeader = member.Leader;
		Show();
	}

	/// <summary>The pet another card stands for, with its order and leader flag.</summary>
	public void SetCurrentReplaceMemberInfo(UIMemberDetails member)
	{
		CurrentActionMember = member.CurrentActionMember;
		Show();
	}

	/// <summary>One of the player's pets (a row of the replacement list).</summary>
	public void SetCurrentMemberPetInfo(PlayerStruct.WagnerPet pet)
	{
		CurrentActionMember = pet;
		Show();
	}

	void Show()
	{
		CurrentOrder = int.Parse(CurrentActionMember.TeamOrder);
		PetIcon.Pet = CurrentActionMember.Pet;
		PetIcon.SetPetInfo();
	}
}

/// <summary>
/// The battle's PetManager in the PvP ladder: the other player's team stands for the monsters, and
/// its units act on the commands of the other player's rounds that the PvP link brings (a move from
/// a grid to a grid, a skill launched from a grid). A command for a grid where none of its units
/// stands, or a move to a grid out of reach, is lost, as a move not made in time is.
/// </summary>
public class PvpPetManager : PetManager
{
	protected override void setCommunicationDelegate()
	{
		PvpConnect connect = GameController.instance.pvpConnect;
		connect.onMove = commandMove;
		connect.onSkill = commandSkill;
	}

	Pet opponentOn(int grid)
	{
		Grid g = ApplicationBase.GetGrid(grid);
		if (g == null || g.pet == null || !monsterQueue.Contains(g.pet)) return null;
		return g.pet;
	}

	protected override void commandMove(int from, int to)
	{
		Pet pet = opponentOn(from);
		Grid grid = ApplicationBase.GetGrid(to);
		if (pet == null || grid == null || !pet.CanStayIndex.Contains(to)) {
			oppenentTimeOutCommandMove();
			return;
		}
		pet.TargetGrid = grid;
		pet.GetComponent<MonsterMovement>().autoMove(grid);
	}

	protected override void commandSkill(int skillpet, int skillID = 0)
	{
		Pet pet = opponentOn(skillpet);
		if (pet != null) {
			skillQueueAdd(new SkillInformation(pet, pet.mAttribute.petSkill, true));
		}
	}

	protected override void oppenentTimeOutCommandMove()
	{
		GameController.instance.pvpConnect.isMoveLost = true;
	}
}

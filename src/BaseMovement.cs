using UnityEngine;

/// <summary>
/// A battle unit's move to a grid: it leaves its grid (a boss its footprint) for the new one at
/// once, plays its move and slides there, then tells the manager (Pet.moveFinish).
/// </summary>
public class BaseMovement : MonoBehaviour
{
	/// <summary>The slide's length in seconds of battle time.</summary>
	public const float MoveTime = 0.3f;

	protected Pet pet {
		get { return GetComponent<Pet>(); }
	}

	/// <summary>Puts the unit on the grid (the board's record only).</summary>
	protected void place(Grid target)
	{
		Pet p = pet;
		if (p.grid != null && p.grid.pet == p) {
			p.grid.pet = null;
		}
		p.grid = target;
		p.TargetGrid = target;
		target.pet = p;
		if (p.isBoss()) {
			p.standOnBossGrids(target);
		}
	}

	public void moveTo(Grid target)
	{
		Pet p = pet;
		int from = p.grid.gridNum;
		place(target);
		Video.instance.noteCommand(p.mAttribute.PetType, "move", from, target.gridNum);
		p.moveAction();
		Animation3D.create(transform, transform.localPosition, target.mAttribute.position, MoveTime, "moveFinish", gameObject);
	}

	public virtual void release()
	{
		enabled = false;
	}
}

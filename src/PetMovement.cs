using UnityEngine;

/// <summary>
/// A player pet's move. With auto-fight the AI moves it (autoMove). Otherwise, while the player
/// has control in the move phase, a touch on the pet picks it and a touch on a grid it can reach
/// moves it there; or the pet is dragged: it follows the finger, stands on the reachable grid
/// under it, which shows the attacks it would make (PetManager.updateCombo), and lets go there.
/// </summary>
public class PetMovement : BaseMovement
{
	static PetMovement selected;
	bool touchEnabled = true;
	bool dragging;
	Grid startGrid;
	Vector3 dragged;

	public void autoMove(Grid grid)
	{
		moveTo(grid);
	}

	public void disableTouch()
	{
		touchEnabled = false;
		if (selected == this) selected = null;
	}

	bool canControl()
	{
		GameController game = GameController.instance;
		Pet p = pet;
		return touchEnabled && game != null && game.controlPower && game.isPetControl && !game.enableAutoFight
			&& game.GameState != EGameState.GameOver && p != null && !p.hasDead && p.grid != null;
	}

	void OnClick()
	{
		if (!dragging && canControl()) {
			selected = this;
		}
	}

	/// <summary>A touch on a grid: the picked pet moves there when it can reach it.</summary>
	public static void touchGrid(Grid grid)
	{
		if (selected == null || !selected.canControl()) return;
		PetMovement movement = selected;
		selected = null;
		if (movement.pet.CanStayIndex.Contains(grid.gridNum)) {
			GameController.instance.controlPower = false;
			movement.moveTo(grid);
		}
	}

	void OnPress(bool isPressed)
	{
		if (isPressed) {
			dragging = false;
			dragged = Vector3.zero;
			startGrid = pet.grid;
			return;
		}
		if (!dragging) return;
		dragging = false;
		GameController.instance.isTouching = false;
		PetManager manager = ApplicationBase.GetPetManager();
		manager.clearCombo();
		Grid target = pet.grid;
		if (target != startGrid) {
			// The pet already stands on the grid it was let go over: it slides there from the finger.
			place(startGrid);
			GameController.instance.controlPower = false;
			moveTo(target);
		} else {
			transform.localPosition = startGrid.mAttribute.position;
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (!dragging) {
			if (!canControl() || startGrid == null) return;
			dragging = true;
			GameController.instance.isTouching = true;
		}
		dragged += new Vector3(delta.x, 0f, delta.y) / Defines.PixelsPerUnit;
		Vector3 at = startGrid.mAttribute.position + dragged;
		transform.localPosition = at;
		Grid under = gridAt(at);
		Grid stand = under != null && (under == startGrid || pet.CanStayIndex.Contains(under.gridNum)) ? under : startGrid;
		if (stand != pet.grid) {
			place(stand);
			ApplicationBase.GetPetManager().updateCombo((int)EPetType.pet);
		}
	}

	/// <summary>The grid whose square holds the point, or null off the board.</summary>
	static Grid gridAt(Vector3 point)
	{
		foreach (Grid grid in ApplicationBase.GetGrids()) {
			Vector3 d = point - grid.mAttribute.position;
			if (Mathf.Abs(d.x) <= Defines.GridSize * 0.5f && Mathf.Abs(d.z) <= Defines.GridSize * 0.5f) {
				return grid;
			}
		}
		return null;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>The board showing a player's skill's range while the player aims it: each grid of its valid range (Adapter.ValidSkillMap) lights its child "range".</summary>
public class SkillRangeState
{
	static SkillRangeState instance;
	List<Grid> lit = new List<Grid>();

	public static SkillRangeState GetInstance()
	{
		if (instance == null) instance = new SkillRangeState();
		return instance;
	}

	public void Enter(SkillInformation skill)
	{
		Exit();
		skill.skillTarget = Adapter.SkillTarget(skill.skiller, skill.skillProperty);
		foreach (int n in Adapter.ValidSkillMap(skill)) {
			Grid grid = ApplicationBase.GetGrid(n);
			Transform range = grid.transform.Find("range");
			if (range == null) {
				range = new GameObject("range").transform;
				range.parent = grid.transform;
			}
			range.gameObject.SetActive(true);
			lit.Add(grid);
		}
	}

	/// <summary>Takes the range off the board.</summary>
	public void Exit()
	{
		foreach (Grid grid in lit) {
			if (grid != null) {
				grid.transform.Find("range").gameObject.SetActive(false);
			}
		}
		lit.Clear();
	}
}

using UnityEngine;

/// <summary>
/// The marker under a pet's model on the formation panel (bundle asset AdjustModleUI): the
/// directions of its normal and fast moves, and the pet's number in the formation list.
/// </summary>
public class UIDirecter : MonoBehaviour
{
	public UISprite NomalMove;
	public UISprite HighMove;
	public UISprite Tag;

	public void SetCurrentDirectorTag(string nomalMove, string highMove, int num)
	{
		NomalMove.spriteName = "004_fangxiang" + nomalMove;
		HighMove.spriteName = "004_fangxiang" + highMove;
		// the same mark as the formation list's card of this pet
		Tag.spriteName = "004_biaoji" + num;
	}
}

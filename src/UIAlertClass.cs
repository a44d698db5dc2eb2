using UnityEngine;

/// <summary>
/// The script of every alert prefab: its texts and its buttons (spBtn[0] cancel or the single
/// button, spBtn[1] confirm, spBtn[2] the close cross), wired by AlertController.
/// </summary>
public class UIAlertClass : MonoBehaviour
{
	public UILabel lblInfo;
	public UILabel TiTleLbl;
	public UILabel lblTitle;
	public UILabel InPutThing;
	public GameObject[] spBtn;

	public void ClosePanel(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		NGUITools.Destroy(gameObject);
	}
}

using UnityEngine;

/// <summary>
/// The boss challenge's result screen over the Fight scene's UI. After the player's own defeat
/// (selfDeath) it shows the damage dealt and its standing against the boss; btnOK goes back to the
/// Main city.
/// </summary>
public class GameUIBossBalance : MonoBehaviour
{
	public UILabel lblDamage;
	public UILabel lblRank;
	public UIEventListener btnOK;

	public static GameUIBossBalance show(int type)
	{
		GameObject go = NGUITools.AddChild(GameUIController.instance.gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("GameUIBossBalance") as GameObject);
		GameUIBossBalance balance = go.GetComponent<GameUIBossBalance>();
		return balance;
	}

	void Start()
	{
		btnOK.onClick = Back;
	}

	public void selfDeath(int totalDamage, string rankInformation)
	{
		lblDamage.text = totalDamage.ToString();
		lblRank.text = rankInformation;
	}

	void Back(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		btnOK.GetComponent<Collider>().enabled = false;
		UIClass.LoadingClose(1);
	}
}

using UnityEngine;

/// <summary>
/// The PvP ladder's result on the result screen: the opponent beaten (PvpConfig), the player's
/// experience before the fight and the experience it brought; btnOK goes on (the result screen
/// binds it).
/// </summary>
public class UIFightPVP : MonoBehaviour
{
	public UILabel lblOpponentName;
	public UILabel lblOpponentLevel;
	public UILabel lblExp;
	public UILabel lblGetExp;
	public UIEventListener btnOK;

	public void BindData(int preExp, int getExp)
	{
		lblOpponentName.text = PvpConfig.OpponentName;
		lblOpponentLevel.text = PvpConfig.OpponentLevel;
		lblExp.text = preExp.ToString();
		lblGetExp.text = "+" + getExp;
	}
}

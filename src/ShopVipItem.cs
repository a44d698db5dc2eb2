/*
 * One VIP perk row: setInfo sets its label text and icon sprite.
 */
using UnityEngine;

public class ShopVipItem : MonoBehaviour 
{
	public UILabel infoLabel;
	public UISprite Icon;

	void Start () 
	{
	
	}

	public void setInfo(string info, string iconName)
	{
		infoLabel.text = info;
		Icon.spriteName = iconName;
	}
}

/*
 * Shows an opponent ship's sprite and its team's total power, summed from the fourth field of each
 * team entry; shipOpponent must be set before Start.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class WarshipItemsControlls : MonoBehaviour
{
    public UILabel Zhandouli;
    public UISprite Warships;
	public PlayerStruct.ShipFightOpponent shipOpponent;
	public string zhanli;
    void Start()
    {
        Bind();

    }

	void Bind()
    {

        int ship = int.Parse(shipOpponent.opponentShip);
        // Ship 1 maps to 014_feichuan_1003.
        Warships.spriteName = "014_feichuan_" + (1004 - ship).ToString();
        int total = 0;
        for (int j = 0; j < shipOpponent.opponentTeam.Count; j++)
        { 
            string[] pet = shipOpponent.opponentTeam[j];
            total += int.Parse(pet[3]); 
        }
		Zhandouli.text = ChineseConfig.NewActStage [UIClass.LanguangType] [6] + total.ToString();
		zhanli = total.ToString();

    }



}

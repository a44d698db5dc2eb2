using UnityEngine;

/// <summary>A row of the PvE opponents list; UIClass.ChooseOpp holds the one chosen.</summary>
public class PveOpponentsItems : MonoBehaviour
{
}

using UnityEngine;

/// <summary>One row of the server list: the server's number, name and state.</summary>
public class ServerListItem : MonoBehaviour
{
	public SystemStruct.ServerList sl;
	public UILabel lblIndex;
	public UILabel lblName;
	public UILabel lblState;

	public void SetUIVal()
	{
		lblIndex.text = sl.Index;
		lblName.text = sl.Name;
		lblState.text = ChineseConfig.ServerState[UIClass.LanguangType][int.Parse(sl.State)];
	}
}

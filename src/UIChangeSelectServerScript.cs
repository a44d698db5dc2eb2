using UnityEngine;

/// <summary>
/// The server list (prefab UIChangeSelectServer): one row a server of the login answer, named
/// after the server; a click on a row picks it (LoginController.UserSelectServer).
/// lastSelectedServer is the row of the server chosen before.
/// </summary>
public class UIChangeSelectServerScript : MonoBehaviour
{
	public GameObject lastSelectedServer;
	public GameObject ServerGrid;
	public GameObject ServerItem;

	public void BindServerList()
	{
		foreach (SystemStruct.ServerList sl in SystemConfig.ServerList)
		{
			GameObject row = NGUITools.AddChild(ServerGrid, ServerItem);
			row.name = sl.Name;
			ServerListItem item = row.GetComponent<ServerListItem>();
			item.sl = sl;
			item.SetUIVal();
			UIEventListener.Get(row).onClick = LoginController.instance.UserSelectServer;
			NGUITools.SetActive(row, true);
		}
	}
}

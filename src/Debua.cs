using UnityEngine;

/// <summary>
/// The developers' debug log: written only while show is on (MusicController turns it on and
/// off, and then also keeps the log on screen and in a file). detail, when given, follows the
/// message.
/// </summary>
public class Debua
{
	public static bool show = false;

	public static void TORVEFEN(object message, object detail = null)
	{
		if (show)
			Debug.Log(detail == null ? message : message + " " + detail);
	}

	public static void WANGHUAN(string message, object detail = null)
	{
		if (show)
			Debug.Log(detail == null ? message : message + " " + detail);
	}
}

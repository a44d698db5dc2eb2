using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The treasure hunt's rewards popup (bundle asset ShowFindGoldAwardPanel, opened by
/// ActStageContoller.ShowAwardPanel): an icon for each item a hunt may bring (ShowGet, the
/// "may_drop" of /treasure/info), five to a row.
/// </summary>
public class FindGoldShuoMingControlls : MonoBehaviour
{
	public UIEventListener Btn_quit;
	public GameObject AwardList;
	public List<string> ShowGet = new List<string>();

	void Start()
	{
		Btn_quit.onClick = Quit;
		for (int i = 0; i < ShowGet.Count; i++)
		{
			GameObject award = NGUITools.AddChild(AwardList, NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
			award.transform.localPosition = new Vector3(-200 + 100 * (i % 5), 0 - 100 * (i / 5), 0);
			award.GetComponent<TipItem>().BindIcon(ShowGet[i], 0);
		}
	}

	void Quit(GameObject go)
	{
		Destroy(gameObject);
	}
}

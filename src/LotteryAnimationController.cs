using UnityEngine;
using System.Collections;

/// <summary>
/// The lottery's draw animation: the picture of the draw type, then the draw's results
/// (UIClass.shilianchouGetList) one by one, then LotteryController shows the new pets; its OK
/// button hands the screen back to LotteryController for the next draw.
/// </summary>
public class LotteryAnimationController : MonoBehaviour {

	public UISprite spPicture;
	public GameObject ItemParent;
	public UIEventListener btnOK;

	void Start () {
		btnOK.onClick = Close;
	}

	/// <summary>type: 1 diamond, 2 coin, 3 refit; times: 1 or 10.</summary>
	public void ShowAnimation(int type, int times)
	{
		// The same pictures as LotteryController's tabs.
		switch (type)
		{
			case 1:
				spPicture.spriteName = "007_tu1_1";
				break;
			case 2:
				spPicture.spriteName = "007_tu3_1";
				break;
			default:
				spPicture.spriteName = "007_tu2_1";
				break;
		}
		NGUITools.SetActive(btnOK.gameObject, false);
		StartCoroutine(ShowResults(times));
	}

	IEnumerator ShowResults(int times)
	{
		for (int i = 0; i < UIClass.shilianchouGetList.Count; i++)
		{
			yield return new WaitForSeconds(UIClass.GenrateGap);
			GameObject obj = NGUITools.AddChild(ItemParent, NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
			// A single draw sits in the middle; ten draws make two rows of five.
			if (times == 1)
			{
				obj.transform.localPosition = Vector3.zero;
			}
			else
			{
				obj.transform.localPosition = new Vector3(-240 + 120 * (i % 5), 70 - 140 * (i / 5), 0);
			}
			obj.GetComponent<TipItem>().BindIcon(UIClass.shilianchouGetList[i]);
		}
		UIClass.CurrentLotteryPetIndex = 0;
		LotteryController.Instance.NewPetShowDone = false;
		LotteryController.Instance.ShowCurrentNewPetDetail();
		while (!LotteryController.Instance.NewPetShowDone)
		{
			yield return null;
		}
		NGUITools.SetActive(btnOK.gameObject, true);
	}

	void Close(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		LotteryController.Instance.actionEvent = true;
		Destroy(gameObject);
	}
}

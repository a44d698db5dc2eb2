/*
 * A reward popup. Bind adds one GetItem per entry, where each entry is an item ID and a count.
 * Close plays a sound, runs closeMethod if it is set, resets the pet panel when the main scene has
 * no current panel, and destroys the popup. With LotteryShow set, Start leaves the OK button
 * unwired.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftAlert : MonoBehaviour {

    public UISprite sptitle;

    public UIEventListener btnOK;

    public bool LotteryShow=false;

    public CloseDelegate closeMethod;

    void Start()
    {
        if (!LotteryShow)
        {
            btnOK.onClick = Close;
        }
    }
	
	public void Bind(List<string[]> getBouns)
    {
        for (var i = 0; i < getBouns.Count;i++ )
        {
            var item=getBouns[i];
            GameObject obj = NGUITools.AddChild(gameObject, NetworkResources.GetInstance().UIBundle.LoadAsset("GetItem") as GameObject);
            // Centers the row in steps of 100: three items sit at x = -100, 0 and 100, and one
            // item sits at x = 0.
            obj.transform.localPosition = new Vector3(0 - 50 * (getBouns.Count-1) + 100 * i, 0, 0);

            Destroy(obj.GetComponent<UIPanel>());
            obj.GetComponent<TipItem>().BindIcon(item[0],int.Parse(item[1]));
            obj.GetComponent<TipItem>().spIcon.depth = 2;
        }
    }

    public void Close(GameObject go = null){

		MusicCtrl.PlayEffect("button");
        if (closeMethod != null)
        {
            closeMethod();
        }

        if (MainSceneContoller.Instance != null && MainSceneContoller.Instance.currentPanel == null)
        {
            MainSceneContoller.Instance.resetPetPanelPos();
        }
        Destroy(gameObject);
	}
}

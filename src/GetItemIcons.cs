/*
 * A reward icon that, when IsMove is set, waits 2 s after Start and then tweens over 0.8 s to a
 * fixed local spot: (380,-75) when IsIcon is set, (-120,278) otherwise. Its collider is disabled
 * when the move starts. When the tween finishes, a coin adds its label number to the player's
 * coins and refreshes the main scene, and then the object destroys itself.
 */
using UnityEngine;

public class GetItemIcons : MonoBehaviour {

    public UIEventListener Icons;
    public UILabel IconNums;
    public bool IsIcon;

    public bool IsMove = true;

	// Use this for initialization
	void Start () {
        if (IsMove)
        {
            if (IsIcon)
                Invoke("IconMove", 2);
            else
                Invoke("CoinMove", 2);
        }
	
	}

    public void IconMove()
    {
        Icons.GetComponent<Collider>().enabled = false;
        TweenPosition TP = gameObject.AddComponent<TweenPosition>();
        TweenPosition.Begin(gameObject, 0.8f, new Vector3(380, -75, 0));

        EventDelegate.Add(TP.onFinished, DestroySelf);
    }

    public void CoinMove()
    {
        Icons.GetComponent<Collider>().enabled = false;
        TweenPosition TP = gameObject.AddComponent<TweenPosition>();
        TweenPosition.Begin(gameObject, 0.8f, new Vector3(-120, 278, 0));

        EventDelegate.Add(TP.onFinished, DestroySelf);
    }

    void DestroySelf()
    {
        
        if(!IsIcon)
        {
            // Both the label and user_coins must parse as integers; otherwise int.Parse throws and
            // the object is not destroyed.
            int conis = int.Parse(IconNums.text);
            int addCoin=int.Parse(PlayerConfig.UserBasic.user_coins)+conis;
            PlayerConfig.UserBasic.user_coins = addCoin.ToString();
            MainSceneContoller.Instance.BindPlayerInfo();
            //添加金币
        }
        Destroy(gameObject);
    }
}

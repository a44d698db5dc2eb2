/*
 * Shows the item a compose produced; either button refreshes the storehouse data before the panel
 * destroys itself.
 */
using UnityEngine;

public class HeChengGetPanel : MonoBehaviour
{
    public UIEventListener closeBtn;
    public TipItem composeGetItem;
    public UIEventListener Btn_CHa;
    void Start()
    {
        closeBtn.onClick = Close;
        Btn_CHa.onClick = Close;
    }


    void Close(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
		StoreHousePanelControlls.Instance.DataInitialFunction();
        Destroy(gameObject);
    }

    /// <summary>
    /// A count of zero or less binds the icon without a count.
    /// </summary>
    public void BindGetItem(string id, int count = 0)
    {
        if (count > 0)
        {
            composeGetItem.BindIcon(id, count);
        }
        else
        {
            composeGetItem.BindIcon(id);
        }


    }
}

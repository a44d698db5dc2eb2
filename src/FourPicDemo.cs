/*
 * Plays an intro in one of three modes picked by the caller. Setp1 runs a timed chain of Invoke
 * calls and NGUI tweens that moves four pictures into the corners and fades two overlays.
 * SelectJiNiang only shows Play4Pic2obj, and ShowFourPicThree shows three objects and fades two of
 * them in turn. The skip button acts on the isSecond and isPlayFinish flags: it ends the later
 * modes at once, fast-forwards a running first mode, or collapses gotag after it has finished.
 * Every way out calls NewbieController.Instance.Callback and destroys this object.
 */
using UnityEngine;

public class FourPIcDemo : MonoBehaviour {
    public UILabel lblSelectGirlTitle;
    public Camera uiCamera;
    public GameObject pic1, pic2, pic3, pic4,mohu,mohu1,gotag;
    public UIEventListener btnSkip;
    /// <summary>
    /// End local positions of pic1 to pic4 in that order: top-left, top-right, bottom-left,
    /// bottom-right, 480 apart across and 320 apart down.
    /// </summary>
    private Vector3[] pos = new Vector3[] {
        new Vector3(-240,160,0),
        new Vector3(240,160,0),
        new Vector3(-240,-160,0),
        new Vector3(240,-160,0),
    };
    private int clickCount = 0;
    /// <summary>
    /// Set when the first mode finishes or is skipped, so the next Skip closes the intro instead of
    /// fast-forwarding.
    /// </summary>
    private bool isPlayFinish = false;
    public GameObject bg;
    public GameObject Play4Pic2obj;
    public GameObject Play4Pic3obj, Play4Pic3obj1, Play4Pic3obj2;
    /// <summary>
    /// Set by SelectJiNiang and ShowFourPicThree, so Skip ends those modes at once.
    /// </summary>
    private bool isSecond = false;
    void Start()
    {
        lblSelectGirlTitle.text = ChineseConfig.FourPic[UIClass.LanguangType][0];
        btnSkip.onClick = Skip;
        // Clicking Play4Pic3obj ends the intro the same way End does.
        Play4Pic3obj.GetComponent<UIEventListener>().onClick = EndToStory;
    }

    void EndToStory(GameObject go)
    {
        NewbieController.Instance.Callback();
        NGUITools.Destroy(gameObject);
    }

    public void ShowFourPicThree()
    {
        NGUITools.SetActive(Play4Pic3obj, true);
        NGUITools.SetActive(Play4Pic3obj1, true);
        NGUITools.SetActive(Play4Pic3obj2, true);
        isSecond = true;
        Invoke("StoryThreeStep1", 0.25f);
    }

    /// <summary>
    /// Timeline: 0.25 s after ShowFourPicThree, Play4Pic3obj1 fades to alpha 0 over 0.5 s; the
    /// tween's finish callback then fades Play4Pic3obj2 over 0.25 s.
    /// </summary>
    void StoryThreeStep1()
    {
        TweenColor alpah = TweenColor.Begin(Play4Pic3obj1, 0.5f, new Color(1, 1, 1,0));
        alpah.eventReceiver = gameObject;
        alpah.callWhenFinished = "StoryThreeStep2";
    }

    void StoryThreeStep2()
    {
        TweenColor.Begin(Play4Pic3obj2, 0.25f, new Color(1, 1, 1, 0));
    }

    public void SelectJiNiang()
    {
        NGUITools.SetActive(Play4Pic2obj, true);
        isSecond = true;
    }
    
    /// <summary>
    /// Timeline from the call: pic1 scales up over 0.5 s; at 1.0 s it moves to pos[0]; at 1.5 s
    /// pic2 starts a 3 s move; at 5.0 s pic3 appears and shakes for 1 s; at 6.5 s it scales and
    /// moves; at 7.0 s mohu fades; at 8.0 s mohu1 fades over 2 s; at 10.0 s Finish runs.
    /// </summary>
    public void Setp1()
    {
        TweenScale.Begin(pic1, 0.5f, new Vector3(1f, 1f, 1f));
        Invoke("ReadToStep1Move", 0.5f);
    }

    void ReadToStep1Move()
    {
        Invoke("SetpMove", 0.5f);
    }

    void SetpMove()
    {
        TweenPosition.Begin(pic1, 0.5f, pos[0]);
        Invoke("Setp2", 0.5f);
    }
    void Setp2()
    {
        TweenPosition.Begin(pic2, 3f, pos[1]);
        Invoke("ReadToSetp3", 3f);
    }
    void ReadToSetp3()
    {
        Invoke("Setp3", 0.5f);
    }

    void Setp3()
    {
        NGUITools.SetActive(pic3, true);
        iTween.ShakePosition(pic3, new Vector3(0, 0.1f, 0), 1);
        Invoke("Setp3Move", 1.5f);
    }

    void Setp3Move()
    {
        TweenScale.Begin(pic3, 0.5f, Vector3.one);
        TweenPosition.Begin(pic3, 0.5f, pos[2]);
        Invoke("Setp4", 0.5f);
    }

    void Setp4()
    {
        NGUITools.SetActive(mohu, true);
        NGUITools.SetActive(mohu1, true);
        NGUITools.SetActive(pic4, true);
        TweenColor.Begin(mohu, 1f, new Color(1, 1, 1, 0));
        Invoke("Setp4_2", 1f);
    }

    void Setp4_2()
    {
        TweenColor.Begin(mohu1, 2f, new Color(1, 1, 1, 0));
        Invoke("Finish", 2f);
    }

    void Finish()
    {
        isPlayFinish = true;
    }



    void Skip(GameObject go)
    {
        MusicCtrl.PlayEffect("button");
        
        // isSecond is checked first, so in the later modes Skip always ends at once, whatever
        // isPlayFinish holds.
        if (isSecond)
        {
            End();
        }
        else if (isPlayFinish)
        {
            // Disabling the skip collider keeps a second click from starting Close again during
            // its roughly 1 s collapse.
            go.GetComponent<Collider>().enabled = false;
            Close();
        }
        else
        {
            // CancelInvoke drops the remaining timed steps. Removing the tween and iTween
            // components halts moves in progress before positions and scales are forced to the end
            // layout. The overlays are hidden rather than faded.
            CancelInvoke();
            Destroy(pic1.GetComponent<TweenPosition>());
            Destroy(pic2.GetComponent<TweenPosition>());
            Destroy(pic3.GetComponent<TweenPosition>());
            Destroy(pic4.GetComponent<TweenPosition>());
            Destroy(pic3.GetComponent<iTween>());
           

            NGUITools.SetActive(mohu, false);
            NGUITools.SetActive(mohu1, false);
            
            pic1.transform.localPosition = pos[0];
            pic2.transform.localPosition = pos[1];
            pic3.transform.localPosition = pos[2];
            pic4.transform.localPosition = pos[3];

            pic1.transform.localScale = Vector3.one;
            pic2.transform.localScale = Vector3.one;
            pic3.transform.localScale = Vector3.one;
            pic4.transform.localScale = Vector3.one;

            NGUITools.SetActive(pic1, true);
            NGUITools.SetActive(pic2, true);
            NGUITools.SetActive(pic3, true);
            NGUITools.SetActive(pic4, true);
            isPlayFinish = true;
        }
    }
    void Close()
    {
        // The collapse runs as a 0.25 s squash of gotag's height to 0.005, a 0.25 s wait, a 0.25 s
        // shrink of its width, and another 0.25 s wait before End, about 1 s in all.
        TweenScale pic1 = TweenScale.Begin(gotag, 0.25f, new Vector3(1,0.005f,1));
        pic1.eventReceiver = gameObject;
        pic1.callWhenFinished = "ReadyToClose2";
    }
    void ReadyToClose2()
    {
        Invoke("Close2", 0.25f);
    }
    void Close2()
    {
        TweenScale pic1 = TweenScale.Begin(gotag, 0.25f, new Vector3(0.005f, 0.005f,1));
        pic1.eventReceiver = gameObject;
        pic1.callWhenFinished = "ReadyToEnd";
    }

    void ReadyToEnd()
    {
        Invoke("End", 0.25f);
    }
    void End()
    {
        NewbieController.Instance.Callback();
        NGUITools.Destroy(gameObject);
    }
}

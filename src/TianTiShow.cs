using UnityEngine;

public class TianTiShow : MonoBehaviour 
{
    public UIEventListener betnexit;
    public UILabel[] ShowLbl;
	// Use this for initialization
	void Start () 
    {

        // ShowLbl must not be longer than the PvpLbl entry for the current language, or the index
        // goes out of range.
        for (int i = 0; i < ShowLbl.Length;i++ )
        {
            ShowLbl[i].text = ChineseConfig.PvpLbl[UIClass.LanguangType][i];
        }
        // Closing destroys the whole panel object, not just the button.
        betnexit.onClick = Quit;
       
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    void Quit(GameObject go)
    {
        Destroy(gameObject);
    }
}

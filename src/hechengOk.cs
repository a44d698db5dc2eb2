/*
 * Closes a prompt: the quit button destroys this object.
 */
using UnityEngine;

public class hechengOk : MonoBehaviour
{
    public UIEventListener Btn_quit;
	void Start ()
    {
        Btn_quit.onClick = Quit;
	}

    void Quit(GameObject go)
    {
        Destroy(this.gameObject);
    }

}

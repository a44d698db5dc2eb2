using UnityEngine;

/// <summary>The energy gift's popup (TiLIGetPanel): item shows what was got; btnOK closes it.</summary>
public class GetTiLIPal : MonoBehaviour
{
	public GameObject item;
	public UIEventListener btnOK;

	void Start()
	{
		btnOK.onClick = Close;
	}

	void Close(GameObject go)
	{
		MusicCtrl.PlayEffect("button");
		Destroy(gameObject);
	}
}

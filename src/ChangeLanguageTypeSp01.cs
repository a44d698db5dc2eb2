using UnityEngine;

/// <summary>
/// A sprite that holds a piece of text drawn in the art (a button's caption): setting its name
/// shows that sprite.
/// </summary>
public class ChangeLanguageTypeSp01 : MonoBehaviour
{
	string uispName;

	public string UispName
	{
		get { return uispName; }
		set
		{
			uispName = value;
			GetComponent<UISprite>().spriteName = value;
		}
	}
}

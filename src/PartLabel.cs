using UnityEngine;

/// <summary>A unit's display part that shows one text on its child "label".</summary>
public class PartLabel : MonoBehaviour
{
	UILabel mLabel;

	protected UILabel label {
		get {
			if (mLabel == null) {
				GameObject go = new GameObject("label");
				go.transform.parent = transform;
				mLabel = go.AddComponent<UILabel>();
			}
			return mLabel;
		}
	}
}

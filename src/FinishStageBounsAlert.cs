using UnityEngine;

/// <summary>The popup of a stage's first-clear diamond bonus on the result screen: the count (lblCount) and the button that goes on (btnOK).</summary>
public class FinishStageBounsAlert : MonoBehaviour
{
	public UILabel lblCount;
	public UIEventListener btnOK;
}

using UnityEngine;

/// <summary>
/// The screen's transition into (Begin: the big-skill frame zooms in) and out of (End: it zooms
/// out) a skill's close-up, played by BigSkillTransitionCtrl as type is set; it goes after its
/// zoom.
/// </summary>
public class CloseupTransition
{
	public enum EAnim { Begin, End }

	/// <summary>The zoom's length (BigSkillTransitionCtrl.anim).</summary>
	public const float TransitionTime = 1f;

	BigSkillTransitionCtrl ctrl;
	EAnim mType;

	public EAnim type {
		get { return mType; }
		set {
			mType = value;
			ctrl.PlayOrder = value == EAnim.Begin;
			ctrl.anim();
			Object.Destroy(ctrl.transform.parent.gameObject, TransitionTime);
		}
	}

	public static CloseupTransition init()
	{
		CloseupTransition transition = new CloseupTransition();
		transition.ctrl = BigSkillTransitionCtrl.init();
		return transition;
	}
}

/*
 * Creates the BigSkillTransition UI under the hint layer and scales its sprite between 40 times
 * and normal size.
 */
using UnityEngine;

public class BigSkillTransitionCtrl : MonoBehaviour {

	public bool PlayOrder = true;

	void Start () {
	
	}

	public static BigSkillTransitionCtrl init()
	{
		GameObject SkillTransGO = ResourceCenter.createUI("BigSkillTransition",GameUIController.instance.UIHint);
		iSimple ins = new iSimple();
		BigSkillTransitionCtrl SkillTrans = ins.search(SkillTransGO.transform,"Sprite").GetComponent<BigSkillTransitionCtrl>();
		return SkillTrans;
	}

	/// <summary>
	/// When PlayOrder is true it shrinks from 40x to 1x over one second; when false it grows back
	/// to 40x.
	/// </summary>
	public void anim()
	{
		if(PlayOrder)
		{
			transform.localScale = Vector3.one * 40f;
			TweenScale.Begin(this.gameObject,1f,Vector3.one);
		}
		else
		{
			transform.localScale = Vector3.one;
			TweenScale.Begin(this.gameObject,1f,Vector3.one * 40f);
		}
	}

}

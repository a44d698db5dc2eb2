/*
 * Moves one team model between up to four fixed slots. The slot index Move picks sets the tweened
 * position, rotation and scale, the animation state and the tint.
 */
using UnityEngine;
//队伍滑动类型
public class MainPetMove : MonoBehaviour {
	public int currnetindex;//当前队伍的索引
	public int teamallcount;//当前队伍成员总数，也可以通过索引加1获取
    public string PetAutoID; //玩家的 PetID
	/// <summary>
	/// teamallcount must not exceed 4, because the index reads these arrays.
	/// </summary>
	public Vector3[] allpetpos = new Vector3[4];//最多4个成员的位置
	public Quaternion[] allpetquaternion = new Quaternion[4];//最多4个成员的旋转角度  
	
	// Use this for initialization
	void Start () {
	
	}
	
	/*direction 标记方向   1 向左 （向右点击）   其他 向右 （向左点击）*/
	public void Move(int direction)
	{
		// Direction 1 steps forward and wraps to 0 at teamallcount; any other value steps back and
		// wraps to teamallcount - 1. With 3 members, index 2 moves to 0.
		if(direction==1)
		{
			currnetindex++;
			if(currnetindex == teamallcount)
			{
				currnetindex = 0;
			}
		}else
		{
			currnetindex--;
			if(currnetindex<0)
			{
				currnetindex = teamallcount - 1;
			}
		}
		Debug.Log(currnetindex);
		TweenPosition.Begin(gameObject,0.25f,allpetpos[currnetindex]);
		TweenRotation.Begin(gameObject,0.25f,allpetquaternion[currnetindex]);
		
		// Slot 0 is drawn largest (5200) with state 0 and no tint. Slot 2 shrinks to 2800 and the
		// other slots to 3500, all with state -1 and a 0.5 grey tint.
		if(currnetindex == 0) //0
		{
			TweenScale.Begin(gameObject,0.25f,new Vector3(5200f,5200f,5200f));
			gameObject.GetComponent<Animator>().SetInteger("state",0);
			foreach ( Renderer model in gameObject.GetComponentsInChildren<Renderer>() )
			{
				model.material.shader = Shader.Find("Unlit/Transparent Cutout 2");
				model.material.SetColor("_Color",new Color(1f,1f,1f));
			}
		}else
		{
			if(currnetindex==2)
			{
				TweenScale.Begin(gameObject,0.25f,new Vector3(2800f,2800f,2800f));
			}else
			{
				TweenScale.Begin(gameObject,0.25f,new Vector3(3500f,3500f,3500f));
			}
			gameObject.GetComponent<Animator>().SetInteger("state",-1);
			foreach ( Renderer model in gameObject.GetComponentsInChildren<Renderer>() )
			{
				model.material.shader = Shader.Find("Unlit/Transparent Cutout 2");
				model.material.SetColor("_Color",new Color(0.5f,0.5f,0.5f));
			}
		}
		
	}
	
}

/*
 * Scrolls this object downward every frame, either at a set speed or ramping toward a target
 * speed. It wraps its y position to loop the background.
 */
using UnityEngine;

public class MoveBG : MonoBehaviour {

	public float speed = 90.0f;//背景图片移动速度
	private float targetSpeed = 90f;
	public bool isMove; //控制何时移动
	
	private int height = 720;//控制左右浪循环的位置参量
	
	private float aSpeed = 0;
	
	public void StartMove(float sp){//不需要缓慢加速
		speed =sp;
		targetSpeed = sp;
		aSpeed = 0;
		isMove = true;
	}
	/// <summary>
	/// The rate comes from the current speed: going from 90 to 180 over 3 s gives 30 per second.
	/// </summary>
	public void SpeedUpTo(float sp ,float aTime){
		isMove = true;
		targetSpeed = sp;
		//aTime second up to sp;
		aSpeed = (targetSpeed - speed) / aTime;
	}
	
	
	public void StopMove(){ //停止背景移动
		isMove = false;
	}

	public void Move(){
		if(!isMove){
			return;
		}
		if(targetSpeed != speed){
			speed += aSpeed * Time.deltaTime;
			// The clamp prevents overshoot both when speeding up and when slowing down.
			if(aSpeed>0){//加速过程
				if(speed >targetSpeed){
					speed = targetSpeed;
				}
			}else{
				if(speed <targetSpeed){
					speed = targetSpeed;
				}
			}
		}
		float y = transform.localPosition.y - Time.deltaTime * speed ;
		// Wrapping adds one height, so y -730 becomes -10.
		if(y< -height)
			y+= height;
		//从上到下流动
		transform.localPosition = new Vector3(0,y,0);
	}
	
	// Update is called once per frame
	void Update () {
		Move();
	}
}

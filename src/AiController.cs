/*
 * Drives a pooled traffic car along the road. Each frame it first returns itself to the pool once
 * it is 50 units behind the player's car on z. It then casts rays down from a front and a back
 * point to find the road, pitches the car to the slope between the two hits, and moves it forward
 * by speed times dir. A missed ray or a NaN angle skips the frame. When fly is set, the car
 * tumbles and drifts up and sideways instead.
 */
using UnityEngine;

public class AiController : MonoBehaviour {

	public Transform bottomRayPoint;
	public Transform fRayPoint;
	public Transform bRayPoint;
	public float dir;
	
	public Transform Before_Wheel;
	public Transform Back_Wheel;
	
	public LayerMask visibleLayer;

	public bool isAimEd;
	
	public bool fly;
	public int fly_fangxiang;
	
	public float speed=1;
	public float hOffset=0.1f;
	public int _hight=1000;
	public bool isLife=true;
	
	private GameObject myObj;
	private Transform myTransform;

	void Awake()
	{
		myObj=gameObject;
		myTransform=transform;
	}
	# region Update 
	void Update () {
		cutAi();
		// cutAi runs before this check, so dead cars left behind are still recycled.
		if(!isLife)return;
		if(Player.gameState!=Constant.State_Normal&&Player.gameState!=Constant.State_CutLife)return;
		Vector3 fHitP=getHitPoint(fRayPoint.position,Vector3.down);
		Vector3 bHitP=getHitPoint(bRayPoint.position,Vector3.down);
		// Vector3.zero is the no-road result of getHitPoint, so a miss at either end stops
		// movement this frame.
		if(fHitP==Vector3.zero||bHitP==Vector3.zero)return;
		float angle=getAngleBetweenPoint(bHitP.z,bHitP.y,fHitP.z,fHitP.y);
		if(float.IsNaN(angle))return;

		if(dir>0)
		{
			Before_Wheel.Rotate(Before_Wheel.rotation.x+20,0,0);
			Back_Wheel.Rotate(Back_Wheel.rotation.x+20,0,0);
		}
		else if(dir<0)
		{
			Before_Wheel.Rotate(Before_Wheel.rotation.x-10,0,0);
			Back_Wheel.Rotate(Back_Wheel.rotation.x-10,0,0);
		}


		Vector3 point=getHitPoint(bottomRayPoint.position,Vector3.down);
		Vector3 nextP=new Vector3(
		myTransform.position.x+myTransform.forward.x*speed*dir,
		point.y-bottomRayPoint.localPosition.y+hOffset,
		myTransform.position.z+myTransform.forward.z*speed*dir);
		
		if(!fly)
		{
			myTransform.rotation=Quaternion.Euler(-angle,myTransform.eulerAngles.y,myTransform.eulerAngles.z);
			myTransform.position=Vector3.Lerp(myTransform.position,nextP,Time.time);
		}
		else
		{
			myTransform.Rotate(1,2,3);
			myTransform.position=Vector3.Lerp(myTransform.position,point+Vector3.up*150+Vector3.left*200*fly_fangxiang+Vector3.forward*50,Time.deltaTime);
		}
		// After the first moving frame the probe shrinks. With _hight 1000 rays start 2000 above
		// and reach 4000; with _hight 10 they start 20 above and reach 40. cutAi restores 1000
		// when the car is recycled.
		_hight=10;
	}
	#endregion
	void cutAi()
	{
		if(myTransform.position.z<(Player.player_car.transform.position.z-50))
		{
			fly=false;
			
			_hight=1000;
			isLife=true;
			// If the player's aim marker sits on this car, it is hidden and reattached at the
			// player's car before this car goes back to the pool.
			if(isAimEd)
			{
				isAimEd=false;
				PlayerAniManager.self.Aim=false;
				PlayerAniManager.self.aim_Img.renderer.enabled=false;
				PlayerAniManager.self.aim_Img.transform.parent=Player.player_car.transform;
				PlayerAniManager.self.aim_Img.transform.localPosition=Vector3.zero;

			}
			ObjectPool.self.addObject(gameObject);
		}
	}

	public void PlayDeath()
	{
		myTransform.localEulerAngles=new Vector3(90,0,0);
	}
	
	Vector3 getHitPoint(Vector3 p,Vector3 direction)
	{
		Vector3 point=Vector3.zero;
		if(direction==Vector3.down)
		{
			point=p+new Vector3(0,_hight*2,myTransform.forward.z*speed*dir);
		}

		Ray ray=new Ray(point,direction);
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit,_hight*4,visibleLayer.value.GetHashCode()))
		{
			Debug.DrawLine(point,hit.point,Color.red);
			if(hit.transform.tag=="Road")
			{
				return hit.point;
			}
		}
		return Vector3.zero;
	}
	
	public float getAngleBetweenPoint(float px1,float py1,float px2,float py2)
	{
		float a=px2-px1;
		float b=py2-py1;
		float c=Mathf.Sqrt(Mathf.Pow(a,2)+Mathf.Pow(b,2));
		float temp=a/c;
		float angle=Mathf.Acos(temp);
		// Converts radians to degrees. For a=1, b=1, acos(0.707) is PI/4, giving 45; with b<0 the
		// result is negated to -45. If both are 0, c is 0 and the result is NaN.
		float angle1=180/(Mathf.PI/angle);
		if(b<0)
		{
			angle1=-angle1;
		}
		else if(b==0&&a<0)
		{
			angle1=180;
		}
		return angle1;
	}
	
}

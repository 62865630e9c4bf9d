/*
 * While the state is State_Normal, eases the follow distance, height and look offset 1% per frame
 * toward their public targets. It also eases the camera's x Euler angle curX 3% per frame toward
 * JiaoX, going the short way across 0/360. It then places itself relative to target along target's
 * own forward and sets its own field of view.
 */
using UnityEngine;
////用于转身视角过度////
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class CameraSmoothFollow : MonoBehaviour
{
	public static CameraSmoothFollow self;
	public Transform target;
	public float distance = 35.0f;
	public float height = 15.0f;
	public float look_after_z = 2.0f;
	float curDis = 0;
	float curHeight = 0;
	float curlook_after_z = 0;

	float curX = 0;
	public float JiaoX = 8.1f;
	GameObject myObj;
	Transform myTransform;
	
	////////////////////////////////
	public int CameraDepthPrice = 0;
	float curField = 115;
	float field;
	public float maxCameraDis = 115;
	
	public float normalCameraDis = 100; 
	
	public float minCameraDis = 100;
    
	void Awake()
	{
		myObj = gameObject;
		myTransform = transform;
	}

	// Use this for initialization
	void Start()
	{
		self = this;

		// The current values start at their targets, so there is no easing at first.
		curDis = distance;
		curHeight = height;
		curX = JiaoX;
		curlook_after_z = look_after_z;
	}
	
	
	void LateUpdate()
	{
		if(Player.gameState != Constant.State_Normal) return;

		curDis += (distance - curDis) * 0.01f;
		curHeight += (height - curHeight) * 0.01f;

		curlook_after_z += (look_after_z - curlook_after_z) * 0.01f;

		if(curX <= 180)
		{
			if(JiaoX <= 180)
			{
				curX += (JiaoX - curX) * 0.03f;
			}
			else
			{
				// From curX 10 toward 350: it drops by (360-350+10)*0.03 = 0.6 to 9.4, then wraps
				// to 360 plus the remainder after passing 0.
				curX -= (360 - JiaoX + curX) * 0.03f;
				if(curX <= 0) curX = 360 + curX;
			}

		}
		else
		{
			if(JiaoX <= 180)
			{
				// From curX 350 toward 10: it rises by 0.6 to 350.6 and wraps to 0 past 360.
				curX += (360 - curX + JiaoX) * 0.03f;
				if(curX >= 360) curX = curX - 360;
			}
			else
			{
				curX += (JiaoX - curX) * 0.03f;
			}
		}
		
		Debug.Log(curDis + "----" + curHeight + "----" + curlook_after_z);
		if (!target) return;
		CameraDepth();

		// Reduces to target + (0, h - forward.y*d, up.z*h - forward.z*d), with the pull-back
		// following target's forward in z.
		myTransform.position = target.position + target.up * curHeight + new Vector3((-target.up.x * curHeight), (Vector3.up.y - target.up.y) * curHeight, 0) - target.forward * curDis + new Vector3(target.forward.x * curDis, 0, 0);

		// Only the x Euler angle is driven; y and z are kept.
		myTransform.localEulerAngles = new Vector3(curX, myTransform.localEulerAngles.y, myTransform.localEulerAngles.z);
	}
	
	public void CameraDepth()
	{
		switch (CameraDepthPrice)
		{
		case 0:
			field = normalCameraDis;
			break;
		case 1:
			field = minCameraDis;
			break;
		case 2:
			field = maxCameraDis;
			break;
		default:
			break;
		}
		
		curField += ((field - curField) * 0.05f);
		
		myObj.GetComponent<Camera>().fieldOfView = curField;
	}
}

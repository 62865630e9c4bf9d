/*
 * Follows target in LateUpdate. The camera is placed above target by height, independent of roll
 * in x, and pulled back distance along world z with its height shifted by target's pitch. It then
 * looks at a point above target. The field of view of the object named "Main Camera" eases toward
 * the preset chosen by CameraDepthPrice.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class CameraFollow : MonoBehaviour
{
	public static CameraFollow self;
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 10.0f;
	float curDis = 0;
	float curHeight = 0;
	public float look_after_z = 2.0f;
	public float after_z = 0;
	public float look_up_y = 2.0f;
	public float up_y = 0;

	////////////////////////////////
	public int CameraDepthPrice = 0;
	float curField = 115;
	float field;
	public float maxCameraDis = 115;
	
	public float normalCameraDis = 100; 
	
	public float minCameraDis = 100;
    
	// Use this for initialization
	void Start()
	{
		// self is set in Start, so other scripts' Awake must not read it.
		self = this;
	}
	
	
	void LateUpdate()
	{
		if (!target) return;
		CameraDepth();

		// Adding the full difference makes curDis and curHeight equal distance and height every
		// frame.
		curDis += ((distance) - curDis);
		curHeight += ((height) - curHeight);
		
		transform.position = target.position;
		
		// The sum reduces to (0, h, up.z*h) above target.
		transform.position += (target.up * (curHeight) + new Vector3((-target.up.x * curHeight), (Vector3.up.y - target.up.y) * curHeight, 0));

		Vector3 target1 = transform.position - (target.forward * curDis) + new Vector3(target.forward.x * curDis, 0, 0);
		Vector3 direction = transform.position - Vector3.forward * curDis;
		Vector3 targetPos = new Vector3(direction.x, target1.y, direction.z);
		// Reduces to (target-based x, y - forward.y*curDis, z - curDis), so the pull-back is along
		// world z.
		transform.position = targetPos;
		
		
		// The look point reduces to target + (0, L, up.z*L), with L = look_after_z.
		transform.LookAt(this.target.position + this.target.up * look_after_z - new Vector3((this.target.up.x * this.look_after_z),-(Vector3.up.y - this.target.up.y) * this.look_after_z,0), Vector3.up);
	}
	
	public void CameraDepth()
	{
		// Any other value leaves field unchanged.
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
		
		// Closes 5% of the gap each frame: from 115 toward 100 it gives 114.25.
		curField += ((field - curField) * 0.05f);
		
		GameObject.Find("Main Camera").GetComponent<Camera>().fieldOfView = curField;
	}
}

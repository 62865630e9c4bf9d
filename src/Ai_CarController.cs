/*
 * Drives a pooled vehicle along surfaces tagged "Road", taking a different branch for the "AI_Car"
 * and "Police" tags. Each frame, two downward rays at the front and back set the pitch, and a ray
 * at the bottom point sets the height. When fly is set, the vehicle tumbles toward a point above
 * the road instead. cutAi and cutPolice return the object to ObjectPool once it leaves a z window
 * around the player; OnEnable resets the police state for reuse.
 */
using UnityEngine;

public class Ai_CarController : MonoBehaviour
{
	/// <summary>
	/// Distance stepped along forward each frame, times dir; no deltaTime is applied.
	/// </summary>
	public float speed = 1;
	public float hOffset = 0.1f;
	/// <summary>
	/// The ray starts _hight*2 above the probe point and reaches _hight*4+5; it is 1000 after
	/// recycling and 10 after the first moved frame.
	/// </summary>
	public int _hight = 1000;//射线长度
	public Transform bottomRayPoint;
	public Transform fRayPoint;
	public Transform bRayPoint;
	public float dir;
	float police_speed = 1;
	/// <summary>
	/// Set randomly by AiManager; gates the steering in AiDo.
	/// </summary>
	public bool isAi = true;

	public Transform Before_Wheel_1;
	public Transform Before_Wheel_2;
	public Transform Back_Wheel_1;
	public Transform Back_Wheel_2;

	public LayerMask visibleLayer;

	public bool isPolice = false;
	bool PoliceIsLife;

	public bool fly = false;
	public int fly_fangxiang;

	GameObject myObj;
	Transform myTransform;

	// Use this for initialization
	void Awake()
	{
		myObj = this.gameObject;
		myTransform = transform;
		Init();
	}

	void Init()
	{
		PoliceIsLife = false;
		// This assigns the bool field declared above PoliceDo, which hides Component.tag; the
		// string tag checks go through gameObject.tag.
		tag = false;
		police_speed = speed;
	}

	void Update()
	{
		// Movement runs only in State_Normal and State_CutLife.
		if (Player.gameState != Constant.State_Normal && Player.gameState != Constant.State_CutLife) return;

		if (this.gameObject.tag == "AI_Car")
		{
			AiDo();
			cutAi();

			Vector3 r_F = getHitPoint(fRayPoint.position, Vector3.down);
			Vector3 r_B = getHitPoint(bRayPoint.position, Vector3.down);

			// A zero vector means no Road hit, so the frame is skipped.
			if (r_F == Vector3.zero || r_B == Vector3.zero) return;

			// Pitch in degrees in the z-y plane from the back hit to the front hit; a rise of 4
			// over 4 gives 45, applied as x rotation -45.
			float ag = getAngleBetweenPoint(r_B.z, r_B.y, r_F.z, r_F.y);

			// NaN happens when both hits coincide, because 0/0 enters Acos.
			if (float.IsNaN(ag))
			{
				return;
			}

			// rotation.x is a quaternion component between -1 and 1, so each wheel turns about 19
			// to 21 degrees per frame.
			Before_Wheel_1.Rotate(Before_Wheel_1.rotation.x + 20, 0, 0);
			Before_Wheel_2.Rotate(Before_Wheel_2.rotation.x + 20, 0, 0);

			Back_Wheel_1.Rotate(Back_Wheel_1.rotation.x + 20, 0, 0);
			Back_Wheel_2.Rotate(Back_Wheel_2.rotation.x + 20, 0, 0);

			Vector3 r = getHitPoint(bottomRayPoint.position, Vector3.down);

			// The y value is the road height minus the probe's local offset plus hOffset, so the
			// bottom point rests hOffset above the road.
			Vector3 targetPos = new Vector3(myTransform.position.x + myTransform.forward.x * speed * dir, r.y - bottomRayPoint.localPosition.y + hOffset, myTransform.position.z + myTransform.forward.z * speed * dir);

			if (!fly)
			{
				myTransform.rotation = Quaternion.Euler(-ag, myTransform.eulerAngles.y, myTransform.eulerAngles.z);

				// Lerp clamps t at 1, so once Time.time reaches 1 the car jumps straight to
				// targetPos.
				myTransform.position = Vector3.Lerp(myTransform.position, targetPos, Time.time);
			}
			else
			{
				myTransform.Rotate(1, 2, 3);

				// Eases toward a point 150 up, 200*fly_fangxiang to the left and 50 ahead of the
				// road hit, while spinning.
				myTransform.position = Vector3.Lerp(myTransform.position, r + Vector3.up * 150 + Vector3.left * 200 * fly_fangxiang + Vector3.forward * 50, Time.deltaTime);
			}

			_hight = 10;
		}
		else if (this.gameObject.tag == "Police")
		{
			PoliceDo();
			cutPolice();

			Vector3 r_F = getHitPoint(fRayPoint.position, Vector3.down);
			Vector3 r_B = getHitPoint(bRayPoint.position, Vector3.down);

			if (r_F == Vector3.zero || r_B == Vector3.zero) return;

			float ag = getAngleBetweenPoint(r_B.z, r_B.y, r_F.z, r_F.y);

			if (float.IsNaN(ag))
			{
				return;
			}

			Before_Wheel_1.Rotate(Before_Wheel_1.rotation.x + 20, 0, 0);
			Before_Wheel_2.Rotate(Before_Wheel_2.rotation.x + 20, 0, 0);

			Back_Wheel_1.Rotate(Back_Wheel_1.rotation.x + 20, 0, 0);
			Back_Wheel_2.Rotate(Back_Wheel_2.rotation.x + 20, 0, 0);

			Vector3 r = getHitPoint(bottomRayPoint.position, Vector3.down);

			Vector3 targetPos = new Vector3(myTransform.position.x + myTransform.forward.x * police_speed * dir, r.y - bottomRayPoint.localPosition.y + hOffset, myTransform.position.z + myTransform.forward.z * police_speed * dir);

			if (!fly)
			{
				myTransform.rotation = Quaternion.Euler(-ag, myTransform.eulerAngles.y, myTransform.eulerAngles.z);
				
				myTransform.position = Vector3.Lerp(myTransform.position, targetPos, Time.time);
			}
			else
			{
				myTransform.Rotate(1, 2, 3);

				// The sideways offset is redrawn every frame.
				myTransform.position = Vector3.Lerp(myTransform.position, r + Vector3.up * 50 + Vector3.left * Random.Range(-30, 30), Time.deltaTime * 1);
			}

			_hight = 10;
		}
	}

	void cutAi()
	{
		// Recycled 50 behind the player; fly and _hight are reset first, so a reused object starts
		// clean.
		if (myTransform.position.z < Player.player_car.transform.position.z - 50)
		{
			fly = false;
			_hight = 1000;
			ObjectPool.self.addObject(gameObject);
		}
	}

	void AiDo()
	{
		if (!isAi) return;

		float fDistance = 0;

		// Steers only between 0.5*disAwake and disAwake from the player (50 to 100 for 100), and
		// only while the player is behind, easing x toward the player's x.
		if (Vector3.Distance(myTransform.position, Player.player_car.transform.position) <= AiManager.self.disAwake && Vector3.Distance(myTransform.position, Player.player_car.transform.position) >= 0.5f * AiManager.self.disAwake)
		{
			if (Player.player_car.transform.position.z < myTransform.position.z)
			{
				myTransform.position = Vector3.Lerp(myTransform.position, new Vector3(Player.player_car.transform.position.x, myTransform.position.y, myTransform.position.z), Time.deltaTime * 2f);
			}
		}
	}

	void cutPolice()
	{
		// The police object lives from 200 behind the player to 500 ahead of the player.
		if (myTransform.position.z < Player.player_car.transform.position.z - 200 || myTransform.position.z > Player.player_car.transform.position.z + 500)
		{
			fly = false;

			SoundsManager.self.stopPolice();

			_hight = 1000;
			ObjectPool.self.addObject(gameObject);
		}
	}

	bool tag = false;
	void PoliceDo()
	{
		if (!isPolice) return;

		// Once the police object falls 50 behind, the latch sets, its speed becomes the player's
		// speedNormal + 0.5, and from then on its x snaps toward the player; OnEnable clears the
		// latch.
		if (myTransform.position.z < Player.player_car.transform.position.z - 50)
		{
			tag = true;
			police_speed = demoController.self.speedNormal + 0.5f;

		}

		if(tag)	myTransform.position = Vector3.Lerp(myTransform.position, new Vector3(Player.player_car.transform.position.x, myTransform.position.y, myTransform.position.z), Time.deltaTime * 60f);
	}

	void OnEnable()
	{
		tag = false;
		police_speed = speed;
	}

  
	/// <summary>
	/// Returns the Road hit below p, or zero. The origin is raised _hight*2 and moved one step
	/// ahead in z, using police_speed for police, so the probe looks at the next position.
	/// </summary>
	Vector3 getHitPoint(Vector3 p, Vector3 direction)
	{
		Vector3 _p = Vector3.zero;
		if (direction == Vector3.down)
		{
			if (myObj.tag == "Police")
			{
				_p = p + new Vector3(0f, _hight * 2, base.transform.forward.z * police_speed * dir);
			}
			else
			{
				_p = p + new Vector3(0f, _hight * 2, base.transform.forward.z * speed * dir);
			}
		}
		Ray sfRay = new Ray(_p, direction);
		RaycastHit hitt;
		if (Physics.Raycast(sfRay, out hitt, _hight * 4 + 5, visibleLayer))
		{
			Debug.DrawLine(_p, hitt.point, Color.red);
			if (hitt.transform.tag == "Road")
			{
				return hitt.point;
			}
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Returns the degrees from p1 to p2. Acos gives 0 to 180, 180/(PI/arccos) equals
	/// arccos*180/PI, and the sign follows dy; (0,0) to (1,-1) gives -45.
	/// </summary>
	public float getAngleBetweenPoint(float px1, float py1, float px2, float py2)
	{
		float dx = px2 - px1;
		float dy = py2 - py1;
		float L = Mathf.Sqrt(Mathf.Pow(dx, 2) + Mathf.Pow(dy, 2));
		float cosA = dx / L;
		float arccos = Mathf.Acos(cosA);//弧度 0-180
		float angle = 180 / (Mathf.PI / arccos);

		if (dy < 0)
		{
			angle = -angle;
		}
		else if (dy == 0 && dx < 0)
		{
			angle = 180;
		}

		return angle;
	}
}

/*
 * Places a pickup on the Road surface below it when enabled. Each frame, once it falls 50 behind
 * the player, it either hands its root to ItemManager or deactivates itself. When
 * Player_PP.Item_citie is set, items tagged "coin" ahead of the player and within dis_citie are
 * pulled toward the player car.
 */
using UnityEngine;

public class ItemController : MonoBehaviour
{
	public Transform bottomRayPoint;
	/// <summary>
	/// 1000 for the placement ray in OnEnable, then 10.
	/// </summary>
	public int _hight = 1000;//射线长度

	public float offset = 0;

	public LayerMask visibleLayer;

	GameObject myObj;
	Transform myTransform;

	void Awake()
	{
		myObj = gameObject;
		myTransform = transform;
	}

	// Update is called once per frame
	void Update()
	{
		if (!myObj.active) return;

		if (myTransform.position.z < Player.player_car.transform.position.z - 50)
		{
			_hight = 1000;
			// An object named "Coin_5" passes its root to ItemManager.UpdateCoin and returns;
			// other items only deactivate.
			if (myObj.name == "Coin_5")
			{
				ItemManager.self.UpdateCoin(myObj.transform.root.gameObject);
				return;
			}
			else
			{
				myObj.SetActiveRecursively(false);
			}

		}

		if (myObj.tag == "coin" && Player_PP.Item_citie)
		{
			if (myTransform.position.z > Player.player_car.transform.position.z && Vector3.Distance(myTransform.position, Player.player_car.transform.position) <= Player_PP.self.dis_citie)
			{
				// Lerp at deltaTime*30 covers most of the gap within a few frames.
				myTransform.position = Vector3.Lerp(myTransform.position, Player.player_car.transform.position, Time.deltaTime * 30f);
			}
		}
	}

	void OnEnable()
	{
		_hight = 1000;
		// With no Road hit, r is zero and y becomes offset minus the probe's local y.
		Vector3 r = getHitPoint(bottomRayPoint.position, Vector3.down);
		Vector3 targetPos = new Vector3(myTransform.position.x, r.y - bottomRayPoint.localPosition.y + offset, myTransform.position.z);
		// t is Time.time, clamped at 1, so after the first second the item lands exactly on
		// targetPos.
		myTransform.position = Vector3.Lerp(myTransform.position, targetPos, Time.time);
		_hight = 10;
	}

	Vector3 getHitPoint(Vector3 p, Vector3 direction)
	{
		Vector3 _p = Vector3.zero;
		if (direction == Vector3.down)
		{
			_p = p + new Vector3(0f, _hight * 2, 0);
		}
		else if (direction == Vector3.up)
		{
			_p = p;
		}
		Ray sfRay = new Ray(_p, direction);
		RaycastHit hitt;
		// With _hight 1000, the ray starts 2000 above and reaches 2000 below the probe.
		if (Physics.Raycast(sfRay, out hitt, _hight * 4, visibleLayer))
		{
			Debug.DrawLine(_p, hitt.point, Color.red);
			if (hitt.transform.tag == "Road")
			{
				return hitt.point;
			}
		}
		return Vector3.zero;
	}
}

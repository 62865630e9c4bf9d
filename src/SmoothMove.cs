using UnityEngine;

/// <summary>
/// One per road piece. Each piece's Awake overwrites _self, so the static refers to the last piece
/// woken.
/// </summary>
public class SmoothMove : MonoBehaviour {
	
	public int num  = 1;
	//num and type 
	public int type = 1;
	 public int index;

	public static SmoothMove _self;
	
	//Get player distance
	GameObject _player;
	
	GameObject myObj;
	Transform myTransform;
    
	void Awake()
	{
		_self = this;
		myObj = gameObject;
		myTransform = transform;
	}

	// Update is called once per frame
	void Update () {
		
		if(!myObj.active) return;
        if (Player.player_car == null) return;
        if (Player.gameState != Constant.State_Normal) return;
		// Update road
		if(Player.player_car.transform.position.z - myTransform.position.z > 1500f)
		{
			RoadManager.instance.UpdateRoad(myObj);
		}
	}
}

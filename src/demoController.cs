/*
 * Moves the selected player vehicle each frame while the game state is normal. Rays cast down from
 * its front and back points find the road, and the body is pitched to the slope between the two
 * hits. Steering comes from the horizontal axis on PC or from tilt, the vehicle advances along z,
 * and x is kept within roadWidth. On Android, LateUpdate turns touches in the lower screen half
 * into acceleration and camera distance.
 */
using UnityEngine;

public class demoController : MonoBehaviour {

	public Transform[] bottomRayPoint;
	public Transform[] fRayPoint;
	public Transform[] bRayPoint;

	public Transform[] Before_Wheel;
	public Transform[] Back_Wheel;
	
	float steer;
	float _steer;
	public bool isPc;
	
	public float Angel ;
	public float Angel_Y;

    public GameObject qiPao;

    public Material Sky_1;
    public Material Sky_2;


    public static demoController self;
	
	GameObject myObj;
	Transform myTransform;
	
	public LayerMask visibleLayer;
	
	float currentHeight;
	
	void Awake()
	{
		myObj = gameObject;
		myTransform = transform;
        self = this;
        
	}
	
	public float roadWidth = 17f;
	public float speedNormal = 1f;
	public float speedUp = 1.3f;
	public float speedTop = 1f;
	public int dir = 1;

	public float hOffset = 0.1f ;
	
	Rect Area = new Rect(0, 0, Screen.width, Screen.height*0.5f);

    /// <summary>
    /// init
    /// </summary>
	void Start () {
		// Every platform other than Android counts as PC and uses the keyboard.
		isPc = Application.platform != RuntimePlatform.Android;
	}
	
	// Update is called once per frame
	void Update () {
        if (Player.gameState != Constant.State_Normal) return;
        updateCommand();
		updatePlayer();
		updateAnimation();
	}
	
	
	void LateUpdate()
	{
        if (Player.gameState != Constant.State_Normal) return;
        // A touch inside Area sets nowTouch. It clears only when no finger is down, so touches
        // outside Area leave the old value.
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Vector3 v = Input.GetTouch(i).position;
                if (Area.Contains(v))
                {
                    Player.nowTouch = true;
                    break;
                }
            }
        }
        else
        {
            if (Player.nowTouch) Player.nowTouch = false;
        }

        SpeedUpdate();
    }
    /// <summary>
    /// updata speed
    /// </summary>
    void SpeedUpdate()
    {
        if (!isPc)
          {
              // Acts only when the state changes, because oldTouch holds the last handled state.
              // Acceleration and camera distance therefore switch once per press and once per
              // release.
              if (Player.nowTouch && !Player.oldTouch)
              {
                  Player.isAcc = true;
                CameraFollow.self.normalCameraDis = CameraFollow.self.minCameraDis;
                Player.oldTouch = true;
              }
              else if (!Player.nowTouch && Player.oldTouch)
              {
                  Player.oldTouch = false;
                CameraFollow.self.normalCameraDis = CameraFollow.self.maxCameraDis;
                Player.isAcc = false;
              }
          
         }
     }

    void updateAnimation()
    {
        if (isPc)
        {
            if (Input.GetKeyDown("w"))
            {
                CameraFollow.self.normalCameraDis = CameraFollow.self.minCameraDis;
            }
            if (Input.GetKeyUp("w"))
            {
                CameraFollow.self.normalCameraDis = CameraFollow.self.maxCameraDis;
            }
        }
    }
	
	void updateCommand()
	{
		if(isPc)
		{
			if(Input.GetKeyDown("r"))
			{
				myTransform.position = Vector3.zero;
				myTransform.rotation = Quaternion.identity;
				
				Player.self.Moto[(Player.PlayerSelected - 1)].transform.rotation = Quaternion.identity;
			}
			
			if(Input.GetKeyDown("w"))
			{
				Player.isAcc = true;
			}
			else if(Input.GetKeyUp("w"))
			{
				Player.isAcc = false;
			}
		}
		
	}
	
	void updatePlayer () {
		Vector3 vFposB = getHitPoint(fRayPoint[(Player.PlayerSelected - 1)].position, Vector3.down);
		Vector3 vBposB = getHitPoint(bRayPoint[(Player.PlayerSelected - 1)].position, Vector3.down);

		// getHitPoint returns zero when it finds no Road, so a miss at either end skips this
		// frame's movement.
		if(vFposB == Vector3.zero||vBposB == Vector3.zero) return;
		
		// Slope in degrees from the back hit to the front hit in the z-y plane. For example, back
		// (z 0, y 0) and front (z 10, y 10) gives 45.
		float angelR = getAngleBetweenPoint(vBposB.z, vBposB.y, vFposB.z,vFposB.y);
		
		if(float.IsNaN(angelR)) return;


        if (dir > 0)
        {
            Before_Wheel[(Player.PlayerSelected - 1)].Rotate(Before_Wheel[(Player.PlayerSelected - 1)].rotation.x + 20.0f, 0, 0);
            Back_Wheel[(Player.PlayerSelected - 1)].Rotate(Back_Wheel[(Player.PlayerSelected - 1)].rotation.x + 20.0f, 0, 0);
        }
        else if (dir < 0)
        {
            Before_Wheel[(Player.PlayerSelected - 1)].Rotate(Before_Wheel[(Player.PlayerSelected - 1)].rotation.x - 10.0f, 0, 0);
            Back_Wheel[(Player.PlayerSelected - 1)].Rotate(Back_Wheel[(Player.PlayerSelected - 1)].rotation.x - 10.0f, 0, 0);
        }


		if(isPc)
        {
            steer = (Input.GetAxis("Horizontal") * 0.5f);
		}
        else
		{
            _steer = (-Input.acceleration.y * 2f);

			// Tilt beyond ±0.2 moves steer toward that side by 0.04 per frame, or by 0.06 while
			// steer is still on the other side. Inside that band steer eases toward 0 by 0.02 per
			// frame, so 0.1 goes to 0.08, then 0.06, and so on.
			if(_steer > 0.2f)
            {
				if(steer < 0) steer += 0.060f;
				else steer += 0.040f;
            } //right
			else if(_steer < -0.2f)
            {
				if(steer > 0) steer -= 0.060f;
				else steer -= 0.040f;
			}//left
			else
            {
			    if(Mathf.Abs(steer) > 0.02f)  steer -= Mathf.Abs(steer)/steer * 0.040f * 0.5f;
			}

			if(steer > 0.5f) steer = 0.5f;
			else if(steer < -0.5f) steer = -0.5f;
		}
		
		float steerrot = steer * Angel * 2;
        Player.self.Moto[(Player.PlayerSelected - 1)].transform.localRotation = Quaternion.Lerp(Player.self.Moto[(Player.PlayerSelected - 1)].transform.localRotation, Quaternion.Euler(Player.self.Moto[(Player.PlayerSelected - 1)].transform.localEulerAngles.x, 0, -steerrot), Time.deltaTime * (Mathf.Abs(steerrot)+5));
		
        // Pitch is the negated slope. Yaw is then set from steer × 2 × Angel_Y, and negative
        // values are wrapped by adding 360.
        myTransform.rotation = Quaternion.Euler(-angelR, myTransform.eulerAngles.y, 0);
		
		if(steer >= 0) myTransform.rotation = Quaternion.Euler(myTransform.eulerAngles.x,  (steer * 2.0f * Angel_Y), 0);
        else myTransform.rotation = Quaternion.Euler(myTransform.eulerAngles.x, 360 + steer * 2.0f * Angel_Y, 0);

        Vector3 hitPos = getHitPoint(bottomRayPoint[(Player.PlayerSelected - 1)].position, Vector3.down);

        // x moves by forward.x × speed and z by speed × dir, where speed is speedUp while
        // accelerating and speedNormal otherwise. y keeps bottomRayPoint's local height above the
        // ground plus hOffset.
        Vector3 destP = new Vector3(myTransform.position.x + myTransform.forward.x * (Player.isAcc ? speedUp : speedNormal) * dir, hitPos.y - (bottomRayPoint[(Player.PlayerSelected - 1)].localPosition.y) + hOffset, myTransform.position.z + (Player.isAcc ? speedUp : speedNormal) * dir);
		// Once Time.time passes 1, Lerp clamps to 1 and this lands exactly on destP.
		myTransform.position = Vector3.Lerp(myTransform.position, destP, Time.time);
		
        //Left Right Terminal
        if (fRayPoint[(Player.PlayerSelected - 1)].position.x >= roadWidth)
        {
            // Pulls the body back by however far the front ray point went past roadWidth. For
            // example, roadWidth 17 and front x 18 moves it 1 left.
            myTransform.position = new Vector3(myTransform.position.x - (fRayPoint[(Player.PlayerSelected - 1)].position.x - roadWidth), myTransform.position.y, myTransform.position.z);
        }
    else if (fRayPoint[(Player.PlayerSelected - 1)].position.x <= -roadWidth)
    {
        myTransform.position = new Vector3(myTransform.position.x - (fRayPoint[(Player.PlayerSelected - 1)].position.x + roadWidth), myTransform.position.y, myTransform.position.z);
    }

       
    // Road category 3 switches to Sky_2 and shows qiPao. The active checks limit the swap to one
    // change per transition.
    if (Player.self.Now_road_Num == 3 && !qiPao.active)
    {
        RenderSettings.skybox = Sky_2;
        qiPao.SetActiveRecursively(true);

    }
    else if (Player.self.Now_road_Num != 3 && qiPao.active)
    {
        RenderSettings.skybox = Sky_1;
        qiPao.SetActiveRecursively(false);
    }
    }
	
	Vector3 getHitPoint(Vector3 p, Vector3 direction)
	{
		Vector3 pos = Vector3.zero;
		    if(direction == Vector3.down)
		    {
    			// Starts 1005 above p and one frame's travel ahead in z. The 1020-long ray
    			// therefore reaches ground up to 15 below p.
    			pos = p + new Vector3(0, 1005 , myTransform.forward.z * (Player.isAcc ? speedUp : speedNormal) * dir);
		    }
		    else if(direction == Vector3.up)
		    {
			    pos = p;
		    }

		Ray ray = new Ray(pos, direction);
		
		if(direction == Vector3.up)
		Debug.DrawLine(pos, pos + Vector3.up * 5, Color.green);

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1020f, visibleLayer))
        {
            Debug.DrawLine(pos, hit.point, Color.red);
            // Only a nearest hit tagged Road counts; it also records the parent SmoothMove.num as
            // Now_road_Num.
            if (hit.transform.tag == "Road")
            {
                Player.self.Now_road_Num = hit.transform.parent.gameObject.GetComponent<SmoothMove>().num;

                return hit.point;
            }
        }

        return Vector3.zero;
	}
	
	
	public float getAngleBetweenPoint(float px1, float py1, float px2, float py2){
         // Get nx and ny
         float _nx = px2 - px1;
         float _ny = py2 - py1;
         
         float _segmentLength = Mathf.Sqrt( Mathf.Pow( _nx, 2f ) + Mathf.Pow( _ny, 2f ) );
         
         // Angle of the vector from point 1 to point 2 in degrees, in the range -180..180, negated
         // when _ny is negative. If the two points are the same, the length is 0 and the result is
         // NaN, which updatePlayer checks for.
         float _nx1 = _nx/_segmentLength;
         
         float _radianAngle = Mathf.Acos(_nx1);
         float _angle = 180.0f/( Mathf.PI/_radianAngle);
         
         if( _ny < 0){
             _angle = -_angle;}
         
         else if( ( _ny == 0 ) && ( _nx < 0 )){
             _angle = 180.0f;
         }
         
     
     return _angle;
 }
}

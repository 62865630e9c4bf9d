/*
 * Handles what the player car runs into while racing: opponents, weapon pickups, coins, the CiTie
 * item and the x2 item. Ramming an opponent while invincible knocks it flying and scores.
 * Otherwise it costs 3 life and switches the game to State_CutLife. Weapon items Item_01 to
 * Item_05 set Player.armKind to 1 to 5, load the use count from Attack_Times and call
 * PlayerAniManager.OnShowAim. CiTie raises the static Item_citie flag, which Update clears after a
 * racing-time delay.
 */
using UnityEngine;

public class Player_PP : MonoBehaviour {
	
	public GameObject _xingxing;
	
	public static Player_PP self;
	
	/// <summary>
	/// Static flag set by the CiTie pickup and cleared by OnEnable and by the timer in Update.
	/// </summary>
	public static bool Item_citie;
	
	public float time_citie;
	
	public float dis_citie;
	
	/// <summary>
	/// Racing time since CiTie was taken; it only grows while Item_citie holds and the state is
	/// Normal.
	/// </summary>
	private float time_citie_pass = 0;
	
	void Awake()
	{
		self = this;
	}
	
	void OnEnable()
	{
		Item_citie = false;
		time_citie_pass = 0;
	}
	
	void OnTriggerEnter(Collider other)
	{	
		// Triggers are ignored outside normal racing, including the State_CutLife set below, so a
		// crash cannot take life again until the state is set back to Normal.
		if(Player.gameState != Constant.State_Normal)
			return;
		
		if(other.name == "Enemy_PZH" || other.tag == "AI")
		{
			if(Player.self.Invincible)
			{ 
				
				  //无敌的时候撞车~车会飞~~！
				
				float i = UnityEngine.Random.Range(-1,1);
				
				// Random.Range with int bounds excludes the top, so i is -1 or 0 and each fly
				// direction comes up about half the time. AI riders hold AiController on the
				// collider itself, while Enemy_PZH colliders sit under a root holding
				// Ai_CarController.
				if(other.tag == "AI")
				{
					if(i>=0)
					{
						other.transform.GetComponent<AiController>().fly_fangxiang = 1;
					}else
					{
						other.transform.GetComponent<AiController>().fly_fangxiang = -1;
					}
					
					other.transform.GetComponent<AiController>().fly=true;
					
				}else
				{
					
					
					if(i>=0)
					{
						other.transform.root.GetComponent<Ai_CarController>().fly_fangxiang = 1;
					}else
					{
						other.transform.root.GetComponent<Ai_CarController>().fly_fangxiang = -1;
					}
					
					other.transform.root.GetComponent<Ai_CarController>().fly=true;
				}

				Player.des += 5;
				
				return;
			}else
			{
				// An AI rider already killed by a weapon is passed through without damage.
				if(other.tag == "AI" && !other.transform.GetComponent<AiController>().isLife)
				{
					return;
				}else
				{
					Player.Life -= 3;
					
					// Life is clamped at 0, and the lame indicator shows only if some life
					// remains.
					if(Player.Life<=0)
					{
						Player.Life = 0;
					}else
					{
						GameMainUI.self.lame.gameObject.active=true;
					}
					
					Player.gameState = Constant.State_CutLife;
				}
				
			}
		}else if(other.name == "Item_01")
		{
			// Each weapon pickup spawns the _xingxing effect 3 units above the car, parented so it
			// moves with the car. It then loads the use count for that kind from
			// Attack_Times[kind-1].
			GameObject _xing = (GameObject)GameObject.Instantiate(_xingxing,Player.player_car.transform.position+new Vector3(0,3,0),Quaternion.identity);
			_xing.transform.parent = Player.player_car.transform;
			
			other.gameObject.SetActiveRecursively(false);
			
			Player.armKind = 1;
			
			Player.self.surplusTimes = Player.self.Attack_Times[0];
			
			// Must follow the armKind assignment, since OnShowAim picks the weapon model from
			// armKind.
			PlayerAniManager.self.OnShowAim();
		}else if(other.name == "Item_02")
		{
			GameObject _xing = (GameObject)GameObject.Instantiate(_xingxing,Player.player_car.transform.position+new Vector3(0,3,0),Quaternion.identity);
			_xing.transform.parent = Player.player_car.transform;
			
			other.gameObject.SetActiveRecursively(false);
			Player.armKind = 2;
			
			Player.self.surplusTimes = Player.self.Attack_Times[1];
			
			 PlayerAniManager.self.OnShowAim();
		}else if(other.name == "Item_03")
		{
			GameObject _xing = (GameObject)GameObject.Instantiate(_xingxing,Player.player_car.transform.position+new Vector3(0,3,0),Quaternion.identity);
			_xing.transform.parent = Player.player_car.transform;
			
			other.gameObject.SetActiveRecursively(false);
			Player.armKind = 3;
			
			Player.self.surplusTimes = Player.self.Attack_Times[2];
			
			 PlayerAniManager.self.OnShowAim();
		}else if(other.name == "Item_04")
		{
			GameObject _xing = (GameObject)GameObject.Instantiate(_xingxing,Player.player_car.transform.position+new Vector3(0,3,0),Quaternion.identity);
			_xing.transform.parent = Player.player_car.transform;
			
			other.gameObject.SetActiveRecursively(false);
			Player.armKind = 4;
			
			Player.self.surplusTimes = Player.self.Attack_Times[3];
			
			 PlayerAniManager.self.OnShowAim();
		}else if(other.name == "Item_05")
		{
			GameObject _xing = (GameObject)GameObject.Instantiate(_xingxing,Player.player_car.transform.position+new Vector3(0,3,0),Quaternion.identity);
			_xing.transform.parent = Player.player_car.transform;
			
			other.gameObject.SetActiveRecursively(false);
			Player.armKind = 5;
			
			Player.self.surplusTimes = Player.self.Attack_Times[4];
			
			 PlayerAniManager.self.OnShowAim();
		}
		else if(other.tag == "coin")
		{
			// A coin gives 2, or 4 while the x2 flag is on.
			if(Player.self.X2_bool) 
			{
				Player.coin +=4;
			}else
			{
				Player.coin +=2;
			}
			
			SoundsManager.self.playCoinSounds();
			
			// Coin_5 hands its root object to ItemManager instead of being hidden like other
			// coins.
			if(other.name == "Coin_5")
			{
				ItemManager.self.UpdateCoin(other.transform.root.gameObject);
			}else
			{
				other.gameObject.SetActiveRecursively(false);
			}
			
		}else if(other.name == "CiTie")
		{
			Item_citie = true;
			other.gameObject.SetActiveRecursively(false);
		}else if(other.name == "x2")
		{
		
			Player.self.X2_bool = true;
			other.gameObject.SetActiveRecursively(false);
		}
		
	}
	
	void Update()
	{
	
		if(Item_citie)
		{
			if(Player.gameState == Constant.State_Normal)
			{
			
				time_citie_pass += Time.deltaTime;
			}
		}
		
		// Example: time_citie 5 and GetUp[0] 2 end the effect after 7 seconds of racing, and the
		// elapsed time restarts from 0.
		if(time_citie_pass >= time_citie + A_GameMessage.GetUp[0])
		{
			time_citie_pass = 0;
			Item_citie = false;
			
		}
		
	}
	
	
}

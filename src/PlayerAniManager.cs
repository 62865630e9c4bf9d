/*
 * Drives the selected vehicle's animations and the weapon lock-on: Update freezes the idle pose
 * before the race and, while racing, runs the targeting pass each frame. onAimAt scans opponents
 * tagged AI, parents the aim marker to one that IsRange accepts, and starts onHit. onHit kills
 * that target once it is inside the current weapon's own range, spends one use, awards energy and
 * score, and plays the weapon's attack clip. Player.armKind (1 to 5) picks the weapon and indexes
 * Attacks_dis and Attacks_dis_x at armKind-1. Player_PP sets armKind and surplusTimes before
 * calling OnShowAim, which sets the Player.hasArms flag that onAimAt needs.
 */
using UnityEngine;
using System.Collections;

public class PlayerAniManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake so other scripts can reach the single instance, as Player_PP does when a weapon
	/// item is picked up.
	/// </summary>
	public  static PlayerAniManager self;
	
	/// <summary>
	/// Lock-on reach: onAimAt passes it to IsRange as the greatest straight-line distance at which
	/// an opponent can be locked.
	/// </summary>
	public int target_dis = 100;

	/// <summary>
	/// Per-weapon hit distance, read at Player.armKind-1 in onHit, so it needs an entry for each of
	/// the five weapon kinds. A locked target is only hit once it is this close.
	/// </summary>
	public  float[]   Attacks_dis;   // 5 
	
	/// <summary>
	/// Greatest sideways (x) gap at which an opponent can be locked; it is the lateral counterpart
	/// of target_dis.
	/// </summary>
	public  float target_dis_x = 6;
	
	public  float Attack_dis_x = 3;                //锁定目标的距离

	public  float Attack_dis = 50;                 //命中的距离

	/// <summary>
	/// Per-weapon sideways reach, indexed like Attacks_dis. onHit uses it as the lateral hit limit,
	/// and onAimAt uses it as the gap beyond which the aim marker is pushed off centre.
	/// </summary>
	public  float[]   Attacks_dis_x;   // 5 
	
	/// <summary>
	/// While a lock holds, the marker is parented to the target so it follows it. When the lock
	/// ends, it is hidden and goes back to the player car at zero offset.
	/// </summary>
	public  GameObject aim_Img;
	
	public ParticleSystem jiafen;
	
	/// <summary>
	/// True while some opponent has isAimEd set. While it holds, onAimAt only looks after that
	/// opponent and locks no other.
	/// </summary>
	public  bool Aim;

	GameObject myObj;
	
	Transform  myTransform;

	void Awake()
	{
		self = this;
		myObj = gameObject;
		myTransform = transform;
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if(Player.gameState == Constant.State_Ready)
		{
			// Before the race starts, the idle clip is played at speed 0 so the selected vehicle
			// holds its first pose. The child is found by the name Moto_ followed by
			// Player.PlayerSelected.
			myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("normal");
			myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["normal"].speed = 0;
		}
		
		
		// Targeting and idle handling only run while racing; in any other state the rider is left
		// as is.
		if(Player.gameState!=Constant.State_Normal)
			return;

		onAimAt();

		// When unarmed and no clip is playing, the frozen idle pose is restored.
		if(Player.armKind == 0 )
		{
			if(!myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.isPlaying)
			if(!myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.IsPlaying("normal"))
			{
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("normal");
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["normal"].speed = 0;
			}
		}
	}
	
	/// <summary>
	/// Locks onto the first living opponent tagged AI that is ahead and in range, or keeps the current
	/// lock while it stays in range. A hit attempt starts every frame the lock holds, so a kill
	/// happens as soon as the target enters the weapon's own range.
	/// </summary>
	void onAimAt()
	{
		// With no weapon nothing is locked, and an existing lock and marker are left as they are.
		if(Player.hasArms)
		{
			foreach(GameObject _cur in GameObject.FindGameObjectsWithTag("AI"))
			{
				// While locked, only the opponent with isAimEd is handled and the others are
				// skipped, so a second lock cannot form until this one is released.
				if(Aim)
				{
					if(_cur.GetComponent<AiController>().isAimEd)
					{
						if(IsRange(Player.player_car,_cur,target_dis,target_dis_x,0))
						{
							
							// Marker offset is zero when the sideways gap is within the weapon's
							// reach; otherwise it is the excess, signed against the side the
							// target is on. Example: target x 5, player x 0, reach 3 gives
							// (5-3)*-1 = -2.
							if(Mathf.Abs(_cur.transform.position.x-Player.player_car.transform.position.x)<=Attacks_dis_x[Player.armKind-1])
							{
								mis_x = 0;
							}else
							{
								mis_x = (Mathf.Abs(_cur.transform.position.x-Player.player_car.transform.position.x)-Attacks_dis_x[Player.armKind-1])*((_cur.transform.position.x-Player.player_car.transform.position.x)>0?-1:1);
							}
							
							
							aim_Img.transform.localPosition = new Vector3(mis_x,0.5f,-4);
							
							StartCoroutine("onHit",_cur);
							
							
							
							// Stop scanning once the locked opponent is handled, so at most one
							// hit attempt starts per frame.
							break;
							
						}else
						{
							
							// The target fell behind or moved too far or too wide. Releasing the
							// lock and returning the marker lets the next frame lock a new
							// opponent.
							_cur.GetComponent<AiController>().isAimEd = false;
							
							Aim = false;
							
							aim_Img.renderer.enabled = false;
							
							aim_Img.transform.parent = Player.player_car.transform;
							
							aim_Img.transform.localPosition = Vector3.zero;
						}
					}

				}else
				{
					// Unlocked: the first opponent in lock range that is still alive gets locked,
					// in the order FindGameObjectsWithTag returns them.
					if(IsRange(Player.player_car,_cur,target_dis,target_dis_x,0)&&_cur.GetComponent<AiController>().isLife)
					{
						
						if(Mathf.Abs(_cur.transform.position.x-Player.player_car.transform.position.x)<=Attacks_dis_x[Player.armKind-1])
						{
							mis_x = 0;
						}else
						{
							mis_x = (Mathf.Abs(_cur.transform.position.x-Player.player_car.transform.position.x)-Attacks_dis_x[Player.armKind-1])*((_cur.transform.position.x-Player.player_car.transform.position.x)>0?-1:1);
						}
						
						Aim = true;
						
						_cur.GetComponent<AiController>().isAimEd = true;
						
						aim_Img.renderer.enabled = true;
						
						// Parenting makes the marker follow the target; the rotation and offset
						// below are in the target's local frame.
						aim_Img.transform.parent = _cur.transform;
						
						aim_Img.transform.localEulerAngles = new Vector3(270,0,0);
						
						aim_Img.transform.localPosition = new Vector3(mis_x,0.5f,-4);
						
						
						
						StartCoroutine("onHit",_cur);
						
						break;
						
					}
				}
			}
		
		}
	
	}
	
	/// <summary>
	/// Does nothing unless the target is alive and within this weapon's hit distance and sideways
	/// reach. StartCoroutine runs it up to its first yield at once, so isLife is already false when
	/// the next frame starts another for the same target. Each kill is therefore counted once.
	/// </summary>
	IEnumerator onHit (GameObject _cur)
	{
		
		if(IsRange(Player.player_car,_cur,Attacks_dis[Player.armKind-1],Attacks_dis_x[Player.armKind-1],0)&&_cur.GetComponent<AiController>().isLife)
		{
			Aim = false;
			
			_cur.GetComponent<AiController>().isLife=false;
			
			_cur.GetComponent<AiController>().isAimEd = false;
			
			aim_Img.renderer.enabled = false;
			
			aim_Img.transform.parent = Player.player_car.transform;
			
			aim_Img.transform.localPosition = Vector3.zero;
			
			// One use is spent per kill; Player_PP loads the count from Attack_Times when the item
			// is taken.
			Player.self.surplusTimes--;
			// The last use disarms at once, so nothing more is locked or hit while its clip plays.
			if(Player.self.surplusTimes <= 0)
				Player.hasArms = false;
			
			// Energy grows by 7 per kill until wudi_energy/7 reaches Energy_wudi. Example with
			// Energy_wudi 3: 0, 7 and 14 each gain 7, while 21 gives 21/7 = 3, which is not below
			// 3, so it stops.
			if(Player.wudi_energy/7<A_GameMessage.self.Energy_wudi)
			{
				Player.wudi_energy += 7;
		
			}

			// Same score amount that Player_PP gives for ramming an opponent while invincible.
			Player.des+=5;
			
			// The effect is deactivated and stopped, moved to 3 up and 4 ahead of the target, then
			// reactivated, so it shows at the hit spot instead of where it last was.
			jiafen.gameObject.SetActiveRecursively(false);
	
			jiafen.particleSystem.Stop();
			
			jiafen.transform.position = _cur.transform.position+new Vector3(0, 3f,4f);

			jiafen.gameObject.SetActiveRecursively(true);
			
			// Each weapon kind plays its one-shot attack clip and waits for its length. It then
			// loops that weapon's idle clip if uses remain, or hides the weapon model if not. The
			// five branches differ only in clip names, sound and model array.
			if(Player.armKind == 1)
			{
				SoundsManager.self.playDaji();
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("GZA");
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["GZA"].speed = 1f;
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["GZA"].wrapMode = WrapMode.Once;
				yield return new WaitForSeconds(myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["GZA"].length);
				if(Player.self.surplusTimes>0)
				{
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("GZ");
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["GZ"].speed = 1f;
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["GZ"].wrapMode = WrapMode.Loop;
				}else
				{
					Player.self.Arms_GZ[Player.PlayerSelected-1].SetActive(false);
				}
			}
			else if(Player.armKind == 2)
			{
				SoundsManager.self.playPaodan();
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("HJPA");
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["HJPA"].speed = 1f;
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["HJPA"].wrapMode = WrapMode.Once;
				yield return new WaitForSeconds(myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["HJPA"].length);
				if(Player.self.surplusTimes>0)
				{
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("HJP");
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["HJP"].speed = 1f;
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["HJP"].wrapMode = WrapMode.Loop;
				}else
				{
					Player.self.Arms_HJP[Player.PlayerSelected-1].SetActive(false);
				}
			}
			else if(Player.armKind == 3)
			{
				SoundsManager.self.playDaji();
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("FTHJA");
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["FTHJA"].speed = 1f;
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["FTHJA"].wrapMode = WrapMode.Once;
				yield return new WaitForSeconds(myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["FTHJA"].length);
				if(Player.self.surplusTimes>0)
				{
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("FTHJ");
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["FTHJ"].speed = 1f;
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["FTHJ"].wrapMode = WrapMode.Loop;
				}else
				{
					Player.self.Arms_FTHJ[Player.PlayerSelected-1].SetActive(false);
				}
			}
			else if(Player.armKind == 4)
			{
				SoundsManager.self.playDaji();
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("CZA");
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["CZA"].speed = 1f;
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["CZA"].wrapMode = WrapMode.Once;
				yield return new WaitForSeconds(myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["CZA"].length);
				if(Player.self.surplusTimes>0)
				{
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("CZ");
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["CZ"].speed = 1f;
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["CZ"].wrapMode = WrapMode.Loop;
				}else
				{
					Player.self.Arms_CZ[Player.PlayerSelected-1].SetActive(false);
				}
			}
			else if(Player.armKind == 5)
			{
				SoundsManager.self.playDaji();
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("DJA");
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["DJA"].speed = 1f;
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["DJA"].wrapMode = WrapMode.Once;
				yield return new WaitForSeconds(myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["DJA"].length);
				if(Player.self.surplusTimes>0)
				{
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("DJ");
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["DJ"].speed = 1f;
					myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["DJ"].wrapMode = WrapMode.Loop;
				}else
				{
					Player.self.Arms_DJ[Player.PlayerSelected-1].SetActive(false);
				}
			}else
			{
				// Unknown kind: no clip is played, and the target's death follows on the next
				// frame.
				yield return 0;
			}
			
			// Runs only after the attack clip has finished, so the target's death follows the
			// blow.
			_cur.GetComponent<AiController>().PlayDeath();

			// After the final use, the count is clamped at 0, the player is disarmed again and the
			// vehicle returns to the frozen idle pose.
			if(Player.self.surplusTimes <= 0)
			{
				Player.self.surplusTimes = 0 ;
				Player.hasArms = false;
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("normal");
				myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["normal"].speed = 0;
			}
			
		}else
		{
			// Out of hit range or target already dead: end at once; onAimAt tries again next
			// frame.
			yield return 0;
		}
	}
	
	/// <summary>
	/// Arms the player and shows only the current kind's weapon model on the selected vehicle
	/// (arrays indexed at PlayerSelected-1), hiding the other four, then loops that weapon's idle
	/// clip. For an armKind outside 1 to 5, only hasArms is set.
	/// </summary>
	public void OnShowAim()
	{
		Player.hasArms = true;
		
		if(Player.armKind == 1)
		{
			Player.self.Arms_GZ[Player.PlayerSelected-1].SetActive(true);
			Player.self.Arms_HJP[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_FTHJ[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_CZ[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_DJ[Player.PlayerSelected-1].SetActive(false);
			myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("GZ");
			myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["GZ"].wrapMode = WrapMode.Loop;
		}
		else if(Player.armKind == 2)
		{
			Player.self.Arms_GZ[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_HJP[Player.PlayerSelected-1].SetActive(true);
			Player.self.Arms_FTHJ[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_CZ[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_DJ[Player.PlayerSelected-1].SetActive(false);
			myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("HJP");
			myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["HJP"].wrapMode = WrapMode.Loop;
		}
		else if(Player.armKind == 3)
		{
			Player.self.Arms_GZ[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_HJP[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_FTHJ[Player.PlayerSelected-1].SetActive(true);
			Player.self.Arms_CZ[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_DJ[Player.PlayerSelected-1].SetActive(false);
			myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("FTHJ");
			myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["FTHJ"].wrapMode = WrapMode.Loop;
		}
		else if(Player.armKind == 4)
		{
			Player.self.Arms_GZ[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_HJP[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_FTHJ[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_CZ[Player.PlayerSelected-1].SetActive(true);
			Player.self.Arms_DJ[Player.PlayerSelected-1].SetActive(false);
			myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("CZ");
			myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["CZ"].wrapMode = WrapMode.Loop;
		}
		else if(Player.armKind == 5)
		{
			Player.self.Arms_GZ[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_HJP[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_FTHJ[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_CZ[Player.PlayerSelected-1].SetActive(false);
			Player.self.Arms_DJ[Player.PlayerSelected-1].SetActive(true);
			myTransform.FindChild("Moto_"+Player.PlayerSelected).animation.Play("DJ");
			myTransform.FindChild("Moto_"+Player.PlayerSelected).animation["DJ"].wrapMode = WrapMode.Loop;
		}
	}
	
	/// <summary>
	/// Yielding this from another coroutine pauses that coroutine for _flo seconds.
	/// </summary>
	IEnumerator Wait (float _flo)
	{	 
		yield return new WaitForSeconds(_flo);
	}
	
	/// <summary>
	/// Written in onAimAt just before each use as the marker's local x.
	/// </summary>
	float mis_x;
	
	/// <summary>
	/// This methord returns whethere or not two objects are in one lane
	/// </summary>
	/// <returns>
	/// true -- same lane ; false -- not the same lane
	/// </returns>
	/// <param name='obj_player'>
	/// Object_player.
	/// </param>
	/// <param name='obj_other'>
	/// Object_other.
	/// </param>
	/// <param name='dis__'>
	/// Dis__.
	/// </param>
	public  bool IsRange(GameObject obj_player,GameObject obj_other,float dis__,float dis_xx,int direction)
	{
		// Only direction 0 is handled; any other value returns false. The other object must not be
		// behind the player (smaller z), must lie within dis__ in straight-line distance, and
		// within dis_xx either side in x. Example with dis__ 50, dis_xx 6 and the player at the
		// origin: (2,0,40) passes, (7,0,10) fails on x, and (0,0,-1) fails as behind.
		if(direction == 0)
		{
			if(obj_player.transform.position.z>obj_other.transform.position.z)
			{
				return false;
			}else if(Vector3.Distance(obj_player.transform.position,obj_other.transform.position)>dis__)
			{
				return false;
			}else if(obj_player.transform.position.x-obj_other.transform.position.x>dis_xx || obj_player.transform.position.x-obj_other.transform.position.x<-dis_xx)
			{
				return false;
			}else
			{
				return true;
			}
		}else
		{
			return false;
		}
		
	}
	
}

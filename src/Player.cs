/*
 * Sets up the player's chosen bike and outfit, plays the crash sequence, and keeps distance and
 * score up to date. Static fields carry state shared with other scripts; player_car is the object
 * named Player, found in Awake. While gameState is State_CutLife, Update calls PauseBegain once to
 * swap the bike for a flying wreck and return police cars to the pool, and lets the wreck move for
 * 0.8 seconds. After 3 seconds it calls PauseEnd, which rebuilds the bike and then resumes or ends
 * the game depending on Life.
 */
using UnityEngine;
/// <summary>
/// 这个类： 主要管理 玩家控制的 角色
/// 1. 选择摩托车相关
/// 2. 选择全套相关
/// 3. 获得的道具相关
/// 4. 破锯时投掷相关
/// </summary>
public class Player : MonoBehaviour {
	
	//摩托车： 4
	public GameObject[] Moto;
	
	//几个武器，对应几辆摩托车
	public GameObject[] Arms_GZ;
	public GameObject[] Arms_HJP;
	public GameObject[] Arms_FTHJ;
	public GameObject[] Arms_CZ;
	public GameObject[] Arms_DJ;
	//几个武器，分别距离使用次数
	public int[]		Attack_Times;
	
	//套装是4个，每个套装有一些不同而已
	public GameObject[] TaoZhuang_0;
	public GameObject[] Tou_1;
	public GameObject[] Tou_2;
	public GameObject[] Tou_3;
	public GameObject[] Tou_4;
	public Material		TaoZhuang_1;
	public Material		TaoZhuang_2;
	public Material		TaoZhuang_3;
	public GameObject[] TaoZhuang_4;
	public GameObject[] TaoZhuang_5;
	
	
	public static bool isAcc;//是否氮气
	public static bool oldTouch;//使用道具或者破锯
	public static bool nowTouch;
	
	/// <summary>
	/// ItemManager spawns only while this equals Constant.State_Normal; PauseEnd sets it to
	/// State_Normal or State_Gameover.
	/// </summary>
	public static int gameState;//游戏状态
	private float readyTime;//起步时间
	
	private float cutLifeTime; // 撞毁车的时间
	
	/// <summary>
	/// Counts from 1: arrays are indexed with PlayerSelected - 1, and the child named Moto_ plus
	/// this number is looked up.
	/// </summary>
	public static int PlayerSelected = 1;//选择的摩托车
	public static int PlayerDressSelected = 1;//选择的套装
	
	public static GameObject player_car;
	
	public static int Life;//生命值
	
	public static int score;//总分
	public static int dis;//距离
	public static int des;//毁坏
	public static int coin;//积分
	public static int wudi_energy;//无敌加速度
	
	public static bool hasArms;//是否有枪，有枪，无敌了不破锯，切换为射击状态；无枪，进入无敌可以破锯
	public static int armKind;
	public int surplusTimes;//射击时，能用几次
	
	
	//无敌换算
	public bool Invincible;//是否无敌（使用金刚卡时无敌至碰撞一次）
	public GameObject Invincible_obj;//特效
	public float Invincible_time;
	private float Invincible_time_tg;
	
	//翻倍积分
	public bool X2_bool;
	public float X2_time;
	private float X2_time_tg;
	
	//限制玩家位置
	public int Now_road_Num;
	
	//摩托车被破的状态下,几辆被撞毁模型
	public GameObject[] Cuts;
	
	//当前组件
	private GameObject myObj;
	private Transform myTransform;
	
		        
	/// <summary>
	/// Becomes true when PauseBegain runs and false again in PauseEnd, so PauseBegain runs only
	/// once per crash.
	/// </summary>
	private bool enAble;//使用道具或者破锯
	
	private GameObject clone_Player;//克隆的玩家
	
	private GameObject clon_Moto;//克隆的玩家的摩托车
	private GameObject clon_RenWu;//克隆的玩家的人物
	
	public static Player self = null;

	void Awake()
	{
		self = this;
		
		myObj = this.gameObject;
		myTransform = this.transform;
		
		Invincible_obj.SetActiveRecursively(false);
		
		player_car = GameObject.Find("Player");
	}
	
	
	void Start()
	{
		SetPlayer(PlayerSelected,PlayerDressSelected);
	}
	
	/// <summary>
	/// Both indexes count from 1. Clears weapons and invincibility, shows the chosen bike under
	/// this object and hides its five weapon models. Dress 1 to 3 swap TaoZhuang_0's material and
	/// show no head piece, Tou_1 or Tou_2. Dress 4 and 5 hide TaoZhuang_0 and show TaoZhuang_4 or
	/// TaoZhuang_5 with Tou_3 or Tou_4. Any other dressIndex leaves the outfit unchanged.
	/// </summary>
	public void SetPlayer(int motoIndex,int dressIndex)
	{
		hasArms = false;
		armKind = 0;
		surplusTimes = 0;
		
		//无敌
		Invincible = false;
		Invincible_time_tg = 0f;
		
		Moto[motoIndex - 1].SetActiveRecursively(true);
		Moto[motoIndex - 1].transform.parent = myTransform;
		
		Arms_GZ[motoIndex - 1].active = false;
		Arms_HJP[motoIndex - 1].active = false;
		Arms_FTHJ[motoIndex - 1].active = false;
		Arms_CZ[motoIndex - 1].active = false;
		Arms_DJ[motoIndex - 1].active = false;
		
		switch(dressIndex)
		{
			case 1:
				TaoZhuang_0[motoIndex - 1].renderer.material = TaoZhuang_1;
				
				TaoZhuang_4[motoIndex - 1].SetActiveRecursively(false);
				TaoZhuang_5[motoIndex - 1].SetActiveRecursively(false);
				
				Tou_1[motoIndex - 1].SetActiveRecursively(false);
				Tou_2[motoIndex - 1].SetActiveRecursively(false);
				Tou_3[motoIndex - 1].SetActiveRecursively(false);
				Tou_4[motoIndex - 1].SetActiveRecursively(false);
				break;
			
			case 2:
				TaoZhuang_0[motoIndex - 1].renderer.material = TaoZhuang_2;
			
				TaoZhuang_4[motoIndex - 1].SetActiveRecursively(false);
				TaoZhuang_5[motoIndex - 1].SetActiveRecursively(false);
				
				Tou_1[motoIndex - 1].SetActiveRecursively(true);
				Tou_2[motoIndex - 1].SetActiveRecursively(false);
				Tou_3[motoIndex - 1].SetActiveRecursively(false);
				Tou_4[motoIndex - 1].SetActiveRecursively(false);
				break;
			
			case 3:
				TaoZhuang_0[motoIndex - 1].renderer.material = TaoZhuang_3;
			
				TaoZhuang_4[motoIndex - 1].SetActiveRecursively(false);
				TaoZhuang_5[motoIndex - 1].SetActiveRecursively(false);
				
				Tou_1[motoIndex - 1].SetActiveRecursively(false);
				Tou_2[motoIndex - 1].SetActiveRecursively(true);
				Tou_3[motoIndex - 1].SetActiveRecursively(false);
				Tou_4[motoIndex - 1].SetActiveRecursively(false);
				break;
			
			case 4://这个是故意换过来的........
				TaoZhuang_0[motoIndex - 1].SetActiveRecursively(false);
				
				TaoZhuang_4[motoIndex - 1].SetActiveRecursively(true);
				TaoZhuang_5[motoIndex - 1].SetActiveRecursively(false);
				
				Tou_1[motoIndex - 1].SetActiveRecursively(false);
				Tou_2[motoIndex - 1].SetActiveRecursively(false);
				Tou_3[motoIndex - 1].SetActiveRecursively(true);
				Tou_4[motoIndex - 1].SetActiveRecursively(false);
				break;
			
			case 5:
				TaoZhuang_0[motoIndex - 1].SetActiveRecursively(false);
			
				TaoZhuang_4[motoIndex - 1].SetActiveRecursively(false);
				TaoZhuang_5[motoIndex - 1].SetActiveRecursively(true);
				
				Tou_1[motoIndex - 1].SetActiveRecursively(false);
				Tou_2[motoIndex - 1].SetActiveRecursively(false);
				Tou_3[motoIndex - 1].SetActiveRecursively(false);
				Tou_4[motoIndex - 1].SetActiveRecursively(true);
				break;
		}
	}
	
	
	void Update()
	{
		if(gameState== Constant.State_CutLife)
		{
			// On the first crash frame PauseBegain sets enAble, so the block below also runs in
			// that same frame.
			if(!enAble)
			{
				PauseBegain();
			}
			
			if(enAble)
			{//破锯车之后,产生破碎模型,然后就飞走
				// If there is no clone, the method returns here and skips the timer and the
				// distance and score update below.
				if(clone_Player == null)
				{
					return;
				}
				
				// For the first 0.8 seconds the wreck turns by a fixed amount each frame and the
				// player moves 0.4 units forward each frame, so the distance covered depends on
				// frame rate.
				if(cutLifeTime<0.8f)
				{
					clon_Moto.transform.Rotate(0,2,0);
					clon_RenWu.transform.Rotate(3,0,0);
					
					myTransform.position += myTransform.forward * 0.4f;
				}
			}
			
			cutLifeTime += Time.deltaTime;
			
			if(cutLifeTime >= 3 && enAble)
			{//3秒后,回复正常
				PauseEnd();
			}
		}
		
		//无敌 想破锯，必须先射击解除无敌
		if(gameState==Constant.State_Normal && Invincible)
		{
			Invincible_time_tg += Time.deltaTime;
			
			// Invincibility lasts Invincible_time plus A_GameMessage.GetUp[1] seconds, and doubled
			// points below last X2_time plus GetUp[2]. Both timers run only in State_Normal.
			if(Invincible_time_tg > (Invincible_time + A_GameMessage.GetUp[1]))
			{
				Invincible_time_tg = 0;
				Invincible = false;
				Invincible_obj.transform.parent = player_car.transform;
				Invincible_obj.SetActiveRecursively(false);
			}
		}
		
		//翻倍积分
		if(gameState==Constant.State_Normal && X2_bool)
		{
			X2_time_tg += Time.deltaTime;
			
			if(X2_time_tg > (X2_time + A_GameMessage.GetUp[2]))
			{
				X2_time_tg = 0;
				X2_bool = false;
			}
		}
		
		// Uses the whole part of z*0.1: at z 1234, dis is 123*6 = 738.
		dis		= (int)(myTransform.position.z*0.1f)*6;
		// des/5 and coin/2 are integer divisions. With z 1234, des 7 and coin 5, the sum is 123.4
		// + 100 + 20, which truncates to 243; times 4 that gives 972.
		score	= (int)(myTransform.position.z*0.1f+(des/5*100)+(coin/2*10)) * 4;
	}
	
	
	/// <summary>
	/// 第一次暂停
	/// </summary>
	private void PauseBegain()
	{
		enAble = true;
		
		SoundsManager.self.playDestory_sound();
		
		//将玩家销毁了
		myTransform.FindChild("Moto_" + PlayerSelected).gameObject.SetActiveRecursively(false);
		
		// The wreck for the chosen bike starts at the player's position with the hidden bike's
		// rotation. It needs children named moto and renwu, which then get impulses to the right,
		// upward and mostly forward.
		clone_Player = (GameObject)Instantiate(Cuts[PlayerSelected - 1],myTransform.position,
							   myTransform.FindChild("Moto_" + PlayerSelected).transform.rotation);
		
		clon_Moto = clone_Player.transform.FindChild("moto").gameObject;
		clon_Moto.transform.localEulerAngles = new Vector3(0f,0f,90f);
		
		clon_RenWu = clone_Player.transform.FindChild("renwu").gameObject;
		
		clon_RenWu.rigidbody.AddForce(myTransform.right * 15 + myTransform.up * 10 + myTransform.forward * 100,ForceMode.Impulse);
		clon_Moto.rigidbody.AddForce(myTransform.right * 20 + myTransform.up * 5 + myTransform.forward * 80 ,ForceMode.Impulse);
		
		//遍历场景内所有警车
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Police");
		
		// Each object tagged Police is reset and handed to ObjectPool, which hides it and parks it
		// at the pool location. The police sound is stopped once per car.
		for(int i = 0; i < objs.Length; i++)
		{
			objs[i].transform.GetComponent<Ai_CarController>()._hight = 1000;
			objs[i].transform.GetComponent<Ai_CarController>().fly = false;			
			
			//回收
			ObjectPool.self.addObject(objs[i]);
			
			SoundsManager.self.stopPolice();
		}
		
		GameMainUI.self.UpdateLife();
	}
	
	private void PauseEnd()
	{
		enAble = false;
		
		cutLifeTime = 0;
		
		Destroy(clone_Player);
		
		//赋值为空
		clone_Player = null;
		clon_Moto = null;
		clon_RenWu = null;
		
		// Puts the player back at x 0 while keeping height and distance travelled, then rebuilds
		// the bike and outfit.
		myTransform.position = new Vector3(0f,myTransform.position.y,myTransform.position.z);
		
		SetPlayer(PlayerSelected,PlayerDressSelected);
		
		//无敌
		Invincible = false;
		Invincible_obj.transform.parent = player_car.transform;
		Invincible_obj.SetActiveRecursively(false);
		Invincible_time_tg = 0;
		
		//翻倍积分
		X2_bool = false;
		// X2 is cleared here because SetPlayer does not touch it.
		X2_time_tg = 0;
		
		//归0
		PlayerAniManager.self.Aim = false;
		hasArms = false;
		//当车撞毁后装备销毁
		armKind = 0;
		surplusTimes = 0;
		//隐藏材质
		PlayerAniManager.self.aim_Img.renderer.enabled = false;
		
		// Life is checked only after the 3-second crash ends, so the tip panel appears after the
		// wreck has played out.
		if(Life == 0)
		{
			gameState = Constant.State_Gameover;
			GameUI.self.tipPanel.gameObject.SetActiveRecursively(true);
		}
		else
		{
			gameState = Constant.State_Normal;
		}
	}
}

/*
 * Places pickups on the track ahead of the player car: one randomly chosen entry of Items, the
 * citie and X2 objects, and rows of coins. Start runs the four Init methods once. After that,
 * Update counts seconds on three separate timers, but only while Player.gameState is
 * Constant.State_Normal, and moves the matching object forward when its timer runs out. Each
 * placement takes the car's y and a random x, so Player.player_car must already be found before
 * Start runs.
 */
using UnityEngine;

/// <summary>
/// 管理各道具的摆放问题。包括生成道具：枪。城市。刷金币。
/// 道具刷新频率时间间隔设置。摆放距离设置。
/// </summary>
public class ItemManager : MonoBehaviour {

	public static ItemManager self;

	//道具
	public GameObject[] Items;
	
	//金币  
	public GameObject coins1;
	public GameObject coins2;
	
	//城市
	public GameObject citie;
	
	//合金块
	public GameObject X2;
	
	//金币的位置
	private Vector3 v3_coins;
	//金币的间隔
	public float coins_dis;
	
	//道具的刷新频率
	public float Update_itemsDis;
	private float time_item_pass;
	
	//城市的刷新频率
	public float Update_ciTie;
	private float time_citie_pass;
	
	//合金块的刷新频率
	public float Update_X2;
	private float time_x2_pass;
	
	private void Awake()
	{
		self = this;
	}
	
	private void Start()
	{
		//初始化道具
		InitItem();
		InitCoins();
		InitCitie();
		InitX2();
	}
	
	//刷新金币的位置
	public void UpdateCoin(GameObject obj)
	{
		//里面的最后一个禁用
		obj.transform.FindChild("Coin_5").gameObject.SetActiveRecursively(false);
		// The group is parked at the origin so each child's world position set below matches its
		// offset from the group. The children must be named Coin_0 up to Coin_(childCount-1). The
		// row then goes coins_dis past the last one placed: with v3_coins.z at 100 and coins_dis
		// at 150 it lands at z 250, and the next call puts a row at 400.
		obj.transform.position = Vector3.zero;
		{
			//更新里面的金币位置
			for(int i = 0; i < obj.transform.childCount; i++)
			{
				obj.transform.FindChild("Coin_"+ i).position = Vector3.forward * 20f * i;
			}
			// Random.Range with int arguments leaves out the upper bound, so x is a whole number
			// from -14 to 13.
			obj.transform.position = new Vector3(Random.Range(-14,14),Player.player_car.transform.position.y,v3_coins.z) + Vector3.forward * coins_dis;

			obj.SetActiveRecursively(true);
			
			v3_coins = obj.transform.position;
		}
	}
	
	//刷新道具的位置
	public void UpdateItem()
	{
		//获取随机道具
		int index = getItemIndex();
		
		Items[index].transform.parent = null;
		Items[index].transform.position = new Vector3(Random.Range(-14,14),Player.player_car.transform.position.y,Player.player_car.transform.position.z) + new Vector3(0f,0f,400f);

		Items[index].SetActiveRecursively(true);
	}
	
	//刷新城市的位置
	public void UpdateCitie()
	{
		citie.transform.position = new Vector3(Random.Range(-14,14),Player.player_car.transform.position.y,Player.player_car.transform.position.z) + new Vector3(0f,0f,400f);

		citie.SetActiveRecursively(true);
	}
	
	//刷新合金块的位置
	public void UpdateX2()
	{
		X2.transform.position = new Vector3(Random.Range(-14,14),Player.player_car.transform.position.y,Player.player_car.transform.position.z) + new Vector3(0f,0f,500f);

		X2.SetActiveRecursively(true);
	}
	

	/// <summary>
	/// 得到随机的道具
	/// 根据不同的 道具 条件，判断道具数组中的道具不同数量
	/// </summary>
	private int getItemIndex()
	{
		//道具列表  0:枪; 2:破切;3:炸弹;
		int[] boluo = new int[]{0,3,2};
		
		// Index 0 can always come up and index 1 never does. Index 3 needs Item_1 unlocked and
		// index 2 needs Item_2 unlocked, and the allowed choices are equally likely. Items must
		// therefore reach index 3 once Item_1 is unlocked.
		if(!A_GameMessage.Item_1_IsUnLocked && !A_GameMessage.Item_2_IsUnLocked)
		{
			//都没有解锁
			return 0;
		}
		else if(A_GameMessage.Item_1_IsUnLocked && !A_GameMessage.Item_2_IsUnLocked)
		{
			//解锁了炸弹  没解锁 破锯
			return Random.Range(0,2)==0?0:3;
		}
		else if(!A_GameMessage.Item_1_IsUnLocked && A_GameMessage.Item_2_IsUnLocked)
		{
			//破锯解锁，
			return Random.Range(0,2)==0?0:2;
		}
		else
		{
			//全解锁了
			return boluo[Random.Range(0,3)];
		}

	}
	
	//控制频率
	void Update()
	{
		//更新道具的位置
		if(Player.gameState == Constant.State_Normal)
		{

			//物品的刷新
			if(time_item_pass > Update_itemsDis)
			{
				// The timer goes back to zero instead of being reduced by the interval, and a
				// frame that spawns adds no time. With Update_itemsDis at 5, an item appears a
				// little over every 5 seconds of normal play.
				time_item_pass = 0f;
				UpdateItem();
			}
			else
			time_item_pass += Time.deltaTime;
			
			//城市的刷新
			if(time_citie_pass > Update_ciTie)
			{
				time_citie_pass = 0f;
				UpdateCitie();
			}
			else
				time_citie_pass += Time.deltaTime;
				
			//合金块刷新
			if(time_x2_pass > Update_X2)
			{
				time_x2_pass = 0f;
				UpdateX2();
			}
			else
				time_x2_pass += Time.deltaTime;
		}
	}
	
	//初始化道具
	public void InitItem()
	{
		time_item_pass = 0;
		
		int index = getItemIndex();
		
		Items[index].transform.parent = null;
		Items[index].transform.position = new Vector3(Random.Range(-14,14),Player.player_car.transform.position.y,Player.player_car.transform.position.z)  + new Vector3(0f,0f,400f);

		Items[index].SetActiveRecursively(true);
	}
	
	//初始化金币
	public void InitCoins()
	{
		// Each coin group keeps its z and gets only a new x. Recording coins2's position makes the
		// first UpdateCoin row go beyond it.
		coins1.transform.position = new Vector3(Random.Range(-14,14),Player.player_car.transform.position.y,coins1.transform.position.z);

		coins1.gameObject.SetActiveRecursively(true);
		coins2.transform.position = new Vector3(Random.Range(-14,14),Player.player_car.transform.position.y,coins2.transform.position.z);
		coins2.gameObject.SetActiveRecursively(true);
		
		v3_coins = coins2.transform.position;
	}
	
	//初始化
	public void InitCitie()
	{
		citie.transform.position = new Vector3(Random.Range(-14,14),Player.player_car.transform.position.y,Player.player_car.transform.position.z) + new Vector3(0f,0f,300f);

		citie.gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// X2 is hidden and parked at the origin, so it first appears only after Update_X2 seconds of
	/// normal play.
	/// </summary>
	public void InitX2()
	{
		X2.gameObject.SetActiveRecursively(false);
		X2.transform.position = Vector3.zero;
	}
}

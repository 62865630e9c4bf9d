using UnityEngine;

/// <summary>
/// The saved state of the game: coins, unlocked weapons, upgrade levels, bought item uses and best
/// scores. Loaded from PlayerPrefs when it wakes; each Set method saves at once. Prices are set in
/// the level.
/// </summary>
public class A_GameMessage : MonoBehaviour {
	
	public static A_GameMessage self;
	
	//金币，存的是显示的两倍
	public static int Message_Coin;
	
	//武器 CZ、FTHJ 是否已买
	public static bool Item_1_IsUnLocked;
	public static bool Item_2_IsUnLocked;
	
	//升级：磁铁、无敌、翻倍的等级；GetUp[3] 是额外生命，每级 3
	public static int[] GetUp = new int[4];
	
	//买的 DJ、HJP 次数
	public static int[] Items_Times = new int[2];
	
	//最高分，存的是显示的四倍，从高到低
	public static int[] ScoreList = new int[5];
	
	public static bool Voice = true;
	
	public int Energy_wudi;
	
	public int[] price_Item = new int[4];
	public int[] price_Up_1 = new int[5];
	public int[] price_Up_2 = new int[5];
	public int[] price_Up_3 = new int[5];
	public int[] price_Up_4 = new int[4];
	
	void Awake()
	{
		self = this;
		
		Message_Coin = PlayerPrefs.GetInt("Message_Coin", 0);
		
		// Keys 8 and 9 hold the unlocked weapons, 10 to 13 the upgrade levels, as SetMsg_1 saves them.
		Item_1_IsUnLocked = PlayerPrefs.GetString("Msg_8", "0") == "1";
		Item_2_IsUnLocked = PlayerPrefs.GetString("Msg_9", "0") == "1";
		for(int i = 0; i < GetUp.Length; i++)
		{
			GetUp[i] = int.Parse(PlayerPrefs.GetString("Msg_" + (10 + i), "0"));
		}
		
		for(int i = 0; i < Items_Times.Length; i++)
		{
			Items_Times[i] = PlayerPrefs.GetInt("Items_Times_" + (i + 1), 0);
		}
		
		for(int i = 0; i < ScoreList.Length; i++)
		{
			ScoreList[i] = PlayerPrefs.GetInt("ScoreList_" + i, 0);
		}
	}
	
	public void SetCoin(int coin)
	{
		Message_Coin = coin;
		PlayerPrefs.SetInt("Message_Coin", coin);
	}
	
	public void SetMsg_1(int key, string value)
	{
		PlayerPrefs.SetString("Msg_" + key, value);
	}
	
	/// <summary>
	/// kind 1 is DJ, 2 is HJP.
	/// </summary>
	public void SetItemTimes(int kind, int times)
	{
		Items_Times[kind - 1] = times;
		PlayerPrefs.SetInt("Items_Times_" + kind, times);
	}
	
	public void SetScoreList()
	{
		for(int i = 0; i < ScoreList.Length; i++)
		{
			PlayerPrefs.SetInt("ScoreList_" + i, ScoreList[i]);
		}
	}
}

using UnityEngine;

/// <summary>
/// The race screen: the lives left, the hurt overlay, and the buttons for invincibility and the DJ
/// and HJP uses bought in the shop.
/// </summary>
public class GameMainUI : MonoBehaviour {
	
	public static GameMainUI self;
	
	//受伤的红屏
	public GameObject lame;
	
	public UILabel life;
	
	void Awake()
	{
		self = this;
	}
	
	public void UpdateLife()
	{
		// Each life is 3 points of Player.Life.
		life.text = (Player.Life / 3).ToString();
	}
	
	/// <summary>
	/// Full energy makes the bike invincible; the energy is spent.
	/// </summary>
	void OnWDClick()
	{
		if(Player.gameState != Constant.State_Normal) return;
		
		if(Player.wudi_energy / 7 >= A_GameMessage.self.Energy_wudi)
		{
			Player.self.Invincible = true;
			Player.self.Invincible_obj.SetActiveRecursively(true);
			Player.wudi_energy = 0;
		}
	}
	
	/// <summary>
	/// A DJ use bought in the shop arms weapon 5 and an HJP use weapon 2, as their pickups do.
	/// </summary>
	void OnDJClick()
	{
		UseBoughtItem(1, 5);
	}
	
	void OnHJPClick()
	{
		UseBoughtItem(2, 2);
	}
	
	void UseBoughtItem(int kind, int arm)
	{
		if(Player.gameState != Constant.State_Normal) return;
		
		if(A_GameMessage.Items_Times[kind - 1] > 0)
		{
			A_GameMessage.self.SetItemTimes(kind, A_GameMessage.Items_Times[kind - 1] - 1);
			Player.armKind = arm;
			Player.self.surplusTimes = Player.self.Attack_Times[arm - 1];
			PlayerAniManager.self.OnShowAim();
		}
	}
}

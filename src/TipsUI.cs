/*
 * Offers a paid revive for 3 seconds while timeLeft drains from full to empty; a timeout or too
 * few coins ends the game. The price is 500 plus 200 per revive already bought, and the charge is
 * double that. After one revive it shows 700 and needs 1400 stored coins.
 */
using UnityEngine;

public class TipsUI : MonoBehaviour {

	public UILabel price;

	public UISprite timeLeft;

	private float time;
	
	public static int getLifeTimes=0;
	void OnEnable()
	{
		price.text=(500+getLifeTimes*200).ToString();
		timeLeft.fillAmount=1;
		time=3;

	}
	
	
	void Update()
	{
		time-=Time.deltaTime;
		timeLeft.fillAmount=time/3;
	
		if(time<=0)
		{
			time=3;
			getLifeTimes=0;
			GameUI.self.GameOver();
			gameObject.SetActiveRecursively(false);
		}
	}
	
	void Buy()
	{
		if(A_GameMessage.Message_Coin>=(500+getLifeTimes*200)*2)
		{
			A_GameMessage.Message_Coin-=(500+getLifeTimes*200)*2;
			A_GameMessage.self.SetCoin(A_GameMessage.Message_Coin);
			getLifeTimes+=1;
			Player.Life+=3;
			GameMainUI.self.UpdateLife();
			Player.gameState=Constant.State_Normal;
			gameObject.SetActiveRecursively(false);
			
		}
		else
		{
			getLifeTimes=0;
			time=3;
			GameUI.self.GameOver();
			gameObject.SetActiveRecursively(false);
		}
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Starts a race when level 1 starts (ready, then normal after 3 seconds) and ends it: the run's
/// coins and score are saved and the menu comes back.
/// </summary>
public class GameUI : MonoBehaviour {
	
	public static GameUI self;
	
	//续命面板（TipsUI）
	public GameObject tipPanel;
	
	void Awake()
	{
		self = this;
	}
	
	void Start()
	{
		// GetUp[3] is the bought extra life, 3 points a level.
		Player.Life = 3 + A_GameMessage.GetUp[3];
		Player.coin = 0;
		Player.des = 0;
		Player.wudi_energy = 0;
		GameMainUI.self.UpdateLife();
		
		Player.gameState = Constant.State_Ready;
		SoundsManager.self.playReady_321();
		StartCoroutine("ReadyGo", 3f);
	}
	
	IEnumerator ReadyGo(float time)
	{
		yield return new WaitForSeconds(time);
		Player.gameState = Constant.State_Normal;
		SoundsManager.self.playGameSounds();
	}
	
	public void GameOver()
	{
		A_GameMessage.self.SetCoin(A_GameMessage.Message_Coin + Player.coin);
		
		// ScoreList runs high to low, so a score that beats the last entry moves up to its place.
		int last = A_GameMessage.ScoreList.Length - 1;
		if(Player.score > A_GameMessage.ScoreList[last])
		{
			int i = last;
			for(; i > 0 && A_GameMessage.ScoreList[i - 1] < Player.score; i--)
			{
				A_GameMessage.ScoreList[i] = A_GameMessage.ScoreList[i - 1];
			}
			A_GameMessage.ScoreList[i] = Player.score;
			A_GameMessage.self.SetScoreList();
		}
		
		Application.LoadLevel(0);
	}
}

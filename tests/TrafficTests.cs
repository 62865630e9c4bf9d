/*
 * Checks traffic, police, crashes and the continue flow on the race scene. Most tests place
 * vehicles with Vehicle at an x and a distance ahead of the bike, then step frames. Vehicles are
 * found by tag, and those left far behind or ahead are expected back under ObjectPool while
 * replacements spawn ahead. A crash sets Player.gameState to State_CutLife, and once lives reach 0
 * it sets State_Gameover and opens the Tips panel, which OpenTips also opens directly. The life
 * label shows a third of Player.Life, so 3 shows 1.
 */
using UnityEngine;
using Xunit;

/// <summary>Traffic, police, crashes, the continue panel and game over.</summary>
public class TrafficTests : GameTest
{
	[Fact]
	public void TrafficDrivesAheadAndComesBackAheadOnceLeftBehind()
	{
		Race(false);
		GameObject[] riders = GameObject.FindGameObjectsWithTag("AI");
		// Traffic spawns to exactly the counts AiManager holds, and all of it starts ahead of the
		// bike.
		Assert.Equal(AiManager.self.motoAiCounts, riders.Length);
		Assert.Equal(AiManager.self.CarAiCounts, GameObject.FindGameObjectsWithTag("AI_Car").Length);
		foreach (GameObject g in riders) Assert.True(g.transform.position.z > Bike.z);

		GameObject rider = riders[0];
		float z = rider.transform.position.z;
		Frames(10);
		// A rider covers 5 units in 10 frames, half a unit a frame, and stays at the road height
		// of 60.4.
		Assert.Equal(5f, rider.transform.position.z - z, 1);
		Assert.Equal(60.4f, rider.transform.position.y, 2);

		// Sixty units behind is far enough to recycle the rider: within two frames it is pooled
		// and a replacement appears over 100 units ahead.
		rider.transform.position = Bike - new Vector3(0, 0, 60);
		Frames(2);
		Assert.False(rider.active);
		Assert.Equal(ObjectPool.self.transform, rider.transform.parent);
		riders = GameObject.FindGameObjectsWithTag("AI");
		Assert.Equal(AiManager.self.motoAiCounts, riders.Length);
		foreach (GameObject g in riders) Assert.True(g.transform.position.z > Bike.z + 100);
	}

	[Fact]
	public void SomeCarsSteerAtThePlayerFromFiftyToAHundredAhead()
	{
		Race();
		GameObject car = Vehicle("AI_11", 10, 70);
		car.GetComponent<Ai_CarController>().isAi = true;
		GameObject other = Vehicle("AI_12", -10, 70);
		other.GetComponent<Ai_CarController>().isAi = false;
		Frames(5);
		// Only the car with isAi set turns from x = 10 toward the bike, while the other car holds
		// x = -10.
		Assert.True(car.transform.position.x < 8);
		Assert.Equal(-10f, other.transform.position.x, 2);
	}

	[Fact]
	public void PoliceComeAfterTenSecondsChaseOnceBehindAndKnockTrafficFlying()
	{
		Race();
		Frames(280);
		// There are no police at frame 280 and one car by frame 305, spawned over 250 units ahead
		// with its siren on.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Police"));
		Frames(25);
		GameObject police = GameObject.FindGameObjectWithTag("Police");
		Assert.NotNull(police);
		Assert.True(police.transform.position.z > Bike.z + 250);
		Assert.True(SoundsManager.self.police.isPlaying);

		GameObject rider = Vehicle("AI_1", 0, 0);
		rider.transform.position = police.transform.position;
		Frames(1);
		Assert.True(rider.GetComponent<AiController>().fly);

		police.transform.position = new Vector3(8, Bike.y, Bike.z - 60);
		Frames(1);
		float z = police.transform.position.z;
		Frames(2);
		// Once 60 units behind, the police car moves 1.5 units a frame and lines up on the bike's
		// x.
		Assert.Equal(3f, police.transform.position.z - z, 1);
		Assert.Equal(Bike.x, police.transform.position.x, 1);

		police.transform.position = Bike + new Vector3(0, 0, 600);
		Frames(1);
		Assert.False(police.active);
		Assert.False(SoundsManager.self.police.isPlaying);
	}

	[Fact]
	public void ACrashCostsALifeAndTheBikeComesBackAfterThreeSeconds()
	{
		Race();
		Player.Life = 6;
		Frames(300);
		GameObject police = GameObject.FindGameObjectWithTag("Police");
		// A rider two units ahead in the bike's lane hits on the next frame, and Life falls from 6
		// to 3.
		GameObject rider = Vehicle("AI_1", Bike.x, 2);
		Frames(1);
		Assert.Equal(3, Player.Life);
		Assert.Equal(Constant.State_CutLife, Player.gameState);
		Assert.True(GameMainUI.self.lame.active);
		Frames(1);
		Assert.False(police.active);
		Assert.Equal("1", Text("life"));
		Assert.True(SoundsManager.self.Destory_music.isPlaying);
		Assert.False(Player.player_car.transform.FindChild("Moto_1").gameObject.active);
		Assert.NotNull(GameObject.Find("Cut_1(Clone)"));
		// The rider is pooled by hand so it cannot hit the bike again while it respawns.
		ObjectPool.self.addObject(rider);

		Frames(90);
		// After 90 more frames the bike is back in the race at x = 0 and the debris is gone.
		Assert.Equal(Constant.State_Normal, Player.gameState);
		Assert.Equal(0, Bike.x);
		Assert.True(Player.player_car.transform.FindChild("Moto_1").gameObject.active);
		Assert.Null(GameObject.Find("Cut_1(Clone)"));

		Vehicle("AI_11", Bike.x, 2);
		Frames(92);
		// A car hit takes the last three lives, which ends the run and opens Tips at its first
		// price of 500.
		Assert.Equal(0, Player.Life);
		Assert.Equal(Constant.State_Gameover, Player.gameState);
		Assert.NotNull(GameObject.Find("Tips"));
		Assert.Equal("500", Text("price"));
	}

	[Fact]
	public void ADeadRiderOrAnyHitWhileNotRacingCostsNothing()
	{
		Race();
		GameObject rider = Vehicle("AI_1", 0, 30);
		// A rider with isLife false does no harm, and in the Ready state even a live rider one
		// unit ahead costs nothing.
		rider.GetComponent<AiController>().isLife = false;
		Frames(40);
		Assert.Equal(3, Player.Life);
		Player.gameState = Constant.State_Ready;
		Vehicle("AI_2", Bike.x, 1);
		Frames(1);
		Assert.Equal(3, Player.Life);
	}

	/// <summary>
	/// Puts the race straight into game over with the continue panel open, without a crash.
	/// </summary>
	static void OpenTips()
	{
		Player.gameState = Constant.State_Gameover;
		GameUI.self.tipPanel.SetActiveRecursively(true);
	}

	[Fact]
	public void ContinueBuysThreeLifeAtARisingPrice()
	{
		Saved("Message_Coin=3000");
		Race();
		Player.Life = 0;
		OpenTips();
		Frames(45);
		// After 45 frames the countdown bar is about half empty, so it runs for about ninety
		// frames.
		Assert.Equal(0.5f, GameObject.Find("timeLeft").GetComponent<UISprite>().fillAmount, 1);
		Click("Tips", "Buy");
		Assert.Equal(3, Player.Life);
		Assert.Equal(Constant.State_Normal, Player.gameState);
		Assert.Equal(2000, A_GameMessage.Message_Coin);
		Assert.Null(GameObject.Find("Tips"));
		Assert.Equal("1", Text("life"));

		OpenTips();
		Assert.Equal("700", Text("price"));
		Click("Tips", "Buy");
		// The price has risen by 200 to 700, and 2000 minus twice 700 leaves 600.
		Assert.Equal(600, A_GameMessage.Message_Coin);

		OpenTips();
		Assert.Equal("900", Text("price"));
		Click("Tips", "Buy");
		// At 900 the charge of 1800 is more than the 600 left, so the panel closes anyway and the
		// menu loads one frame later with the continue count back at 0.
		Assert.Null(GameObject.Find("Tips"));
		Frames(1);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(0, TipsUI.getLifeTimes);
	}

	[Fact]
	public void TheContinuePanelRunsOutAfterThreeSeconds()
	{
		Race();
		OpenTips();
		// At 88 frames the race is still loaded, and by frame 92 the menu has replaced it.
		Frames(88);
		Assert.Equal(1, Application.loadedLevel);
		Frames(4);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void GameOverKeepsTheCoinsAndABestScoreAndShowsTheMenu()
	{
		Saved("Message_Coin=100 ScoreList_0=800 ScoreList_1=400 ScoreList_2=40 ScoreList_3=20 ScoreList_4=8");
		Race();
		Player.coin = 10;
		Player.score = 600;
		GameUI.self.GameOver();
		Frames(1);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal("55", Text("coins"));
		// 600 goes in second place, so the stored list becomes 800, 600, 400, 40, 20, shown as
		// quarters, and 8 drops off. The 10 coins earned bring stored coins to 110, shown as 55.
		Assert.Equal(new[] { "200", "150", "100", "10", "5" },
			new[] { Text("top_1"), Text("top_2"), Text("top_3"), Text("top_4"), Text("top_5") });
		Assert.Contains("ScoreList_1=600", SavedFile());
		Assert.Contains("Message_Coin=110", SavedFile());

		Race();
		Player.score = 16;
		GameUI.self.GameOver();
		Frames(1);
		// A second run scoring 16, below the lowest stored 20, leaves the fifth slot at 5.
		Assert.Equal("5", Text("top_5"));
	}
}

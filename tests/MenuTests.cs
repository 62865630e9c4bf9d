/*
 * Drives the menu scene through the shop, the PLAY button and the best-score board. Each test
 * seeds the save with Saved, loads level 0, presses handlers through Click and reads labels with
 * Text. Because each test starts from its own saved string, every coin and upgrade figure below
 * follows from that string alone. The coin label shows half of the stored Message_Coin, and each
 * purchase is charged at twice the shown price.
 */
using UnityEngine;
using Xunit;

/// <summary>Level 0: saved data, the shop, PLAY and the best scores.</summary>
public class MenuTests : GameTest
{
	[Fact]
	public void APurchaseIsSavedAndLoadedOnTheNextStart()
	{
		Saved("Message_Coin=1000 Msg_9=1 Msg_10=2 Msg_13=3 Items_Times_2=4 ScoreList_0=800");
		Engine.LoadLevel(0);
		Click("Shop", "OnDJClick");
		Click("Shop", "OnBUYClick");

		// The assertions are read after this second load, so they check the state the purchase
		// left for the next start.
		ForgetSaved();
		Engine.LoadLevel(0);

		Assert.Equal("400", Text("coins"));
		Assert.Equal("1", Text("dj_time"));
		Assert.Equal("4", Text("dp_time"));
		Assert.Equal("LV2", Text("ct_level"));
		// Msg_13=3 shows as LV1, and in the upgrade test 12 shows as LV4, so the label is a third
		// of the stored value.
		Assert.Equal("LV1", Text("rw_level"));
		Assert.Null(GameObject.Find("lock2"));
		Assert.NotNull(GameObject.Find("lock1"));
		Assert.Equal("200", Text("top_1"));
	}

	[Fact]
	public void BuyingAWeaponTakesTwiceThePriceAndTooFewCoinsShowFalse()
	{
		Saved("Message_Coin=700");
		Engine.LoadLevel(0);
		Assert.Equal("350", Text("coins"));
		Assert.Equal("300", Text("price"));

		Click("Shop", "OnBUYClick");
		Assert.Equal("UnLocked", Text("price"));
		// 350 shown minus the 300 price leaves 50; stored coins fall from 700 to 100 because twice
		// the price is charged.
		Assert.Equal("50", Text("coins"));
		Assert.Null(GameObject.Find("lock1"));
		Assert.True(A_GameMessage.Item_1_IsUnLocked);
		Assert.Contains("Msg_8=1", SavedFile());

		Click("Shop", "OnFTHJClick");
		Assert.Equal("500", Text("price"));
		Click("Shop", "OnBUYClick");
		// 100 stored coins are less than twice the 500 price, so the buy fails, shows False for a
		// few frames and leaves the coins unchanged.
		Assert.Equal("False", Text("price"));
		Assert.Equal(100, A_GameMessage.Message_Coin);
		Frames(10);
		Assert.Equal("500", Text("price"));
		Assert.False(A_GameMessage.Item_2_IsUnLocked);
	}

	[Fact]
	public void UpgradesRiseALevelAPurchaseUpToMax()
	{
		Saved("Message_Coin=10000 Msg_10=4 Msg_13=9");
		Engine.LoadLevel(0);
		Click("Shop", "OnCTClick");
		Assert.Equal("500", Text("price"));
		Click("Shop", "OnBUYClick");
		Assert.Equal("LV5", Text("ct_level"));
		Frames(10);
		Assert.Equal("MAX", Text("price"));
		Click("Shop", "OnBUYClick");
		// LV5 is the maximum, and the second BUY at MAX charges nothing, so 10000 minus twice 500
		// leaves 9000.
		Assert.Equal(9000, A_GameMessage.Message_Coin);

		Click("Shop", "OnMANClick");
		Assert.Equal("1600", Text("price"));
		Click("Shop", "OnBUYClick");
		// GetUp[3] rises by three, from 9 to 12, and 9000 minus twice 1600 leaves 5800.
		Assert.Equal(12, A_GameMessage.GetUp[3]);
		Assert.Equal("LV4", Text("rw_level"));
		Assert.Contains("Msg_13=12", SavedFile());
		Click("Shop", "OnMANClick");
		Assert.Equal("MAX", Text("price"));

		Click("Shop", "OnHJPClick");
		Click("Shop", "OnBUYClick");
		Assert.Equal("1", Text("dp_time"));
		// The fall from 5800 to 5500 means the HJP purchase took 300 stored coins.
		Assert.Equal(5500, A_GameMessage.Message_Coin);
	}

	[Fact]
	public void PlayStopsTheMenuMusicAndLoadsTheRace()
	{
		Engine.LoadLevel(0);
		Assert.True(SoundsManager.self.main.isPlaying);
		Click("Shop", "OnPLAYClick");
		Assert.False(SoundsManager.self.main.isPlaying);
		Frames(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void BestScoresShowAQuarterOfWhatIsStored()
	{
		Saved("ScoreList_0=400 ScoreList_1=200 ScoreList_2=40 ScoreList_3=4");
		Engine.LoadLevel(0);
		// The stored 400, 200, 40 and 4 show as 100, 50, 10 and 1, and the fifth slot, never
		// saved, shows 0.
		Assert.Equal(new[] { "100", "50", "10", "1", "0" },
			new[] { Text("top_1"), Text("top_2"), Text("top_3"), Text("top_4"), Text("top_5") });
	}
}

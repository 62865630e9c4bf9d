/*
 * Checks what the player sees and hears during a race: the score formula, the two following
 * cameras, spinning coins, the effect helpers and the sound manager. Each test starts a race with
 * Race, then sets fields on the shared singletons directly before stepping frames.
 */
using UnityEngine;
using Xunit;

/// <summary>Score, cameras, effects and sound.</summary>
public class ViewTests : GameTest
{
	[Fact]
	public void ScoreFollowsDistanceKillsAndCoins()
	{
		Race();
		Player.player_car.transform.position = new Vector3(0, Bike.y, 1234);
		Player.des = 7;
		Player.coin = 5;
		Frames(1);
		Assert.Equal(738, Player.dis);
		// With z at 1234, seven kills and five coins, the score is (int)(123.4 + 100 + 20) * 4,
		// which is 243 * 4 = 972.
		Assert.Equal((int)(123.4f + 100 + 20) * 4, Player.score);
		Player.Life = 9;
		GameMainUI.self.UpdateLife();
		Assert.Equal("3", Text("life"));
	}

	[Fact]
	public void CamerasFollowTheBikeAndEaseTowardTheirSettings()
	{
		Race();
		Frames(1);
		Transform main = GameObject.Find("Main Camera").transform;
		Assert.Equal(Bike.z - CameraFollow.self.distance, main.position.z, 2);
		Assert.Equal(Bike.y + CameraFollow.self.height, main.position.y, 2);
		Camera lens = main.GetComponent<Camera>();
		float field = lens.fieldOfView;
		Assert.Equal(115, field, 0);
		CameraFollow.self.CameraDepthPrice = 1;
		Frames(1);
		// With CameraDepthPrice set, the field of view moves 5% of the way toward 100 each frame,
		// so 115 becomes 114.25.
		Assert.Equal(field + (100 - field) * 0.05f, lens.fieldOfView, 3);

		CameraSmoothFollow smooth = CameraSmoothFollow.self;
		Transform second = smooth.transform;
		Assert.Equal(Bike.z - 35, second.position.z, 1);
		Assert.Equal(8.1f, second.localEulerAngles.x, 1);
		smooth.distance = 135;
		smooth.JiaoX = 350;
		Frames(1);
		// The smooth camera starts 35 behind with an 8.1-degree pitch. One frame after the new
		// settings it is 36 behind, and its pitch falls, wrapping past 0 to settle near 350.
		Assert.Equal(Bike.z - 36, second.position.z, 1);
		Assert.True(second.localEulerAngles.x < 8.1f);
		Frames(300);
		Assert.InRange(second.localEulerAngles.x, 349, 351);
	}

	[Fact]
	public void CoinsSpinAndEffectsStayOffOrPassTheirSpeedOn()
	{
		Race();
		Transform coin = ItemManager.self.coins1.transform.FindChild("Coin_0");
		float y = coin.localEulerAngles.y;
		Frames(10);
		// A coin turns 20 degrees in 10 frames, 2 degrees a frame.
		Assert.Equal(y + 20, coin.localEulerAngles.y, 1);

		var off = new GameObject("effect");
		off.AddComponent<NcDontActive>();
		Assert.False(off.active);
		off.SetActive(true);
		// NcDontActive keeps its object off even after SetActive(true).
		Assert.False(off.active);

		var linked = new GameObject("linked");
		linked.AddComponent<Animation>().AddClip("burst", 1);
		NcDetachObject.Create(new GameObject("owner"), linked);
		NcDetachObject detach = GameObject.Find("owner").GetComponent<NcDetachObject>();
		detach.OnUpdateEffectSpeed(2, true);
		detach.OnUpdateEffectSpeed(3, false);
		// The linked animation keeps the speed of 2 from the call with true; the later call with
		// false does not change it.
		Assert.Equal(2, linked.animation["burst"].speed);
	}

	[Fact]
	public void SoundsPlayAndStopAndNothingPlaysWithVoiceOff()
	{
		Race();
		SoundsManager sounds = SoundsManager.self;
		sounds.playAccSounds();
		Assert.True(sounds.Acc.isPlaying);
		Assert.Equal(0.5f, sounds.Acc.volume);
		sounds.stopAcc();
		sounds.stopGame();
		Assert.False(sounds.Acc.isPlaying);
		Assert.False(sounds.game.isPlaying);

		A_GameMessage.Voice = false;
		sounds.playGameSounds();
		sounds.playCoinSounds();
		sounds.playPolice();
		// With Voice false, none of these calls starts its sound.
		Assert.False(sounds.game.isPlaying || sounds.coin.isPlaying || sounds.police.isPlaying);
	}
}

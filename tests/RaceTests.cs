/*
 * Checks the race scene: the bike and outfit chosen on the menu, the countdown, riding by keyboard
 * and by phone, the endless road, the slope-angle helpers and the object pool. Race brings each
 * test to a running race, and the test then moves the bike, presses keys or sets Input values
 * directly. Frames advances the game by a given count, so all timings here are in frames. The road
 * assertions rely on the pool, which takes back pieces left behind and hands out new ones.
 */
using UnityEngine;
using Xunit;

/// <summary>Level 1: the start, riding, the road, traffic, police, crashes, continue and game over.</summary>
public class RaceTests : GameTest
{
	[Fact]
	public void TheChosenBikeAndDressWaitReadyThenTheRaceGoes()
	{
		// With bike 2 and dress 4, Moto_2, TaoZhuang_4 and Tou_3 should show, while Moto_1,
		// TaoZhuang_0, Tou_4 and GZ stay hidden.
		Player.PlayerSelected = 2;
		Player.PlayerDressSelected = 4;
		Engine.LoadLevel(1);
		Frames(1);
		Transform moto = Player.player_car.transform.FindChild("Moto_2");
		Assert.True(moto.gameObject.activeSelf);
		Assert.False(Player.player_car.transform.FindChild("Moto_1").gameObject.activeSelf);
		Assert.False(moto.FindChild("TaoZhuang_0").gameObject.activeSelf);
		Assert.True(moto.FindChild("TaoZhuang_4").gameObject.activeSelf);
		Assert.True(moto.FindChild("Tou_3").gameObject.activeSelf);
		Assert.False(moto.FindChild("Tou_4").gameObject.activeSelf);
		Assert.False(moto.FindChild("GZ").gameObject.activeSelf);

		// Sixty frames in, the countdown is still running: the bike animation is held at speed 0
		// and the bike has not left z = 0.
		Frames(60);
		Assert.Equal(Constant.State_Ready, Player.gameState);
		Assert.True(SoundsManager.self.Ready_321.isPlaying);
		Assert.True(moto.animation.IsPlaying("normal"));
		Assert.Equal(0, moto.animation["normal"].speed);
		Assert.Equal(0, Bike.z);
		Assert.Equal("1", Text("life"));

		// By frame 91 the countdown has ended and the game music plays, and ten more frames carry
		// the bike over 5 units forward.
		Frames(31);
		Assert.Equal(Constant.State_Normal, Player.gameState);
		Assert.True(SoundsManager.self.game.isPlaying);
		Frames(10);
		Assert.True(Bike.z > 5);
	}

	[Fact]
	public void TheBikeSpeedsUpWithWSteersAndFollowsTheRoad()
	{
		Race();
		CameraFollow camera = CameraFollow.self;
		GameObject flame = Player.player_car.transform.FindChild("Acc").gameObject;
		Input.PressKey("w");
		Frames(1);
		Assert.True(Player.isAcc);
		float z = Bike.z;
		Frames(30);
		// Thirty frames of W carry the bike 39 units, 1.3 a frame, while the road holds it at
		// height 60.4.
		Assert.Equal(39f, Bike.z - z, 1);
		Assert.True(flame.renderer.enabled);
		Assert.Equal(60.4f, Bike.y, 2);
		Assert.True(GameObject.Find("Main Camera").GetComponent<Camera>().fieldOfView < 105);

		Input.ReleaseKey("w");
		Frames(1);
		Assert.False(Player.isAcc);
		Assert.False(flame.renderer.enabled);
		// Letting go sets the camera's normal distance back to its maximum, and the field of view
		// then widens past 110.
		Assert.Equal(camera.maxCameraDis, camera.normalCameraDis);
		Frames(30);
		Assert.True(GameObject.Find("Main Camera").GetComponent<Camera>().fieldOfView > 110);

		Input.SetAxis("Horizontal", 0.5f);
		Frames(60);
		Assert.True(Bike.x > 2);
		Frames(600);
		// After 600 frames of half steering the bike is over 10 units across, yet its first front
		// ray point stays within roadWidth plus a 0.01 tolerance.
		Assert.True(demoControllerFront().x <= demoController.self.roadWidth + 0.01f);
		Assert.True(Bike.x > 10);
	}

	/// <summary>
	/// Returns the first front ray point of the road controller, used to check the road-edge limit.
	/// </summary>
	static Vector3 demoControllerFront() { return demoController.self.fRayPoint[0].position; }

	[Fact]
	public void RResetsTheBikeToTheStartOfTheRoad()
	{
		Race();
		Frames(60);
		Input.PressKey("r");
		Frames(1);
		// R puts the bike back near z = 0 at the road height of 60.4.
		Assert.True(Bike.z < 2);
		Assert.Equal(60.4f, Bike.y, 2);
	}

	[Fact]
	public void OnAPhoneTiltSteersAndATouchOnTheLowerHalfSpeedsUp()
	{
		Application.platform = RuntimePlatform.Android;
		Race();
		// A tilt of -1 on the y axis is what steers here, and within 30 frames the bike passes x =
		// 1.
		Input.acceleration = new Vector3(0, -1, 0);
		Frames(30);
		Assert.True(Bike.x > 1);
		Input.touches.Add(new Vector2(100, 100));
		Frames(1);
		Assert.True(Player.isAcc);
		Assert.Equal(CameraFollow.self.minCameraDis, CameraFollow.self.normalCameraDis);
		Input.touches[0] = new Vector2(100, 400);
		Frames(1);
		Assert.True(Player.isAcc);
		// Both touch positions tried keep acceleration on; clearing the touches turns it off and
		// returns the camera distance to its maximum.
		Input.touches.Clear();
		Frames(1);
		Assert.False(Player.isAcc);
		Assert.Equal(CameraFollow.self.maxCameraDis, CameraFollow.self.normalCameraDis);
	}

	[Fact]
	public void TheSkySwapsOnCategoryThreeRoad()
	{
		Race();
		// Setting every active piece to category 3 swaps the skybox to Sky_2 and shows qiPao;
		// category 2 brings back Sky_1 and hides qiPao.
		foreach (SmoothMove piece in Active<SmoothMove>()) piece.num = 3;
		Frames(1);
		Assert.Equal("Sky_2", RenderSettings.skybox.name);
		Assert.True(demoController.self.qiPao.active);
		foreach (SmoothMove piece in Active<SmoothMove>()) piece.num = 2;
		Frames(1);
		Assert.Equal("Sky_1", RenderSettings.skybox.name);
		Assert.False(demoController.self.qiPao.active);
	}

	[Fact]
	public void RoadPiecesFarBehindComeBackAheadInTheFourCategoriesInTurn()
	{
		Race();
		var laid = new System.Collections.Generic.List<int>();
		var before = new System.Collections.Generic.List<SmoothMove>(Active<SmoothMove>());
		for (int i = 0; i < 120; i++)
		{
			// Each step jumps the bike 100 units, far enough to recycle the pieces behind it. Four
			// pieces stay active throughout, and every piece that drops out must sit under the
			// pool.
			Player.player_car.transform.position = Bike + new Vector3(0, 0, 100);
			Frames(1);
			Assert.Equal(60.4f, Bike.y, 2);
			SmoothMove[] now = Active<SmoothMove>();
			Assert.Equal(4, now.Length);
			foreach (SmoothMove piece in now)
				if (!before.Contains(piece)) laid.Add(piece.num);
			foreach (SmoothMove piece in before)
				if (!piece.gameObject.active) Assert.Equal(ObjectPool.self.transform, piece.transform.parent);
			before = new System.Collections.Generic.List<SmoothMove>(now);
		}
		// New pieces arrive as three of category 2, three of 3, three of 4 and four of 1, and then
		// category 2 starts again.
		Assert.Equal(new[] { 2, 2, 2, 3, 3, 3, 4, 4, 4, 1, 1, 1, 1, 2 }, laid.GetRange(0, 14));
	}

	[Fact]
	public void RoadPiecesMapToTheirPlaceInTheTable()
	{
		Race();
		RoadManager roads = RoadManager.instance;
		// Category 1 maps to 0 whatever the index. Categories 2, 3 and 4 start at 1, 4 and 7 and
		// count up with the index, and an unknown category gives 999.
		Assert.Equal(new[] { 0, 0, 1, 3, 4, 6, 7, 9, 999 },
			new[] { roads.getPosNum(1, 1), roads.getPosNum(1, 3), roads.getPosNum(2, 1), roads.getPosNum(2, 3),
				roads.getPosNum(3, 1), roads.getPosNum(3, 3), roads.getPosNum(4, 1), roads.getPosNum(4, 3), roads.getPosNum(5, 1) });
	}

	[Fact]
	public void SlopeAnglesRunFromMinus180To180()
	{
		Race();
		GameObject rider = Vehicle("AI_1", 0, 100), car = Vehicle("AI_11", 5, 100);
		System.Func<float, float, float, float, float>[] angles =
		{
			demoController.self.getAngleBetweenPoint,
			rider.GetComponent<AiController>().getAngleBetweenPoint,
			car.GetComponent<Ai_CarController>().getAngleBetweenPoint,
		};
		// All three controllers must agree: 45 for a rise, -45 for a fall, 180 for a point
		// straight back, and NaN for coincident points.
		foreach (var angle in angles)
		{
			Assert.Equal(45f, angle(0, 0, 1, 1), 3);
			Assert.Equal(-45f, angle(0, 0, 1, -1), 3);
			Assert.Equal(180f, angle(0, 0, -1, 0), 3);
			Assert.True(float.IsNaN(angle(2, 2, 2, 2)));
		}
	}

	[Fact]
	public void ThePoolHandsOutAndTakesBackByName()
	{
		Race();
		// A handed-out object is inactive, has no parent and keeps its plain name; returning it
		// parents it to the pool and parks it at (1000, 1000, 1000).
		GameObject first = ObjectPool.self.getObject("AI_2");
		Assert.Equal("AI_2", first.name);
		Assert.False(first.activeSelf);
		Assert.Null(first.transform.parent);
		ObjectPool.self.addObject(first);
		Assert.Equal(ObjectPool.self.transform, first.transform.parent);
		Assert.Equal(new Vector3(1000, 1000, 1000), first.transform.position);

		var handed = new System.Collections.Generic.HashSet<GameObject>();
		// Six requests in a row give six distinct objects, so an object that is out is not handed
		// out again.
		for (int i = 0; i < 6; i++) handed.Add(ObjectPool.self.getObject("Road_3_2"));
		Assert.Equal(6, handed.Count);
		foreach (GameObject g in handed) Assert.Equal("Road_3_2", g.name);
	}
}

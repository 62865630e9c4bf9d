using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the levels as the example builds them, each test on its own PlayerPrefs file, with what a
/// run leaves in static fields cleared as a new start of the program would have it.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".txt");
		UnityEngine.Random.seed = 1;
		Input.touches.Clear();
		Input.acceleration = Vector3.zero;
		Input.SetAxis("Horizontal", 0);
		Application.platform = RuntimePlatform.WindowsPlayer;
		Player.isAcc = Player.nowTouch = Player.oldTouch = false;
		Player.PlayerSelected = Player.PlayerDressSelected = 1;
		Player_PP.Item_citie = false;
		TipsUI.getLifeTimes = 0;
		A_GameMessage.Voice = true;
		ForgetSaved();
		Levels.Register();
	}

	/// <summary>Clears what A_GameMessage loaded, so that only the file can bring it back.</summary>
	protected static void ForgetSaved()
	{
		A_GameMessage.Message_Coin = 0;
		A_GameMessage.Item_1_IsUnLocked = A_GameMessage.Item_2_IsUnLocked = false;
		A_GameMessage.GetUp = new int[4];
		A_GameMessage.Items_Times = new int[2];
		A_GameMessage.ScoreList = new int[5];
	}

	protected static void Saved(string lines) { File.WriteAllText(PlayerPrefs.path, lines.Replace(' ', '\n')); }

	protected static string SavedFile() { return File.ReadAllText(PlayerPrefs.path); }

	protected static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

	/// <summary>Loads the race and runs it to State_Normal; with noTraffic, no riders or cars come.</summary>
	protected static void Race(bool noTraffic = true)
	{
		Engine.LoadLevel(1);
		if (noTraffic)
		{
			Frames(1);
			AiManager.self.motoAiCounts = AiManager.self.CarAiCounts = 0;
			foreach (string tag in new[] { "AI", "AI_Car" })
				foreach (GameObject g in GameObject.FindGameObjectsWithTag(tag)) ObjectPool.self.addObject(g);
		}
		for (int i = 0; i < 200 && Player.gameState != Constant.State_Normal; i++) Frames(1);
	}

	protected static void Click(string name, string method) { GameObject.Find(name).SendMessage(method); }

	protected static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	protected static T[] Active<T>() where T : Component { return new System.Collections.Generic.List<T>(Engine.Active<T>()).ToArray(); }

	protected static Vector3 Bike { get { return Player.player_car.transform.position; } }

	/// <summary>A vehicle from the pool, put on the road at the bike's height, dz ahead of it.</summary>
	protected static GameObject Vehicle(string name, float x, float dz)
	{
		GameObject g = ObjectPool.self.getObject(name);
		g.transform.parent = null;
		g.transform.position = new Vector3(x, Bike.y, Bike.z + dz);
		g.SetActiveRecursively(true);
		return g;
	}

	/// <summary>Puts an item where the bike is; the trigger follows on the next frame.</summary>
	protected static void Touch(GameObject item)
	{
		item.transform.position = Bike;
		item.SetActiveRecursively(true);
	}
}

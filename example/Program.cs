// The host's part: loads level 0 and plays the game from commands on standard input, one a line.
// The first argument is the PlayerPrefs file (PlayerPrefs.txt in the current folder by default);
// a second, if given, seeds Random so that a run can be repeated.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// PlayerPrefs reloads its file whenever path differs from the last path it loaded, so
		// setting path before the level wakes makes A_GameMessage.Awake read this file.
		PlayerPrefs.path = args.Length > 0 ? args[0] : "PlayerPrefs.txt";
		// Set before the level is built, so every Random.Range call in the run, Awake included,
		// draws from the seeded source.
		if (args.Length > 1) UnityEngine.Random.seed = int.Parse(args[1]);
		Levels.Register();
		// Levels.Register must come first, because LoadLevel looks the builder up by its number.
		Engine.LoadLevel(0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Only spaces separate words; a blank line is skipped without an echo.
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			// Only a missing argument (IndexOutOfRangeException on w[1] or w[2]) or an unparsable
			// number is reported, and the loop goes on; any other exception ends the program.
			try { Run(w); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("? " + e.Message); }
		}
	}

	/// <summary>
	/// Invariant culture, so 0.5 parses the same way in every locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "frames":
				for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame();
				break;
			case "key":
				// Any word other than down releases the key. Engine.Frame clears both edge sets at
				// the end of each frame, so a press is seen only during the next frame.
				if (w[2] == "down") Input.PressKey(w[1]);
				else Input.ReleaseKey(w[1]);
				break;
			case "axis":
				Input.SetAxis(w[1], Number(w[2]));
				break;
			case "touch":
				Input.touches.Clear();
				// At most one touch: the list is emptied, then one point is added unless the word
				// is off.
				if (w[1] != "off") Input.touches.Add(new Vector2(Number(w[1]), Number(w[2])));
				break;
			case "tilt":
				Input.acceleration = new Vector3(0, Number(w[1]), 0);
				break;
			case "platform":
				Application.platform = w[1] == "android" ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer;
				break;
			case "click":
				GameObject target = GameObject.Find(w[1]);
				if (target == null) Console.WriteLine("? no active object " + w[1]);
				else target.SendMessage(w[2]);
				break;
			case "show":
				Console.Write(Show());
				break;
			default:
				Console.WriteLine("? frames N | key K down|up | axis Horizontal V | touch X Y | touch off | tilt Y | platform android | click OBJECT METHOD | show");
				break;
		}
	}

	/// <summary>What the screen would show, and the state behind it.</summary>
	public static string Show()
	{
		var labels = new List<string>();
		var sounds = new List<string>();
		// Keyed by world z, so the pieces print in ascending z; two pieces at the same z keep only
		// the last one written.
		var road = new SortedList<float, string>();
		foreach (GameObject g in Engine.scene)
		{
			if (!g.activeInHierarchy) continue;
			UILabel label = g.GetComponent<UILabel>();
			// This needs a parent; every label Levels builds has one.
			if (label != null) labels.Add(g.transform.parent.name + "." + g.name + "=" + label.text);
			AudioSource source = g.GetComponent<AudioSource>();
			if (source != null && source.isPlaying) sounds.Add(g.name);
			SmoothMove piece = g.GetComponent<SmoothMove>();
			if (piece != null) road[g.transform.position.z] = g.name + "@" + g.transform.position.z;
		}
		string text = "level " + Application.loadedLevel + "\n";
		if (Application.loadedLevel == 1)
		{
			string state = Player.gameState.ToString();
			foreach (var f in typeof(Constant).GetFields())
				if (f.Name.StartsWith("State_") && (int)f.GetValue(null) == Player.gameState) state = f.Name;
			text += "state " + state + "\n"
				+ string.Format("Life {0}  dis {1}  score {2}  coin {3}  des {4}  armKind {5}  surplusTimes {6}\n",
					Player.Life, Player.dis, Player.score, Player.coin, Player.des, Player.armKind, Player.self.surplusTimes)
				+ "bike " + Player.player_car.transform.position + "\n"
				+ "road " + string.Join(" ", road.Values) + "\n"
				+ string.Format("riders {0}  cars {1}  police {2}\n", GameObject.FindGameObjectsWithTag("AI").Length,
					GameObject.FindGameObjectsWithTag("AI_Car").Length, GameObject.FindGameObjectsWithTag("Police").Length);
		}
		return text + "labels " + string.Join("  ", labels) + "\nsounds " + string.Join(" ", sounds) + "\n";
	}
}

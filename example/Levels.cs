// The host's part: the game's two levels built in code, as Unity would load them from its scenes.
// Art is absent: renderers stay blank, clips have only a length.
using UnityEngine;

/// <summary>
/// Each builder only creates objects and sets fields; Engine.LoadLevel runs it with waking held
/// off, then sends Awake and OnEnable to the active behaviours in creation order, so an object made
/// inactive here gets no Awake until it is activated.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Road boxes go on this layer, and the mask 1 &lt;&lt; 8 = 256 built from it is the
	/// visibleLayer of every ray user in the race.
	/// </summary>
	public const int RoadLayer = 8;

	/// <summary>Registers both levels for Application.LoadLevel.</summary>
	public static void Register()
	{
		// These are the numbers the loads use: Program and GameUI.GameOver load 0.
		Engine.AddLevel(0, Menu);
		Engine.AddLevel(1, Race);
	}

	/// <summary>
	/// Position is local, so with a parent x, y and z are offsets from it: Obj("fRay", m, 0, 0, 2)
	/// sits 2 ahead of moto m. With a null parent the object is a root.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Returns the component, not the new child, which is named name and placed at the parent's
	/// origin.
	/// </summary>
	static T Child<T>(string name, Transform parent) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// centerY lifts the box: Box(playerObj, 2, 2, 4, 1, true) spans y 0 to 2, so it rests on the
	/// object's origin instead of straddling it.
	/// </summary>
	static BoxCollider Box(GameObject g, float w, float h, float d, float centerY = 0, bool trigger = false)
	{
		var box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, d);
		box.center = new Vector3(0, centerY, 0);
		box.isTrigger = trigger;
		return box;
	}

	static Transform[] Points(GameObject[] motos, string name)
	{
		return System.Array.ConvertAll(Children(motos, name), g => g.transform);
	}

	/// <summary>
	/// The result lines up with motos: element i is the child of Moto_(i+1), so Player's per-moto
	/// arrays share one index.
	/// </summary>
	static GameObject[] Children(GameObject[] motos, string name)
	{
		var children = new GameObject[motos.Length];
		for (int i = 0; i < motos.Length; i++) children[i] = motos[i].transform.FindChild(name).gameObject;
		return children;
	}

	static void Message()
	{
		var msg = Obj("A_GameMessage").AddComponent<A_GameMessage>();
		// GameMainUI.OnWDClick grants invincibility when wudi_energy / 7 >= 3 in integer division,
		// that is from energy 21 up.
		msg.Energy_wudi = 3;
		msg.price_Item = new[] { 300, 500, 100, 150 };
		msg.price_Up_1 = new[] { 100, 200, 300, 400, 500 };
		msg.price_Up_2 = new[] { 100, 200, 300, 400, 500 };
		msg.price_Up_3 = new[] { 100, 200, 300, 400, 500 };
		msg.price_Up_4 = new[] { 200, 400, 800, 1600 };
	}

	static SoundsManager Sounds()
	{
		var sounds = Obj("SoundsManager").AddComponent<SoundsManager>();
		Transform t = sounds.transform;
		// Each public AudioSource field of SoundsManager gets a child object of the same name, so
		// a new field of that type is filled here without a change to this file.
		foreach (System.Reflection.FieldInfo f in typeof(SoundsManager).GetFields())
			if (f.FieldType == typeof(AudioSource)) f.SetValue(sounds, Child<AudioSource>(f.Name, t));
		return sounds;
	}

	/// <summary>Level 0: the shop and the best scores; the menu music plays.</summary>
	public static void Menu()
	{
		Message();
		// Engine.Wake plays a source that has playOnAwake set if its object is active when the
		// level wakes.
		Sounds().main.playOnAwake = true;

		var shop = Obj("Shop").AddComponent<ShopUI>();
		Transform s = shop.transform;
		foreach (System.Reflection.FieldInfo f in typeof(ShopUI).GetFields())
			if (f.FieldType == typeof(UILabel)) f.SetValue(shop, Child<UILabel>(f.Name, s));
		shop.lock1 = Obj("lock1", s);
		shop.lock2 = Obj("lock2", s);
		string[] words = { "CZ", "FTHJ", "DJ", "HJP", "CT", "WD", "X2", "MAN" };
		shop.word = new GameObject[words.Length];
		// shop.word follows the order of words, so reordering the array changes which object each
		// index of ShopUI finds.
		for (int i = 0; i < words.Length; i++) shop.word[i] = Obj("word_" + words[i], s);

		var top = Obj("Top").AddComponent<TopUi>();
		top.top_Label = new UILabel[5];
		for (int i = 0; i < 5; i++) top.top_Label[i] = Child<UILabel>("top_" + (i + 1), top.transform);
	}

	/// <summary>Level 1: the race.</summary>
	public static void Race()
	{
		Message();
		Sounds();
		LayerMask road = 1 << RoadLayer;

		var playerObj = Obj("Player", null, 0, 60.4f, 0);
		playerObj.tag = "Player";
		// Engine reports an overlap only when one box of the pair is a trigger. The road, item and
		// rider boxes are not triggers, so their overlaps with the player reach OnTriggerEnter
		// only through this box.
		Box(playerObj, 2, 2, 4, 1, true);
		var player = playerObj.AddComponent<Player>();
		var pp = playerObj.AddComponent<Player_PP>();
		var ani = playerObj.AddComponent<PlayerAniManager>();
		var drive = playerObj.AddComponent<demoController>();
		Transform p = playerObj.transform;

		var motos = new GameObject[4];
		string[] parts = { "GZ", "HJP", "FTHJ", "CZ", "DJ", "TaoZhuang_4", "TaoZhuang_5", "Tou_1", "Tou_2", "Tou_3", "Tou_4" };
		string[] clips = { "normal", "GZ", "GZA", "HJP", "HJPA", "FTHJ", "FTHJA", "CZ", "CZA", "DJ", "DJA" };
		for (int i = 0; i < 4; i++)
		{
			motos[i] = Obj("Moto_" + (i + 1), p);
			Transform m = motos[i].transform;
			var anim = motos[i].AddComponent<Animation>();
			foreach (string clip in clips) anim.AddClip(clip, clip == "normal" ? 1f : 0.5f);
			foreach (string part in parts) Obj(part, m);
			Child<Renderer>("TaoZhuang_0", m);
			Obj("fRay", m, 0, 0, 2);
			Obj("bRay", m, 0, 0, -2);
			Obj("bottomRay", m);
			Obj("Before_Wheel", m, 0, 0.3f, 1.5f);
			Obj("Back_Wheel", m, 0, 0.3f, -1.5f);
			// Every moto starts inactive along with its parts, so none is woken or animated until
			// it is activated.
			motos[i].SetActiveRecursively(false);
		}
		player.Moto = motos;
		player.Arms_GZ = Children(motos, "GZ");
		player.Arms_HJP = Children(motos, "HJP");
		player.Arms_FTHJ = Children(motos, "FTHJ");
		player.Arms_CZ = Children(motos, "CZ");
		player.Arms_DJ = Children(motos, "DJ");
		// Indexed by arm - 1: GameMainUI's DJ button sets arm 5, which gives Attack_Times[4] = 2
		// uses. Its HJP button sets arm 2, which gives 4.
		player.Attack_Times = new[] { 3, 4, 5, 6, 2 };
		player.TaoZhuang_0 = Children(motos, "TaoZhuang_0");
		player.TaoZhuang_4 = Children(motos, "TaoZhuang_4");
		player.TaoZhuang_5 = Children(motos, "TaoZhuang_5");
		player.Tou_1 = Children(motos, "Tou_1");
		player.Tou_2 = Children(motos, "Tou_2");
		player.Tou_3 = Children(motos, "Tou_3");
		player.Tou_4 = Children(motos, "Tou_4");
		player.TaoZhuang_1 = new Material { name = "TaoZhuang_1" };
		player.TaoZhuang_2 = new Material { name = "TaoZhuang_2" };
		player.TaoZhuang_3 = new Material { name = "TaoZhuang_3" };
		player.Invincible_obj = Obj("Invincible", p);
		player.Invincible_time = 5;
		player.X2_time = 10;
		player.Cuts = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			var cut = Obj("Cut_" + (i + 1));
			Child<Rigidbody>("moto", cut.transform);
			Child<Rigidbody>("renwu", cut.transform);
			// Prefab takes the whole tree out of the scene, so the cut and its two rigidbodies
			// exist only as copies made by Instantiate.
			player.Cuts[i] = Engine.Prefab(cut);
		}

		pp._xingxing = Engine.Prefab(Obj("xingxing"));
		pp.time_citie = 8;
		pp.dis_citie = 60;

		ani.Attacks_dis = new[] { 50f, 60f, 50f, 40f, 70f };
		ani.Attacks_dis_x = new[] { 3f, 4f, 3f, 3f, 5f };
		ani.aim_Img = Child<Renderer>("Aim", p).gameObject;
		ani.aim_Img.renderer.enabled = false;
		ani.jiafen = Obj("jiafen").AddComponent<ParticleSystem>();

		drive.bottomRayPoint = Points(motos, "bottomRay");
		drive.fRayPoint = Points(motos, "fRay");
		drive.bRayPoint = Points(motos, "bRay");
		drive.Before_Wheel = Points(motos, "Before_Wheel");
		drive.Back_Wheel = Points(motos, "Back_Wheel");
		drive.Angel = 20;
		drive.Angel_Y = 10;
		drive.qiPao = Obj("qiPao");
		drive.qiPao.SetActive(false);
		drive.Sky_1 = new Material { name = "Sky_1" };
		drive.Sky_2 = new Material { name = "Sky_2" };
		drive.visibleLayer = road;

		Child<Renderer>("Acc", p).gameObject.AddComponent<Acc>();

		var follow = Obj("Main Camera").AddComponent<CameraFollow>();
		follow.gameObject.AddComponent<Camera>();
		follow.target = p;
		// Copies the value maxCameraDis holds at this moment; later changes to maxCameraDis do not
		// carry over.
		follow.normalCameraDis = follow.maxCameraDis;
		var smooth = Obj("Camera2").AddComponent<CameraSmoothFollow>();
		smooth.gameObject.AddComponent<Camera>();
		smooth.target = p;

		// Road pieces 700 long: Start and End 350 behind and ahead of the root, the surface at the root's height.
		var pool = Obj("ObjectPool").AddComponent<ObjectPool>();
		var roadRoot = Obj("Road");
		var templates = new GameObject[10];
		// Groups of 1, 3, 3 and 3 pieces, 10 in all; n counts across the groups, so c = 2, k = 1
		// gives n = 5 and the name Road_3_2.
		GameObject[][] prefabs = { new GameObject[1], new GameObject[3], new GameObject[3], new GameObject[3] };
		for (int c = 0, n = 0; c < 4; c++)
			for (int k = 0; k < prefabs[c].Length; k++, n++)
			{
				string name = "Road_" + (c + 1) + "_" + (k + 1);
				// Each name is built twice: a template kept in the scene under Road for
				// RoadManager, and a prefab outside the scene for ObjectPool.
				templates[n] = RoadPiece(name, roadRoot.transform);
				prefabs[c][k] = Engine.Prefab(RoadPiece(name, null));
			}
		pool.prefabsRoad_1 = prefabs[0];
		pool.prefabsRoad_2 = prefabs[1];
		pool.prefabsRoad_3 = prefabs[2];
		pool.prefabsRoad_4 = prefabs[3];

		GameObject[] riders = { Rider("AI_1", road), Rider("AI_2", road), Rider("AI_3", road) };
		GameObject[] cars = { Car("AI_11", "AI_Car", road), Car("AI_12", "AI_Car", road), Car("Police", "Police", road) };
		// Only the third car, tagged Police, gets isPolice and a Police_PP on the Enemy_PZH child
		// that Car created.
		cars[2].GetComponent<Ai_CarController>().isPolice = true;
		cars[2].transform.FindChild("Enemy_PZH").gameObject.AddComponent<Police_PP>();
		pool.prefabs_AI = new[] { riders[0], riders[1], riders[2], cars[0], cars[1], cars[2] };

		var roads = Obj("RoadManager").AddComponent<RoadManager>();
		roads.ROAD_SINGLE_NUM = 4;
		roads.ROAD_NUM = new[] { 4, 3, 3, 3 };
		roads._Road = templates;
		roads.roadNames = new string[templates.Length];

		var ai = Obj("AiManager").AddComponent<AiManager>();
		ai.AI = riders;
		ai.AI_Car = cars;
		ai.motoAiCounts = 2;
		ai.CarAiCounts = 1;
		ai.dis = 150;
		ai.disAwake = 100;
		ai.AIS = Obj("AIS");

		var items = Obj("ItemManager").AddComponent<ItemManager>();
		items.Items = new GameObject[5];
		for (int i = 0; i < 5; i++) items.Items[i] = Item("Item_0" + (i + 1), null, road);
		items.citie = Item("CiTie", null, road);
		items.X2 = Item("x2", null, road);
		items.coins1 = CoinRow("Coins_1", 150, road);
		items.coins2 = CoinRow("Coins_2", 300, road);
		items.coins_dis = 200;
		items.Update_itemsDis = 8;
		items.Update_ciTie = 12;
		items.Update_X2 = 15;

		var main = Obj("GameMainUI").AddComponent<GameMainUI>();
		main.life = Child<UILabel>("life", main.transform);
		main.lame = Obj("lame", main.transform);
		main.lame.SetActive(false);

		var ui = Obj("GameUI").AddComponent<GameUI>();
		var tips = Child<TipsUI>("Tips", ui.transform);
		tips.price = Child<UILabel>("price", tips.transform);
		tips.timeLeft = Child<UISprite>("timeLeft", tips.transform);
		ui.tipPanel = tips.gameObject;
		ui.tipPanel.SetActiveRecursively(false);
	}

	static GameObject RoadPiece(string name, Transform parent)
	{
		var piece = Obj(name, parent);
		piece.AddComponent<SmoothMove>();
		// The box is 1 high and centred 0.5 below the piece, so its top is level with the piece.
		// Being 700 long, it runs from z -350 to 350, where Start and End sit.
		var box = Obj("box", piece.transform, -4.87f, -0.5f, 0);
		box.tag = "Road";
		box.layer = RoadLayer;
		Box(box, 40, 1, 700);
		Obj("Start", piece.transform, 0, 0, -350);
		Obj("End", piece.transform, 0, 0, 350);
		return piece;
	}

	static GameObject Rider(string name, LayerMask road)
	{
		var rider = Obj(name);
		rider.tag = "AI";
		Box(rider, 2, 2, 3, 1);
		var ai = rider.AddComponent<AiController>();
		ai.speed = 0.5f;
		ai.dir = 1;
		ai.visibleLayer = road;
		// The front and back ray points sit at ±1.5, the two ends of the rider's 3-long box.
		ai.fRayPoint = Obj("fRay", rider.transform, 0, 0, 1.5f).transform;
		ai.bRayPoint = Obj("bRay", rider.transform, 0, 0, -1.5f).transform;
		ai.bottomRayPoint = Obj("bottomRay", rider.transform).transform;
		ai.Before_Wheel = Obj("Before_Wheel", rider.transform).transform;
		ai.Back_Wheel = Obj("Back_Wheel", rider.transform).transform;
		return Engine.Prefab(rider);
	}

	static GameObject Car(string name, string tag, LayerMask road)
	{
		var car = Obj(name);
		car.tag = tag;
		var ai = car.AddComponent<Ai_CarController>();
		ai.speed = tag == "Police" ? 0.5f : 0.6f;
		ai.dir = 1;
		ai.visibleLayer = road;
		ai.fRayPoint = Obj("fRay", car.transform, 0, 0, 2.5f).transform;
		ai.bRayPoint = Obj("bRay", car.transform, 0, 0, -2.5f).transform;
		ai.bottomRayPoint = Obj("bottomRay", car.transform).transform;
		ai.Before_Wheel_1 = Obj("Before_Wheel_1", car.transform).transform;
		ai.Before_Wheel_2 = Obj("Before_Wheel_2", car.transform).transform;
		ai.Back_Wheel_1 = Obj("Back_Wheel_1", car.transform).transform;
		ai.Back_Wheel_2 = Obj("Back_Wheel_2", car.transform).transform;
		// The car itself has no collider. Overlaps reach only the behaviours on this child, such
		// as Police_PP on the police car, and not Ai_CarController on the parent.
		Box(Obj("Enemy_PZH", car.transform), 3, 2, 5, 1, true);
		return Engine.Prefab(car);
	}

	// An item or a coin: it sits 1 above the road under it.
	static GameObject Item(string name, Transform parent, LayerMask road)
	{
		var item = Obj(name, parent);
		Box(item, 2, 2, 2);
		var control = item.AddComponent<ItemController>();
		control.bottomRayPoint = Obj("bottom", item.transform).transform;
		control.offset = 1;
		control.visibleLayer = road;
		// Left inactive, so an item gets no Awake until something activates it.
		item.SetActive(false);
		return item;
	}

	static GameObject CoinRow(string name, float z, LayerMask road)
	{
		var row = Obj(name, null, 0, 0, z);
		for (int i = 0; i < 6; i++)
		{
			GameObject coin = Item("Coin_" + i, row.transform, road);
			// Coins sit 20 apart at local z 0 to 100, so the row at z 150 covers world z 150 to
			// 250.
			coin.transform.localPosition = new Vector3(0, 0, 20 * i);
			coin.tag = "coin";
			coin.AddComponent<CoinMove>();
		}
		// Both the row and each coin start inactive, so activating the row alone leaves its coins
		// hidden.
		row.SetActive(false);
		return row;
	}
}

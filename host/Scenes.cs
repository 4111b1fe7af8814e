// The engine's part of the game: builds the scenes "Menu", "Level" and "Game" that the scripts
// load, as Unity would deserialize them, with blank placeholder materials, textures and sprites.
using System;
using System.Linq;
using System.Reflection;
using MSplash;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static readonly string[] CarNames = { "Car1", "Car2", "Car3", "MonsterCar1", "MonsterCar2", "MonsterCar3" };
	public const int Levels = 22;
	public const float RoadWidth = 16, FirstLoftLength = 60, EndlessLength = 80, ShortLength = 60, LongLength = 100, CircleLength = 40;

	// Assets shared by every scene, as a project's materials and textures are.
	static readonly Texture[][] paint = Textures ("Paint"), rims = Textures ("Rim");
	static readonly Material[] carMaterials = CarNames.Select (n => new Material (n + "Body")).ToArray ();
	static readonly Material[] rimMaterials = CarNames.Select (n => new Material (n + "Rim")).ToArray ();

	static Texture[][] Textures (string kind)
	{
		return CarNames.Select (car => Enumerable.Range (1, 4).Select (i => new Texture { name = car + kind + i }).ToArray ()).ToArray ();
	}

	public static void Register ()
	{
		Engine.Register ("Menu", Menu);
		Engine.Register ("Level", LevelMap);
		Engine.Register ("Game", Game);
	}

	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
	{
		var g = new GameObject (name);
		if (parent) g.transform.SetParent (parent, false);
		g.transform.localPosition = new Vector3 (x, y, z);
		g.tag = tag;
		g.SetActive (active);
		return g;
	}
	static GameObject UI (string name, Transform parent, bool active = true)
	{
		var g = new GameObject (name, typeof (RectTransform));
		if (parent) g.transform.SetParent (parent, false);
		g.SetActive (active);
		return g;
	}
	static Text Label (string name, Transform parent) { return UI (name, parent).AddComponent<Text> (); }
	static void Paint (GameObject g, Material m) { g.AddComponent<MeshRenderer> ().material = m; }
	static void Box (GameObject g, Vector3 center, Vector3 size, bool trigger = false)
	{
		var b = g.AddComponent<BoxCollider> ();
		b.center = center;
		b.size = size;
		b.isTrigger = trigger;
	}
	/// <summary>Fills a field as Unity's serializer would, public or [SerializeField].</summary>
	static void Set (object target, string field, object value)
	{
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (target, value);
	}
	static Material[] Materials (string kind, int count)
	{
		return Enumerable.Range (1, count).Select (i => new Material (kind + i)).ToArray ();
	}

	static void Menu ()
	{
		var sound = Make ("BGSound").AddComponent<SoundScript> ();
		foreach (string source in new[] { "music", "click", "coin", "PA", "skid" })
			Set (sound, source, Make (source, sound.transform).AddComponent<AudioSource> ());
		Make ("Add").AddComponent<myhezap> ();
		var analytics = Make ("GAv4").AddComponent<GoogleAnalyticsV4> ();

		Transform canvas = UI ("Canvas", null).transform;
		var menu = Make ("MainMenu").AddComponent<SplashScreen> ();
		menu.googlea = analytics;
		Set (menu, "MainMenuAnim", UI ("MainPanel", canvas).AddComponent<Animation> ());
		Transform upgrade = UI ("UpgradePanel", canvas).transform;
		Set (menu, "UpgradeAnim", upgrade.gameObject.AddComponent<Animation> ());
		Set (menu, "PimpMycarAnim", UI ("PimpMyCarPanel", canvas).AddComponent<Animation> ());
		Set (menu, "leaderBoardText", Label ("LeaderBoardText", canvas));
		Set (menu, "SoundImage", UI ("SoundImage", canvas).AddComponent<Image> ());
		Set (menu, "soundOn", new Sprite { name = "SoundOn" });
		Set (menu, "soundOff", new Sprite { name = "SoundOff" });
		Set (menu, "completelevelalert", UI ("CompleteLevelAlert", canvas, false));

		var back = UI ("CarBack", upgrade);
		Set (menu, "carBackImage", back.transform);
		Set (menu, "carTransform", Enumerable.Range (0, 6).Select (i => {
			var slot = Make ("CarSlot" + (i + 1), back.transform, i * 1100);
			Paint (Make ("Body" + (i + 1), slot.transform), carMaterials [i]);
			Paint (Make ("Rims" + (i + 1), slot.transform), rimMaterials [i]);
			return slot.transform;
		}).ToArray ());
		Set (menu, "carSlideValue", 1100f);
		Set (menu, "slideSpeed", 0.1f);
		Set (menu, "LeftRightBT", new[] { UI ("LeftArrow", upgrade).AddComponent<Button> (), UI ("RightArrow", upgrade).AddComponent<Button> () });
		Set (menu, "CarMaterial", carMaterials);
		Set (menu, "CarRimMat", rimMaterials);
		string[] textureFields = { "car1", "car2", "car3", "Monstercar1", "Monstercar2", "Monstercar3" };
		for (int i = 0; i < 6; i++) {
			Set (menu, textureFields [i] + "texture", paint [i]);
			Set (menu, textureFields [i] + "Rimtexture", rims [i]);
		}
		Set (menu, "ColorSlider", Enumerable.Range (1, 6).Select (i => UI ("ColorSlider" + i, upgrade, false)).ToArray ());
		Set (menu, "RimSlider", Enumerable.Range (1, 6).Select (i => UI ("RimSlider" + i, upgrade, false)).ToArray ());
		Set (menu, "CarColorLock", Enumerable.Range (1, 4).Select (i => { var g = UI ("Lock" + i, upgrade); g.tag = "Lock"; return g; }).ToArray ());
		Set (menu, "CarColorSelected", Enumerable.Range (1, 4).Select (i => { var g = UI ("Selected" + i, upgrade); g.tag = "Selected"; return g; }).ToArray ());
		Set (menu, "ColorPickerImage", UI ("ColorPicker", upgrade).AddComponent<Image> ());
		Set (menu, "WheelRimImage", UI ("WheelRimPicker", upgrade).AddComponent<Image> ());
		foreach (string alert in new[] { "InAppAlert", "NotEnoughAlert", "FirstUnlockAlert", "FirstUnlockColorAlert", "FirstUnlockRimAlert" })
			Set (menu, alert, UI (alert, canvas, false));
		Text coins = Label ("CoinText", canvas);
		Set (menu, "MainCoinText", coins);
		Set (menu, "CarLockImage", UI ("CarLock", upgrade));
		GameObject buy = UI ("CarBuy", upgrade);
		Set (menu, "CarBuyImage", buy);
		Set (menu, "CarBuyText", Label ("CarPrice", buy.transform));
		for (int car = 2; car <= 6; car++) Set (menu, "Car" + car + "Price", (car - 1) * 1000);
		Set (menu, "ColorPrice", new[] { 100, 200, 300 });
		Set (menu, "RimPrice", new[] { 150, 250, 350 });

		GameObject fbPanel = UI ("FacebookPanel", canvas);
		Set (menu, "FacebookPanel", fbPanel);
		var facebook = Make ("Facebook").AddComponent<Facebookmanager> ();
		facebook.FBPanel = fbPanel;
		facebook.MainCoinText1 = new[] { coins, Label ("FacebookCoinText", fbPanel.transform) };
	}

	static void LevelMap ()
	{
		Transform canvas = UI ("Canvas", null).transform;
		var map = UI ("Map", canvas).AddComponent<Image> ();
		map.rectTransform.anchoredPosition = new Vector2 (0, 1300);
		var select = Make ("LevelSelect").AddComponent<SelectLevel> ();
		select.DragImage = map;
		select.speedLevel = 100;
		select.reachDestination = 3;
		select.pathName = "path";
		select.AllLevel = new Transform[Levels];
		select.lockImageG = new GameObject[Levels];
		for (int i = 0; i < Levels; i++) {
			Transform point = Make ("Level" + (i + 1), map.transform, MapX (i), i * 100).transform;
			select.AllLevel [i] = point;
			select.lockImageG [i] = UI ("Lock" + (i + 1), point);
			// The path runs from this level's point to the next one's.
			int next = Math.Min (i + 1, Levels - 1);
			for (int w = 0; w <= 2; w++) {
				var path = Make ("path", point);
				path.transform.position = point.position + new Vector3 ((MapX (next) - MapX (i)) * w / 2, (next - i) * 50 * w, 0);
			}
		}
		var car = Make ("LevelCar", map.transform);
		select.Levelcar = car.transform;
		select.CarMaterial = carMaterials;
		select.VisibleCar = Enumerable.Range (0, 6).Select (i => {
			var model = Make (CarNames [i], car.transform, active: false);
			Paint (model, carMaterials [i]);
			return model;
		}).ToArray ();
		for (int i = 0; i < 6; i++) Set (select, "Car" + (i + 1) + "Texture", paint [i]);
		select.AlertPanel = UI ("AlertPanel", canvas, false);
		select.loadingpanel = UI ("LoadingPanel", canvas);
	}
	static float MapX (int level) { return level % 2 == 0 ? -150 : 150; }

	/// <summary>A road: a root holding the tagged box with Loft, its end and start markers. A
	/// turning road bends in four straight boxes, the first tagged, so that a car can follow it.</summary>
	static GameObject Road (string name, float length, float turn, string tag, Material material)
	{
		var root = Make (name);
		int segments = turn == 0 ? 1 : 4;
		Vector3 at = Vector3.zero;
		for (int i = 0; i < segments; i++) {
			var road = Make (i == 0 ? tag : "Bend" + i, root.transform, at.x, at.y, at.z, i == 0 ? tag : "Untagged");
			road.transform.localRotation = Quaternion.Euler (0, turn * (i + 0.5f) / segments, 0);
			Box (road, new Vector3 (0, -0.5f, length / segments / 2), new Vector3 (RoadWidth, 1, length / segments + 1));
			if (i == 0) {
				Paint (road, material);
				road.AddComponent<Loft> ();
			}
			at += road.transform.localRotation * Vector3.forward * (length / segments);
		}
		var end = Make ("EndPoint", root.transform, at.x, at.y, at.z);
		end.transform.localRotation = Quaternion.Euler (0, turn, 0);
		Paint (end, material);
		Paint (Make ("StartPointRenderOnly", root.transform), material);
		return root;
	}
	static GameObject Coin (string name, Transform parent, float z, string tag, Material material)
	{
		var coin = Make (name, parent, 0, 1, z, tag);
		Box (coin, Vector3.zero, new Vector3 (2, 2, 2), true);
		Paint (coin, material);
		return coin;
	}
	/// <summary>Level n's pieces, each a short or a long straight, then the circle with the finish.</summary>
	public static int[] LevelPieces (int level)
	{
		return Enumerable.Range (0, 2 + (level + 1) / 2).Select (i => (i + level) % 3 == 0 ? 1 : 0).Concat (new[] { 2 }).ToArray ();
	}

	public static void Game ()
	{
		Material[] roadMats = Materials ("Road", Levels), skyMats = Materials ("Sky", Levels), coinMats = Materials ("CoinColor", Levels);
		Road ("FirstLoft", FirstLoftLength, 0, "road", roadMats [0]);

		GameObject[] endless = new[] { 0f, -20f, 20f }.Select (turn => {
			var road = Road (turn == 0 ? "RoadStraight" : turn < 0 ? "RoadLeft" : "RoadRight", EndlessLength, turn, "road", roadMats [0]);
			var coins = Make ("Coins", road.transform);
			Transform[] segments = road.GetComponentsInChildren<BoxCollider> ().Select (b => b.transform).ToArray ();
			for (int i = 1; i <= 3; i++) {
				// Over the road: the middle of a bend's segment, or a quarter of the way along.
				Transform under = segments [segments.Length == 1 ? 0 : i];
				var coin = Coin ("Amethyst", Make ("Mesh", Make ("Amethyst" + i, coins.transform).transform).transform, 0, "coinend", coinMats [0]);
				coin.transform.position = under.position + under.rotation * new Vector3 (0, 1, segments.Length == 1 ? EndlessLength * i / 4 : EndlessLength / 8);
			}
			return Engine.Prefab (road);
		}).ToArray ();

		var shortPiece = Engine.Prefab (Road ("LevelShort", ShortLength, 0, "level", roadMats [0]));
		var longPiece = Engine.Prefab (Road ("LevelLong", LongLength, 0, "level", roadMats [0]));
		var circle = Road ("LevelCircle", CircleLength, 0, "level", roadMats [0]);
		circle.tag = "circle";
		Box (Make ("Finish", circle.transform, 0, 0, CircleLength - 10, "finish"), Vector3.zero, new Vector3 (RoadWidth, 10, 2), true);
		Engine.Prefab (circle);
		GameObject[] pieces = { shortPiece, longPiece, circle };

		var gem = Make ("Gem", tag: "GemObj");
		gem.AddComponent<Gem> ();
		Box (gem, Vector3.zero, new Vector3 (20, 20, 4));
		Paint (Make ("GemMesh", gem.transform), roadMats [0]);
		Engine.Prefab (gem);

		Transform canvas = UI ("Canvas", null).transform;
		var ui = canvas.gameObject.AddComponent<UIManager> ();
		ui.perLevelComp = Label ("Progress", canvas);
		ui.scoreText = Label ("Score", canvas);
		ui.coinText = Label ("RunCoins", canvas);
		ui.handPanel = UI ("HandPanel", canvas);
		ui.gameOverPanel = UI ("GameOverPanel", canvas, false);
		ui.levelCompletePanel = UI ("LevelCompletePanel", canvas, false);
		var wrongWay = UI ("WrongWay", canvas).AddComponent<Image> ();
		wrongWay.enabled = false;

		var level = Make ("Level").AddComponent<Level> ();
		level.uimanagerObject = ui;
		level.colorChangerGem = gem;
		level.loftPrefabOptions = endless;
		level.AllPrefabinfinite = endless.Select (r => r.transform.FindChild ("road").gameObject).ToArray ();
		level.Allcoin = endless.Select (r => r.transform.FindChild ("Coins").gameObject).ToArray ();
		level.AllPrefab = pieces.Select (r => r.transform.FindChild ("level").gameObject).ToArray ();
		level.levelmat = roadMats;
		level.skyboxmat = skyMats;
		level.Coinmat = coinMats;
		level.coinlevelprefab = new GameObject[Levels];
		for (int n = 1; n <= Levels; n++) {
			int[] kinds = LevelPieces (n);
			Set (level, "levelcount" + n, kinds.Select (k => pieces [k]).ToArray ());
			// Two coins over each straight piece, counted from the end of the first road.
			var coins = Make ("LevelCoins" + n);
			float start = FirstLoftLength;
			foreach (int k in kinds.Where (k => k < 2)) {
				float length = k == 0 ? ShortLength : LongLength;
				Coin ("Coin", coins.transform, start + length / 3, "coin", coinMats [0]);
				Coin ("Coin", coins.transform, start + length * 2 / 3, "coin", coinMats [0]);
				start += length;
			}
			level.coinlevelprefab [n - 1] = Engine.Prefab (coins);
		}

		var camera = Make ("Main Camera", null, 0, 5, -5);
		var cam = camera.AddComponent<CarCam> ();
		camera.AddComponent<Camera> ();
		cam.Selectedcar = new GameObject[6];
		cam.CamFollowPoint = new Transform[6];
		for (int i = 0; i < 6; i++) {
			var car = Make (CarNames [i], null, 0, 1, 5, "Player", false);
			car.AddComponent<Rigidbody> ().mass = 1000;
			Box (car, Vector3.zero, new Vector3 (2, 1, 4));
			var c = car.AddComponent<Car> ();
			Transform t = car.transform;
			c.levelObject = level;
			c.carMat = carMaterials [i];
			c.rimMat = rimMaterials [i];
			c.CarColorOptionList = paint [i];
			c.CarRimOptionList = rims [i];
			c.carModel = Make ("Model", t);
			Paint (c.carModel, carMaterials [i]);
			c.wheel1 = Make ("Wheel1", t, -1, -0.3f, 1.3f);
			c.wheel2 = Make ("Wheel2", t, 1, -0.3f, 1.3f);
			c.wheel3 = Make ("Wheel3", t, -1, -0.3f, -1.3f);
			c.wheel4 = Make ("Wheel4", t, 1, -0.3f, -1.3f);
			foreach (GameObject wheel in new[] { c.wheel1, c.wheel2, c.wheel3, c.wheel4 }) Paint (wheel, rimMaterials [i]);
			c.leftwheel = Make ("FrontLeft", t, -1, -0.3f, 1.3f);
			c.rightwheel = Make ("FrontRight", t, 1, -0.3f, 1.3f);
			c.box = Make ("Box", t);
			c.leftSide = Make ("LeftSide", t, -0.9f);
			c.rightSide = Make ("RightSide", t, 0.9f);
			c.frontSide = Make ("FrontSide", t, 0, 0, 1.9f);
			c.backSide = Make ("BackSide", t, 0, 0, -1.9f);
			c.skidgas = Make ("SkidGas", t);
			c.skidgas1 = Make ("SkidGas1", t);
			c.particle1 = Make ("Effect1", t);
			c.particle2 = Make ("Effect2", t);
			c.particle3 = Make ("Effect3", t);
			c.particle4 = Make ("Effect4", t);
			c.particle5 = Make ("Effect5", t);
			c.WorngWayImage = wrongWay;
			c.camTransform = camera.transform;
			cam.Selectedcar [i] = car;
			cam.CamFollowPoint [i] = Make ("CamPoint", t, 0, 4, -10).transform;
		}

		Make ("Skidmarks").AddComponent<Skidmarks> ();
		var fps = Make ("FPS").AddComponent<FPSDisplay> ();
		fps.FPS = Label ("FPSText", canvas);
		fps.MyDirectional = Make ("Directional Light").AddComponent<Light> ();
		fps.Mycam = camera.GetComponent<Camera> ();
		fps.hideobj = new[] { Make ("Trees"), Make ("Clouds") };
	}
}

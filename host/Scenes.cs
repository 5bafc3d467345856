// The start's scenes: the build list and, for each scene, its GameObjects with the scripts and the
// fields that Unity's scene files would give them; placeholder art and clips are blank and named.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// The two boat prefabs that MakePrefabs builds, Small Boat with two helmets and Big Boat with
	/// three. Every level scene hands this same array to its GamePlayManager, so Register must run
	/// before any level is built.
	/// </summary>
	static GameObject[] boats;
	/// <summary>
	/// Holds the Enemy Path prefab, not the ship. The Transport Ship is a child of that path, and
	/// each level gets the path as its only enemy path.
	/// </summary>
	static GameObject enemyShip;

	/// <summary>
	/// Prefabs are made once, before any scene builder is registered under its build-list name.
	/// </summary>
	public static void Register() {
		MakePrefabs();
		Engine.AddScene("00_start", StartScene);
		Engine.AddScene("01_choose_island", MapScene);
		for (int level = 1; level <= 3; level++) {
			// A for loop has one loop variable for all its iterations. Without this copy, every
			// lambda would capture that variable and see its final value, 4, instead of its own
			// level of 1, 2 or 3.
			int levelNo = level;
			Engine.AddScene("02_game_" + level, () => LevelScene(levelNo));
		}
	}

	/// <summary>
	/// The parent is set before the position, so x and y are world coordinates even under a moved
	/// parent. The object is deactivated only after its transform is placed.
	/// </summary>
	static GameObject Go(string name, Transform parent = null, float x = 0f, float y = 0f, bool active = true) {
		var g = new GameObject(name);
		g.transform.SetParent(parent);
		g.transform.position = new Vector3(x, y);
		g.SetActive(active);
		return g;
	}

	/// <summary>Adds a component with its fields set by name, private [SerializeField] ones included.</summary>
	static T Add<T>(GameObject g, params object[] fields) where T : Component {
		T component = g.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2) {
			typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
		}
		return component;
	}

	static Button Button(string name, Transform parent, UnityAction onClick) {
		Button button = Go(name, parent).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>A button for each handler, named after it.</summary>
	static void Buttons(Transform parent, object target, params string[] handlers) {
		foreach (string handler in handlers) {
			Button(handler, parent, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, handler));
		}
	}

	/// <summary>A text with the script that fills it.</summary>
	static T Label<T>(string name, Transform parent, params object[] fields) where T : Component {
		// The Text is added before T, so it is already present on the object when the script is
		// attached.
		GameObject label = Go(name, parent);
		label.AddComponent<Text>();
		return Add<T>(label, fields);
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };
	static Sprite Art(string name) => new Sprite { name = name };

	static GameObject Prefab(string name, params Type[] components) {
		GameObject prefab = Go(name);
		Array.ForEach(components, type => prefab.AddComponent(type));
		return prefab;
	}

	static void MakePrefabs() {
		// The flag stays set across every Prefab and Go call below, including the path points and
		// the helmets. It is cleared before any scene builds its objects.
		Engine.makingAssets = true;
		Engine.AddResource("Prefabs/Explosion", Prefab("Explosion", typeof(SpriteRenderer), typeof(Animator)));
		Engine.AddResource("Prefabs/Shot Animation", Prefab("Shot Animation", typeof(SpriteRenderer), typeof(Animator)));
		Engine.AddResource("Prefabs/New Boat Warning", Prefab("New Boat Warning", typeof(SpriteRenderer), typeof(Animator), typeof(NewBoatWarning)));
		GameObject bullet = Prefab("Bullet", typeof(SpriteRenderer), typeof(Bullet));
		bullet.tag = "Bullet";
		Add<CircleCollider2D>(bullet, "radius", 0.1f, "isTrigger", true);
		Engine.AddResource("Prefabs/Bullet", bullet);
		GameObject tornado = Prefab("Tornado", typeof(SpriteRenderer), typeof(Tornado));
		Add<CircleCollider2D>(tornado, "radius", 0.5f, "isTrigger", true);
		Engine.AddResource("Prefabs/Tornado", tornado);
		boats = new[] { BoatPrefab("Small Boat", 2), BoatPrefab("Big Boat", 3) };
		GameObject path = Prefab("Enemy Path");
		// The path prefab sits at the origin, so these child points keep their world positions in
		// order: (-4, 0.5), (4, 0.5), then (0, 2.5).
		PathDefinition definition = Add<PathDefinition>(path, "Points", new[] {
			Go("Point 0", path.transform, -4f, 0.5f).transform, Go("Point 1", path.transform, 4f, 0.5f).transform, Go("Point 2", path.transform, 0f, 2.5f).transform });
		GameObject ship = Prefab("Transport Ship", typeof(Rigidbody2D), typeof(TransportShip), typeof(Animator), typeof(SpriteRenderer));
		ship.transform.SetParent(path.transform);
		Add<FollowPath>(ship, "Path", definition);
		Add<CircleCollider2D>(ship, "radius", 0.6f, "isTrigger", true);
		Add<TransportShipManager>(ship, "clickRate", 0.5f);
		enemyShip = path;
		Engine.makingAssets = false;
	}

	static GameObject BoatPrefab(string name, int helmets) {
		GameObject boat = Prefab(name, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Boat));
		Add<CircleCollider2D>(boat, "radius", 0.4f, "isTrigger", true);
		for (int i = 0; i < helmets; i++) {
			// The helmets are spaced 0.2 apart starting at -0.2. Small Boat gets helmets at x -0.2
			// and 0; Big Boat gets them at -0.2, 0 and 0.2.
			GameObject helmet = Go("Helmet", boat.transform, 0.2f * i - 0.2f);
			helmet.AddComponent<SpriteRenderer>();
			// Boat.SetHelmetsColor later picks among these three sprites by passing the lower-case
			// colour name to each Helmet.
			Add<Helmet>(helmet, "greenHelmet", Art("Green Helmet"), "orangeHelmet", Art("Orange Helmet"), "purpleHelmet", Art("Purple Helmet"));
		}
		return boat;
	}

	static void StartScene() {
		// Purchaser and AdbmobManager share the GameManager object, so they live or go together
		// with it.
		GameObject manager = Go("GameManager");
		manager.AddComponent<GameManager>();
		manager.AddComponent<Purchaser>();
		manager.AddComponent<AdbmobManager>();
		GameObject music = Go("MusicManager");
		music.AddComponent<AudioSource>();
		Add<MusicManager>(music, "levelMusicChangeArray", new[] { Clip("Track 1"), Clip("Track 2"), Clip("Track 3") }, "lostMusic", Clip("Lost"));
		Go("EventSystem").AddComponent<EventSystem>();
		// All four panels are created active at the root. MainMenuManager only holds references to
		// them, through the fields set on the next line.
		GameObject options = Go("Options Panel"), removeAds = Go("Remove Ads Panel"), info = Go("Info Panel"), ranking = Go("Ranking Panel");
		GameObject menu = Go("Main Menu");
		MainMenuManager mainMenu = Add<MainMenuManager>(menu, "optionsPanel", options, "removeAdsPanel", removeAds, "infoPanel", info, "fbPanel", ranking);
		Buttons(menu.transform, mainMenu, "ShowIslands", "ShowOptions", "ShowRemoveAds", "ShowInfoPanel", "ShowRanking", "ShareButton");
		// The ads script is added to the menu object and serves at once as the target for these
		// seven buttons.
		Buttons(menu.transform, menu.AddComponent<MyAdsManager>(), "ShowAdd", "ShowLittleMiner", "ShowAsteroid", "ShowAirTraffic", "ShowGems", "ShowAliens", "ShowDiamond");

		Label<Sfx>("Sound Effects", options.transform);
		Button("Music Volume 0", options.transform, () => MusicManager.Instance.ChangeVolume(0f));
		Button("Music Volume 1", options.transform, () => MusicManager.Instance.ChangeVolume(1f));
		Buttons(options.transform, mainMenu, "HideOptions");
		Label<Support>("Support", removeAds.transform);
		Label<TwoExtraLives>("Two Extra Lives", removeAds.transform);
		Label<DisplayAds1Price>("Price 1", removeAds.transform);
		Label<DisplayAds2Price>("Price 2", removeAds.transform);
		Label<DisplayAds3Price>("Price 3", removeAds.transform);
		GameObject buy = Go("Buy", removeAds.transform);
		buy.AddComponent<Button>();
		buy.AddComponent<BuyRemoveAds3>();
		Buttons(removeAds.transform, mainMenu, "HideRemoveAds");
		Buttons(info.transform, mainMenu, "CloseInfoPanel");

		GameObject loggedIn = Go("Logged In", ranking.transform), loggedOut = Go("Logged Out", ranking.transform);
		var fields = new List<object> { "DialogLoggedIn", loggedIn, "DialogLoggedOut", loggedOut };
		// Each of the five rows adds three name/value pairs (name_i, score_i, pic_i), and every
		// row object starts inactive. With the two dialog pairs, this gives 34 entries, which set
		// 17 FBHolder fields.
		for (int i = 0; i < 5; i++) {
			fields.AddRange(new object[] {
				"name_" + i, Go("Name " + i, loggedIn.transform, active: false).AddComponent<Text>(),
				"score_" + i, Go("Score " + i, loggedIn.transform, active: false).AddComponent<Text>(),
				"pic_" + i, Go("Picture " + i, loggedIn.transform, active: false).AddComponent<Image>() });
		}
		// FBHolder sits on its own root object. The buttons below reach it through the reference
		// returned here.
		FBHolder fbHolder = Add<FBHolder>(Go("FBHolder"), fields.ToArray());
		Buttons(loggedOut.transform, fbHolder, "FBLogin");
		Buttons(ranking.transform, mainMenu, "HideRanking");
		Buttons(menu.transform, fbHolder, "ContinueAfterInterstitial");
	}

	static void MapScene() {
		Go("EventSystem").AddComponent<EventSystem>();
		for (int i = 1; i <= 3; i++) {
			// The islands are laid out at x = (i - 2) * 5, which places islands 1, 2 and 3 at x =
			// -5, 0 and 5.
			GameObject island = Go("Island " + i, null, (i - 2) * 5f);
			island.AddComponent<Button>();
			Add<Island>(island, "islandNo", i);
			// Island 1 gets no lock and no unlock counter. Islands 2 and 3 get both, each given
			// its own number as levelNo.
			if (i > 1) {
				Add<LockIcon>(Go("Lock", island.transform), "levelNo", i);
				Label<UnclockCountText>("Boats To Unlock", island.transform, "levelNo", i);
			}
		}
		GameObject mapMenu = Go("Map Menu");
		Buttons(mapMenu.transform, mapMenu.AddComponent<MapMenuManager>(), "LoadMain");
	}

	static void LevelScene(int levelNo) {
		GameObject camera = Go("Main Camera");
		// The z of -10 keeps the origin plane in front of the camera. The MainCamera tag is what
		// lets Camera.main find this camera, which Program.Drag and Boat.DrawPath both use.
		camera.transform.position = new Vector3(0f, 0f, -10f);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		Go("EventSystem").AddComponent<EventSystem>();
		GameObject pause = Go("Pause Panel"), help = Go("Help Window"), win = Go("Win Screen"), lose = Go("Lose Screen");
		GameObject pauseButton = Go("PauseGame"), speedButton = Go("ChangeGameSpeed");
		GameObject manager = Go("GamePlayManager");
		manager.AddComponent<AudioSource>();
		GamePlayManager game = Add<GamePlayManager>(manager, "pausePanel", pause, "helpWindow", help, "winScreen", win, "loseScreen", lose,
			"uiButtons", new[] { pauseButton, speedButton }, "boats", boats, "enemyBoatsPaths", new[] { enemyShip }, "levelNo", levelNo,
			"priximityAlert", Clip("Proximity Alert"), "boatCollided", Clip("Boats Collided"), "cannonSound", Clip("Cannon"),
			"boatUnloadedSound", Clip("Boat Unloaded"), "victorySound", Clip("Victory"));
		// These two buttons are wired directly instead of through Buttons. Their object names
		// still match the handlers, so "click PauseGame" and "click ChangeGameSpeed" reach them.
		pauseButton.AddComponent<Button>().onClick.AddListener(game.PauseGame);
		speedButton.AddComponent<Button>().onClick.AddListener(game.ChangeGameSpeed);
		speedButton.AddComponent<Image>();
		speedButton.AddComponent<MoreSpeedButton>();
		Buttons(manager.transform, game, "ShowPause");
		Buttons(pause.transform, game, "ResumeGame", "HidePause", "Restart", "BackToMenu", "GoToMainScreen");
		Buttons(help.transform, game, "CloseHelpWindow", "HelpDone");
		Label<TryAgain>("Try Again", lose.transform);
		Buttons(lose.transform, game, "RestartLevel", "BackToMenu");
		Buttons(lose.transform, lose.AddComponent<EndSceneManager>(), "BackToStart");
		Go("1 extra live").AddComponent<Image>();
		Go("2 extra lives").AddComponent<Image>();

		// Each anchor is named from the enum value, e.g. "Green Anchor". Boat docks only when the
		// anchor's colour name equals its own colour name.
		var anchors = new[] { (Anchor.AnchorColor.Green, -6f, 3f), (Anchor.AnchorColor.Orange, 6f, 3f), (Anchor.AnchorColor.Purple, 0f, -3.5f) };
		foreach ((Anchor.AnchorColor color, float x, float y) in anchors) {
			GameObject anchor = Go(color + " Anchor", null, x, y);
			anchor.AddComponent<SpriteRenderer>();
			Add<CircleCollider2D>(anchor, "radius", 0.3f, "isTrigger", true);
			Add<Anchor>(anchor, "anchorColor", color);
		}
		// Off-screen points, one past each edge, each facing into the harbour.
		var points = new[] { (-12f, 1f, -90f), (12f, -1f, 90f), (2f, 8f, 180f), (-2f, -8f, 0f) };
		foreach ((float x, float y, float angle) in points) {
			GameObject point = Go("Spawning Point", null, x, y);
			point.tag = "Spawning Point";
			// Boat moves along transform.up. An angle of -90 turns up (0, 1) into (1, 0), so the
			// point at x = -12 faces +x. Likewise, 90 at x = 12 faces -x, 180 at y = 8 faces down,
			// and 0 at y = -8 faces up.
			point.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		}
	}
}

// Stand-in for the game's Unity scenes: builds in code just the objects that the scripts look up,
// with their references set as the scene files would, and blank placeholder art named after the
// field that holds it.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes {
	public static void Build(string scene) {
		switch (scene) {
		case "intro":
			Changer();
			Make("Intro").AddComponent<IntroController>();
			Make("Kongregate").AddComponent<Kongregate>();
			Solid("Logo", false).AddComponent<GuiRatioFixer>();
			break;
		case "loading":
			Changer();
			LoadingController loading = Art(Make("Loading").AddComponent<LoadingController>());
			loading.marble = WithChild(Solid("Marble", false));
			loading.text = Make("Loading Text");
			loading.text.AddComponent<UnityEngine.UI.Text>();
			break;
		case "credits":
			Changer();
			GameObject credits = Make("Credits");
			Music(credits, "creditsMusic");
			credits.AddComponent<CreditsGuiController>();
			break;
		case "menu":
			Menu();
			break;
		default:
			if (Level.GetLevel(scene) != null)
				LevelScene();
			break;
		}
	}

	static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, Vector3 position = default(Vector3)) {
		GameObject g = new GameObject(name);
		g.tag = tag;
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = position;
		return g;
	}

	static GameObject Solid(string name, bool collider, string tag = "Untagged", GameObject parent = null, Vector3 position = default(Vector3)) {
		GameObject g = Make(name, tag, parent, position);
		g.AddComponent<Renderer>();
		if (collider)
			g.AddComponent<Collider>();
		return g;
	}

	static GameObject WithChild(GameObject g) {
		Solid(g.name + " Inner", false, g.tag, g);
		return g;
	}

	static void Changer() {
		Make("SceneChanger", "SceneChanger").AddComponent<SceneLoader>();
	}

	static void Music(GameObject g, string clip) {
		// Unity has no public AudioClip constructor and builds clips through AudioClip.Create;
		// this stub's AudioClip can be made with new and named directly.
		g.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
	}

	/// <summary>Fills a script's empty art fields (textures, clips, materials, fonts, skins) with blank placeholders.</summary>
	static T Art<T>(T script) where T : Component {
		foreach (FieldInfo field in typeof(T).GetFields()) {
			object art = null;
			if (field.FieldType == typeof(AudioClip[]))
				art = new[] { new AudioClip { name = field.Name + "1" }, new AudioClip { name = field.Name + "2" } };
			else if (typeof(Object).IsAssignableFrom(field.FieldType) && field.FieldType != typeof(GameObject))
				art = System.Activator.CreateInstance(field.FieldType, field.FieldType == typeof(Texture2D) ? new object[] { 1, 1 } : null);
			if (art is Object named)
				named.name = field.Name;
			if (art != null && field.GetValue(script) == null)
				field.SetValue(script, art);
		}
		return script;
	}

	/// <summary>
	/// The camera starts at the intro pose. Each page's items stand 10 units in front of the camera
	/// pose that MenuController gives that page, one path's last node.
	/// </summary>
	static void Menu() {
		Changer();
		GameObject camera = Make("Main Camera", "MainCamera", null, new Vector3(0, 10, 30));
		camera.transform.eulerAngles = new Vector3(20, 180, 0);
		camera.AddComponent<Camera>();
		Music(camera, "menuMusic");
		camera.AddComponent<KeyboardController>();
		MenuController menu = camera.AddComponent<MenuController>();

		Vector3 main = new Vector3(0, 2, 0), settings = new Vector3(20, 2, 0);
		Vector3[] pages = { new Vector3(-40, 20, 0), new Vector3(-40, 20, -40), new Vector3(-40, 20, -80) };
		Path("ToMainMenu", new Vector3(0, 6, 15), main);
		Path("ToSettingsMenu", new Vector3(10, 2, 0), settings);
		Path("SettingsToMainMenu", new Vector3(10, 2, 0), main);
		Path("ToLevelMenu", new Vector3(-20, 10, 0), pages[0]);
		Path("LevelToMainMenu", new Vector3(-20, 10, 0), main);
		Path("LevelOneToLevelTwo", pages[1]);
		Path("LevelTwoToLevelOne", pages[0]);
		Path("LevelTwoToLevelThree", pages[2]);
		Path("LevelThreeToLevelTwo", pages[1]);

		GameObject mainPage = Page("Main Menu Page", main, new Vector3(0, 180, 0));
		string[] mainItems = { "Choose Level", "Settings", "Credits", "Quit" };
		for (int i = 0; i < mainItems.Length; i++)
			Text(mainItems[i], "MainMenu", mainPage, new Vector3(0, 1.5f - 1.5f * i, 10));
		menu.creditsText = GameObject.Find("Credits");
		menu.quitText = GameObject.Find("Quit");
		GameObject settingsPage = Page("Settings Page", settings, new Vector3(0, 180, 0));
		string[] settingsItems = { "Graphics", "Audio", "Controls", "Clear Progress", "Back" };
		for (int i = 0; i < settingsItems.Length; i++)
			Text(settingsItems[i], "SettingsMenu", settingsPage, new Vector3(0, 3 - 1.5f * i, 10));

		menu.levelText = new List<GameObject>();
		menu.levelMedals = new List<GameObject>();
		menu.levelStars = new List<GameObject>();
		menu.secretMarbles = new List<GameObject>();
		string[] tags = { "LevelMenu", "LevelMenu2", "LevelMenu3" };
		GameObject[] backs = new GameObject[3];
		for (int p = 0; p < 3; p++) {
			GameObject page = Page("Level Page " + (p + 1), pages[p], new Vector3(68.2f, 270, 0));
			for (int i = 0; i < 8; i++) {
				float y = 3.5f - 1.2f * i;
				menu.levelText.Add(Text("Level " + (8 * p + i + 1), tags[p], page, new Vector3(-4, y, 10)));
				menu.levelMedals.Add(Solid("Medal " + (8 * p + i + 1), false, tags[p], page, new Vector3(-1.5f, y, 10)));
				menu.levelStars.Add(Solid("Red Star " + (8 * p + i + 1), false, tags[p], page, new Vector3(-0.5f, y, 10)));
				menu.secretMarbles.Add(WithChild(Solid("Secret Marble " + (8 * p + i + 1), true, tags[p], page, new Vector3(1.5f, y, 10))));
			}
			backs[p] = Text("Back To Main Menu", tags[p], page, new Vector3(0, -4.5f, 10));
			if (p == 1)
				Solid("Prototype Sign", false, "Prototype", page, new Vector3(0, 5, 10));
			if (p == 2)
				Solid("Product Sign", false, "Product", page, new Vector3(0, 5, 10));
		}
		menu.backToMenu1 = backs[0];
		menu.backToMenu2 = backs[1];
		menu.backToMenu3 = backs[2];
		menu.startingMarble = WithChild(Solid("Starting Marble", true, tags[0], GameObject.Find("Level Page 1"), new Vector3(3.5f, 3.5f, 10)));
		menu.next1 = Arrow("Next 1", tags[0], 0, 5);
		menu.nextNote1 = Arrow("Next Note 1", tags[0], 0, 5, -1.2f);
		menu.prev2 = Arrow("Previous 2", tags[1], 1, -7);
		menu.prevNote2 = Arrow("Previous Note 2", tags[1], 1, -7, -1.2f);
		menu.next2 = Arrow("Next 2", tags[1], 1, 5);
		menu.nextNote2 = Arrow("Next Note 2", tags[1], 1, 5, -1.2f);
		menu.prev3 = Arrow("Previous 3", tags[2], 2, -7);
		menu.prevNote3 = Arrow("Previous Note 3", tags[2], 2, -7, -1.2f);
		Art(menu);
	}

	static void Path(string name, params Vector3[] nodes) {
		iTweenPath path = Make("Path " + name).AddComponent<iTweenPath>();
		path.pathName = name;
		path.nodes.AddRange(nodes);
	}

	static GameObject Page(string name, Vector3 pose, Vector3 angles) {
		GameObject page = Make(name, "Untagged", null, pose);
		page.transform.eulerAngles = angles;
		return page;
	}

	static GameObject Text(string name, string tag, GameObject page, Vector3 position) {
		GameObject g = Solid(name, true, tag, page, position);
		g.AddComponent<TextMesh>().text = name;
		return g;
	}

	/// <summary>An arrow takes clicks and lights up with its child; a note below it only shows.</summary>
	static GameObject Arrow(string name, string tag, int page, float x, float noteY = 0) {
		GameObject parent = GameObject.Find("Level Page " + (page + 1));
		if (noteY != 0)
			return Solid(name, false, tag, parent, new Vector3(x, noteY, 10));
		return WithChild(Solid(name, true, tag, parent, new Vector3(x, 0, 10)));
	}

	/// <summary>
	/// The marble on a wooden floor, the camera rig behind it with a wall in between, the stars, the
	/// secret marble, a dial and one of each prop.
	/// </summary>
	static void LevelScene() {
		Changer();
		GameObject player = Solid("Player", true, "Untagged", null, new Vector3(0, 1, 0));
		player.layer = 2;
		player.AddComponent<Rigidbody>();
		player.AddComponent<AudioSource>();
		player.AddComponent<CollidingDetector>();
		Art(player.AddComponent<AudioController>());
		PlayerController controller = player.AddComponent<PlayerController>();
		Art(player.AddComponent<GuiController>());
		player.AddComponent<SteamController>();
		player.AddComponent<DragBoxController>();
		player.AddComponent<KeyboardController>();

		controller.view = Make("View", "Untagged", null, new Vector3(0, 1, 0));
		controller.zRotation = Make("zRotation", "Untagged", controller.view);
		controller.xRotation = Make("xRotation", "Untagged", controller.zRotation);
		GameObject camera = Make("Main Camera", "MainCamera", controller.xRotation, new Vector3(0, 4, -8));
		camera.transform.localEulerAngles = new Vector3(26.57f, 0, 0);
		camera.AddComponent<Camera>();
		Music(camera, "levelMusic");
		camera.AddComponent<CameraController>().player = player;

		DialController dial = Make("Dial").AddComponent<DialController>();
		dial.outerDial = Solid("Outer Dial", false, "Untagged", dial.gameObject);
		dial.middleDial = Solid("Middle Dial", false, "Untagged", dial.outerDial);
		dial.innerDial = Solid("Inner Dial", false, "Untagged", dial.middleDial);
		dial.view = controller.view;
		dial.zRotation = controller.zRotation;
		dial.xRotation = controller.xRotation;

		for (int i = 1; i <= 3; i++)
			Solid("Star " + i, true, "Star", null, new Vector3(-6 + 3 * i, 1, 3));
		for (int i = 1; i <= 2; i++)
			Solid("Red Star " + i, true, "RedStar", null, new Vector3(-4.5f + 3 * i, 1, -3));
		Solid("Secret Marble", true, "SecretMarble", null, new Vector3(8, 1, 0));
		Solid("Floor", true, "Wooden", null, new Vector3(0, -0.5f, 0)).transform.localScale = new Vector3(30, 1, 30);
		Solid("Wall", true, "Untagged", null, new Vector3(0, 3, -4)).transform.localScale = new Vector3(4, 1, 0.5f);

		BumperController bumper = Art(Solid("Bumper", true, "Bouncy", null, new Vector3(6, 0.5f, 6)).AddComponent<BumperController>());
		bumper.bumperLauncher = Solid("Bumper Launcher", false, "Untagged", bumper.gameObject);
		bumper.bumperHousing = Solid("Bumper Housing", false, "Untagged", bumper.gameObject);

		GameObject cannonObject = Solid("Cannon", true, "Untagged", null, new Vector3(-6, 0.5f, 6));
		cannonObject.transform.eulerAngles = new Vector3(45, 0, 0);
		CannonTrigger cannon = Art(cannonObject.AddComponent<CannonTrigger>());
		cannon.marblePlaceholder = Make("Cannon Placeholder", "Untagged", cannonObject);
		cannon.marblePlaceholder.AddComponent<TrajectoryPredictor3D>().enabled = false;

		GameObject launcherObject = Solid("Launcher", true, "Untagged", null, new Vector3(6, 0.5f, -6));
		launcherObject.AddComponent<TrajectoryPredictor3D>().enabled = false;
		Art(launcherObject.AddComponent<LaunchController>()).plunger = Solid("Plunger", false, "Untagged", launcherObject, new Vector3(0, 0, -1));

		PaddleController paddle = Art(Make("Paddle Trigger", "Untagged", null, new Vector3(-6, 0.5f, -6)).AddComponent<PaddleController>());
		paddle.gameObject.AddComponent<Collider>();
		paddle.paddle = Solid("Paddle", false, "Untagged", paddle.gameObject, new Vector3(1, 0, 0));
		paddle.paddle.AddComponent<HingeJoint>();

		Make("DragCube", "Untagged", null, new Vector3(0, 0.5f, 9)).AddComponent<Collider>();
		GameObject walkway = Solid("Invisible Walkway", true, "Untagged", null, new Vector3(0, 0.5f, -12));
		walkway.GetComponent<Renderer>().enabled = false;
		walkway.AddComponent<InvisibleWalkwayController>();
	}
}

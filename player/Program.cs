// The console player: does the host's part for the game's scripts. It builds the levels, loads
// the first, then runs the commands typed on standard input and prints what each frame drew.
using System;
using System.Linq;
using FOG;
using RacingGameKit.RGKCar;
using UnityEngine;

// Level 0 is built here, but no frame has run yet, so its scripts have had only Awake; their Start
// and first Update come with the first command that runs a frame.
Scenes.Start();
// Reading ends at end of input, at a "quit" line, or once Engine.Quitted has been set, which is
// checked before each line is read.
for (string line; !Engine.Quitted && (line = Console.ReadLine()) != null;)
{
	// RemoveEmptyEntries lets words be split by several spaces, and a blank or all-space line
	// gives no words and is skipped.
	string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (a.Length == 0) continue;
	if (a[0] == "quit") break;
	// An unknown command, a missing word (a[1] past the end of the array) or a number that does
	// not parse lands in the catch, which prints only the message and skips the frame report for
	// that line.
	try
	{
		switch (a[0])
		{
			// With zero or a negative N no frame runs, but the report is still printed.
			case "frames": for (int i = int.Parse(a[1]); i > 0; i--) Engine.Frame(); break;
			// Input lasts one frame, because Engine.Frame clears the click and key at its end, so
			// each input command runs exactly one frame to deliver it.
			case "click": Engine.Click(float.Parse(a[1]), float.Parse(a[2])); Engine.Frame(); break;
			// The name is matched against KeyCode ignoring case, so "key space" and "key Space"
			// are the same; a word that is not a KeyCode name throws and is reported.
			case "key": Engine.Press(Enum.Parse<KeyCode>(a[1], true)); Engine.Frame(); break;
			// A word that parses as an int is a build index, and any other word is a level name;
			// an unknown name gives index -1 and Load throws. Load rebuilds at once without a
			// frame, so the report shows the last frame's lines under the new level's name.
			case "level": Engine.Load(int.TryParse(a[1], out int n) ? n : a[1]); break;
			// Nothing is redrawn here; scripts that scale to the screen, such as SpeedometerUI,
			// read the new size on the next frame.
			case "size": UnityEngine.Screen.width = int.Parse(a[1]); UnityEngine.Screen.height = int.Parse(a[2]); break;
			// Every component gets true for "on" and false for any other word.
			case "pause": Engine.SendAll("OnApplicationPause", a[1] == "on"); break;
			case "engine":
				// Engine.Find takes the first object, in scene order, that holds an RGKCar_Engine;
				// of these levels only Race builds one.
				RGKCar_Engine car = Engine.Find<RGKCar_Engine>() ?? throw new Exception("no car in this level");
				// Only the readings change; nothing is drawn until the next command that runs a
				// frame.
				car.SpeedAsKM = float.Parse(a[1]); car.RPM = float.Parse(a[2]); car.Gear = int.Parse(a[3]);
				break;
			default: throw new Exception("commands: frames N, click X Y, key NAME, level NAME|N, size W H, engine KMH RPM GEAR, pause on|off, quit");
		}
	}
	catch (Exception e) { Console.WriteLine(e.Message); continue; }
	// The current level, the total frames run so far, then each line the last frame drew.
	Console.WriteLine("== " + Engine.Level + ", frame " + Engine.Frames);
	foreach (string s in Engine.Screen) Console.WriteLine("  " + s);
}

/// <summary>The game's levels, in build order, with the objects each scene holds.</summary>
public static class Scenes
{
	/// <summary>Sets the levels and the store's products, and loads level 0.</summary>
	public static void Start()
	{
		Engine.Levels.Add(("MainMenu", MainMenu));
		Engine.Levels.Add(("ShopMenu", ShopMenu));
		Engine.Levels.Add(("Race", Race));
		string[] prices = { "$0.99", "$1.99", "$0.99", "$2.99", "$0.99" };
		string[] ids = { "3_turbo", "unlimited_turbo", "unlock_next_level", "unlock_all", "disable_ads" };
		// Each id is paired with the price at the same index, so "unlock_all" costs "$2.99"; the
		// two arrays must keep the same length and order.
		GoogleIAB.Store.AddRange(ids.Select((id, i) => new GoogleSkuInfo { productId = id, price = prices[i] }));
		Engine.Load(0);
	}

	public static void MainMenu()
	{
		new GameObject("AdManager").AddComponent<AdManagerComponent>(c => { c.gameId = 1; c.gameKey = "menu-game-key"; });
		GameObject cameraObject = new GameObject("Main Camera");
		Camera camera = cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<AdSpaceDebug>();

		GameObject background = new GameObject("Background");
		background.AddComponent<GUITexture>();
		GUILocator moreGames = Locator("More Games", 80, 260, 300, 100);
		// IAS is added inside the init, so it is on Background before backScript's Awake runs, and
		// backScript holds that same component.
		background.AddComponent<backScript>(b => { b.ias = background.AddComponent<IAS>(); b.defaultAd = moreGames; });

		GameObject upgrade = new GameObject("Upgrade");
		upgrade.AddComponent<AudioSource>();
		upgrade.AddComponent<upgradeButton>(u => { u.text = "Upgrade"; u.buttonClip = new AudioClip { name = "click" }; });

		new GameObject("Logo").AddComponent<logoAnim>(l =>
		{
			l.uvAnimationTileX = 2; l.uvAnimationTileY = 2; l.xPos = 20; l.yPos = 20;
			l.Logo = new Texture2D(200, 200) { name = "logo" };
		});
		GameObject menuBackground = new GameObject("MenuBG");
		menuBackground.AddComponent<GUITexture>(t => t.pixelInset = new Rect(0, -20, 640, 380));
		menuBackground.AddComponent<menu_bg_resize>();
		GameObject title = new GameObject("Title");
		title.AddComponent<GUIText>(t => t.text = "Loading...");
		title.AddComponent<loadscript>();

		GameObject billboard = new GameObject("Billboard");
		billboard.AddComponent<MeshFilter>(f => f.mesh = new Mesh());
		// One material is shared: the renderer shows it and the ad space gets the same instance as
		// its advertising material, so a change made through either shows in Billboard's Renderer
		// line of the report.
		Material billboardMaterial = new Material("Billboard");
		billboard.AddComponent<Renderer>(r => r.materials = new[] { billboardMaterial });
		billboard.AddComponent<Collider>();
		billboard.AddComponent<AdSpaceGameComponent>(s => { s.clickable = true; s.advertisingMaterial = billboardMaterial; s.AdCamera = camera; });
		new GameObject("Banner").AddComponent<AdSpaceGUIComponent>(s => s.PixelInset = new Vector2(0, 50));
	}

	public static void ShopMenu()
	{
		GUILocator[] locked = new GUILocator[5], unlocked = new GUILocator[5];
		for (int i = 0; i < 5; i++)
		{
			// An item's locked and unlocked buttons share one place, and each row sits 100 px
			// lower and 20 px further right: item 1 at (60, 120), item 5 at (140, 520), all 300 x
			// 90.
			locked[i] = Locator("Item " + (i + 1) + " locked", 60 + 20 * i, 120 + 100 * i, 300, 90);
			unlocked[i] = Locator("Item " + (i + 1), 60 + 20 * i, 120 + 100 * i, 300, 90);
		}
		new GameObject("Shop").AddComponent<shopMenu>(s =>
		{
			s.LevelSelBG = Locator("Shop", 0, 0, 1280, 760);
			s.LevelSelTitle = Locator("Upgrades", 0, 20, 1280, 60);
			s.LevelButtons = locked; s.LevelButtonsUnLocked = unlocked;
			s.textTitle = Locator("", 90, 130, 260, 70);
			s.selector = Locator(">", 30, 150, 30, 30);
			s.levelDescription = Locator("", 500, 120, 720, 440);
			s.text = Locator("", 0, 0, 0, 0);
			s.buyButton = Locator("Buy", 860, 620, 250, 90);
			s.errorMessage = Locator("", 340, 200, 600, 300);
			s.messageButton = Locator("OK", 540, 520, 200, 80);
			s.buttonMenu = Locator("Menu", 60, 640, 250, 90);
			s.buttonStartRace = Locator("Race", 0, 0, 0, 0);
			s.buttonTimes = Locator("Times", 0, 0, 0, 0);
			s.unlockAll = Locator("Unlock All", 0, 0, 0, 0);
			s.buttonClip = new AudioClip { name = "click" };
		});
	}

	public static void Race()
	{
		GameObject car = new GameObject("Car");
		car.AddComponent<RGKCar_Engine>();
		car.AddComponent<SpeedometerUI>();
		car.AddComponent<SpeedometerUIVehicleConnector>();
		GameObject water = new GameObject("Water");
		water.AddComponent<MeshFilter>(f => f.mesh = new Mesh());
		water.AddComponent<Renderer>(r => r.materials = new[] { new Material("Water") });
		water.AddComponent<spriteAnim>();
	}

	/// <summary>A layout element given in the 1280 x 760 layout's pixels.</summary>
	static GUILocator Locator(string text, float x, float y, float width, float height) =>
		new GameObject(text).AddComponent<GUILocator>(l => { l.text = text; l.scaleRect = new Rect(x / 1280, y / 760, width / 1280, height / 760); });
}

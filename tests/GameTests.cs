using System.Collections.Generic;
using System.IO;
using System.Linq;
using FOG;
using GameAdTrading;
using GameAdTrading.Utils;
using RacingGameKit.RGKCar;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test. The static
	/// fields would otherwise carry purchases and ads from earlier tests.
	/// </summary>
	public GameTests()
	{
		Engine.Reset();
		microTrans.nitro = microTrans.lastTrackPlayed = 0;
		microTrans.unlimitedNitro = microTrans.unlockAll = microTrans.disableAds = microTrans.purchasingEnabled = microTrans.adAvailable = false;
		microTrans.skus = new List<GoogleSkuInfo>();
		iasObject.ias = null;
	}

	static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
	/// <summary>
	/// Coordinates have a top-left origin. Input.mousePosition flips y against Screen.height to
	/// give Unity's bottom-left origin.
	/// </summary>
	static void Click(float x, float y) { Engine.Click(x, y); Engine.Frame(); }
	static bool Shown(string start) => Engine.Screen.Any(l => l.StartsWith(start));
	/// <summary>
	/// Counts exact matches only, so a check for 1 also catches an action that ran twice.
	/// </summary>
	static int Logged(string line) => Engine.Log.Count(l => l == line);

	/// <summary>
	/// Index 0 loads nothing beyond what Scenes.Start sets up. The single frame puts the first GUI
	/// pass on Engine.Screen.
	/// </summary>
	static void Level(int index)
	{
		Scenes.Start();
		if (index > 0) Engine.Load(index);
		Engine.Frame();
	}

	[Fact]
	public void MenuBackgroundFillsTheScreenAndEscapeQuits()
	{
		// The size is set before Level so the first frame already draws at 1024x600.
		UnityEngine.Screen.width = 1024; UnityEngine.Screen.height = 600;
		Level(0);
		Assert.Contains("GUITexture Background (0, 0, 1024, 600)", Engine.Screen);
		Engine.Press(KeyCode.Escape);
		Engine.Frame();
		Assert.True(Engine.Quitted);
		// Application.Quit sends OnApplicationQuit to all objects, and the ad manager must report
		// its destruction exactly once.
		Assert.Equal(1, Logged("native AdManager: destroyed"));
	}

	[Fact]
	public void MenuRestoresStorePurchases()
	{
		// Two of these ids, 3_turbo and unlock_next_level, are expected to be gone from Owned
		// after the restore, while the other three stay.
		GoogleIAB.Owned.AddRange(new[] { "unlimited_turbo", "unlock_all", "disable_ads", "3_turbo", "unlock_next_level" });
		Level(0);
		Frames(3);
		Assert.True(microTrans.purchasingEnabled && microTrans.unlimitedNitro && microTrans.unlockAll && microTrans.disableAds);
		Assert.Equal(5, microTrans.lastTrackPlayed);
		// GetInt returns 0 for a key never set, so each 1 shows a flag was stored.
		Assert.Equal(new[] { 1, 1, 1, 5 }, new[] { "unlimitedNitro", "UnlockAllLevels", "disableAds", "Last Track" }.Select(PlayerPrefs.GetInt));
		Assert.Equal(new[] { "unlimited_turbo", "unlock_all", "disable_ads" }, GoogleIAB.Owned);
		Assert.Equal("$2.99", microTrans.skus.Single(s => s.productId == "unlock_all").price);
	}

	[Fact]
	public void BillingUnsupportedAndFailedInventoryQuery()
	{
		Level(0);
		Frames(2);
		// Calling the events directly stands in for the store's callbacks.
		GoogleIABManager.billingNotSupportedEvent("Billing unavailable");
		Assert.False(microTrans.purchasingEnabled);
		// Clearing the flag shows that the failed query alone reloads an interstitial. The count
		// of 2 is the load at startup plus this one.
		microTrans.adAvailable = false;
		GoogleIABManager.queryInventoryFailedEvent("Network error");
		Frames(1);
		Assert.Equal(2, Logged("Attempting to load Intersticial"));
		Assert.True(microTrans.adAvailable);
	}

	[Fact]
	public void InterstitialIsRequestedUnlessAdsAreDisabled()
	{
		Level(0);
		Frames(1);
		Assert.True(microTrans.adAvailable);
		// A failed interstitial receive must clear adAvailable.
		AdmobAdAgent.OnFailedToReceiveAdInterstitial("No fill");
		Assert.False(microTrans.adAvailable);

		Engine.Reset();
		microTrans.disableAds = true;
		Level(0);
		Frames(1);
		Assert.Equal(0, Logged("Attempting to load Intersticial"));
		Assert.False(microTrans.adAvailable);
	}

	[Fact]
	public void MoreGamesOpensTheStorePageOrTheServedAdvert()
	{
		Level(0);
		// This point lies on the More Games button while no served advert is loaded.
		Click(200, 300);
		Assert.Equal(1, Logged("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio"));
		Assert.Equal(1, Logged("Analytics hit: t=event&ec=More Games&cd=ButtonClicked&sc=end"));

		// Scenes.Start sets iasObject.ias. Once a texture is loaded, the advert is drawn as an
		// image button in place of More Games.
		iasObject.ias.LoadedAdTexture = new Texture2D(120, 60) { name = "advert" };
		iasObject.ias.LoadedAdInfo = new AdInfo { Description = "https://games.example/racer" };
		Click(100, 280);
		// The point (100, 280) lies inside this rect, so the same click both draws and takes the
		// advert.
		Assert.Contains("Button [advert] (80, 260, 120, 60)", Engine.Screen);
		Assert.False(Shown("Button \"More Games\""));
		Assert.Equal(1, Logged("OpenURL https://games.example/racer"));
		Assert.Equal(1, Logged("Analytics hit: t=event&ec=Internal Advertisement&cd=AdClicked&sc=end"));
	}

	[Fact]
	public void UpgradeButtonOpensTheShop()
	{
		Level(0);
		Click(800, 450);
		Assert.Equal(1, Logged("PlayOneShot click"));
		Assert.Equal("ShopMenu", Engine.Level);
	}

	/// <summary>The menu, once the store has answered, then its Upgrade button.</summary>
	static void Shop()
	{
		Level(0);
		Frames(2);
		Click(800, 450);
		Engine.Frame();
	}

	/// <summary>
	/// Items sit 20 px right and 100 px down from each other, for example item 3 at (250, 365).
	/// </summary>
	static void ChooseItem(int item) => Click(210 + 20 * (item - 1), 165 + 100 * (item - 1));

	[Fact]
	public void ChoosingAnItemShowsItsTitlePriceAndDescription()
	{
		Shop();
		Assert.True(Shown("Label \"3 x Turbo\\n$0.99\""));
		ChooseItem(2);
		Frames(1);
		Assert.True(Shown("Label \"Unlimited Turbo\\n$1.99\" (625, 160, 720, 100)"));
		Assert.True(Shown("Label \"Purchased: False\\n\\nWith this powerup"));
		Assert.True(Shown("Label \"Unlimited\\nTurbo\" (110, 230, 260, 70)"));
	}

	/// <summary>Chooses the item, presses Buy and returns the message shown; the message is then closed.</summary>
	static string Buy(int item)
	{
		ChooseItem(item);
		Click(985, 665);
		Frames(1);
		// GUI.Draw writes newlines as a backslash and n, hence those escapes in the patterns. The
		// result is null if no message appeared.
		string message = Engine.Screen.FirstOrDefault(l => l.StartsWith("Label \"Error") || l.StartsWith("Label \"Purchase"));
		// This point closes the message so the next Buy starts from the item list.
		Click(640, 560);
		Frames(1);
		return message;
	}

	[Fact]
	public void UnpaidPurchaseShowsTheErrorUntilClosed()
	{
		Shop();
		Assert.StartsWith("Label \"Error\\n\\nPayment declined", Buy(1));
		Assert.True(Shown("Button \"Buy\""));
		Assert.Equal(0, microTrans.nitro);
	}

	[Fact]
	public void PaidPurchasesGrantTheirItems()
	{
		// Makes the store stub accept payment.
		GoogleIAB.Pays = true;
		Shop();
		Assert.StartsWith("Label \"Purchase Successful\\n\\n3 x Nitro", Buy(1));
		Assert.Equal(3, PlayerPrefs.GetInt("nitro"));
		// Order matters. A second Unlimited Turbo must fail as already owned. After unlock-all,
		// item 3 has nothing left to unlock.
		Buy(3);
		Assert.Equal(1, PlayerPrefs.GetInt("Last Track"));
		Buy(2);
		Assert.Equal(1, PlayerPrefs.GetInt("unlimitedNitro"));
		Assert.StartsWith("Label \"Error\\n\\nYou already own this upgrade.\"", Buy(2));
		Buy(4);
		Assert.True(microTrans.unlockAll);
		Assert.StartsWith("Label \"Error\\n\\nThere are no levels left to unlock.\"", Buy(3));
		Buy(5);
		Assert.Equal(1, PlayerPrefs.GetInt("disableAds"));
		// The consumables, 3 x Turbo and the level unlock, are not kept in Owned.
		Assert.Equal(new[] { "unlimited_turbo", "unlock_all", "disable_ads" }, GoogleIAB.Owned);
	}

	[Fact]
	public void ShopMenuButtonGoesBackToTheMenu()
	{
		Shop();
		Click(185, 685);
		Assert.Equal("MainMenu", Engine.Level);
	}

	[Fact]
	public void SpeedometerFollowsTheEngine()
	{
		Level(2);
		RGKCar_Engine engine = Engine.Find<RGKCar_Engine>();
		engine.SpeedAsKM = 123.4f; engine.RPM = 5400; engine.Gear = 3;
		Frames(1);
		Assert.Contains("Label \"123 km/h\" (1060, 600, 180, 60)", Engine.Screen);
		Assert.Contains("Label \"5400 rpm\" (1060, 660, 180, 40)", Engine.Screen);
		Assert.Contains("Label \"3\" (980, 600, 70, 100)", Engine.Screen);
		engine.Gear = 4;
		// Halving both sides halves every rect. The gear label goes from (980, 600, 70, 100) to
		// (490, 300, 35, 50).
		UnityEngine.Screen.width = 640; UnityEngine.Screen.height = 380;
		Frames(1);
		Assert.Contains("Label \"4\" (490, 300, 35, 50)", Engine.Screen);

		// A template saved without a byte-order mark loads whole.
		string resources = Path.Combine(System.AppContext.BaseDirectory, "Resources");
		string template = File.ReadAllText(Path.Combine(resources, "AbbathLike_2.xml"));
		// File.WriteAllText writes UTF-8 without a BOM, and the gear x of 980 becomes 900. At half
		// scale that draws at 450.
		File.WriteAllText(Path.Combine(resources, "Plain.xml"), template.Replace("980", "900"));
		Engine.Find<SpeedometerUI>().LoadUITemplate("Plain.xml");
		Frames(1);
		Assert.Contains("Label \"4\" (450, 300, 35, 50)", Engine.Screen);
	}

	[Fact]
	public void LogoStepsThroughItsTilesAndOpensTheSponsorPage()
	{
		Level(0);
		// One quarter tile per frame. Four frames after the first, the first tile returns.
		Assert.True(Shown("Texture logo uv (0, 0.5, 0.5, 0.5) (20, 20, 100, 100)"));
		Frames(1);
		Assert.True(Shown("Texture logo uv (0.5, 0.5, 0.5, 0.5)"));
		Frames(1);
		Assert.True(Shown("Texture logo uv (0, 0, 0.5, 0.5)"));
		Frames(2);
		Assert.True(Shown("Texture logo uv (0, 0.5, 0.5, 0.5)"));
		// (200, 40) lies outside the logo rect (20, 20, 100, 100) and must open nothing.
		Click(200, 40);
		Click(40, 40);
		Assert.Single(Engine.Log, l => l.StartsWith("ExternalEval window.open('http://www.sponsor.example'"));
		// At twice the screen size, (80, 80) still hits, so the logo rect scales with the screen.
		UnityEngine.Screen.width = 2560; UnityEngine.Screen.height = 1520;
		Click(80, 80);
		Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("ExternalEval window.open('http://www.sponsor.example'")));
	}

	[Fact]
	public void WaterMovesOneTileAFrameAndWraps()
	{
		Level(2);
		// A scale of 0.0417 is about 1/24. Each frame adds 1/24 to the offset: after 23 steps it
		// is 0.9583, and the 24th wraps to 0.
		Assert.Contains("Renderer Water Water offset (0, 0) scale (0.0417, 1)", Engine.Screen);
		Frames(1);
		Assert.Contains("Renderer Water Water offset (0.0417, 0) scale (0.0417, 1)", Engine.Screen);
		Frames(22);
		Assert.Contains("Renderer Water Water offset (0.9583, 0) scale (0.0417, 1)", Engine.Screen);
		Frames(1);
		Assert.Contains("Renderer Water Water offset (0, 0) scale (0.0417, 1)", Engine.Screen);
	}

	[Fact]
	public void LoadingTextIsCentred()
	{
		UnityEngine.Screen.width = 1025; UnityEngine.Screen.height = 767;
		Level(0);
		// Half of 1025 x 767 is taken whole, giving (512, 383).
		Assert.Contains("GUIText Title \"Loading...\" at (512, 383)", Engine.Screen);
	}

	[Fact]
	public void MenuImageTakesTheScreenSizeKeepingItsOffset()
	{
		UnityEngine.Screen.width = 1024; UnityEngine.Screen.height = 600;
		Level(0);
		// The image takes the screen's width and height but keeps its -20 y offset.
		Assert.Contains("GUITexture MenuBG (0, -20, 1024, 600)", Engine.Screen);
	}

	[Fact]
	public void AdManagerLogsInOverJniAndStopsWithTheApp()
	{
		Level(0);
		// The session id is still null after the first frame and set by the second.
		Assert.Null(AdManager.SessionId);
		Frames(1);
		Assert.Equal(32, AdManager.SessionId.Length);
		Assert.Equal(60, AdManager.AdUpdateInterval);
		Assert.IsType<AndroidHelper>(PlatformHelper.Current);
		// A pause with true must stop the native session once.
		Engine.SendAll("OnApplicationPause", true);
		Assert.Equal(1, Logged("native AdManager: session stopped"));
		Application.Quit();
		Assert.Equal(1, Logged("native AdManager: destroyed"));
	}

	[Fact]
	public void AdManagerStartsNothingWhenInvalidAndUsesNoSdkInTheEditor()
	{
		// A lone AdManager object with only a game key is expected to log nothing, not even on an
		// unpause.
		new GameObject("AdManager").AddComponent<AdManagerComponent>(c => c.gameKey = "key");
		Frames(3);
		Engine.SendAll("OnApplicationPause", false);
		Frames(1);
		Assert.Empty(Engine.Log);

		Engine.Reset();
		// In the editor, login fails without any native call. On iPhone it fails too.
		Application.isEditor = true; Application.platform = RuntimePlatform.WindowsEditor;
		Level(0);
		Frames(1);
		Assert.Equal(1, Logged("GameAdTrading: login unsuccessful"));
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("native"));
		Assert.IsNotType<AndroidHelper>(PlatformHelper.Current);

		Engine.Reset();
		Application.platform = RuntimePlatform.IPhonePlayer;
		Level(0);
		Frames(1);
		Assert.Equal(1, Logged("GameAdTrading: login unsuccessful"));
	}

	[Fact]
	public void MeshAdSpaceTakesItsSettingsOrRejectsTheMesh()
	{
		Level(0);
		AdSpaceGame billboard = Assert.IsType<AdSpaceGame>(AdManager.AdSpaces.Single(a => a.Name == "Billboard"));
		Assert.Same(Engine.Find<Camera>(), billboard.AdCamera);
		Assert.True(billboard.Clickable);
		// Setting the component's UvSet must show at once on the registered ad space. PixelInset
		// at the banner behaves the same way.
		Engine.Find<AdSpaceGameComponent>().UvSet = AdSpaceGame.AdSpaceUvSet.Uv2;
		Assert.Equal(AdSpaceGame.AdSpaceUvSet.Uv2, billboard.UvSet);

		Material sign = new Material("Sign");
		GameObject noCollider = new GameObject("NoCollider");
		noCollider.AddComponent<MeshFilter>(f => f.mesh = new Mesh());
		noCollider.AddComponent<Renderer>(r => r.materials = new[] { sign });
		noCollider.AddComponent<AdSpaceGameComponent>(c => { c.clickable = true; c.advertisingMaterial = sign; });
		// A clickable space needs an active collider. The object has none, so this error is
		// logged.
		Assert.Equal(1, Logged("Error: NoCollider: Clickable AdSpaces require an active collider attached"));

		GameObject lines = new GameObject("Lines");
		lines.AddComponent<MeshFilter>(f => f.mesh = new Mesh { topologies = new[] { MeshTopology.Lines } });
		lines.AddComponent<Renderer>(r => r.materials = new[] { sign });
		lines.AddComponent<AdSpaceGameComponent>(c => c.advertisingMaterial = sign);
		Assert.Equal(1, Logged("Error: Mesh topology must be Triangles or Quads"));
		lines.AddComponent<AdSpaceGameComponent>(c => c.advertisingMaterial = new Material("Other"));
		Assert.Equal(1, Logged("Error: Material or ShaderProperty not found"));
		// Each rejected mesh also logs Invalid mesh, and neither is added, so only Billboard and
		// Banner stay registered.
		Assert.Equal(2, Logged("Error: Invalid mesh"));
		Assert.Equal(2, AdManager.AdSpaces.Count);
	}

	[Fact]
	public void ScreenAdSpaceIsMadeOnAndroidOnly()
	{
		Level(0);
		AdSpaceGUI banner = Assert.IsType<AdSpaceGUIAndroid>(AdManager.AdSpaces.Single(a => a.Name == "Banner"));
		Assert.Equal(50, banner.PixelInset.y);
		Engine.Find<AdSpaceGUIComponent>().PixelInset = new Vector2(0, 80);
		Assert.Equal(80, banner.PixelInset.y);

		Application.platform = RuntimePlatform.IPhonePlayer;
		// Off Android this component adds no ad space, so the count stays at 2.
		new GameObject("Elsewhere").AddComponent<AdSpaceGUIComponent>();
		Assert.Equal(2, AdManager.AdSpaces.Count);
	}

	[Fact]
	public void AdDebugOverlayIsDrawnAfterRenderingWhileDebugging()
	{
		Level(0);
		Assert.False(Shown("Label \"AdSpaces"));
		Engine.Find<AdManagerComponent>().Debugging = true;
		Frames(1);
		// The overlay lists the ad spaces in the order they were registered.
		Assert.Contains("Label \"AdSpaces: Billboard, Banner\" (10, 120, 400, 20)", Engine.Screen);
	}
}

/*
 * Builds in code what the hangar store scene and a mission's end scene contain, under the names
 * and tags the game looks objects up by. Add attaches a component on an inactive object, applies
 * inspector values and fills any still-null Unity-typed public fields before restoring the object,
 * so the component wakes fully set. Desk launches to the desk with a chosen wallet and a fresh
 * Reports, which Reported searches. Store and Results are scene builders handed to
 * Engine.RegisterScene.
 */
using System;
using System.Linq;
using System.Reflection;
using CinemaDirector;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The store (3DGameStore) and a mission's end with its results, their objects named as the game's code finds
// them and given the inspector values the scenes give them; the game is launched through host/'s scenes.
public abstract class StoreScene : BookScene
{
	const string Tag = "UpgradeSubMenuButtons";
	protected static readonly Color Win = new Color(0.3f, 0.8f, 0.2f, 1);

	protected static GameObject Go(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	protected static T Ui<T>(string name, GameObject parent = null, string tag = "Untagged") where T : Component { return Go(name, parent, tag).AddComponent<T>(); }

	// a component whose inspector values are in place before it wakes, as a scene file gives them;
	// Unity fields left unset get an object of their own named after the field
	protected static T Add<T>(GameObject go, Action<T> inspector = null) where T : Component
	{
		// The object is switched off while the component is added, so its Awake and OnEnable wait
		// until the values below are set. The previous state is restored afterwards, so an object
		// that was inactive stays inactive.
		bool active = go.activeSelf;
		go.SetActive(false);
		T c = go.AddComponent<T>();
		if (inspector != null) inspector(c);
		// Only public instance fields that are still null after the callback and typed in a
		// UnityEngine namespace are filled. A GameObject gets a new RectTransform object, a
		// Component type a new object holding it, and a Sprite, Material or animator controller a
		// new instance, each named after the field. Other types, arrays of Unity types among them,
		// stay null unless the callback sets them, as Notices does.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			if (f.GetValue(c) != null || t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")) continue;
			if (t == typeof(GameObject)) f.SetValue(c, Ui<RectTransform>(f.Name).gameObject);
			else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(c, Go(f.Name).AddComponent(t));
			else if (t == typeof(Sprite) || t == typeof(Material) || t == typeof(RuntimeAnimatorController)) f.SetValue(c, Activator.CreateInstance(t));
		}
		go.SetActive(active);
		return c;
	}

	protected static int Premium { get { return Find<CurrencyManager>("AppManager").GetAmountOfCurrency("Premium"); } }
	protected static void Wallet(int coins, int premium)
	{
		// Index 0 holds coins and index 1 the currency Premium reads: Wallet(0, 12) followed by a
		// 10-bond unlock leaves Premium at 2.
		CurrencyManager wallet = Find<CurrencyManager>("AppManager");
		wallet.SetCurrency(0, coins);
		wallet.SetCurrency(1, premium);
	}

	// TurnOnBlur goes to the camera's image effects, which are not rebuilt
	protected static void NoErrors()
	{
		// TurnOnBlur errors are dropped; the rest are joined so a failing assert lists them.
		string errors = string.Join("\n", Engine.Errors.Where(e => !e.Contains("TurnOnBlur")));
		Assert.True(errors == "", errors);
	}

	// the Play Store telling of a purchase really paid and consumed: only a test makes the billing stand-in say so
	protected static void Paid(string sku)
	{
		// Reads both private static event delegates and invokes them in order, success then
		// consume, with a purchase for the sku. Each must already have a handler: an unsubscribed
		// field is null and the call throws.
		foreach (string e in new[] { "purchaseSucceededEvent", "consumePurchaseSucceededEvent" })
			((Delegate)typeof(GoogleIABManager).GetField(e, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).DynamicInvoke(new GooglePurchase { productId = sku });
	}

	protected Reports reports;

	// launched in English with the Book's tutorial done: the desk is open and the wallet holds what the test gives
	protected void Desk(int coins = 20, int premium = 5)
	{
		SecurePlayerPrefs.SetInt("FinishedBookTutorial", 1);
		Launch();
		// One frame runs after launch, then the wallet is overwritten with the test's amounts.
		Engine.Frame();
		Wallet(coins, premium);
		reports = new Reports();
	}

	/// <summary>
	/// True when a report starts with the event name and a space and contains the fragment, e.g.
	/// "plane_bought" with "\"latest_mission_completed\":\"4\"".
	/// </summary>
	protected bool Reported(string name, string values) { return reports.Values.Any(v => v.StartsWith(name + " ") && v.Contains(values)); }

	protected static void LoadScene(string name, Action build)
	{
		Engine.RegisterScene(name, build);
		Application.LoadLevel(name);
		Engine.Frames(2);
	}

	// the scene's notice box
	static void Notices()
	{
		// The notification button prefab gets a Button and a Label text; the box's icon and sound
		// arrays are set empty because Add leaves array fields null.
		GameObject button = Engine.Prefab("NotificationButton");
		button.AddComponent<Button>();
		Ui<Text>("Label", button);
		Add<UserNotifications>(Go("CanvasNotifications"), n =>
		{
			n.notificationButtonPrefab = button;
			n.iconSprites = new Sprite[0];
			n.notificationSounds = new AudioClip[0];
			n.slideDuration = 0.3f;
		});
	}

	static GameObject Circle(string name)
	{
		GameObject circle = Go(name);
		circle.AddComponent<Image>();
		circle.AddComponent<Animator>();
		return circle;
	}

	static void Visual(UpgradeVisualButton v, GameObject parent, bool paint)
	{
		// The price circle and the frame are named after the parent, e.g.
		// PaintButtonContainer2Price and PaintButtonContainer2Frame.
		v.orgParentOfObject = parent;
		v.isPaintButton = paint;
		v.priceCircle = Circle(parent.name + "Price");
		v.objectToChangeColor = Ui<Image>(parent.name + "Frame").gameObject;
	}

	// 3DGameStore: the hangar's planes, the lock and buy panel, the upgrade, paint, crosshair and exchange menus
	// (the War Bond store is AppManager's)
	protected static void Store()
	{
		Notices();
		GameScenes.LoadingScreen();
		GameScenes.Wake();
		GameObject hangar = Go("Hangar");
		// Six planes in browsing order, each a renderer named after the plane plus _Hanger; the
		// tests rely on this order, e.g. Camel at index 3.
		foreach (string p in new[] { "BE2C", "Nieuport12", "Triplane", "Camel", "Bristol", "Snipe" }) Go(p + "_Hanger", hangar).AddComponent<MeshRenderer>();
		Ui<Text>("PlaneName");
		Add<Canvas>(Go("CanvasStoreTutorial"), c => c.enabled = false);
		GameObject cam = Go("Main Camera", hangar, "MainCamera");
		cam.transform.position = new Vector3(0, 3, -12);
		cam.AddComponent<Camera>();
		// The orbit target is found by name, so the planes must be built first.
		Add<OrbitCameraStore>(cam, o => o.target = GameObject.Find("BE2C_Hanger").transform);
		Go("CameraCutscenePos", hangar);
		foreach (string n in new[] { "Canvas", "CanvasViewPlane", "CanvasStoreHelp" }) Go(n).AddComponent<Canvas>();
		Go("BuyPlaneAnimation").AddComponent<Cutscene>();

		foreach (string n in new[] { "UpgradeMenuBackground", "UpgradeMainMenu" })
		{
			GameObject menu = Ui<RectTransform>(n).gameObject;
			menu.AddComponent<ToggleStore>().storePanel = menu;
		}
		Add<CantUsePlaneWarning>(Ui<RectTransform>("CantUsePlaneWarning").gameObject);
		GameObject lockIcon = Go("PlaneLockIcon", hangar);
		// BuyPlaneButton is added first; the display plane's callback then hands it the display
		// plane and sets the lock icon before the display plane wakes.
		BuyPlaneButton buy = Add<BuyPlaneButton>(lockIcon);
		GameObject special = Go("UnlockSpecialButton");
		special.AddComponent<Button>();
		special.AddComponent<Animator>();
		special.AddComponent<AudioSource>();
		Ui<Text>("SpecialPrice", special);
		GameObject statsPanel = Go("PlaneStatsPanel");
		GameObject stats = Ui<Text>("PlaneStats", statsPanel, Tag).gameObject;
		Add<StoreDisplayPlane>(Go("StoreDisplayPlane"), s =>
		{
			buy.storeDisplayPlane = s;
			s.planeLockIcon = lockIcon;
			s.unLockPlaneSpecial = special.GetComponent<Button>();
			s.specialText = Ui<Text>("SpecialText");
			s.specialText.gameObject.AddComponent<ChangeUIObjectLanguage>();
			// The stats panel and its text serve as the display plane's paint buttons.
			s.paintButtons = new[] { statsPanel, stats };
		});
		stats.AddComponent<PlaneStatsInStoreInfo>();
		foreach (string n in new[] { "PlaneSub", "PaintSub" }) Ui<RectTransform>(n, null, Tag).gameObject.AddComponent<UpgradeSubMenuActivate>();

		GameObject row = Go("DurabilityButton", Go("DurabilityTab"), Tag);
		row.AddComponent<Button>();
		row.AddComponent<AudioSource>();
		Add<UpgradePlaneButton>(row, u => { u.priceCircle = Circle("DurabilityPrice"); u.bonusUpgradeArrow = Ui<Image>("DurabilityBonusArrow").gameObject; });

		GameObject paint = Go("PaintButtonContainer2");
		GameObject paintBuy = Go("PaintBuyButton", paint, Tag);
		Add<UpgradeVisualButton>(paintBuy, v => Visual(v, paint, true));
		GameObject thumb = Go("PaintThumbnail", paint, Tag);
		thumb.AddComponent<Image>();
		Add<DisplaySkinThumbnail>(thumb, d => { d.orgParentOfObject = paint; d.buyButton = paintBuy; });

		GameObject cross = Go("CrossHairUpgradeButton_3");
		GameObject crossBuy = Go("CrossHairBuyButton", cross, Tag);
		GameObject select = Go("CrossHairSelectButton", cross);
		// The select button knows its buy button, and the buy button gets the select button as its
		// extra crosshair object.
		Add<SelectCrosshairAfterPurchase>(select, s => s.buyButton = crossBuy);
		Add<UpgradeVisualButton>(crossBuy, v => { Visual(v, cross, false); v.crossHairExtraButtonObject = select; });
		Go("CrossHair1Button").AddComponent<SendMessageToAppManager>();

		foreach (int bonds in new[] { 1, 5 })
		{
			GameObject exchange = Go(bonds == 1 ? "ExchangeWarBond" : "ExchangeWarBonds");
			exchange.AddComponent<Animator>();
			exchange.AddComponent<AudioSource>();
			// Premium is exchanged for coins at bonds × 120 − 20: one bond gives 100 coins, five
			// give 580.
			Add<CurrencyExchange>(exchange, e => { e.currencyToSpendName = "Premium"; e.currencyToReceiveName = "Coins"; e.cost = bonds; e.reward = bonds * 120 - 20; });
		}
		Add<StoreDisplayMoney>(Ui<Text>("CoinsText").gameObject);
		// The coins display keeps its default currency name; the war bond display reads Premium.
		Add<StoreDisplayMoney>(Ui<Text>("WarBondsText").gameObject, m => m.currencyName = "Premium");
	}

	// a mission scene at its end: what GamePlayManager finds, the player's plane, the HUD timer, the results
	// and game-over canvases
	protected static void Results()
	{
		Notices();
		GameScenes.LoadingScreen();
		GameScenes.Wake();
		Ui<Image>("BlackFade");
		foreach (string n in new[] { "PauseMenuGUI", "RespawnMenu" }) Go("Panel", Go(n));
		GameObject earned = Go("MoneyEarnedSpawnGUI");
		earned.AddComponent<Animator>();
		Ui<Text>("moneyEarnedSpawn", earned);
		// The mission-failed text is nested as canvas, GUI, screen, DontGoDown, then Text.
		Ui<Text>("Text", Go("DontGoDown", Go("MissionFailedScreen", Go("MissionFailedGUI", Go("MissionFailedCanvas")))));
		Go("PlaneManager").AddComponent<PlaneManager>();
		Go("GamePlayManager").AddComponent<GamePlayManager>();
		Go("MoneyStoreGUI").AddComponent<Canvas>();
		Go("Player", null, "planePlayer").AddComponent<PlaneMovement>();
		Add<TimerForHUD>(Go("TimeGUI"));
		GameObject gui = Go("ResultsGUI", Go("ResultsCanvas"));
		GameObject page = Ui<Animator>("ResultsPage", gui).gameObject;
		page.AddComponent<RectTransform>();
		GameObject skip = Ui<Button>("SkipToThreeStars", gui).gameObject;
		skip.AddComponent<Animator>();
		// Results values: its page holding a Stars animator, the skip button, the star goals from
		// the StarGoalStats resource, and the win and fail text colours.
		Add<ResultsScreen>(gui, r =>
		{
			r.resultsScreenPage = page;
			r.starsAnimation = Ui<Animator>("Stars", page).gameObject;
			r.skipToThreeStars = skip.GetComponent<Button>();
			r.starGoalStats = Resources.Load<TextAsset>("StarGoalStats");
			r.winColorText = Win;
			r.failColorText = Color.red;
		});
		GameObject gameOverSkip = Go("GameOverSkipButton");
		gameOverSkip.AddComponent<Animator>();
		Add<SkipLevelFromGameOverScreen>(gameOverSkip);
	}
}

using System;
using System.Linq;
using System.Reflection;
using CinemaDirector;
using Prime31;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The scenes of the store, results and medal tests, their objects named as the game's code finds them
// and given the inspector values the scenes give them.
static class StoreScene
{
	public const string Tag = "UpgradeSubMenuButtons";
	public static readonly Color Win = new Color(0.3f, 0.8f, 0.2f, 1);

	public static GameObject Go(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static T Ui<T>(string name, GameObject parent = null, string tag = "Untagged") where T : Component { return Go(name, parent, tag).AddComponent<T>(); }

	public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	// a component whose inspector values are in place before it wakes, as a scene file gives them;
	// Unity fields left unset get an object of their own named after the field
	public static T Add<T>(GameObject go, Action<T> inspector = null) where T : Component
	{
		bool active = go.activeSelf;
		go.SetActive(false);
		T c = go.AddComponent<T>();
		if (inspector != null) inspector(c);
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

	public static int Coins { get { return UnityEngine.Object.FindObjectOfType<CurrencyManager>().GetAmountOfCurrency("Coins"); } }
	public static int Premium { get { return UnityEngine.Object.FindObjectOfType<CurrencyManager>().GetAmountOfCurrency("Premium"); } }
	public static void Wallet(int coins, int premium)
	{
		CurrencyManager wallet = UnityEngine.Object.FindObjectOfType<CurrencyManager>();
		wallet.SetCurrency(0, coins);
		wallet.SetCurrency(1, premium);
	}

	public static bool Reported(string name, string value) { return Engine.Log.Any(l => l.Contains("GA hit sent: event " + name + " ") && l.Contains(value)); }

	// TurnOnBlur goes to the camera's image effects, which are not rebuilt
	public static void NoErrors()
	{
		string errors = string.Join("\n", Engine.Errors.Where(e => !e.Contains("TurnOnBlur")));
		Assert.True(errors == "", errors);
	}

	// the Play Store telling of a purchase really paid and consumed: only a test makes the billing stand-in say so
	public static void Paid(string sku)
	{
		foreach (string e in new[] { "purchaseSucceededEvent", "consumePurchaseSucceededEvent" })
			((Delegate)typeof(GoogleIABManager).GetField(e, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).DynamicInvoke(new GooglePurchase { productId = sku });
	}

	// the first scene: AppManager as it is built there, its first launch done and English chosen, with
	// the desk's loading screen and store button
	public static AppManagerGame App()
	{
		SecurePlayerPrefs.SetInt("FinishedBookTutorial", 1);
		GameObject app = Go("AppManager");
		app.AddComponent<AudioSource>();
		Add<CurrencyManager>(app, c => c.currencies = new[] { new Currency { name = "Coins" }, new Currency { name = "Premium" } });
		Add<StoreUpgradeValues>(app, v =>
		{
			v.fixedPriceArray = new[] { 50, 75, 100, 150, 200, 250, 300, 400, 500, 600, 750, 900, 1050, 1200, 1400, 1600, 1800, 2000, 2250, 2500 };
			v.fixedPriceOfPlanesArray = new[] { 0, 1500, 4000, 8000, 12000, 20000 };
			v.fixedPriceOfPlanesPremiumArray = new[] { 0, 15, 30, 50, 70, 100 };
			v.fixedPriceOfPlanesForBonusPremiumArray = new[] { 5, 8, 10, 12, 15, 20 };
			v.fixedTempUpgradePriceMultiplierArray = new[] { 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f };
		});
		app.AddComponent<GameManager>();
		Add<StarManager>(app, s => { s.numLevels = 38; s.chapterStarGoals = new[] { 0, 8, 30, 60 }; s.numPages = 10; });
		AppManagerGame game = app.AddComponent<AppManagerGame>();
		Add<LanguageUITextLoader>(app, l => l.listOfWordsFile = new TextAsset());
		app.AddComponent<UpgradeValuesLoader>();
		app.AddComponent<GAReporter>();
		Notices();
		GameObject loading = Go("LoadingScreenCanvas");
		Add<Canvas>(loading, c => c.enabled = false);
		foreach (string n in new[] { "LoadingScreen", "Logo_English", "Logo_French" }) Ui<Image>(n, loading);
		foreach (string n in new[] { "PlaneTitle", "Loading", "PlaneSubTitle" })
		{
			Text text = Ui<Text>(n, loading);
			text.text = n;
			text.gameObject.AddComponent<ChangeUIObjectLanguage>();
		}
		Go("StoreButton").AddComponent<GoToStore>();
		Engine.Frame();
		game.SetLanguage("EN");
		return game;
	}

	public static void LoadScene(string name, Action build)
	{
		Engine.RegisterScene(name, build);
		Application.LoadLevel(name);
		Engine.Frames(2);
	}

	public static UserNotifications Notices()
	{
		GameObject button = Engine.Prefab("NotificationButton");
		button.AddComponent<Button>();
		Ui<Text>("Label", button);
		return Add<UserNotifications>(Go("CanvasNotifications"), n =>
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
		v.orgParentOfObject = parent;
		v.isPaintButton = paint;
		v.priceCircle = Circle(parent.name + "Price");
		v.objectToChangeColor = Ui<Image>(parent.name + "Frame").gameObject;
	}

	// 3DGameStore: the hangar's planes, the lock and buy panel, upgrade, paint, crosshair, exchange and War Bond menus
	public static void Store()
	{
		Notices();
		GameObject hangar = Go("Hangar");
		foreach (string p in new[] { "BE2C", "Nieuport12", "Triplane", "Camel", "Bristol", "Snipe" }) Go(p + "_Hanger", hangar).AddComponent<MeshRenderer>();
		Ui<Text>("PlaneName");
		Add<Canvas>(Go("CanvasStoreTutorial"), c => c.enabled = false);
		GameObject cam = Go("Main Camera", hangar, "MainCamera");
		cam.transform.position = new Vector3(0, 3, -12);
		cam.AddComponent<Camera>();
		Add<OrbitCameraStore>(cam, o => o.target = GameObject.Find("BE2C_Hanger").transform);
		Go("CameraCutscenePos", hangar);
		foreach (string n in new[] { "Canvas", "CanvasViewPlane", "CanvasStoreHelp" }) Go(n).AddComponent<Canvas>();
		Go("BuyPlaneAnimation").AddComponent<Cutscene>();

		PremiumStore();

		foreach (string n in new[] { "UpgradeMenuBackground", "UpgradeMainMenu" })
		{
			GameObject menu = Ui<RectTransform>(n).gameObject;
			menu.AddComponent<ToggleStore>().storePanel = menu;
		}
		Add<CantUsePlaneWarning>(Ui<RectTransform>("CantUsePlaneWarning").gameObject);
		GameObject lockIcon = Go("PlaneLockIcon", hangar);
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
		Add<SelectCrosshairAfterPurchase>(select, s => s.buyButton = crossBuy);
		Add<UpgradeVisualButton>(crossBuy, v => { Visual(v, cross, false); v.crossHairExtraButtonObject = select; });
		Go("CrossHair1Button").AddComponent<SendMessageToAppManager>();

		foreach (int bonds in new[] { 1, 5 })
		{
			GameObject exchange = Go(bonds == 1 ? "ExchangeWarBond" : "ExchangeWarBonds");
			exchange.AddComponent<Animator>();
			exchange.AddComponent<AudioSource>();
			Add<CurrencyExchange>(exchange, e => { e.currencyToSpendName = "Premium"; e.currencyToReceiveName = "Coins"; e.cost = bonds; e.reward = bonds * 120 - 20; });
		}
		Add<StoreDisplayMoney>(Ui<Text>("CoinsText").gameObject);
		Add<StoreDisplayMoney>(Ui<Text>("WarBondsText").gameObject, m => m.currencyName = "Premium");
	}

	// the War Bond and coin pack store that a refused purchase opens
	static void PremiumStore()
	{
		GameObject premium = Go("CanvasPremium");
		SeedStoreProduct[] products = { new SeedStoreProduct { AndroidProductID = "coins_package_1" }, new SeedStoreProduct { AndroidProductID = "premium_package_1" } };
		GameObject[] packs = products.Select(p => Go(p.AndroidProductID, premium)).ToArray();
		for (int i = 0; i < packs.Length; i++)
		{
			packs[i].AddComponent<Button>();
			Add<BlackFlightStoreItem>(packs[i]);
			Add<SeedStoreItem>(packs[i], s => s.product = products[i]);
			packs[i].SetActive(false);
		}
		Add<SeedStore>(premium, s => { s.products = products; s.productButtons = packs; s.productItems = packs.Select(p => p.GetComponent<SeedStoreItem>()).ToArray(); });
		Add<BlackFlightStore>(premium, b => b.textToChangeLanguage = new GameObject[0]);
	}

	// a mission scene at its end: what GamePlayManager finds, the player's plane, the HUD timer, the results
	// and game-over canvases
	public static void Results()
	{
		Notices();
		PremiumStore();
		Ui<Image>("BlackFade");
		foreach (string n in new[] { "PauseMenuGUI", "RespawnMenu" }) Go("Panel", Go(n));
		GameObject earned = Go("MoneyEarnedSpawnGUI");
		earned.AddComponent<Animator>();
		Ui<Text>("moneyEarnedSpawn", earned);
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

	// the desk's medal cabinet and info panel, and the MedalController kept from scene to scene with its
	// medals and progress pop-ups
	public static MedalDisplay Medals()
	{
		GameObject kept = Go("MedalController");
		int[] three = { 100, 250, 500 }, four = { 100, 250, 500, 1000 };
		MedalBase[] medals =
		{
			Medal<AccuracyMedal>(kept, "Accuracy", three, m => m.goals = new[] { 1, 3, 5 }),
			Medal<SpeedMedal>(kept, "Speed", three, m => m.numMissionGoals = new[] { 3, 10, 20 }),
			Medal<HealthMedal>(kept, "Health", three, m => m.goals = new[] { 2, 5, 10 }),
			Medal<KillsMedal>(kept, "Kills", three, m => m.goals = new[] { 10, 50, 150 }),
			Medal<BombingMedal>(kept, "Bombing", three, m => m.goals = new[] { 10, 25, 60 }),
			Medal<AllyProtectMedal>(kept, "Ally", three, m => m.goals = new[] { 3, 8, 15 }),
			Medal<MultikillMedal>(kept, "Multikill", three, m => m.goals = new[] { 5, 20, 50 }),
			Medal<AceMedal>(kept, "Ace", three, m => m.goals = new[] { 5, 20, 50 }),
			Medal<BossMedal>(kept, "Bosses", four, m => m.missions = new[] { 4, 14, 28, 37 }),
			Medal<StarsMedal>(kept, "Stars", four, m => m.goals = new[] { 25, 50, 80, 111 }),
		};
		GameObject popups = Go("MedalProgressCanvas", kept);
		MedalProgressDisplay[] displays = new MedalProgressDisplay[2];
		for (int i = 0; i < displays.Length; i++)
			displays[i] = Add<MedalProgressDisplay>(Ui<RectTransform>("MedalProgress" + i, popups).gameObject, d => { d.moveDuration = 0.5f; d.displayDuration = 2; });
		MedalProgressDisplayController progress = Add<MedalProgressDisplayController>(popups, c => { c.displays = displays; c.delay = 0.5f; });

		GameObject cabinet = Go("MedalCabinet");
		Renderer[] front = new Renderer[medals.Length], back = new Renderer[medals.Length];
		for (int i = 0; i < medals.Length; i++)
		{
			GameObject m = Go("Medal" + medals[i].displayName, cabinet);
			front[i] = m.AddComponent<MeshRenderer>();
			back[i] = Go("Back", m).AddComponent<MeshRenderer>();
			m.AddComponent<Animator>();
			m.AddComponent<EventTrigger>();
			Add<MedalInfoDisplayTrigger>(m, t => t.medalType = (MedalType)i);
		}
		MedalDisplay display = Add<MedalDisplay>(cabinet, d => { d.medalRenderers = front; d.secondaryRenderers = back; d.rankMats = new[] { new Material(), new Material(), new Material(), new Material() }; });
		foreach (Renderer r in front) Add<TriggerNewMaterial>(r.gameObject, t => { t.medalDisplay = display; t.stateName = "MedalUpgrade"; });
		GameObject panel = Ui<RectTransform>("MedalInfoPanel").gameObject;
		ToggleStore toggle = Go("MedalInfoToggle").AddComponent<ToggleStore>();
		toggle.storePanel = panel;
		GameObject info = Go("CanvasMedals");
		info.AddComponent<AudioSource>();
		Add<MedalInfoDisplay>(info, d => { d.toggle = toggle; d.lockedColour = Color.gray; d.unlockedColour = Win; });
		Add<MedalController>(kept, c => { c.medals = medals; c.display = progress; c.notificationIconNames = new[] { "Bronze", "Silver", "Gold", "Platinum" }; });
		return display;
	}

	static T Medal<T>(GameObject go, string name, int[] rewards, Action<T> goals) where T : MedalBase
	{
		return Add<T>(go, m =>
		{
			m.prefsName = "medal_" + name.ToLowerInvariant();
			m.displayName = name;
			m.shortDescription = name;
			m.fullDescription = name + " medal";
			m.units = "missions";
			m.rankRewards = rewards;
			goals(m);
		});
	}
}

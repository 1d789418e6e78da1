// The scenes of the Unity project, built in code as engine data: the first scene ("AppManager", the
// language buttons, the loading screen) and "Book" (desk, book, stories, options, medal cabinet).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code and registers them with the engine by name. Each builder
/// creates its root objects asleep through Go and activates them together with Wake once every
/// field is filled, so components see their settings before Awake.
/// </summary>
public static class GameScenes
{
	/// <summary>
	/// Scene name used both for registering BuildFirst and for the load in Launch; the two must
	/// stay equal.
	/// </summary>
	public const string First = "Start";
	// where the first scene's ServerProfile points: the server stand-in on this machine
	public static string ServerUrl = "http://127.0.0.1:8765/";
	/// <summary>
	/// Parentless objects made by Go since the last Wake. Every builder ends with Wake, otherwise
	/// its roots stay inactive and would be woken by the next scene's build instead.
	/// </summary>
	static List<GameObject> roots = new List<GameObject>();

	/// <summary>
	/// Binds each scene name to the builder that fills it; Launch calls this before loading, so the
	/// name is known when it is asked for.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene(First, BuildFirst);
		Engine.RegisterScene("Book", BuildBook);
	}

	// what the player does at launch: the first scene loaded and its objects awake
	public static void Launch()
	{
		// Registration has to come first: LoadLevel looks the first scene up by the name
		// registered here.
		Register();
		Application.LoadLevel(First);
		Engine.Frame();
	}

	// a root sleeps until Wake, so its components get their inspector values before Awake, as in a scene
	public static GameObject Go(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// Only roots are tracked and switched off; a child follows its root's active state, and
		// worldPositionStays false keeps its local placement at the parent's origin.
		if (parent == null) { go.SetActive(false); roots.Add(go); }
		else go.transform.SetParent(parent, false);
		return go;
	}
	/// <summary>
	/// Roots are activated in creation order, so AppManager wakes before objects built after it.
	/// The loop walks a copy of the list, so the list itself is not enumerated while components
	/// wake.
	/// </summary>
	public static void Wake() { foreach (GameObject go in roots.ToArray()) go.SetActive(true); roots.Clear(); }
	/// <summary>
	/// With no parent the new object is a sleeping root, so the component can be configured before
	/// its Awake.
	/// </summary>
	public static T Add<T>(string name, Transform parent = null) where T : Component { return Go(name, parent).AddComponent<T>(); }
	/// <summary>
	/// The text is set while the object is still asleep; translated labels also get
	/// ChangeUIObjectLanguage.
	/// </summary>
	public static Text Label(string name, Transform parent, string text, bool translated = false)
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		if (translated) label.gameObject.AddComponent<ChangeUIObjectLanguage>();
		return label;
	}
	/// <summary>
	/// The listener is attached at build time, before the button is awake.
	/// </summary>
	public static Button Click(string name, Transform parent, UnityAction action)
	{
		Button button = Add<Button>(name, parent);
		button.onClick.AddListener(action);
		return button;
	}
	/// <summary>
	/// Used here only on children, so the object stays inactive when Wake activates its root.
	/// Returning the object lets it wrap a Go call inline.
	/// </summary>
	static GameObject Off(GameObject go) { go.SetActive(false); return go; }

	static void BuildFirst()
	{
		// AppManager is built first so the language buttons' handlers below can capture it.
		GameObject app = AppManager();
		Transform canvas = Add<Canvas>("CanvasLanguage").transform;
		foreach (string language in new[] { "EN", "FR" })
			Click(language + "Button", canvas, () => { app.GetComponent<AppManagerGame>().SetLanguage(language); app.GetComponent<GameManager>().GoBackToMenu(); });
		LoadingScreen();
		// ServerUrl is read at build time, so a --server value set before Launch reaches the
		// server profile.
		Sprout(ServerUrl);
		// Wake runs last, after the loading screen and server objects exist, so no component wakes
		// with unset fields.
		Wake();
	}

	// the persistent object that talks to the game's three servers, all at one address
	public static SproutServerManager Sprout(string url)
	{
		// Created as a sleeping root; BuildFirst's Wake activates it.
		SproutServerManager servers = Add<SproutServerManager>("Sprout");
		servers.connectionTestTimeout = 5000;
		// A single profile, with the message, stats and user servers all given the same URL.
		servers.serverProfiles = new[] { new ServerProfile { profileName = "stand-in", appName = "BlackFlight", messageServerAddress = url, statsServerAddress = url, userServerAddress = url } };
		GameObject go = servers.gameObject;
		go.AddComponent<SproutManager>();
		go.AddComponent<SproutAnalyticsReporter>();
		go.AddComponent<GAReporter>();
		go.AddComponent<BlackFlightSprout>();
		// The notifier is told to act in "Book", the name registered for BuildBook.
		go.AddComponent<BlackFlightMessageNotifier>().sceneNameToActivateIn = "Book";
		return servers;
	}

	/// <summary>
	/// Returns the AppManager root still asleep; the caller must Wake it. The object carries
	/// currencies, store prices, star goals, language and the premium store canvas.
	/// </summary>
	public static GameObject AppManager()
	{
		GameObject app = Go("AppManager");
		// Program reads the currencies by these exact names, "Coins" and "Premium".
		app.AddComponent<CurrencyManager>().currencies = new[] { new Currency { name = "Coins" }, new Currency { name = "Premium" } };
		StoreUpgradeValues values = app.AddComponent<StoreUpgradeValues>();
		// Fills the array the component already holds, at its own length: index 0 gets 30, index 1
		// gets 60, index 4 gets 150.
		for (int i = 0; i < values.fixedPriceArray.Length; i++) values.fixedPriceArray[i] = 30 * (i + 1);
		// Each of the four plane price tables here has six entries.
		values.fixedPriceOfPlanesArray = new[] { 0, 400, 1200, 2500, 4000, 6000 };
		values.fixedPriceOfPlanesPremiumArray = new[] { 0, 20, 40, 60, 80, 100 };
		values.fixedPriceOfPlanesForBonusPremiumArray = new[] { 10, 15, 20, 25, 30, 35 };
		values.fixedTempUpgradePriceMultiplierArray = new[] { 1f, 1.5f, 2f, 3f, 4f, 5f };
		StarManager stars = app.AddComponent<StarManager>();
		stars.numLevels = 38;
		stars.numPages = 10;
		// Four chapter star goals, starting at 0.
		stars.chapterStarGoals = new[] { 0, 8, 30, 60 };
		string chapter = "Earn more stars to unlock this chapter", page = "Complete the previous missions to unlock this page";
		// One reason per page for the 10 pages: pages 3, 5 and 7 give the chapter reason, pages 4,
		// 6 and 8 the page reason, and pages 0 to 2 and 9 none.
		stars.pageLockReasons = new[] { "", "", "", chapter, page, chapter, page, chapter, page, "" };
		AppManagerGame game = app.AddComponent<AppManagerGame>();
		app.AddComponent<GameManager>();
		// The word list is loaded from Resources under "listOfWords".
		app.AddComponent<LanguageUITextLoader>().listOfWordsFile = Resources.Load<TextAsset>("listOfWords");
		app.AddComponent<AudioSource>();
		app.AddComponent<UpgradeValuesLoader>();
		app.AddComponent<ScreenResolution>();
		// The premium store canvas is a child of AppManager, switched off. It is handed to
		// AppManagerGame at the end as the menu to turn on in the Book.
		GameObject premium = Off(Go("CanvasPremium", app.transform));
		premium.AddComponent<Canvas>();
		SeedStore store = premium.AddComponent<SeedStore>();
		// Eight product IDs, each used for both the Android and the iOS product.
		string[] packs = { "coins_package_1", "coins_package_2", "coins_package_3", "coins_package_4", "premium_package_1", "premium_package_2", "premium_package_3", "premium_package_4" };
		store.products = new SeedStoreProduct[packs.Length];
		store.productButtons = new GameObject[packs.Length];
		store.productItems = new SeedStoreItem[packs.Length];
		// Index i ties together the product, its button object (off), the store item showing its
		// price and the SeedStoreItem that points back at the same product.
		for (int i = 0; i < packs.Length; i++)
		{
			store.products[i] = new SeedStoreProduct { AndroidProductID = packs[i], iOSProductID = packs[i] };
			store.productButtons[i] = Off(Go(packs[i], premium.transform));
			store.productButtons[i].AddComponent<Button>();
			store.productButtons[i].AddComponent<BlackFlightStoreItem>().priceLabel = Label("Price", store.productButtons[i].transform, "");
			store.productItems[i] = store.productButtons[i].AddComponent<SeedStoreItem>();
			store.productItems[i].product = store.products[i];
		}
		store.normalView = Go("NormalView", premium.transform);
		store.errorView = Go("ErrorView", premium.transform);
		store.showAnimation = premium.AddComponent<Animator>();
		// Only the store's title label is translated.
		premium.AddComponent<BlackFlightStore>().textToChangeLanguage = new[] { Label("PremiumTitle", premium.transform, "War Bonds", true).gameObject };
		game.premiumMenuToTurnOnInBook = premium;
		return app;
	}

	/// <summary>
	/// Each scene builds its own loading screen. It is built hidden: the canvas and both logo
	/// images start disabled, and only the "Loading" and "Featured Aircraft" labels are translated.
	/// </summary>
	public static void LoadingScreen()
	{
		Transform canvas = Go("LoadingScreenCanvas").transform;
		canvas.gameObject.AddComponent<Canvas>().enabled = false;
		Add<Image>("LoadingScreen", canvas);
		Label("PlaneTitle", canvas, "");
		Label("Loading", canvas, "Loading", true);
		Label("PlaneSubTitle", canvas, "Featured Aircraft", true);
		Add<Image>("Logo_English", canvas).enabled = false;
		Add<Image>("Logo_French", canvas).enabled = false;
	}

	static void BuildBook()
	{
		// Nine camera spots. The order of these names must match the assignments to BookCamera
		// below: index 0 becomes StartPos and index 8 cutScenePos.
		string[] spotNames = { "StartScene", "EndScene", "PageScene", "MedalsScene", "CreditsScene", "StoryScene", "SocialScene", "FeedbackScene", "CutsceneScene" };
		Transform[] spots = new Transform[spotNames.Length];
		// The spots are placed along x by index, so PageScene sits at (2, 1, -2).
		for (int i = 0; i < spots.Length; i++) { spots[i] = Go(spotNames[i]).transform; spots[i].position = new Vector3(i, 1, -2); }
		Transform ui = Add<Canvas>("CanvasBook").transform;
		Transform fadeCanvas = Add<Canvas>("CanvasFade").transform;
		fadeCanvas.gameObject.AddComponent<GraphicRaycaster>();
		// The fader sits on its own canvas with a raycaster.
		FullScreenFader fader = Add<Image>("FullScreenFader", fadeCanvas).gameObject.AddComponent<FullScreenFader>();
		GameObject deskTutorialButton = Add<Canvas>("DeskTutorialButton").gameObject;
		Add<Image>("TitleImage", ui).gameObject.AddComponent<ChangeImageForLanguageSimple>().FRImage = new Sprite { name = "TitleFR" };

		GameObject book = Go("Book");
		MegaBookBuilder mega = book.AddComponent<MegaBookBuilder>();
		// The book starts at page -1 and turns a page in 0.5 s.
		mega.page = -1;
		mega.turntime = 0.5f;
		Go("Cover", book.transform);
		Go("Pages", book.transform).AddComponent<MeshRenderer>();
		// The book's page art is swapped between the EN and FR textures.
		ChangeImageForLanguage pagesArt = book.AddComponent<ChangeImageForLanguage>();
		pagesArt.bookObject = book;
		pagesArt.ENTexture = new Texture2D { name = "BookPagesEN" };
		pagesArt.FRTexture = new Texture2D { name = "BookPagesFR" };

		GameObject swipe = Go("SwipePageTurn");
		swipe.AddComponent<AudioSource>();
		FlipPages flip = swipe.AddComponent<FlipPages>();
		flip.book = mega;
		flip.bookController = book;
		flip.lockedPagesWarning = Off(Go("LockedPagesWarning", ui));
		flip.lockedPagesWarningText = Label("LockedPagesWarningText", flip.lockedPagesWarning.transform, "", true);

		// The back and book-view handlers capture the variable cam, not its value. It is still
		// null here but is assigned below, before Wake can make any button clickable.
		BookCamera cam = null;
		GameObject back = Click("BackButton", ui, () => cam.Back()).gameObject;
		Click("BookViewButton", ui, () => cam.GoToBookView(true));
		GameObject dialogGo = Go("DialogManager");
		DialogManagerBook dialog = dialogGo.AddComponent<DialogManagerBook>();
		dialog.audioForDialog = dialogGo.AddComponent<AudioSource>();
		// The skip button calls the dialog's skipDialogInProgress. The same back button object is
		// shared by the dialog, the camera and the intro.
		dialog.skipButton = Click("SkipButton", ui, dialog.skipDialogInProgress).gameObject;
		dialog.backButton = back;
		dialog.pageTurn = swipe;
		dialog.fullScreenFader = fader;
		dialog.textBackground = Off(Go("TextBackground", ui));
		dialog.textBoxForSubTitles = Label("SubtitleText", dialog.textBackground.transform, "");
		dialog.textBoxForSubTitles.gameObject.AddComponent<DialogText>();
		dialog.deskTutorialButton = deskTutorialButton;

		GameObject camGo = Go("Main Camera");
		// The tag lets Camera.main find this camera.
		camGo.tag = "MainCamera";
		camGo.transform.position = new Vector3(0, 1, -1);
		camGo.AddComponent<Camera>();
		cam = camGo.AddComponent<BookCamera>();
		cam.StartPos = spots[0]; cam.EndPos = spots[1]; cam.PagePos = spots[2]; cam.medalPos = spots[3]; cam.creditsPos = spots[4];
		cam.storyPos = spots[5]; cam.socialPos = spots[6]; cam.feedbackPos = spots[7]; cam.cutScenePos = spots[8];
		cam.UICamera = Add<Camera>("UICamera");
		cam.bookController = book;
		cam.flipPages = swipe;
		cam.deskMenuButtonsPanel = Go("DeskMenuButtons", ui);
		cam.backButton = back;
		cam.dimFadeColour = new Color(0, 0, 0, 0.5f);
		// canvasItems and buttonsToTurnOff share one empty array.
		cam.canvasItems = cam.buttonsToTurnOff = new GameObject[0];
		cam.fullScreenFader = fader;
		cam.bookButtonsGroup = Add<CanvasGroup>("BookButtons", ui);
		cam.dialogManagerBook = dialog;
		cam.deskTutorialCanvas = Add<Canvas>("DeskTutorialCanvas").gameObject;
		cam.starAmountDisplayObject = Go("StarAmount", ui);
		cam.deskInfoButtonObject = Go("DeskInfoButton", ui);

		IntroToDeskScene intro = Add<IntroToDeskScene>("BookTutorial");
		intro.dialogManagerBook = dialog;
		intro.canvasRedArrow = Add<Canvas>("CanvasRedArrow").gameObject;
		Off(Add<Image>("RedArrow", intro.canvasRedArrow.transform).gameObject).AddComponent<IntroRedArrowIndicatorFade>();
		intro.socialView = Go("SocialView", ui);
		intro.creditsView = Go("CreditsView", ui);
		intro.feedBackView = Go("FeedbackView", ui);
		intro.medalView = Go("MedalView", ui);
		intro.backButton = back;
		intro.deskTutorialButton = deskTutorialButton;
		intro.fastChooseCanvas = Add<Canvas>("FastChooseCanvas").gameObject;
		// Four canvases start disabled: the red arrow, the book tutorial, the credits and the desk
		// tutorial. Two of them are created inline here.
		foreach (Canvas c in new[] { intro.canvasRedArrow.GetComponent<Canvas>(), Add<Canvas>("CanvasBookTutorial"), Add<Canvas>("CanvasCredits"), cam.deskTutorialCanvas.GetComponent<Canvas>() }) c.enabled = false;

		GameObject notices = Go("CanvasNotifications");
		UserNotifications notifications = notices.AddComponent<UserNotifications>();
		notifications.notificationObject = Add<Image>("Notification", notices.transform).gameObject;
		notifications.titleLabel = Label("Title", notifications.notificationObject.transform, "");
		notifications.bodyLabel = Label("Body", notifications.notificationObject.transform, "");
		notifications.iconImage = Add<Image>("Icon", notifications.notificationObject.transform);
		notifications.touchBlocker = Add<Image>("TouchBlocker", notices.transform);
		notifications.iconSprites = new Sprite[0];
		notifications.notificationSounds = new AudioClip[0];
		notifications.notificationSound = notices.AddComponent<AudioSource>();
		notifications.slideDuration = 0.3f;
		// The notification button template gets a Button and a "Label" child here.
		notifications.notificationButtonPrefab = Engine.Prefab("NotificationButton");
		notifications.notificationButtonPrefab.AddComponent<Button>();
		Label("Label", notifications.notificationButtonPrefab.transform, "");
		GoToStore store = Add<GoToStore>("StoreButton", ui);
		store.gameObject.AddComponent<Button>().onClick.AddListener(store.GoToStoreMenu);
		// Medals builds its own roots, which the Wake at the end of BuildBook also activates.
		Medals();
		GameObject medalCanvas = Go("CanvasMedals");
		medalCanvas.AddComponent<AudioSource>();
		ToggleStore infoToggle = medalCanvas.AddComponent<ToggleStore>();
		Transform infoPanel = Add<Image>("MedalInfoPanel", medalCanvas.transform).transform;
		infoToggle.storePanel = infoPanel.gameObject;
		MedalInfoDisplay info = medalCanvas.AddComponent<MedalInfoDisplay>();
		info.toggle = infoToggle;
		// Reflection fills every public field of MedalInfoDisplay typed Text with a label named
		// after the field, under the info panel. A new Text field added there gets a label without
		// a change here.
		foreach (FieldInfo field in typeof(MedalInfoDisplay).GetFields())
			if (field.FieldType == typeof(Text)) field.SetValue(info, Label(field.Name, infoPanel, ""));
		info.medalDisplay3Ranks = Go("ThreeRanks", infoPanel);
		info.medalDisplay4Ranks = Go("FourRanks", infoPanel);
		info.icon = Add<Image>("MedalIcon", infoPanel);
		info.lockedColour = Color.gray;
		info.unlockedColour = Color.white;

		Add<RawImage>("RawImage").gameObject.AddComponent<RenderTextureMainView>();
		Transform oc = Add<Canvas>("CanvasOptions").transform;
		OptionsPlayerPrefsGraphics graphics = Add<OptionsPlayerPrefsGraphics>("Graphics", oc);
		// Both lambdas capture graphics, which is already assigned; the method name is kept as
		// written.
		graphics.leftButton = Click("GraphicsLeft", oc, () => graphics.changeGrpahicsFromOptionsMenu("left"));
		graphics.rightButton = Click("GraphicsRight", oc, () => graphics.changeGrpahicsFromOptionsMenu("right"));
		graphics.changeQualityLoading = Off(Go("ChangeQualityLoading", oc));
		graphics.resolutionObject = Go("Resolution", oc);
		graphics.displayText = Label("GraphicsText", oc, "", true);
		OptionsPlayerPrefs options = Add<OptionsPlayerPrefs>("Options", oc);
		options.XInvertObject = Add<Toggle>("XInvert", oc).gameObject;
		options.YInvertObject = Add<Toggle>("YInvert", oc).gameObject;
		options.XSensitivityObject = Add<Slider>("XSensitivity", oc).gameObject;
		options.YSensitivityObject = Add<Slider>("YSensitivity", oc).gameObject;
		options.overallSensitivityObject = Add<Slider>("Sensitivity", oc).gameObject;
		// These buttons have the same names as the first scene's language buttons.
		options.ENButton = Click("ENButton", oc, () => options.ChangeLanguageFromOptionsMenu("EN"));
		options.FRButton = Click("FRButton", oc, () => options.ChangeLanguageFromOptionsMenu("FR"));
		options.storyButton = Click("StoryButton", oc, options.ResetStory);
		options.accelerometerButton = Click("AccelerometerButton", oc, options.ResetAccelerometer);
		options.versionNumberDisplay = Label("Version", oc, "");
		ToggleMenuButton controls = Add<Image>("ControlsButton", oc).gameObject.AddComponent<ToggleMenuButton>();
		controls.gameObject.AddComponent<Button>().onClick.AddListener(controls.TogglePause);
		controls.menuToToggle = Off(Go("ControlsMenu", oc));

		// One empty-star sprite is shared by every pin.
		Sprite noStar = new Sprite { name = "StarEmpty" };
		Transform pins = Go("Pins").transform;
		// Builds pins for missions 1 to 37.
		for (int n = 1; n <= 37; n++)
		{
			SendMissionFromButton pin = Add<SendMissionFromButton>("Mission" + n, pins);
			// The for variable n is a single variable shared across iterations, so a lambda
			// capturing it would see 38 after the loop. Copying it into mission gives each pin's
			// click its own number.
			int mission = n;
			pin.missionNum = n;
			pin.notEarnedStar = noStar;
			pin.gameObject.AddComponent<Button>().onClick.AddListener(() => pin.SendSetMission(mission));
			Label("Text", pin.transform, "Mission " + n);
			Add<MeshRenderer>("Pin", pin.transform).gameObject.AddComponent<PinDropOnBook>();
			pin.star1 = Add<SpriteRenderer>("Star1", pin.transform).gameObject;
			pin.star2 = Add<SpriteRenderer>("Star2", pin.transform).gameObject;
			pin.star3 = Add<SpriteRenderer>("Star3", pin.transform).gameObject;
		}

		Transform gui = Go("ScreenSpaceGUI").transform;
		// The close-page button starts off and calls ClosePageMenu.
		ClosePageMenuButton close = Off(Go("ClosePageButton", gui)).AddComponent<ClosePageMenuButton>();
		close.gameObject.AddComponent<Button>().onClick.AddListener(close.ClosePageMenu);
		Go("Scroll", ui);
		SelectPageButton select = Add<SelectPageButton>("SelectPage", ui);
		// The page selector's "Selected" marker starts off.
		Off(Go("Selected", select.transform));
		select.gameObject.AddComponent<Button>().onClick.AddListener(select.ToggleSelectPage);
		LoadingScreen();
		// Wakes every root built above, including those from Medals and LoadingScreen.
		Wake();
	}

	// the medals and their controller, kept across scenes, and the desk's medal cabinet
	static void Medals()
	{
		GameObject go = Go("MedalController");
		MedalController controller = go.AddComponent<MedalController>();
		// The info child starts off; there are four notification icon names, one per rank.
		controller.medalInfoDisplay = Off(Go("MedalInfo", go.transform));
		controller.notificationIconNames = new[] { "Bronze", "Silver", "Gold", "Platinum" };
		Transform popups = Add<Canvas>("MedalProgressCanvas", go.transform).transform;
		controller.display = popups.gameObject.AddComponent<MedalProgressDisplayController>();
		controller.display.delay = 0.5f;
		// Two progress popups, shown after a 0.5 s delay, each moving for 0.5 and showing for 2.
		controller.display.displays = new MedalProgressDisplay[2];
		for (int i = 0; i < 2; i++)
		{
			MedalProgressDisplay popup = Add<RectTransform>("MedalProgress" + i, popups).gameObject.AddComponent<MedalProgressDisplay>();
			popup.titleLabel = Label("Title", popup.transform, "");
			popup.descriptLabel = Label("Description", popup.transform, "");
			popup.moveDuration = 0.5f;
			popup.displayDuration = 2;
			controller.display.displays[i] = popup;
		}
		// Ten medals are added in this order. Most have three ranks; Bosses and Stars pass 4.
		// Speed sets numMissionGoals and Bosses sets missions instead of goals.
		Medal<AccuracyMedal>(go, "Accuracy", "missions").goals = new[] { 1, 5, 10 };
		Medal<SpeedMedal>(go, "Speed", "missions").numMissionGoals = new[] { 1, 5, 10 };
		Medal<HealthMedal>(go, "Health", "missions").goals = new[] { 1, 5, 10 };
		Medal<KillsMedal>(go, "Kills", "kills").goals = new[] { 50, 200, 500 };
		Medal<BombingMedal>(go, "Bombing", "targets").goals = new[] { 10, 50, 100 };
		Medal<AllyProtectMedal>(go, "Ally Protection", "missions").goals = new[] { 1, 5, 10 };
		Medal<MultikillMedal>(go, "Multikill", "multikills").goals = new[] { 1, 5, 10 };
		Medal<AceMedal>(go, "Ace", "aces").goals = new[] { 5, 20, 50 };
		Medal<BossMedal>(go, "Bosses", "chapters", 4).missions = new[] { 4, 14, 28, 37 };
		Medal<StarsMedal>(go, "Stars", "stars", 4).goals = new[] { 20, 50, 80, 111 };
		// Collects the ten medal components added above on this object.
		controller.medals = go.GetComponents<MedalBase>();

		MedalDisplay cabinet = Add<MedalDisplay>("MedalCabinet");
		cabinet.lockedMat = new Material { name = "MedalLocked" };
		cabinet.secondMat = new Material { name = "MedalBack" };
		// Four rank materials, matching the four notification icon names.
		cabinet.rankMats = new[] { new Material { name = "Bronze" }, new Material { name = "Silver" }, new Material { name = "Gold" }, new Material { name = "Platinum" } };
		// Ten cabinet slots, one per medal added above.
		cabinet.medalRenderers = new Renderer[10];
		cabinet.secondaryRenderers = new Renderer[10];
		for (int i = 0; i < 10; i++)
		{
			TriggerNewMaterial trigger = Add<TriggerNewMaterial>("Medal" + i, cabinet.transform);
			trigger.medalDisplay = cabinet;
			trigger.stateName = "NewMaterial";
			trigger.particles = Go("Particles", trigger.transform);
			trigger.gameObject.AddComponent<Animator>();
			cabinet.medalRenderers[i] = trigger.gameObject.AddComponent<MeshRenderer>();
			cabinet.secondaryRenderers[i] = Add<MeshRenderer>("MedalBack" + i, cabinet.transform);
			trigger.gameObject.AddComponent<EventTrigger>();
			MedalInfoDisplayTrigger info = trigger.gameObject.AddComponent<MedalInfoDisplayTrigger>();
			// Each slot's medal type is cast from its index 0 to 9.
			info.medalType = (MedalType)i;
			info.objDisplay = Off(Go("Selected", trigger.transform));
		}
	}

	/// <summary>
	/// Adds one medal component and fills its shared fields. The prefs key drops spaces, so "Ally
	/// Protection" becomes "MedalAllyProtection". Three ranks reward 25, 50 and 100; any other rank
	/// count gets the four rewards 25, 50, 100 and 200.
	/// </summary>
	static T Medal<T>(GameObject go, string name, string units, int ranks = 3) where T : MedalBase
	{
		T medal = go.AddComponent<T>();
		medal.prefsName = "Medal" + name.Replace(" ", "");
		medal.displayName = name;
		medal.shortDescription = name;
		medal.fullDescription = name + " medal";
		medal.units = units;
		medal.rankRewards = ranks == 3 ? new[] { 25, 50, 100 } : new[] { 25, 50, 100, 200 };
		return medal;
	}
}

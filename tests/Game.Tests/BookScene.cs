using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game launched through host/'s scenes, the store scene the Book leads to, and the user's hands.
public abstract class BookScene : EngineTest
{
	/// <summary>
	/// App and Game read two different components from the same AppManager object, which is looked
	/// up again on every access.
	/// </summary>
	protected static AppManagerGame App { get { return Find<AppManagerGame>("AppManager"); } }
	protected static GameManager Game { get { return Find<GameManager>("AppManager"); } }
	protected static int Coins { get { return Find<CurrencyManager>("AppManager").GetAmountOfCurrency("Coins"); } }
	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	/// <summary>
	/// Invokes the listeners directly, without checking interactable or whether the button is
	/// active.
	/// </summary>
	protected static void Click(string name) { Find<Button>(name).onClick.Invoke(); }

	// the app started; returns once Book is loaded, before its objects start
	protected static void Launch(string language = "EN")
	{
		// The store scene is registered before the game starts, so it exists by the time any scene
		// asks for 3DGameStore.
		Store();
		GameScenes.Launch();
		Engine.Frame();
		// After the first frame, the button is clicked only if the game is not in Book yet; the
		// default "EN" names the object ENButton.
		if (Application.loadedLevelName != "Book") Click(language + "Button");
		Until(() => Application.loadedLevelName == "Book");
	}

	/// <summary>
	/// done is checked before each frame, so no frame runs if it already holds; with the default
	/// 600 the assert fails at i = 600, after 600 frames.
	/// </summary>
	protected static void Until(Func<bool> done, int frames = 600)
	{
		for (int i = 0; !done(); i++)
		{
			Assert.True(i < frames, "timed out");
			Engine.Frame();
		}
	}

	// a mouse drag across the book, one page forward (or back), then the page settles
	protected static void Swipe(int direction = 1)
	{
		// The press gets a frame of its own so it is seen as a button-down before any movement.
		Input.SetMouseButton(0, true);
		Engine.Frame();
		// For direction 1 the axis is -2, a leftward drag held for 7 frames; -1 gives +2. The drag
		// is then released and the axis zeroed, and 20 frames let the page settle.
		Input.SetAxis("Mouse X", -2f * direction);
		Engine.Frames(7);
		Input.SetMouseButton(0, false);
		Input.SetAxis("Mouse X", 0);
		Engine.Frames(20);
	}

	// the store scene's mission boosts and play button
	static void Store()
	{
		Engine.RegisterScene("3DGameStore", () =>
		{
			GameObject canvas = GameScenes.Go("CanvasTempUpgrades");
			canvas.AddComponent<Canvas>().enabled = false;
			GameScenes.Add<Button>("StartButton", canvas.transform);
			CanvasTempUpgradesDescription boosts = canvas.AddComponent<CanvasTempUpgradesDescription>();
			boosts.tempUpgradeTitle = GameScenes.Label("Title", canvas.transform, "");
			boosts.tempUpgradeDescription = GameScenes.Label("Description", canvas.transform, "");
			boosts.tempUpgradePicture = GameScenes.Add<Image>("Picture", canvas.transform);
			boosts.missionDescription = Resources.Load<TextAsset>("missionDescription");
			boosts.missionDescriptionFR = Resources.Load<TextAsset>("missionDescriptionFR");
			boosts.tempUpgradePerMission = Resources.Load<TextAsset>("tempUpgradePerMission");
			boosts.buyAllTempUpgradeButton = GameScenes.Add<Button>("BuyAllButton", canvas.transform);
			// Six boost rows with upgradeNum 1 to 6 and a price of 5 each; the lambda captures the
			// per-iteration local buy, so each row's button buys its own number.
			for (int i = 1; i <= 6; i++)
			{
				GameObject row = GameScenes.Go("Boost" + i, canvas.transform);
				row.AddComponent<CanvasGroup>();
				UpgradeTempButton buy = GameScenes.Add<UpgradeTempButton>("BuyButton", row.transform);
				buy.upgradeNum = i;
				buy.moneySpend = 5;
				buy.canvasTempUpgradesDescription = boosts;
				buy.textPrice = GameScenes.Label("Price", row.transform, "");
				buy.gameObject.AddComponent<Button>().onClick.AddListener(() => buy.BuyTempUpgrade(buy.upgradeNum));
				buy.gameObject.AddComponent<Animator>();
				buy.gameObject.AddComponent<AudioSource>();
				boosts.tempUpgradeGameObjects.Add(row);
			}
			StartMissionFromStore play = GameScenes.Add<StartMissionFromStore>("PlayButton");
			play.gameObject.AddComponent<Button>().onClick.AddListener(play.buttonPressed);
			GameScenes.LoadingScreen();
			GameScenes.Wake();
		});
	}

	// what the analytics reporters are told
	protected class Reports : ISeedAnalyticsReporter
	{
		public List<string> Values = new List<string>();
		/// <summary>
		/// Registers itself with the analytics instance when built, so a test creates it before the
		/// actions it checks; only ReportValue is kept, as name and parameters joined by one space.
		/// </summary>
		public Reports() { SeedAnalytics.GetInstance().AddReporter(this); }
		public void ReportValue(string _name, string _parameters) { Values.Add(_name + " " + _parameters); }
		public void StartSession() { }
		public void PauseSession() { }
		public void ResumeSession() { }
		public void StopSession() { }
		public void ReportEvent(string _name) { }
		public void ReportTiming(string _name, double _duration) { }
		public void ReportException(string _name, string _message, bool _isFatal) { }
	}
}

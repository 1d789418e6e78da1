/*
 * Drives the game from first launch through the Book menu, its camera views, voiced stories,
 * options and the boost store into a mission, asserting on saved preferences, scene names and UI
 * state after each step. Each test writes SecurePlayerPrefs before Launch so the game reads them
 * on start, then advances the engine with Engine.Frame, Frames or Until, because scene loads, page
 * turns and fades settle only over later frames. Some tests restart the app mid-test by resetting
 * the engine on the same DataPath and forgetting singletons, so preferences written earlier carry
 * into the second run. Most tests end by asserting that no engine errors were logged.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J1 to J9: launch, the Book and its desk, stories, options and the start of a mission
public class BookTests : BookScene
{
	[Fact]
	public void J1_FirstLaunchSeedsTheSaveAndALaterLaunchOnANewDayPaysTheBonus()
	{
		// The first launch goes through GameScenes.Launch so the Start scene and its language
		// buttons exist, and one frame is enough for first-time seeding to run before the defaults
		// are checked.
		GameScenes.Launch();
		Engine.Frame();
		// A fresh save holds 20 coins and 5 premium and marks the first launch and the BE2C
		// purchase; the graphics setting is only checked to be one of the three tiers.
		Assert.Equal(20, Coins);
		Assert.Equal(5, SecurePlayerPrefs.GetInt("Premium"));
		Assert.Equal(1, SecurePlayerPrefs.GetInt("FirstTimeStartingApp"));
		Assert.Equal("Purchased", SecurePlayerPrefs.GetString("BE2CBuyableInStore"));
		Assert.Contains(SecurePlayerPrefs.GetString("GraphicsSetting"), new[] { "low", "med", "high" });
		Assert.Equal(400, SecurePlayerPrefs.GetInt("Nieuport12Price"));
		Assert.Equal(2, SecurePlayerPrefs.GetInt("BE2CDurabilityMax"));
		Assert.Equal(1, SecurePlayerPrefs.GetInt("LastPaintUsed5"));
		Assert.Equal("Start", Application.loadedLevelName);

		// Choosing English shows the loading canvas at once, but the Book scene loads some frames
		// later, hence Until rather than a fixed frame count.
		Click("ENButton");
		Assert.True(Find<Canvas>("LoadingScreenCanvas").enabled);
		Until(() => Application.loadedLevelName == "Book");
		Engine.Frames(2);
		// An empty notification body shows that no daily bonus is paid on the very first launch.
		Assert.Equal("", Find<UserNotifications>("CanvasNotifications").bodyLabel.text);
		// Plane, paint and crosshair are chosen now so the restart below can show they survive in
		// the save.
		App.SetCurrentPlane("Camel", 3);
		App.SetCurrentPaint(2);
		App.SetCurrentCrosshair(4);

		// Overwriting the last start date with a value that cannot be today's date makes the next
		// launch count as a new day.
		SecurePlayerPrefs.SetString("lastDateStartedApp", "yesterday");
		// Resetting on the same DataPath and clearing singletons acts like closing and reopening
		// the app while keeping the saved preferences.
		Engine.Reset(DataPath);
		ForgetSingletons();
		Launch();
		Engine.Frames(2);
		string notice = Find<UserNotifications>("CanvasNotifications").bodyLabel.text;
		Assert.StartsWith("YOU GOT ", notice);
		// The notice reads "YOU GOT <n> ...", so the third space-separated word is the bonus; for
		// example "YOU GOT 15 ..." gives 15, which must be a multiple of 5 from 5 to 45 and is
		// added to the 20 coins seeded earlier.
		int bonus = int.Parse(notice.Split(' ')[2]);
		Assert.True(bonus >= 5 && bonus <= 45 && bonus % 5 == 0);
		Assert.Equal(20 + bonus, Coins);
		// The selections made before the restart and the language set by the English button are
		// all restored.
		Assert.Equal(new object[] { "Camel", 3, 2, 4, "EN" }, new object[] { App.currentPlane, App.currentPlaneIndex, App.paintNum, App.crossHairNum, App.language });
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J2_TheLanguageSwitchesToFrenchAndBack()
	{
		// Marking the book tutorial finished keeps the first-time tutorial from starting, which
		// most Book tests need.
		SecurePlayerPrefs.SetInt("FinishedBookTutorial", 1);
		Launch();
		Engine.Frames(2);
		Click("FRButton");
		// The French logo changes on the click itself, while the translated texts, title sprite,
		// page texture and dialog language are checked only after three frames.
		Assert.True(Find<Image>("Logo_French").enabled);
		Engine.Frames(3);
		Assert.Equal("FR", SecurePlayerPrefs.GetString("languageChossen"));
		Assert.Equal("Chargement", Find<Text>("Loading").text);
		Assert.Equal("Bons de guerre", Find<Text>("PremiumTitle").text);
		Assert.Equal("Pièces", Find<LanguageUITextLoader>("AppManager").getTranslation("Coins"));
		Assert.Equal("TitleFR", Find<Image>("TitleImage").sprite.name);
		Assert.Equal("BookPagesFR", GameObject.Find("Book/Pages").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal("FR", Find<DialogManagerBook>("DialogManager").language);

		Click("ENButton");
		Engine.Frames(3);
		Assert.Equal("Loading", Find<Text>("Loading").text);
		Assert.Equal("War Bonds", Find<Text>("PremiumTitle").text);
		// In English the title image has no sprite at all, rather than an English one.
		Assert.Null(Find<Image>("TitleImage").sprite);
		Assert.Equal("BookPagesEN", GameObject.Find("Book/Pages").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J3_PagesTurnALockedPageShowsItsReasonAndANewlyUnlockedPageIsTurnedTo()
	{
		SecurePlayerPrefs.SetInt("FinishedBookTutorial", 1);
		Launch();
		Engine.Frame();
		// One FlipPages reference is kept across the swipes, and its pageNumber moves in step with
		// the MegaBookBuilder page.
		FlipPages flip = Find<FlipPages>("SwipePageTurn");
		// The book view button moves the camera to the book; 30 frames let that move finish before
		// pages can be swiped.
		Click("BookViewButton");
		Engine.Frames(30);
		Swipe();
		Assert.Equal(1, flip.pageNumber);
		Assert.Equal(1, Find<MegaBookBuilder>("Book").page);
		// Two more swipes reach page 3, which is locked until more stars are earned, so the
		// warning shows its reason; swiping back with -1 hides it again.
		Swipe();
		Swipe();
		Assert.Equal(3, flip.pageNumber);
		Assert.True(flip.lockedPagesWarning.activeSelf);
		Assert.Equal("Earn more stars to unlock this chapter", flip.lockedPagesWarningText.text);
		Swipe(-1);
		Assert.False(flip.lockedPagesWarning.activeSelf);

		// back from a mission that opened page 4, saved on page 3
		SecurePlayerPrefs.SetInt("LastPageNumber", 3);
		// The turn request is one-shot: after returning, the book opens on the saved page 3, turns
		// to 4 on the next frame, then saves 4 as the last page and clears the request to 0.
		SecurePlayerPrefs.SetInt("turnToNewUnlockedPage", 4);
		// Visiting the store and going back to the menu reloads Book, so the saved values are read
		// when the scene starts again.
		Game.GoToStoreFromMenu();
		Engine.Frames(2);
		Game.GoBackToMenu();
		Until(() => Application.loadedLevelName == "Book");
		Engine.Frame();
		Assert.Equal(3, Find<FlipPages>("SwipePageTurn").pageNumber);
		Engine.Frame();
		Assert.Equal(4, Find<FlipPages>("SwipePageTurn").pageNumber);
		Assert.Equal(4, SecurePlayerPrefs.GetInt("LastPageNumber"));
		Assert.Equal(0, SecurePlayerPrefs.GetInt("turnToNewUnlockedPage"));
		// Because the page turned to is unlocked, no locked warning shows once the turn has
		// settled.
		Assert.True(Find<StarManager>("AppManager").IsPageUnlocked(4));
		Engine.Frames(30);
		Assert.False(Find<FlipPages>("SwipePageTurn").lockedPagesWarning.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J4_AChosenMissionSavesItsPageAndOpensTheStoreButNotMidTurn()
	{
		SecurePlayerPrefs.SetInt("FinishedBookTutorial", 1);
		Launch();
		// With two stars set for level 1, Star3 shows the empty sprite while Star2 has no sprite,
		// and no Mission2 object exists.
		Find<StarManager>("AppManager").SetStarsForLevel(1, 2);
		Engine.Frame();
		Assert.Null(GameObject.Find("Mission2"));
		Assert.Equal("StarEmpty", GameObject.Find("Mission1/Star3").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Null(GameObject.Find("Mission1/Star2").GetComponent<SpriteRenderer>().sprite);
		Click("BookViewButton");
		Engine.Frames(30);
		// Holding the mouse and dragging left starts a page turn; a mission clicked mid-turn must
		// be ignored, so Game.mission stays 0.
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetAxis("Mouse X", -2f);
		Engine.Frames(4);
		Click("Mission1");
		Assert.Equal(0, Game.mission);
		// After release and 20 frames the turn is over, so the same click now selects mission 1,
		// saves page 2 as the last page and loads the store on the next frame.
		Input.SetMouseButton(0, false);
		Input.SetAxis("Mouse X", 0);
		Engine.Frames(20);

		Click("Mission1");
		Assert.Equal(1, Game.mission);
		Assert.Equal("Mission 1", Game.missionTitle);
		Assert.Equal(2, SecurePlayerPrefs.GetInt("LastPageNumber"));
		Assert.True(Find<Canvas>("LoadingScreenCanvas").enabled);
		Engine.Frame();
		Assert.Equal("3DGameStore", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J4_ANewMissionsPinDropsOntoTheBook()
	{
		SecurePlayerPrefs.SetInt("FinishedBookTutorial", 1);
		// The DropNewPin flag makes the first mission's pin drop: dropPin is true after one frame
		// and turns false once the pin lands near z -0.2835, after which the flag is cleared.
		SecurePlayerPrefs.SetInt("DropNewPin", 1);
		Launch();
		Engine.Frame();
		PinDropOnBook pin = Find<PinDropOnBook>("Mission1/Pin");
		Assert.True(pin.dropPin);
		Until(() => !pin.dropPin);
		Assert.InRange(pin.transform.localPosition.z, -0.284f, -0.283f);
		Assert.Equal(0, SecurePlayerPrefs.GetInt("DropNewPin"));
	}

	[Fact]
	public void J5_TheCameraMovesBetweenDeskAndBookViewsAndBack()
	{
		SecurePlayerPrefs.SetInt("FinishedBookTutorial", 1);
		Launch();
		Engine.Frame();
		BookCamera cam = Find<BookCamera>("Main Camera");
		FullScreenFader fader = Find<FullScreenFader>("FullScreenFader");
		// Assert.Same checks that currentPos is the very object held in StartPos, not just an
		// equal position.
		Assert.Same(cam.StartPos, cam.currentPos);
		Assert.Equal(Color.clear, fader.colorGoal);
		Click("BookViewButton");
		Engine.Frame();
		Assert.Same(cam.EndPos, cam.currentPos);
		Assert.True(Find<FlipPages>("SwipePageTurn").canTurnPages);
		Assert.True(GameObject.Find("BackButton").activeSelf);

		// The social view dims the screen through the fader, and Back from it returns to the book
		// view, not the desk.
		cam.GoToSocialView();
		Assert.Same(cam.socialPos, cam.currentPos);
		Assert.Equal(cam.dimFadeColour, fader.colorGoal);
		Click("BackButton");
		Assert.Same(cam.EndPos, cam.currentPos);

		// Going to the desk from the book shows the desk tutorial canvas and resets the page
		// number to -1.
		cam.GoToDeskView();
		Canvas deskTutorial = Find<Canvas>("DeskTutorialCanvas");
		Assert.True(deskTutorial.enabled);
		Assert.Equal(-1, Find<FlipPages>("SwipePageTurn").pageNumber);
		Assert.Same(cam.StartPos, cam.currentPos);
		// The tutorial canvas is hidden by hand so the credits check can show that Back leaves it
		// hidden.
		deskTutorial.enabled = false;
		cam.GoToCreditsView();
		Assert.True(Find<Canvas>("CanvasCredits").enabled);
		Click("BackButton");
		Assert.False(Find<Canvas>("CanvasCredits").enabled);
		Assert.Same(cam.StartPos, cam.currentPos);
		Assert.False(deskTutorial.enabled);

		cam.GoToMedalView();
		Assert.Same(cam.medalPos, cam.currentPos);
		Click("BackButton");
		Assert.Same(cam.StartPos, cam.currentPos);

		// SelectPage moves to the close-up page position; one frame later ClosePageButton returns
		// to the book view and no Scroll object remains.
		Click("SelectPage");
		Assert.Same(cam.PagePos, cam.currentPos);
		Engine.Frame();
		Click("ClosePageButton");
		Assert.Same(cam.EndPos, cam.currentPos);
		Assert.Null(GameObject.Find("Scroll"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J5_BackRetracesTheViewsAndAViewChosenAgainReturnsToTheBook()
	{
		SecurePlayerPrefs.SetInt("FinishedBookTutorial", 1);
		Launch();
		Engine.Frame();
		BookCamera cam = Find<BookCamera>("Main Camera");
		Click("BookViewButton");
		Engine.Frame();
		cam.GoToSocialView();
		// Back undoes views in order, from medal to book and then from book to desk, after which
		// the back button is hidden once a frame has run.
		Click("BackButton");
		cam.GoToMedalView();
		Click("BackButton");
		Assert.Same(cam.EndPos, cam.currentPos);
		Click("BackButton");
		Assert.Same(cam.StartPos, cam.currentPos);
		Engine.Frame();
		Assert.False(cam.backButton.activeSelf);

		// Choosing the medal view twice in a row returns to the book view and leaves
		// arrayOfLocationsIndex at 1.
		cam.GoToMedalView();
		cam.GoToMedalView();
		Assert.Same(cam.EndPos, cam.currentPos);
		Assert.Equal(1, cam.arrayOfLocationsIndex);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J6_TheFirstBookTutorialRunsToItsEnd()
	{
		// Without FinishedBookTutorial the tutorial runs: the book view button starts the desk
		// story, and SocialView stays absent until the tutorial finishes.
		Launch();
		Engine.Frame();
		Assert.Null(GameObject.Find("SocialView"));
		IntroToDeskScene intro = Find<IntroToDeskScene>("BookTutorial");
		Click("BookViewButton");
		Assert.Equal("storyDeskMission0", Find<AudioSource>("DialogManager").clip.name);
		// Section 2 is reached only after the desk and book dialogs are both marked as played; the
		// red arrow canvas then prompts a swipe.
		Until(() => intro.tutorialSection == 2);
		Assert.Equal(1, SecurePlayerPrefs.GetInt("Dialog0Desk"));
		Assert.Equal(1, SecurePlayerPrefs.GetInt("Dialog0Book"));
		Assert.True(Find<Canvas>("CanvasRedArrow").enabled);
		Engine.Frames(30);
		Assert.Equal(1, Find<FlipPages>("SwipePageTurn").pageNumber);

		// That single swipe finishes the tutorial, reveals SocialView and starts the England
		// story; when its clip ends, the book tutorial canvas shows and DoneBookTutorial is saved.
		Swipe();
		Assert.Equal(1, SecurePlayerPrefs.GetInt("FinishedBookTutorial"));
		Assert.NotNull(GameObject.Find("SocialView"));
		Assert.Equal("storyEnglandMission0", Find<AudioSource>("DialogManager").clip.name);
		Until(() => Find<AudioSource>("DialogManager").clip == null);
		Assert.True(Find<Canvas>("CanvasBookTutorial").enabled);
		Assert.Equal(1, SecurePlayerPrefs.GetInt("DoneBookTutorial"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J7_AStoryPlaysWithSubtitlesIsSkippedAndNotPlayedAgain()
	{
		SecurePlayerPrefs.SetInt("FinishedBookTutorial", 1);
		Launch();
		Engine.Frame();
		DialogManagerBook dialog = Find<DialogManagerBook>("DialogManager");
		// CheckAndLoadAudio returns true for an unplayed mission 0 Belgium story; while it plays,
		// subtitles show and pages cannot turn.
		Assert.True(dialog.CheckAndLoadAudio(0, "Belgium"));
		Engine.Frame();
		Assert.Equal("Belgium", Find<Text>("SubtitleText").text);
		Assert.False(Find<FlipPages>("SwipePageTurn").canTurnPages);
		// Skipping saves the story as played and clears the clip, so asking for the same story
		// again returns false.
		Click("SkipButton");
		Assert.Equal(1, SecurePlayerPrefs.GetInt("Dialog0Belgium"));
		Assert.Null(dialog.audioForDialog.clip);
		Assert.Null(GameObject.Find("TextBackground"));
		Assert.False(dialog.CheckAndLoadAudio(0, "Belgium"));

		// the last mission's story leads to the credits
		Game.mission = 36;
		// Mission 36 marked as won is picked up on the next frame and starts the after-mission
		// story; when it ends, the credits show, the story is saved as played and a log line
		// records it as finished.
		Game.wonMission = true;
		Engine.Frame();
		Assert.Equal("storyAfterMission36", dialog.audioForDialog.clip.name);
		Until(() => dialog.audioForDialog.clip == null);
		Assert.True(Find<Canvas>("CanvasCredits").enabled);
		Assert.Equal(1, SecurePlayerPrefs.GetInt("Dialog36After"));
		Assert.Contains(Engine.Log, l => l.Contains("\"voiceover_name\":\"Mission36After\"") && l.EndsWith("\"end_method\":\"finished\"}"));

		// numbered clips
		new GameObject("DialogText").AddComponent<Text>();
		// A standalone DialogManager needs its AudioSource assigned and a DialogText object to
		// write to, and one frame lets it start before PlayDialog.
		DialogManager voice = new GameObject("Voice").AddComponent<DialogManager>();
		voice.dialogVoice = voice.gameObject.AddComponent<AudioSource>();
		Engine.Frame();
		voice.PlayDialog("storyDeskMission");
		Engine.Frame();
		Assert.EndsWith("The desk", Find<Text>("DialogText").text);
		// Once playing stops, the base clip name is reported as the last dialog that finished.
		Until(() => !voice.IsDialogPlaying());
		Assert.Equal("storyDeskMission", voice.LastDialogThatFinishedPlaying());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J8_OptionsSetControlsCycleGraphicsAndResetTheStory()
	{
		SecurePlayerPrefs.SetInt("FinishedBookTutorial", 1);
		// Graphics saved as low maps to QualityLevel.Fastest after start; med maps to Fast and
		// high to Fantastic, as checked below.
		SecurePlayerPrefs.SetString("GraphicsSetting", "low");
		Launch();
		Engine.Frames(3);
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
		Assert.Equal("low", Find<Text>("GraphicsText").text);
		Assert.Equal(0.7f, SecurePlayerPrefs.GetFloat("controlsXSensitivity"));
		Assert.False(Find<Toggle>("XInvert").isOn);

		OptionsPlayerPrefs options = Find<OptionsPlayerPrefs>("Options");
		// Reports is created before the controls change so it can collect the
		// game_options_controls report sent when the second click closes the controls menu.
		Reports reports = new Reports();
		// X invert turned on shows in the report as hori_inverted -1, and the overall sensitivity
		// of 0.4 is saved as the Y sensitivity.
		options.SetXInvert(true);
		options.SetSensativityOverall(0.4f);
		Click("ControlsButton");
		Assert.True(GameObject.Find("CanvasOptions/ControlsMenu").activeSelf);
		Click("ControlsButton");
		Assert.Contains("\"vert_inverted\":\"1\",\"hori_inverted\":\"-1\"", reports.Values.Single(v => v.StartsWith("game_options_controls")));
		Assert.Equal(0.4f, SecurePlayerPrefs.GetFloat("controlsYSensitivity"));
		// ResetControls puts the Y slider back to 0.7 but leaves the saved X invert at 1.
		options.ResetControls();
		Assert.Equal(1, SecurePlayerPrefs.GetInt("controlsXInvert"));
		Assert.Equal(0.7f, Find<Slider>("YSensitivity").value);

		// Right steps low to med; Left twice steps med to low and then wraps round to high, and
		// each change needs a few frames to apply.
		Click("GraphicsRight");
		Engine.Frames(4);
		Assert.Equal("med", SecurePlayerPrefs.GetString("GraphicsSetting"));
		Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
		Click("GraphicsLeft");
		Engine.Frames(4);
		Click("GraphicsLeft");
		Engine.Frames(4);
		Assert.Equal("high", Find<Text>("GraphicsText").text);
		Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);

		// The story button asks for confirmation through a notification; its Confirm button clears
		// FinishedBookTutorial, and the Book reopens with the camera in tutorial mode.
		Click("StoryButton");
		Button confirm = Find<UserNotifications>("CanvasNotifications").notificationObject.GetComponentsInChildren<Button>().Single(b => b.GetComponentInChildren<Text>().text == "Confirm");
		confirm.onClick.Invoke();
		Assert.Equal(0, SecurePlayerPrefs.GetInt("FinishedBookTutorial"));
		Until(() => Find<BookCamera>("Main Camera") != null && Find<BookCamera>("Main Camera").bookTutorial);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J9_BoostsAreBoughtAndTheMissionStartsWithItsScript()
	{
		SecurePlayerPrefs.SetInt("FinishedBookTutorial", 1);
		Launch();
		Engine.Frame();
		// Clicking the first mission loads the store scene.
		Click("Mission1");
		Until(() => Application.loadedLevelName == "3DGameStore");
		Engine.Frame();
		// The first Play opens the temporary upgrades canvas with the mission's hint instead of
		// starting the mission, and Boost2 is not offered.
		Click("PlayButton");
		Engine.Frames(2);
		Assert.True(Find<Canvas>("CanvasTempUpgrades").enabled);
		Assert.True(Find<Button>("CanvasTempUpgrades/StartButton").interactable);
		Assert.Equal("Turn to Bank Left and Right", Find<Text>("CanvasTempUpgrades/Description").text);
		Assert.Null(GameObject.Find("Boost2"));
		// Buying Boost3 takes the coins from 20 to 15 and turns on doubleClipAmount.
		Click("Boost3/BuyButton");
		Assert.Equal(15, Coins);
		Assert.True(App.doubleClipAmount);

		// The second Play attaches Mission1Tutorial to the app object, shows loading and loads the
		// England level on the next frame, with boost 3 still active.
		Click("PlayButton");
		Assert.NotNull(App.GetComponent<Mission1Tutorial>());
		Assert.True(Find<Canvas>("LoadingScreenCanvas").enabled);
		Engine.Frame();
		Assert.Equal("3DGameEngland", Application.loadedLevelName);
		Assert.True(App.GetTempUpgrade(3));
	}
}

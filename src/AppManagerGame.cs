/*
 * Keeps a single manager alive across scene loads and stores app-wide settings and choices. On the
 * first launch it stores defaults for money, planes, paint, crosshair and graphics. On every
 * launch it picks a daily coin bonus amount if the stored date differs from today, then restores
 * the saved plane, paint, crosshair and language. Each scene load resets the time scale and starts
 * or stops the desk music. While a Book scene is open, Update announces the bonus once, clears the
 * run's temporary boosts and turns the book to a newly unlocked page.
 */
using UnityEngine;

public class AppManagerGame : MonoBehaviour {
	
	public string language;
	public float lastPageSelectedOnBook;
	/// <summary>
	/// Set to true by Update in any non-Book scene, and cleared once the Book scene has checked for
	/// a newly unlocked page after dialog audio stops.
	/// </summary>
	public bool setBookPage;
	/// <summary>
	/// Also set in non-Book scenes; the first Book frame uses it to snap to the saved page, and
	/// OnLevelWasLoaded clears it on the first Book entry of a session.
	/// </summary>
	public bool setBookPageFirstSet;
	public bool dontSetBookFirstTimeOpenApp;
	/// <summary>
	/// Reset every Book frame and set only in the frame that snaps the page, so the turn to an
	/// unlocked page waits for a later frame.
	/// </summary>
	public bool dontSwipeNewPageYet;
	
	public string currentPlane;
	public int currentPlaneIndex;
	
	public int tempPlaneToReturnToInStore;
	
	/// <summary>
	/// Holds the paint choice for each plane, indexed by currentPlaneIndex and stored under the
	/// keys LastPaintUsed0 to LastPaintUsed5.
	/// </summary>
	public int[] paintNumArray = new int[6];
	
	public string pervousLevelLoaded;
	public string currentLevelLoaded;
	
	public string[] planeNameDisplayArray = { "B.E.2c","Nieuport 12", "Sopwith Triplane","Sopwith Camel","Bristol F.2B","Sopwith Snipe" };
	
	public int crossHairNum;
	public int paintNum;
	public float percentOfScreenResolution;
	public float percentOfRenderTextureResolution = 0.5f;
	
	public string typeOfBulletsForPlayer;
	public string typeOfBulletsForAlly;
	
	public bool biggerBombs;
	public bool doubleClipAmount;
	public bool healthKit;
	public bool strongerAllies;
	
	public bool userHasStartedTitleScreen;
	
	public int missionDialogToPlayInBook;
	
	public DialogManager dialogManager;
	
	public bool enteringBookFirstTimeLocal;
	
	private CurrencyManager currencyMgr;
	
	/// <summary>
	/// Set by the first Awake; any later copy destroys itself.
	/// </summary>
	private static AppManagerGame instance;
	
	/// <summary>
	/// The coin amount to announce in the Book scene; it is nonzero only on the first launch of a
	/// new day and is set back to zero once shown.
	/// </summary>
	private int dailyBonusAmount;
	
	public bool userHasBoughtenAllUpgrades;
	public GameObject premiumMenuToTurnOnInBook;
	
	public static AppManagerGame GetInstance()
	{
		return instance;
	}
	
	// Use this for initialization
	void Start () 
	{
		// Found once here; addMoney, getMoney, canTheyAffordMoney and spendMoney all go through
		// it.
		currencyMgr = FindObjectOfType<CurrencyManager>();
		
		QualitySettings.vSyncCount = 0;  // VSync must be disabled
    	// With vSync off, this caps the frame rate at 60.
    	Application.targetFrameRate = 60;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		currentLevelLoaded = Application.loadedLevelName;
		pervousLevelLoaded = currentLevelLoaded;
		
		Application.backgroundLoadingPriority = ThreadPriority.High;
		
		// Turning off all four autorotation directions keeps the screen in its current
		// orientation.
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		
		// crossHairNum, paintNum and currentPlane are overwritten from storage further down, but
		// lastPageSelectedOnBook stays at -1.
		crossHairNum = 1;
		paintNum = 1;
		currentPlane = "BE2C";
		lastPageSelectedOnBook = -1;
		
		// A stored 0 marks the first launch; the block seeds coins, premium currency, graphics,
		// plane and store data and per-plane paint, then stores 1 so it runs only once.
		if(SecurePlayerPrefs.GetInt("FirstTimeStartingApp") == 0)
		{
			//Set all the default stuff for player prefs here please, like money, and setting stuff, etc
			addMoney(20);
			currencyMgr.ModifyCurrency("Premium",5);
			
			print("First time");
			setDefaultGraphics();
			GetComponent<StoreUpgradeValues>().SetInitPlayerPrefOfPlanes();
			GetComponent<StoreUpgradeValues>().SetInitPricesForStore();
			SecurePlayerPrefs.SetString("BE2CBuyableInStore","Purchased");
			
			for(int i = 0; i < paintNumArray.Length; i++)
			{
				SecurePlayerPrefs.SetInt("LastPaintUsed" + i, 1);
			}
			
			SecurePlayerPrefs.SetInt("LastCrossHairUsed",1);
			SecurePlayerPrefs.SetString("LastPlaneUsedName","BE2C");
			SecurePlayerPrefs.SetInt("LastPlaneUsedIndex",0);
			
			SecurePlayerPrefs.SetInt("MaxFreeWarBonds", 15);
			
			SecurePlayerPrefs.SetInt("FirstTimeStartingApp",1);
		}
		
		// The date is everything before the first space of the culture-formatted string, so a new
		// day, or a change in the device's date format, counts as a different date.
		string date = System.DateTime.Now.ToString();
		string[] dateSplitArray = date.Split(char.Parse(" "));
		string dateJustDate = dateSplitArray[0];
		
		// A bonus is drawn only when a date was stored before and it differs from today's.
		if(SecurePlayerPrefs.GetString("lastDateStartedApp") != string.Empty)
		{
			string dateCheck = SecurePlayerPrefs.GetString("lastDateStartedApp");
			
			if( dateCheck != dateJustDate)
			{
				// Random.Range with integers excludes the upper bound, so the multiplier is 1 to 9
				// and the bonus is 5 to 45 coins.
				dailyBonusAmount = Random.Range(1,10) * 5;
				
				// Range(1,10000) gives 1 to 9999, so about one new-day launch in 9999 replaces the
				// amount with 500.
				if( Random.Range(1,10000) == 2)
				{
					dailyBonusAmount = 500;
				}
			}
		}
		
		// The date is stored on every launch, so a bonus is drawn at most once per distinct date
		// string.
		SecurePlayerPrefs.SetString("lastDateStartedApp", dateJustDate);;

		currentPlane = SecurePlayerPrefs.GetString("LastPlaneUsedName");
		currentPlaneIndex = SecurePlayerPrefs.GetInt("LastPlaneUsedIndex");
		
		crossHairNum = SecurePlayerPrefs.GetInt("LastCrossHairUsed");
		
		for(int i =0; i < paintNumArray.Length; i++)
		{
			paintNumArray[i] = SecurePlayerPrefs.GetInt("LastPaintUsed" + i);
		}
		
		// paintNum follows the paint slot of the restored plane.
		paintNum =  SecurePlayerPrefs.GetInt("LastPaintUsed" + currentPlaneIndex);
			
		language = SecurePlayerPrefs.GetString("languageChossen");
		
		// A page unlocked earlier but not yet turned to becomes the saved page and is marked
		// unlocked. The key is then cleared so the Book's Update finds 0 and does not turn to it
		// again.
		if(SecurePlayerPrefs.GetInt("turnToNewUnlockedPage") != 0)
		{
			SecurePlayerPrefs.SetInt("LastPageNumber", SecurePlayerPrefs.GetInt("turnToNewUnlockedPage"));
			FindObjectOfType<StarManager>().SetPageUnlocked(SecurePlayerPrefs.GetInt("turnToNewUnlockedPage"));
			SecurePlayerPrefs.SetInt("turnToNewUnlockedPage",0);
		}
		
		// An empty language means none has been chosen yet, and in that case the menu is not
		// entered here.
		if(language != string.Empty)
		{
			GetComponent<GameManager>().GoBackToMenu();
		}
	}
	
	void Awake()
	{
		// The first instance survives scene loads, and a copy that arrives with a reloaded scene
		// destroys itself, so the fields keep their values from scene to scene.
		if( !instance )
		{
				instance = this;
				DontDestroyOnLoad(gameObject);
		}
		else
		{
				Destroy(gameObject);
		}
	}
	
	private void reportScenesToSprout()
	{
		// Both timers are stopped first so that at most one of them runs, then the timer for the
		// current scene is started.
		SeedAnalytics.GetInstance().StopTimer("desk_duration");
		SeedAnalytics.GetInstance().StopTimer("store_duration");
		
		if(Application.loadedLevelName == "Book")
		{
			SeedAnalytics.GetInstance().StartTimer("desk_duration");
		}
		
		if( Application.loadedLevelName == "3DGameStore")
		{
			SeedAnalytics.GetInstance().StartTimer("store_duration");
		}
	}
	
	void OnLevelWasLoaded(int level)
	{
		// Resets the time scale on every load, so a scene left paused does not freeze the next
		// one.
		Time.timeScale=1.0f;
		// Scenes whose name contains 3D are left with their current target frame rate.
		if(!Application.loadedLevelName.Contains("3D"))
		{
		    Application.targetFrameRate = 60;
		}
		
		if(Application.loadedLevelName == "Book")
		{
			// Only the first Book entry of a session applies the stored graphics, shows the
			// premium menu and clears setBookPageFirstSet, so that first entry does not snap to
			// the saved page.
			if(!enteringBookFirstTimeLocal)
			{
				OptionsPlayerPrefsGraphics graphics = GameObject.Find("Graphics").GetComponent<OptionsPlayerPrefsGraphics>();
				graphics.StartCoroutine(graphics.setGraphics(SecurePlayerPrefs.GetString("GraphicsSetting")));
				premiumMenuToTurnOnInBook.SetActive(true);
				setBookPageFirstSet = false;
				enteringBookFirstTimeLocal = true;
			}
		}
		
		// Music plays only in Book and 3DGameStore, and Play is skipped while the track is already
		// playing, so moving between those two keeps it going; any other scene stops it.
		if(Application.loadedLevelName == "Book" || Application.loadedLevelName == "3DGameStore")
		{
			if(SecurePlayerPrefs.GetInt("FinishedBookTutorial") == 0)
			{
				GameObject.Find("BookTutorial").GetComponent<IntroToDeskScene>().GetTutorialReady(true);
			}
			
			if(!GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().enabled = true;
				GetComponent<AudioSource>().Play();
			}
		}
		else
		{
			if(GetComponent<AudioSource>() != null)
			{
				GetComponent<AudioSource>().Stop();
			}
		}
	}
	
	public void SetCurrentPlane(string CurrentPlane, int CurrentPlaneIndex)
	{
		currentPlane = CurrentPlane;
		currentPlaneIndex = CurrentPlaneIndex;
		SecurePlayerPrefs.SetString("LastPlaneUsedName",currentPlane);
		SecurePlayerPrefs.SetInt("LastPlaneUsedIndex",currentPlaneIndex);
		// paintNum switches to the new plane's stored paint; the index must be 0 to 5, or the
		// array access throws.
		paintNum = paintNumArray[CurrentPlaneIndex];
	}
	
	public void SetCurrentCrosshair(int CrossHairNum)
	{
		crossHairNum = CrossHairNum;
		SecurePlayerPrefs.SetInt("LastCrossHairUsed",crossHairNum);
	}
	
	public void SetCurrentPaint(int PaintNum)
	{
		// Paint is stored per plane, so SetCurrentPlane has to be called first, and the value is
		// saved under that plane's key.
		paintNumArray[currentPlaneIndex] = PaintNum;
		paintNum = paintNumArray[currentPlaneIndex];
		SecurePlayerPrefs.SetInt("LastPaintUsed" + currentPlaneIndex,paintNum);
	}
	
	/// <summary>
	/// Indexes 1 and 2 both write typeOfBulletsForPlayer, so the later call wins; 3 to 6 set flags,
	/// and other values do nothing. Update clears all of them in every frame a Book scene is open.
	/// </summary>
	public void SetTempUpgrade(int tempUpgradeIndex)
	{
		if(tempUpgradeIndex == 1)
		{
			typeOfBulletsForPlayer = "incendiary";
		}
		if(tempUpgradeIndex == 2)
		{
			typeOfBulletsForPlayer = "hard";
		}
		if(tempUpgradeIndex == 3)
		{
			doubleClipAmount = true;
		}
		if(tempUpgradeIndex == 4)
		{
			biggerBombs = true;
		}
		if(tempUpgradeIndex == 5)
		{
			strongerAllies = true;
		}
		if(tempUpgradeIndex == 6)
		{
			healthKit = true;
		}
	}
	
	public bool GetTempUpgrade(int tempUpgradeIndex)
	{
		if(tempUpgradeIndex == 1 && typeOfBulletsForPlayer == "incendiary")
		{
			return true;
		}
		if(tempUpgradeIndex == 2 && typeOfBulletsForPlayer == "hard")
		{
			return true;
		}
		if(tempUpgradeIndex == 3 && doubleClipAmount)
		{
			return true;
		}
		if(tempUpgradeIndex == 4 && biggerBombs)
		{
			return true;
		}
		if(tempUpgradeIndex == 5 && strongerAllies)
		{
			return true;
		}
		if(tempUpgradeIndex == 6 && healthKit)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Builds a brace-wrapped list of the active boost names by asking GetTempUpgrade about indexes
	/// 1 to 6 in order.
	/// </summary>
	public string GetBoostsAsString()
	{
		string boostList = "{";
		if(GetTempUpgrade(1))
		{
			boostList = boostList + "incendiary_bullets, ";
		}
		if(GetTempUpgrade(2))
		{
			boostList = boostList + "hard_bullets, ";
		}
		if(GetTempUpgrade(3))
		{
			boostList = boostList + "double_clip, ";
		}
		if(GetTempUpgrade(4))
		{
			boostList = boostList + "big_bombs, ";
		}
		if(GetTempUpgrade(5))
		{
			boostList = boostList + "strong_allies, ";
		}
		if(GetTempUpgrade(6))
		{
			boostList = boostList + "health_kit, ";
		}
		boostList = boostList.TrimEnd(',', ' ');
		boostList = boostList + "}";
		return boostList;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.B))	// This takes a screen shot and dumps to the project folder.
		{
			if (GameObject.Find("CanvasGameView") != null)
			{
				GameObject.Find("CanvasGameView").gameObject.SetActive(false);
			}
			
			if (GameObject.Find("Main Camera") != null)
			{
				GameObject.Find("Main Camera").GetComponent<Camera>().targetTexture = null;
			}
			
			if (GameObject.Find("MissionText") != null)
			{
				GameObject.Find("MissionText").gameObject.SetActive(false);
			}
			
			if (GameObject.Find("MissionTextFirst") != null)
			{
				GameObject.Find("MissionTextFirst").gameObject.SetActive(false);
			}
			
			// A supersize factor of 8 renders the capture at eight times the screen resolution.
			Application.CaptureScreenshot("Screenshot.png", 8);
		}
		
		// A right click toggles the cursor, but only in Windows player builds.
		if(Application.platform == RuntimePlatform.WindowsPlayer && Input.GetMouseButtonDown(1))
		{
			Cursor.visible = ! Cursor.visible;
		}

		// This block runs in every frame while the loaded scene's name contains Book.
		if(Application.loadedLevelName.Contains("Book"))
		{
			// The bonus is reported and shown once, then set to zero so later frames skip it.
			if(dailyBonusAmount != 0)
			{
				string[] keysDailyBonus = {"amount_given"};
				string[] valuesDailyBonus = {"" + dailyBonusAmount};
				SeedAnalytics.GetInstance().ReportValue("daily_bonus", SeedAnalytics.EncodeValueParameters(keysDailyBonus,valuesDailyBonus));
				
				string dailyBonusText = GetComponent<LanguageUITextLoader>().getTranslation("Daily Bonus:");
				string dailyBonusText1 = GetComponent<LanguageUITextLoader>().getTranslation("YOU GOT ");
				string dailyBonusText2 = GetComponent<LanguageUITextLoader>().getTranslation(" COINS FOR PLAYING TODAY");
				UserNotifications.AddAndShowNewBasicNotification(dailyBonusText, dailyBonusText1 + dailyBonusAmount + dailyBonusText2, "SelectCoinButton",false);
				addMoney(dailyBonusAmount);
				dailyBonusAmount = 0;
			}
			
			// Temporary boosts bought for a mission are cleared in every Book frame.
			typeOfBulletsForPlayer = "regular";
			typeOfBulletsForAlly = "regular";
			biggerBombs = false;
			doubleClipAmount = false;
			strongerAllies = false;
			healthKit = false;
			userHasBoughtenAllUpgrades = false;
			
			dontSwipeNewPageYet = false;
			
			// On the first Book frame after any other scene, the book snaps to the saved page, and
			// the turn to an unlocked page waits for a later frame.
			if(setBookPageFirstSet)
			{
				GameObject.Find("SwipePageTurn").SendMessage("SetSnapPageNum",SecurePlayerPrefs.GetInt("LastPageNumber"));
				dontSwipeNewPageYet = true;
				setBookPageFirstSet = false;
			}
			
			// A newly unlocked page is turned to only after the dialog audio has stopped.
			// setBookPage is then cleared whether or not a page was waiting, so the check runs
			// once per Book visit.
			if(setBookPage && !dontSwipeNewPageYet && !GameObject.Find("DialogManager").GetComponent<AudioSource>().isPlaying)
			{
				int newPageNumber = SecurePlayerPrefs.GetInt("turnToNewUnlockedPage");
				if(newPageNumber != 0)
				{
					FindObjectOfType<StarManager>().SetPageUnlocked(newPageNumber);
					// pageMax grows by one so that the new page can be reached.
					GameObject.Find("SwipePageTurn").GetComponent<FlipPages>().pageMax++;
					GameObject.Find("SwipePageTurn").SendMessage("SetPageNum", (float)newPageNumber);
					SecurePlayerPrefs.SetInt("LastPageNumber",newPageNumber);
					SecurePlayerPrefs.SetInt("turnToNewUnlockedPage",0);
					
					// A pending dialog for an unlocked scene plays once, and its name is then
					// cleared.
					if(GetComponent<GameManager>().playNewSceneUnlockedName != string.Empty)
					{
						GetComponent<GameManager>().dialogManagerBook.CheckAndLoadAudio(0, GetComponent<GameManager>().playNewSceneUnlockedName );
						GetComponent<GameManager>().playNewSceneUnlockedName = string.Empty;
					}
				}
				setBookPage = false;
			}
		}
		else
		{
			// Any non-Book frame sets both flags again for the next Book visit.
			setBookPage = true;
			setBookPageFirstSet = true;
		}
	}
	
	public void addMoney( int Money) 
	{
		currencyMgr.ModifyCurrency(0,Money);
	}
	
	public void setDefaultGraphics()
	{
		// A tier is chosen only when none is stored, so a setting already made is kept.
		if(SecurePlayerPrefs.GetString("GraphicsSetting") == string.Empty)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				// On Android, more than 7 cores and over 3000 MB gives high; more than 3 cores and
				// over 1500 MB gives med; at most 2 cores and under 1500 MB gives low; anything
				// else gives med. For example, 4 cores with 1200 MB falls through to the final
				// med.
				if(SystemInfo.processorCount > 7 && SystemInfo.systemMemorySize > 3000)
				{
					SecurePlayerPrefs.SetString("GraphicsSetting", "high");	
				}
				else
				if(SystemInfo.processorCount > 3 && SystemInfo.systemMemorySize > 1500)
				{
					SecurePlayerPrefs.SetString("GraphicsSetting", "med");
				}
				else
				if(SystemInfo.processorCount <= 2 && SystemInfo.systemMemorySize < 1500)
				{
					SecurePlayerPrefs.SetString("GraphicsSetting", "low");
				}
				else
				{
					SecurePlayerPrefs.SetString("GraphicsSetting", "med");
				}
			}
			else
			{
				// Other platforms use lower thresholds: 3 or more cores with over 1800 MB gives
				// high, 2 or more cores with at least 1000 MB gives med, 1 core with under 1000 MB
				// gives low, and anything else gives med.
				if(SystemInfo.processorCount >= 3 && SystemInfo.systemMemorySize > 1800)
				{
					SecurePlayerPrefs.SetString("GraphicsSetting", "high");
				}
				else
				if(SystemInfo.processorCount >= 2 && SystemInfo.systemMemorySize >= 1000)
				{
					SecurePlayerPrefs.SetString("GraphicsSetting", "med");
				}
				else
				if(SystemInfo.processorCount <= 1 && SystemInfo.systemMemorySize < 1000)
				{
					SecurePlayerPrefs.SetString("GraphicsSetting", "low");
				}
				else
				{
					SecurePlayerPrefs.SetString("GraphicsSetting", "med");
				}
			}
		}
	}
	
	public int getMoney()
	{
		return currencyMgr.GetAmountOfCurrency(0);
	}
	
	public bool canTheyAffordMoney(int Money)
	{
		// A balance exactly equal to the price counts as affordable.
		if(currencyMgr.GetAmountOfCurrency(0) >= Money)
		{
			return true;
		}
		return false;
	}
	
	public void SetLanguage(string Language)
	{
		language = Language;
		// The language is stored so that Start goes straight to the menu on the next launch.
		SecurePlayerPrefs.SetString("languageChossen",language);
	}
	
	public bool spendMoney(int Money) 
	{
			return currencyMgr.SpendCurrency(0,Money);
	}
}

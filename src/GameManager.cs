/*
 * Drives the game's flow between the book menu, the store and the mission scenes, keeping the
 * chosen mission number across scene loads. SetMission takes a mission picked in the book, saves
 * its page and loads the store. StartMission starts loading that mission's scene in the background
 * without activating it. Update enables the store's start button once that load is ready.
 * StartNextLevel then activates the scene, attaches the mission's component to this object and
 * shows the loading screen. loadingOperation and nextLevelIsRead are the shared state, and
 * analytics timers measure store and level load times.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	public int mission = 0;
	/// <summary>
	/// Indexed by StartMission: missions 1–4 use entry 0, 5–14 entry 1, 15–28 entry 3 and 29–37
	/// entry 4.
	/// </summary>
	private string[] levelNames = {"3DGameEngland","3DGameBelgium","3DGameFirstPersonNoManLand","3DGameFlanders","3DGameWestern"}; // last is western

	// Use this for initialization
	void Start () {
		// With no operation pending, the Q shortcut and the per-frame start button updates stay
		// idle until StartMission begins a load.
		loadingOperation = null;
		// Writes the unlock flag for mission 1 each time this component starts.
		SecurePlayerPrefs.SetInt("MissionComplete1", 1); // hard coded unlock first mission
	}
	
	// Update is called once per frame
	void Update () {
		// Q activates a pending load directly, without the nextLevelIsRead check, AddMissionScript
		// or the loading screen that StartNextLevel adds.
		if(Input.GetKeyDown(KeyCode.Q) && loadingOperation != null)
		{
			loadingOperation.allowSceneActivation = true;
		}
		if(loadingOperation != null)
		{
			// While allowSceneActivation is false, Unity holds an async load's progress at 0.9, so
			// reaching 0.9 means the scene is loaded and waiting to activate.
			if(loadingOperation.progress >= 0.9f)
			{
				// Stays true until StartMission clears it for the next load.
				nextLevelIsRead = true;
				if(GameObject.Find("CanvasTempUpgrades") != null)
				{
					GameObject.Find("CanvasTempUpgrades").transform.Find("StartButton").GetComponent<UnityEngine.UI.Button>().interactable = true;
				}
			}
			else
			{
				if(GameObject.Find("CanvasTempUpgrades") != null)
				{
					GameObject.Find("CanvasTempUpgrades").transform.Find("StartButton").GetComponent<UnityEngine.UI.Button>().interactable = false;
				}
			}
		}
		// dialogManagerBook is assigned in OnLevelWasLoaded when Book loads; the "After" dialog
		// plays once and the flag is cleared so the next frame does not replay it.
		if(Application.loadedLevelName == "Book")
		{
			if(wonMission)
			{
				dialogManagerBook.CheckAndLoadAudio(mission, "After");
				wonMission = false;
			}
			
		}

	}
	/// <summary>
	/// Called from the store's start button, which Update enables only after the preload reaches
	/// 0.9.
	/// </summary>
	public void StartNextLevel()
	{
		if(nextLevelIsRead)
		{
			loadingOperation.allowSceneActivation = true;
			// StartMission set Low priority for the background preload; it is raised here for the
			// final activation.
			Application.backgroundLoadingPriority = ThreadPriority.High;
			// The mission component goes on this GameManager object, chosen from the current
			// mission number.
			AddMissionScript();
			TurnOnLoadingScreen();
		}
		else
		{
			print("Not loaded yet " + loadingOperation.progress);
		}
	}
	public AsyncOperation loadingOperation;

	void OnLevelWasLoaded(int level)
	{
		// The DialogManagerBook is looked up again on every Book load, because the reference from
		// an earlier Book scene pointed into a scene that has since been unloaded.
		if(Application.loadedLevelName == "Book")
		{
			dialogManagerBook = GameObject.Find("DialogManager").GetComponent<DialogManagerBook>();
		}

		// Stops the timer that GoToStoreFromMenu started; any scene whose name contains "Store"
		// matches, including "3DGameStore".
		if(Application.loadedLevelName.Contains("Store"))
		{
			SeedAnalytics.GetInstance().StopTimer("store_loading_duration");
		}

	}


	public GameObject planeToMoveAccrossScreen;
	public Vector3 planeOrgPos;

	public DialogManagerBook dialogManagerBook; 
	

	public bool wonMission = false;

	/// <summary>
	/// Called when a mission is picked in the book; it goes on to load the store only if no
	/// "Before" dialog is reported and the page is at rest.
	/// </summary>
	public void SetMission(int Mission)
	{

		// If CheckAndLoadAudio returns true, nothing changes: the mission number is not set and
		// the store does not load.
		if(dialogManagerBook.CheckAndLoadAudio(Mission, "Before"))
		{
			return;
		}
		
		float pageFloat = GameObject.Find("SwipePageTurn").GetComponent<FlipPages>().pageNumber;
		// The fractional part of the page position shows a turn in progress. For example, 3.5
		// gives 0.5 and the tap is ignored, while 3.0 gives 0 and 3.95 gives 0.95, and both are
		// accepted.
		float pageFraction = pageFloat - (Mathf.FloorToInt(pageFloat)*1);
		if(pageFraction >= 0.1f && pageFraction <= 0.9f) // Make sure the user is not turning pages.
		{
			return;
		}

		mission = Mission;
		// Saves the book page holding this mission, worked out from the number just assigned.
		SecurePlayerPrefs.SetInt("LastPageNumber", GetPageFromMissionNumber());
		GoToStoreFromMenu();
	
	}
	public bool nextLevelIsRead = false;

	public string playNewSceneUnlockedName;
	public string missionTitle;


	/// <summary>
	/// Maps mission ranges to book pages. The ranges do not overlap, so at most one branch applies:
	/// mission 10 gives 4, mission 29 gives 7, and anything outside 1–37, including 0, gives 0.
	/// </summary>
	public int GetPageFromMissionNumber()
	{
		int returnValue = 0;
		if(mission >=1 && mission <= 4)
		{
			returnValue = 2;
		}

		if(mission >=5 && mission <= 8)
		{
			returnValue = 3;
		}

		if(mission >=9 && mission <= 14)
		{
			returnValue = 4;
		}

		if(mission >=15 && mission <= 21)
		{
			returnValue = 5;
		}

		if(mission >=22 && mission <= 28)
		{
			returnValue = 6;
		}

		if(mission >=29 && mission <= 32)
		{
			returnValue = 7;
		}
		
		if(mission >=33 && mission <= 37)
		{
			returnValue = 8;
		}

		return returnValue;


	}


	public int GetMission()
	{
		return mission;
	}

	/// <summary>
	/// Book and store loads activate as soon as they finish, while any other scene waits for
	/// allowSceneActivation, set by StartNextLevel or the Q key.
	/// </summary>
	IEnumerator StartMissionLoading(string levelToLoad)
	{
		loadingOperation = Application.LoadLevelAsync(levelToLoad);
		if(levelToLoad != "Book" && levelToLoad != storeName)
		{
			loadingOperation.allowSceneActivation = false;
		}

		// Keeps the coroutine alive until the operation completes.
		yield return loadingOperation;
	} 

	public void StartMission()
	{
		loadingOperation = null; // stop the play button from working.

		// Clearing this keeps StartNextLevel from acting until Update sees the new load reach 0.9.
		nextLevelIsRead = false;


		Application.backgroundLoadingPriority = ThreadPriority.Low;
		// Stays 0 for missions 1–4 and for any number outside 1–37. In that case no load starts,
		// but the timer below still starts under levelNames[0].
		int levelStartNumber = 0; // 0 = the first batch of missions



		if(mission == 1)
		{
			 StartCoroutine(StartMissionLoading(levelNames[0]));
		}
		if(mission == 2)
		{
			StartCoroutine(StartMissionLoading(levelNames[0]));
		}
		if(mission == 3)
		{
			StartCoroutine(StartMissionLoading(levelNames[0]));
		}
		if(mission == 4)
		{

			StartCoroutine(StartMissionLoading(levelNames[0]));
		}

		if(mission == 5)
		{
			StartCoroutine(StartMissionLoading(levelNames[1]));
			levelStartNumber = 1;
		}
		if(mission == 6)
		{
			StartCoroutine(StartMissionLoading(levelNames[1]));
			levelStartNumber = 1;
		}
		if(mission == 7)
		{
			StartCoroutine(StartMissionLoading(levelNames[1]));
			levelStartNumber = 1;
		}
		if(mission == 8)
		{
			StartCoroutine(StartMissionLoading(levelNames[1]));
			levelStartNumber = 1;
		}
		if(mission == 9)
		{
			StartCoroutine(StartMissionLoading(levelNames[1]));
			levelStartNumber = 1;
		}
		if(mission == 10)
		{
			StartCoroutine(StartMissionLoading(levelNames[1]));
			levelStartNumber = 1;
		}
		if(mission == 11)
		{
			StartCoroutine(StartMissionLoading(levelNames[1]));
			levelStartNumber = 1;
		}
		if(mission == 12)
		{
			StartCoroutine(StartMissionLoading(levelNames[1]));
			levelStartNumber = 1;
		}
		if(mission == 13)
		{
			StartCoroutine(StartMissionLoading(levelNames[1]));
			levelStartNumber = 1;
		}
		if(mission == 14)
		{

			StartCoroutine(StartMissionLoading(levelNames[1]));
			levelStartNumber = 1;
		}
		if(mission == 15)
		{
			StartCoroutine(StartMissionLoading(levelNames[3]));
			levelStartNumber = 3;
		}
		if(mission == 16)
		{
			StartCoroutine(StartMissionLoading(levelNames[3]));
			levelStartNumber = 3;
		}
		if(mission == 17)
		{
			StartCoroutine(StartMissionLoading(levelNames[3]));
			levelStartNumber = 3;
		}
		if(mission == 18)
		{
			StartCoroutine(StartMissionLoading(levelNames[3]));
			levelStartNumber = 3;
		}
		if(mission == 19)
		{
			StartCoroutine(StartMissionLoading(levelNames[3]));
			levelStartNumber = 3;
		}
		if(mission == 20)
		{
			StartCoroutine(StartMissionLoading(levelNames[3]));
			levelStartNumber = 3;
		}
		if(mission == 21)
		{
			StartCoroutine(StartMissionLoading(levelNames[3]));
			levelStartNumber = 3;
		}
		if(mission == 22)
		{
			StartCoroutine(StartMissionLoading(levelNames[3]));
			levelStartNumber = 3;
		}
		if(mission == 23)
		{
			StartCoroutine(StartMissionLoading(levelNames[3]));
			levelStartNumber = 3;
		}
		if(mission == 24)
		{

			StartCoroutine(StartMissionLoading(levelNames[3]));
			levelStartNumber = 3;
		}
		if(mission == 25)
		{
			StartCoroutine(StartMissionLoading(levelNames[3]));
			levelStartNumber = 3;
		}
		if(mission == 26)
		{
			StartCoroutine(StartMissionLoading(levelNames[3]));
			levelStartNumber = 3;
		}
		if(mission == 27)
		{
			StartCoroutine(StartMissionLoading(levelNames[3]));
			levelStartNumber = 3;
		}
		if(mission == 28)
		{
			
			StartCoroutine(StartMissionLoading(levelNames[3]));
			levelStartNumber = 3;
		}
		
		
		if(mission == 29)
		{
			StartCoroutine(StartMissionLoading(levelNames[4]));
			levelStartNumber = 4;
		}
		if(mission == 30)
		{
			StartCoroutine(StartMissionLoading(levelNames[4]));
			levelStartNumber = 4;
		}
		if(mission == 31)
		{
			StartCoroutine(StartMissionLoading(levelNames[4]));
			levelStartNumber = 4;
		}
		if(mission == 32)
		{
			StartCoroutine(StartMissionLoading(levelNames[4]));
			levelStartNumber = 4;
		}
		if(mission == 33)
		{
			StartCoroutine(StartMissionLoading(levelNames[4]));
			levelStartNumber = 4;
		}
		if(mission == 34)
		{
			StartCoroutine(StartMissionLoading(levelNames[4]));
			levelStartNumber = 4;
		}
		if(mission == 35)
		{
			StartCoroutine(StartMissionLoading(levelNames[4]));
			levelStartNumber = 4;
		}
		if(mission == 36)
		{
			StartCoroutine(StartMissionLoading(levelNames[4]));
			levelStartNumber = 4;
		}
		if(mission == 37)
		{
			
			StartCoroutine(StartMissionLoading(levelNames[4]));
			levelStartNumber = 4;
		}

		// Timer key example: mission 16 selects index 3, giving "3DGameFlanders_loading_duration".
		SeedAnalytics.GetInstance().StartTimer(levelNames[levelStartNumber]+"_loading_duration");
	}


	private string storeName = "3DGameStore";
	public UnityEngine.Component compoentMissionToAdd;

	/// <summary>
	/// The store load is not stored in loadingOperation, so it activates immediately and Update
	/// stops touching the start button.
	/// </summary>
	public void GoToStoreFromMenu()
	{
		loadingOperation = null;
		Application.backgroundLoadingPriority = ThreadPriority.High;
		Application.LoadLevelAsync(storeName);
		TurnOnLoadingScreen();
		SeedAnalytics.GetInstance().StartTimer("store_loading_duration");
	}

	public void GoBackToMenu()
	{
		loadingOperation = null;
		Application.backgroundLoadingPriority = ThreadPriority.High;
		// Restores normal time speed before returning to the book, in case the scene being left
		// changed it.
		Time.timeScale = 1f;
		Resources.UnloadUnusedAssets();
		Application.LoadLevelAsync("Book");
		TurnOnLoadingScreen();
	}

	/// <summary>
	/// Must run while the loading screen objects exist in the active scene, since each one is found
	/// by name.
	/// </summary>
	public void TurnOnLoadingScreen()
	{
		GameObject.Find("LoadingScreenCanvas").GetComponent<Canvas>().enabled = true;
		string[] planeNames = {"BE2C", "Nieuport12", "Triplane", "Camel", "Bristol", "Snipe"};
		// The int overload of Random.Range excludes its upper bound, so the index is 0–5. That
		// matches the six plane names, and planeNameDisplayArray must have at least six entries in
		// the same order.
		int randomPicker = Random.Range(0,6);
		// Example: index 3 loads the sprite "LoadingScreens/LoadingScreenCamel".
		GameObject.Find("LoadingScreen").GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("LoadingScreens/LoadingScreen" + planeNames[randomPicker]);
		GameObject.Find("PlaneTitle").GetComponent<UnityEngine.UI.Text>().text = gameObject.GetComponent<AppManagerGame>().planeNameDisplayArray[randomPicker];

		GameObject.Find("Loading").GetComponent<ChangeUIObjectLanguage>().ChangeLanguage();
		GameObject.Find("PlaneSubTitle").GetComponent<ChangeUIObjectLanguage>().ChangeLanguage();

		// Only "EN" shows the English logo; any other language value shows the French one.
		if(gameObject.GetComponent<AppManagerGame>().language == "EN")
		{
			GameObject.Find("Logo_English").GetComponent<UnityEngine.UI.Image>().enabled = true;
		}
		else
		{
			GameObject.Find("Logo_French").GetComponent<UnityEngine.UI.Image>().enabled = true;
		}
	}

	/// <summary>
	/// Adds exactly one mission component for missions 1–37 and none for any other number.
	/// </summary>
	void AddMissionScript()
	{
		if(mission == 1)
		{
			gameObject.AddComponent<Mission1Tutorial>();
		}
		
		if(mission == 2)
		{
			gameObject.AddComponent<Mission2TutorialShooting>();
		}
		if(mission == 3)
		{
			gameObject.AddComponent<Mission3Formation>();
		}
		if(mission == 4)
		{
			gameObject.AddComponent<Mission4Zepplin>();
		}

		if(mission == 5)
		{
			gameObject.AddComponent<Mission5Combat>();			

		}
		if(mission == 6)
		{
			gameObject.AddComponent<Mission6Combat>();
			
			
		}
		if(mission == 7)
		{
			gameObject.AddComponent<Mission7Protect>();

			
		}
		if(mission == 8)
		{
			gameObject.AddComponent<Mission8UBoat>();
			
		}
		if(mission == 9)
		{
			gameObject.AddComponent<Mission9Combat>();
			
		}
		if(mission == 10)
		{
			gameObject.AddComponent<Mission10Combat>();

		}
		if(mission == 11)
		{
			gameObject.AddComponent<Mission11BackSeatGunner>();

			
		}
		if(mission == 12)
		{
			gameObject.AddComponent<Mission12Combat>();
		
			
		}
		if(mission == 13)
		{
			gameObject.AddComponent<Mission13Combat>();

		}
		if(mission == 14)
		{
			gameObject.AddComponent<Mission14UBoatPlanes>();

			
		}
		if(mission == 15)
		{
			gameObject.AddComponent<Mission15Combat>();

		}
		if(mission == 16)
		{
			gameObject.AddComponent<Mission16GroundEnemy>();

			
		}
		if(mission == 17)
		{
			gameObject.AddComponent<Mission17Combat>();

			
		}
		if(mission == 18)
		{
			gameObject.AddComponent<Mission18Aerodrome>();

		}
		if(mission == 19)
		{
			gameObject.AddComponent<Mission19GroundAlly>();
			
		}
		if(mission == 20)
		{
			gameObject.AddComponent<Mission20Combat>();

		}
		if(mission == 21)
		{
			gameObject.AddComponent<Mission21Combat>();

		}
		if(mission == 22)
		{
			gameObject.AddComponent<Mission22Bombers>();

		}
		if(mission == 23)
		{
			gameObject.AddComponent<Mission23Balloon>();

		}
		if(mission == 24)
		{
			gameObject.AddComponent<Mission24BombingRaillines>();

		}
		if(mission == 25)
		{
			gameObject.AddComponent<Mission25Combat>();

		}
		if(mission == 26)
		{
			gameObject.AddComponent<Mission26GroundEnemy>();

		}
		if(mission == 27)
		{
			gameObject.AddComponent<Mission27Combat>();

		}
		if(mission == 28)
		{
			gameObject.AddComponent<Mission28Aerodrome>();

		}
		if(mission == 29)
		{
			gameObject.AddComponent<Mission29Bombers>();

		}
		if(mission == 30)
		{
			gameObject.AddComponent<Mission30Combat>();

		}
		if(mission == 31)
		{
			gameObject.AddComponent<Mission31BackSeatGunner>();

		}
		if(mission == 32)
		{
			gameObject.AddComponent<Mission32GroundAlly>();

		}
		if(mission == 33)
		{
			gameObject.AddComponent<Mission33Combat>();

		}
		if(mission == 34)
		{
			gameObject.AddComponent<Mission34Combat>();

		}	
		if(mission == 35)
		{
			gameObject.AddComponent<Mission35Combat>();

		}
		if(mission == 36)
		{
			gameObject.AddComponent<Mission36Train>();
		}
		if(mission == 37)
		{
			gameObject.AddComponent<Mission37Combat>();
		}

	}

	 
	
}

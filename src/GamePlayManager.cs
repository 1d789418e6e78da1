/*
 * Runs the in-mission flow of pause, slow motion, the out-of-bounds countdown, mission failure,
 * respawn and victory, and reports analytics at each stage. Other objects call its public methods,
 * which mostly set flags and timers; Update then advances those timers each frame and fires the
 * follow-up screens once they run out. It drives Time.timeScale and Time.fixedDeltaTime directly,
 * so every other time-based script is affected. Many other objects are found by name or tag with
 * GameObject.Find, and broadcasts go out through SendMessage. Start must run first, because it
 * caches the fade image, the pause menu, the money popup and the failure text that later calls
 * use.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour {

	public bool pause;
	public Image blackFade;
	public GameObject pauseMenu;

	public string missionCompleteMessageEN;
	public string missionCompleteMessageFR;
	public string missionFailMessageEN;
	public string missionFailMessageFR;

	public bool pauseForGameOver;
	/// <summary>
	/// Counted down with scaled Time.deltaTime in Update; the game-over screen appears once it
	/// drops below zero.
	/// </summary>
	public float pauseForGameOverTimer;
	public bool pauseForVictory;
	/// <summary>
	/// Also scaled time, so a 5 second kill cam at a target scale of 0.75 lasts about 5 / 0.75 ≈
	/// 6.7 real seconds.
	/// </summary>
	public float pauseForVictoryTimer;
	bool gameOver;
	bool missionComplete;
	public bool gameHasResumedFromGameOver;
	public bool cantNotRespawn;
	public bool failedBecaseOfAlly;
	public bool failedBecaseEnemyGotAway;
	/// <summary>
	/// Only ever grows; see SetOnPathCheckPointNum.
	/// </summary>
	public int onPathCheckPointNum;
	public string currentMissionTextOnHold;
	bool pervousTextKeepOnScreen;
	public bool outOfBoundsCountDown;
	public float outOfBoundsCountDownTimer;
	/// <summary>
	/// Set just before a scene load so the paused branch of Update stops pulling timeScale toward
	/// zero.
	/// </summary>
	public bool nowLoadingNewLevel;

	public bool turnOffweatherEffects;

	public float masterGameDiffuclty;

	public GameObject mainShootCrossHair;
	public GameObject bombCrossHair;

	public bool crashLandingToEndMission;

	public GameObject gameOverCanvas;

	/// <summary>
	/// When true, Update leaves the results screen to whoever ends the victory cut scene rather
	/// than calling MissionCompleteCutSceneOver itself.
	/// </summary>
	bool victoryCutSceneNeeded;

	bool sendLoadingIsDone;

	/// <summary>
	/// Time scale that Update eases toward when not paused and not in slow motion; the kill cam
	/// lowers it and the end of the victory wait restores it to 1.
	/// </summary>
	public float targetTimeScaleForGame = 1;
	public float targetTimeScaleForGameLerpTime = 0.05f;

	/// <summary>
	/// Remaining slow motion in real seconds, because Update decrements it with unscaledDeltaTime.
	/// </summary>
	float slowMotionTimer;

	public int moneyEarnedDuringMission;

	public AudioSource music;

	bool turnOffVignet;

	GameObject moneyEarnedSpawnObject;

	// Use this for initialization
	void Start () {
	
		//reset messages and ui references
		missionCompleteMessageEN = string.Empty;
		// Clears whatever was set in the Inspector, so the messages stay empty until
		// SetMissionCompleteMessage or SetMissionFailMessage fills them.
		missionCompleteMessageFR = string.Empty;
		missionFailMessageEN = string.Empty;
		missionFailMessageFR = string.Empty;

		blackFade = GameObject.Find ("BlackFade").GetComponent<Image>();
		pauseMenu = GameObject.Find ("PauseMenuGUI");
		// PauseGame(false) also broadcasts isPaused false and may show the respawn menu when saved
		// spawns remain, so the two lines below hide both menus again.
		PauseGame (false);
		pauseMenu.transform.GetChild (0).gameObject.SetActive (false);
		GameObject.Find ("RespawnMenu").transform.GetChild (0).gameObject.SetActive (false);

		if(GameObject.Find ("Music") != null)
		{
			music = GameObject.Find ("Music").GetComponent<AudioSource>();
		}
		// The reference is cached before the object is deactivated, because GameObject.Find does
		// not return inactive objects and AddMissionMoney needs it later.
		moneyEarnedSpawnObject = GameObject.Find ("MoneyEarnedSpawnGUI");
		moneyEarnedSpawnObject.SetActive(false);

		GameObject appManager = GameObject.Find ("AppManager");

		// A nested path is used here, so the intermediate objects under MissionFailedGUI must keep
		// these exact names.
		failedMessageOnGameOverScreen = GameObject.Find ("MissionFailedCanvas").transform.Find ("MissionFailedGUI/MissionFailedScreen/DontGoDown/Text").GetComponent<Text> ();

		string[] statNames = {"plane_name", "mission_number", "skin_name","reticle_name","boosts_active"};
		AppManagerGame appGame = FindObjectOfType<AppManagerGame>();
		// The values line up by index with statNames, so both arrays must change together.
		string[] statValues = {appGame.currentPlane, ""+appGame.GetComponent<GameManager>().GetMission(), ""+ appGame.paintNum, ""+appGame.crossHairNum, appGame.GetBoostsAsString()};
		SeedAnalytics.GetInstance().ReportValue("mission_started", SeedAnalytics.EncodeValueParameters(statNames, statValues));
	}

	void Update()
	{
		// Runs only on the first Update, closing the loading timer whose key is the loaded level
		// name plus "_loading_duration".
		if(!sendLoadingIsDone)
		{
			SeedAnalytics.GetInstance().StopTimer(FindObjectOfType<AppManagerGame>().currentLevelLoaded+"_loading_duration");
			sendLoadingIsDone = true;
		}

		if(pause)
		{
			if(!nowLoadingNewLevel)
			{
				// Each frame closes 5% of the gap to zero, so the game slows over several frames
				// instead of stopping at once; this depends on frame rate.
				Time.timeScale = Mathf.Lerp(Time.timeScale,0,0.05f);
			}
			
			blackFade.color = Color.Lerp(blackFade.color, new Color(1,1,1,0.5f), Time.deltaTime);
		}
		else
		{
			if(slowMotionTimer <= 0)
			{
				// Same 5%-per-frame easing toward the target scale, or 1% when the kill cam has
				// lowered targetTimeScaleForGameLerpTime.
				Time.timeScale = Mathf.Lerp(Time.timeScale,targetTimeScaleForGame,targetTimeScaleForGameLerpTime);


				if(music != null)
					music.volume = Mathf.Lerp(music.volume,1,0.05f);


				if(turnOffVignet)
				{
					// The vignette set by SlowMotionForSec is cleared only once slow motion has
					// ended.
					Camera.main.SendMessage("setVignetGoal",0f);
					turnOffVignet = false;
				}


			}
			else
			{
				// Music volume follows the time scale, so at 0.2 it plays at 20% volume.
				Time.timeScale = Mathf.Lerp(Time.timeScale,0.2f,0.05f);
				if(music != null)
					music.volume = Time.timeScale;
				slowMotionTimer -= Time.unscaledDeltaTime;
			}
			// Keeps the number of physics steps per second of game time constant; at timeScale 0.2
			// the fixed step becomes 0.004 seconds. The paused branch does not update it.
			Time.fixedDeltaTime = Time.timeScale * .02f;
			
			blackFade.color = Color.Lerp(blackFade.color, new Color(1,1,1,0), Time.deltaTime * 5);

			if(outOfBoundsCountDown)
			{
				// Uses scaled time, so the countdown slows during slow motion and holds while the
				// game is paused.
				outOfBoundsCountDownTimer -= Time.deltaTime;

				// The displayed value is rounded, so 24.6 seconds left shows as 25.
				int numberRounded = Mathf.RoundToInt(outOfBoundsCountDownTimer);


				GameObject.Find("MissionText").SendMessage("SetTimer",numberRounded.ToString());

				if(outOfBoundsCountDownTimer <= 0)
				{
					SetMissionFailMessage("LEFT MISSION AREA");
					outOfBoundsCountDown = false;
					// Passing false arms the usual 5 second delay before the game-over screen.
					MissionFailed(false);
				}
			}

			if(pauseForGameOver)
			{
				pauseForGameOverTimer -= Time.deltaTime;
				if(pauseForGameOverTimer < 0 )
				{

					// PauseGame turns the pause menu on, so it is switched off again right after
					// so that only the failure screen shows.
					PauseGame(true);
					pauseMenu.transform.GetChild(0).gameObject.SetActive(false);


					GameObject.Find ("MissionFailedGUI").transform.GetChild(0).GetComponent<Animator>().Play("Animation_MissionFailed");

					GameObject.Find ("MissionFailedGUI").SendMessage("TurnOnBlur");


					GameObject.Find ("MissionFailedGUI").GetComponent<AudioSource>().Play();

					// The money store canvas is enabled so it is available from the failure
					// screen.
					GameObject.Find("MoneyStoreGUI").GetComponent<Canvas>().enabled = true;

					pauseForGameOver = false;
				}
			}

			if(pauseForVictory)
			{
				pauseForVictoryTimer -= Time.deltaTime;
				if(pauseForVictoryTimer < 0 )
				{
					// Undoes the slowed target that the kill cam branch of MissionComplete set.
					targetTimeScaleForGame = 1;
					targetTimeScaleForGameLerpTime = 0.05f;
					GameObject.Find("CanvasSkipKillCam").GetComponent<Canvas>().enabled = false;

					if(!victoryCutSceneNeeded)
						MissionCompleteCutSceneOver();

					pauseForVictory = false;
				}
			}
		}
	}


	/// <summary>
	/// Begins a real-time slow motion of the given length with a vignette; Update lowers timeScale
	/// toward 0.2 until the timer runs out.
	/// </summary>
	public void SlowMotionForSec(float SlowMotionTimer)
	{
		slowMotionTimer = SlowMotionTimer;
		Camera.main.SendMessage("setVignetGoal",-15f);
		turnOffVignet = true;
	}

	/// <summary>
	/// Respawns after a failure: it replaces the player if it died, rebuilds allies or enemies
	/// depending on which failure flag was set, then unpauses and tells every object to restart.
	/// </summary>
	public void ResumeGameFromGameOver()
	{
		//If we haven't died.
		bool playerStillAlive = false;
		// PlaneManager decides whether the current Player still counts as alive; if so, it is kept
		// and not respawned.
		if(GameObject.Find ("Player") != null && GameObject.Find("PlaneManager").GetComponent<PlaneManager>().isThisPlaneStillAlive(true,GameObject.Find ("Player")))
		{
			playerStillAlive = true;
		}


		gameOver = false;
		gameHasResumedFromGameOver = true;

		GameObject player = null;
		if(!playerStillAlive)
		{

			//Find the player and destroy it.
			if(GameObject.Find ("Player") != null)
			{
				player = GameObject.Find ("Player");
				// The old player is renamed rather than destroyed at once, so the
				// GameObject.Find("Player") calls after SpawnPlayer find the new plane and not
				// this one.
				player.name = "OldPlayer";
			}

			//Find the playerEject If exists and destroy it.
			if(GameObject.Find ("PolyEject") != null)
			{
				Destroy(GameObject.Find ("PolyEject"));
			}

		}


		if(failedBecaseOfAlly)
		{
			
			//Find the Allys and destroy the ai.
			GameObject[] allyAI = GameObject.FindGameObjectsWithTag("planeHelpAI");
			for(int i = 0; i < allyAI.Length; i++)
			{
				Destroy(allyAI[i]);
			}

			//Find the Allys and destroy the buildings
			allyAI = GameObject.FindGameObjectsWithTag("planeBuildingAlly");
			for(int i = 0; i < allyAI.Length; i++)
			{
				Destroy(allyAI[i]);
			}

			//Send Message to the App Manager to spawn theapropriat Allys Again.
			GameObject.Find("AppManager").SendMessage("SpawnAlly",true);

			failedBecaseOfAlly = false;

			
		}

		//If the player got shot down by the planes him his partners we want to keep spawn in the partner planes.
		//This happens if you die going past an enemy.
		if(failedBecaseEnemyGotAway)
		{
						//Find the enemies planes and destroy the ai.
			PlaneManager m = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>();
			GameObject[] enemyAI = GameObject.FindGameObjectsWithTag("planeAI");
			for(int i = 0; i < enemyAI.Length; i++)
			{
				// Each enemy is removed from PlaneManager's lists before it is destroyed so those
				// lists hold no destroyed objects.
				m.RemoveFromList(enemyAI[i], true);
				Destroy(enemyAI[i]);
			}

			//Find the enemie buildings and destroy the buildings
			enemyAI = GameObject.FindGameObjectsWithTag("planeBuildingEnemy");
			for(int i = 0; i < enemyAI.Length; i++)
			{
				m.RemoveFromList(enemyAI[i], true);
				Destroy(enemyAI[i]);
			}

			//Send message to the App Manager to spawn the appropriat enemys
			GameObject.Find("AppManager").SendMessage("SpawnEnemyPath",true);

			failedBecaseEnemyGotAway = false;
			
			
		}

		//Sens a restart Player to the AppManager only if the player hasn't won or hasn't died by hitting an object
		if (!playerStillAlive)
		{
			GameObject.Find ("AppManager").SendMessage ("SpawnPlayer");
			// SendMessage calls its handler at once, so the Player spawned by the line above is
			// already findable by name here.
			GameObject.Find ("PlaneManager").SendMessage ("AddSpawnedPlayer", GameObject.Find ("Player"));

			if (GameObject.Find ("Player") != null) {
				// Destroys the renamed old plane only after a new Player exists.
				Destroy (player);
			}
		}

		PauseGame (false);
		// PauseGame already broadcast isPaused false; this sends the same message to all objects a
		// second time.
		SendPauseToAllObjects (false);
		SendRestartToAllObjects ();

	
		// Hides the respawn menu that PauseGame(false) may have just shown when saved spawns
		// remain.
		GameObject.Find ("RespawnMenu").transform.GetChild (0).gameObject.SetActive (false);
		playerStillAlive = false;


	}

	/// <summary>
	/// Sets the pause flag that Update reads, tells every object about it, shows or hides the pause
	/// menu and opens or closes the pause-duration analytics timer.
	/// </summary>
	public void PauseGame(bool Pause)
	{
		pause = Pause;
		SendPauseToAllObjects (pause);
		pauseMenu.transform.GetChild (0).gameObject.SetActive (pause);

		// Start a timer to see how long the player has been paused for
		if(Pause)
		{
			SeedAnalytics.GetInstance().StartTimer("pause_duration");
		}
		else
		{
			SeedAnalytics.GetInstance().StopTimer("pause_duration");
		}

		// The respawn menu is shown whenever the saved "Spawn" count is above zero, whether the
		// call pauses or unpauses; callers that do not want it hide it afterwards.
		if(SecurePlayerPrefs.GetInt("Spawn") > 0)
		{
			GameObject.Find ("RespawnMenu").transform.GetChild (0).gameObject.SetActive (true);
		}
		else

		{
			GameObject.Find ("RespawnMenu").transform.GetChild (0).gameObject.SetActive (false);
		}




	}

	public void SendPauseToAllObjects(bool Pause)
	{
		//Have to do this becuase I need to send a message about pause to all objects, 
		//Since I don't know what objects will pause themselves.
		var objs = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		for(int i = 0; i < objs.Length; i++)
		{
			// DontRequireReceiver lets objects without an isPaused method ignore the message
			// without an error.
			objs[i].SendMessage("isPaused", Pause, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void ShowAllAIForCutScene(bool shouldShowAI)
	{
		//hide all AI and unhide when the cut scene is oever
		var objs = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		for(int i = 0; i < objs.Length; i++)
		{
			// The flag is forwarded unchanged as the HideAI argument; each receiver decides what
			// true and false mean.
			objs[i].SendMessage("HideAI", shouldShowAI, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SendRestartToAllObjects()
	{
		//Have to do this becuase I need to send a message about the restart to all objects, 
		//Since I don't know what objects will restart themselves.
		var objs = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		for(int i = 0; i < objs.Length; i++)
		{
			objs[i].SendMessage("RestartAfterPlayerSpawn", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Reports replay analytics and then reloads the current scene asynchronously.
	/// </summary>
	public void RestartLevel()
	{
		PlaneManager m = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>();
		PlaneMovement player = null;
		GameObject playerObj = GameObject.Find("Player");
		if(playerObj != null)
		{
			player = playerObj.GetComponent<PlaneMovement>();
		}

		string[] statNames = {"plane_name", "mission_number", "health_remaining", "allies_remaining", "enemies_remaining", "boosts_active", "avg_fps", "plane_stats",
			"bullets_fired", "accuracy_percentage", "bombs_dropped", "bomb_accuracy_percentage"};
		
		// Every stat that needs the player plane falls back to "0" or "n/a" when no Player exists.
		string[] statValues = {FindObjectOfType<AppManagerGame>().currentPlane, FindObjectOfType<GameManager>().GetMission() + "",
			player == null ? "0" : "" + player.GetMissionHealthStat(), m == null ? "0":""+m.AllyPlanes.Count, m == null ? "0":""+(m.EnemyPlanes.Count+m.SpecialPlanes.Count), FindObjectOfType<AppManagerGame>().GetBoostsAsString(),
			"" + FindObjectOfType<FramesPerSecondController>().GetAndResetAverage(), player == null ? "n/a" : player.GetStatsAsString(),
				"" + (player == null ? "0" : "" + player.GetTotalBulletsShot()), (player == null ? "0" : "" +player.GetMissionAccuracyStat()), (player == null ? "0" : "" + player.GetNumBombsDropped()), (player == null ? "0" : "" + player.GetBombAccuracy())};
		
		SeedAnalytics.GetInstance().ReportValue("replay_click", SeedAnalytics.EncodeValueParameters(statNames, statValues));

		nowLoadingNewLevel = true;
		// Time.timeScale persists across scene loads, so it is put back to 1 before the reload
		// starts.
		Time.timeScale = 1;
		GameObject.Find ("AppManager").GetComponent<GameManager>().TurnOnLoadingScreen();

		Resources.UnloadUnusedAssets();
		
		// Reloads the current scene by its build index.
		Application.LoadLevelAsync(Application.loadedLevel);

	}

	public void QuitToMenu(bool _isMissionFinished = false)
	{
		PlaneManager m = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>();
		float health = 0;
		PlaneMovement player = null;
		GameObject playerObj = GameObject.Find("Player");
		if (playerObj != null){
			player = playerObj.GetComponent<PlaneMovement>();
			// Health is read only when a Player exists; otherwise 0 is reported.
			health = player.GetMissionHealthStat();
		}
		// Quit analytics are skipped when the caller says the mission is already finished.
		if (!_isMissionFinished)
		{
			string[] statNames = {"plane_name", "mission_number", "health_percentage", "allies_remaining", "enemies_remaining", "boosts_active", "avg_fps", "plane_stats",
				"bullets_fired", "accuracy_percentage", "bombs_dropped", "bomb_accuracy_percentage"};

			string[] statValues = { FindObjectOfType<AppManagerGame>().currentPlane, FindObjectOfType<GameManager>().GetMission() + "",
				"" + health, m.AllyPlanes.Count + "", (m.EnemyPlanes.Count + m.SpecialPlanes.Count) + "", FindObjectOfType<AppManagerGame>().GetBoostsAsString(),
				"" + FindObjectOfType<FramesPerSecondController>().GetAndResetAverage(), player == null ? "" : player.GetStatsAsString(),
				player == null ? "0" : "" + player.GetTotalBulletsShot(), player == null ? "0" : "" + player.GetMissionAccuracyStat(), player == null ? "0" : "" + player.GetNumBombsDropped(), player == null ? "0" : "" + player.GetBombAccuracy()
			};

			SeedAnalytics.GetInstance().ReportValue("quit_click", SeedAnalytics.EncodeValueParameters(statNames, statValues));
		}
		if (Application.isPlaying)
		{
			nowLoadingNewLevel = true;
			Time.timeScale = 1;
			GameObject.Find ("AppManager").GetComponent<GameManager>().TurnOnLoadingScreen();

			Resources.UnloadUnusedAssets();
			// Loads the scene named "Book", with the same time-scale reset and loading screen used
			// by RestartLevel.
			Application.LoadLevelAsync("Book");
		}
	}

	/// <summary>
	/// Records failure stats, fades the HUD and turns the view black and white, then sets gameOver
	/// and starts the countdown that Update turns into the failure screen.
	/// </summary>
	public void MissionFailed(bool dontDelayForGameOver)
	{

		// Game Over Event with game over stats
		string[] statNames = {"level_number", "plane_name", "bullets_fired", "accuracy_percentage", "health_percentage", "enemies_remaining", 
			"allies_remaining", "bombs_dropped", "bomb_accuracy_percentage", "time"};
		// Get the player and the plane manager
		PlaneMovement planeMovement = GameObject.Find ("Player") == null ? null : GameObject.Find ("Player").GetComponent<PlaneMovement>();
		PlaneManager planeManager = FindObjectOfType<PlaneManager>();
		// Go get all the stats and aggregate them for analytics purposes
		string[] statValues = {"" + FindObjectOfType<GameManager>().GetMission(), FindObjectOfType<AppManagerGame>().currentPlane,
			planeMovement == null ? "0" : "" + planeMovement.GetTotalBulletsShot(), planeMovement == null ? "0" : "" + planeMovement.GetMissionAccuracyStat(), planeMovement == null ? "0" : "" + planeMovement.GetMissionHealthStat(), 
			"" + (planeManager.EnemyPlanes.Count+planeManager.SpecialPlanes.Count), "" + planeManager.AllyPlanes.Count, 
			planeMovement == null ? "0" : "" + planeMovement.GetNumBombsDropped(), planeMovement == null ? "0" : "" + planeMovement.GetBombAccuracy(), "" + FindObjectOfType<TimerForHUD>().timer
		};
		
		// Report the Data
		SeedAnalytics.GetInstance().ReportValue("mission_failed", SeedAnalytics.EncodeValueParameters(statNames, statValues));

		// A fade of 0 is passed to the main HUD canvas group.
		GameObject.Find("Canvas").GetComponent<FadeCanvasGroup>().SetFadeOfCanvas(0);

		GameObject.Find ("Main Camera").SendMessage("setScreenBlackAndWhite");

		if(planeMovement != null && planeMovement.arrow != null)
		{
			GameObject.Find("Player").GetComponent<PlaneMovement>().arrow.GetComponent<ArrowDirectToTarget>().TurnOffForCutScene(true);
		}

		if(mainShootCrossHair!= null && mainShootCrossHair.gameObject.activeSelf)
		{
			mainShootCrossHair.gameObject.SendMessage("setFadeTemp",false);
		}
		
		if(bombCrossHair!= null && bombCrossHair.gameObject.activeSelf)
		{
			bombCrossHair.gameObject.SendMessage("setFadeTemp",false);
		}



		// gameOver being set stops a later MissionComplete from starting victory.
		gameOver  = true;
		pauseForGameOver = true;

		// With true, the timer keeps its current value: one at zero or below fires on the next
		// unpaused frame, while a leftover positive value still counts down.
		if(!dontDelayForGameOver)
			pauseForGameOverTimer = 5f;
	}

	/// <summary>
	/// Entering the boundary holds the current mission text, shows a warning and starts a 25 second
	/// countdown; leaving it restores the held text and clears the timer.
	/// </summary>
	public void SetOutOfBounds(bool isPlayerOutOfBounds)
	{

		if(isPlayerOutOfBounds)
		{
			currentMissionTextOnHold = GameObject.Find("MissionText").GetComponent<MissionText>().GetMissionText();
			//if the missionTextWas on the screen lets turn it back one
			if(GameObject.Find("MissionText").GetComponent<MissionText>().timerToWaitToMove == -1)
			{
				pervousTextKeepOnScreen = true;
			}
			else
			{
				pervousTextKeepOnScreen = false;
			}
			// Sets -1 so the warning stays on screen for the whole countdown.
			GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove",-1f);
			GameObject.Find("MissionText").SendMessage("SentMissionText","Get Back to the Battle!");
			outOfBoundsCountDown = true;
			outOfBoundsCountDownTimer = 25;


		}
		else
		{
			// The held text is not cleared after restoring, so each later entry overwrites it.
			if(currentMissionTextOnHold != null)
			{
				if(pervousTextKeepOnScreen)
				{
					GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove",-1f);
				}
				// The held text goes out through the no-translate message instead of
				// SentMissionText.
				GameObject.Find("MissionText").SendMessage("SentMissionTextNoTranslate",currentMissionTextOnHold);
			}

			
			outOfBoundsCountDown = false;
			GameObject.Find("MissionText").SendMessage("SetTimer",string.Empty);

		}


	}

	public void MissionComplete()
	{
		// A missing or dead player turns completion into failure unless crash landing ends the
		// mission; that MissionFailed call sets gameOver and so blocks the victory block below.
		if(GameObject.Find ("Player") == null || (GameObject.Find ("Player") != null && GameObject.Find("Player").GetComponent<PlaneMovement>().planeDead) )
		{
			if(!crashLandingToEndMission)
			{
			MissionFailed(false);
			}
		}

		float time = -1;
		if(GameObject.Find ("TimeGUI") != null)
		{
			GameObject.Find ("TimeGUI").SendMessage("isPaused",true);
			
			time = GameObject.Find ("TimeGUI").GetComponent<TimerForHUD>().timer;
		}

		// Also guards against a second call while a victory is already running.
		if(!gameOver && !pauseForVictory)
		{
		missionComplete =  true;
			GameObject.Find("MissionText").SendMessage("SentMissionText",missionCompleteMessageEN);
			GameObject.Find("MissionText").SendMessage("SetMissionComplete", true);
			if(!crashLandingToEndMission)
			{
				GameObject.Find("Player").GetComponent<PlaneMovement>().TurnInvincible();
			}

		pauseForVictory = true;

			int number =  GameObject.Find ("AppManager").GetComponent<GameManager> ().GetMission ();
			// A scene object named after the mission number, such as "Mission3_Victory" for
			// mission 3, means a scripted victory cut scene exists.
			if (GameObject.Find ("Mission"+number+"_Victory") != null) {
					GameObject.Find ("Mission"+number+"_Victory").SendMessage ("Play");
					victoryCutSceneNeeded = true;
					if(GameObject.Find ("Music") != null)
					{
						GameObject.Find ("Music").GetComponent<MusicManager> ().playVictoryMusic(true);
					}
					GameObject.Find ("Player").GetComponent<PlaneMovement> ().victoryCutScenePlay = true;
					GameObject.Find ("Player").SendMessage ("GoToCutSceneMode");
					// A zero timer lets Update end the victory wait on the next unpaused frame;
					// because victoryCutSceneNeeded is set, the results screen then waits for the
					// cut scene.
					pauseForVictoryTimer = 0;
			} 
			else 
			{

				GameObject.Find ("CanvasSkipKillCam").GetComponent<Canvas> ().enabled = true;
				Camera.main.GetComponent<OrbitCameraPlane> ().enabled = false;
				Camera.main.GetComponent<CameraFollowPlane>().enabled = true;
				Camera.main.GetComponent<CameraSmoothLookAtPlane> ().enabled = true;
				Camera.main.GetComponent<CameraSmoothLookAtPlane> ().victoryMode = true;
				GameObject.Find("Main Camera").SendMessage("BombMode",false);

				if(GameObject.Find("PlaneManager").GetComponent<PlaneManager>().LastEnemyPlaneKilled != null)
				{
					
					GameObject.Find("Canvas").GetComponent<Canvas>().enabled = false;

					Camera.main.GetComponent<CameraFollowPlane>().victoryCameraMode = true;

					Camera.main.GetComponent<CameraFollowPlane>().ChangeSpeedOfCameraForBombView(false);
					// Kill cam: the camera looks at the last enemy killed while the game eases to
					// 0.75 speed and the player plane is hidden.
					Camera.main.GetComponent<CameraSmoothLookAtPlane> ().currentTarget = GameObject.Find("PlaneManager").GetComponent<PlaneManager>().LastEnemyPlaneKilled.transform;
					Camera.main.GetComponent<CameraSmoothLookAtPlane> ().damping = 20;
					Camera.main.GetComponent<OrbitCameraPlane> ().victoryCameraMode = true;

					float cameraFOVShake = Vector3.Distance(Camera.main.transform.position, Camera.main.GetComponent<CameraSmoothLookAtPlane> ().currentTarget.transform.position);

					// The FOV value is 5 in general, or 35 below when the target has no
					// PlaneMovement component.
					cameraFOVShake = 5;

					if(GameObject.Find("PlaneManager").GetComponent<PlaneManager>().LastEnemyPlaneKilled.GetComponent<PlaneMovement>() == null )
					{
						cameraFOVShake = 35;
					}

					if(GameObject.Find("PlaneManager").GetComponent<PlaneManager>().LastEnemyPlaneKilled.tag == "Untagged")
					{
						Camera.main.GetComponent<CameraFollowPlane>().victoryCameraDecayShake = true;
					}

					Camera.main.GetComponent<CameraFollowPlane>().victoryCameraFOV =  cameraFOVShake;
					
					Camera.main.GetComponent<AudioSource>().Play();
					
					targetTimeScaleForGame  = .75f;
					targetTimeScaleForGameLerpTime = .01f;
					
					
					GameObject.Find ("Player").GetComponent<PlaneMovement> ().HidePlayer(true);
					GameObject.Find ("Player").GetComponent<PlaneMovement> ().turnOffGun = true;
					pauseForVictoryTimer = 5f;


				}
				else
				{
					// With no last kill, the camera watches the player fly on for 3 seconds while
					// the gun is off and the plane is invincible.
					Camera.main.GetComponent<CameraFollowPlane>().shouldRotate = false;

					Camera.main.GetComponent<CameraFollowPlane>().ChangeSpeedOfCameraForBombView(false);
					GameObject.Find("Canvas").GetComponent<Canvas>().enabled = false;
					Camera.main.GetComponent<CameraSmoothLookAtPlane> ().currentTarget = GameObject.Find("Player/Poly").transform;
					GameObject.Find ("Player").GetComponent<PlaneMovement> ().cameraFollowObject.transform.localPosition = new Vector3(9.43f,-5.6f, 3.99f);
					Camera.main.GetComponent<OrbitCameraPlane> ().victoryCameraMode = true;
					pauseForVictoryTimer = 3f;


					if(GameObject.Find("Player").GetComponent<PlaneMovement>().arrow != null)
					{
						GameObject.Find("Player").GetComponent<PlaneMovement>().arrow.GetComponent<ArrowDirectToTarget>().TurnOffForCutScene(true);
					}

					if(mainShootCrossHair!= null && mainShootCrossHair.gameObject.activeSelf)
					{
						mainShootCrossHair.gameObject.SendMessage("setFadeTemp",false);
					}
					
					if(bombCrossHair!= null && bombCrossHair.gameObject.activeSelf)
					{
						bombCrossHair.gameObject.SendMessage("setFadeTemp",false);
					}
					
					// Called on the plane directly rather than through SendMessage.
					GameObject.Find("Player").GetComponent<PlaneMovement>().isPaused(true);
					GameObject.Find("Player").GetComponent<PlaneMovement>().isInvincible = true;
					
					GameObject.Find("Player").GetComponent<PlaneMovement>().keepFlyingForwardForVictory = true;
					GameObject.Find("Player").GetComponent<PlaneMovement>().endFlyingForwardForVictoryIfPlayerHitsObject = true;
					GameObject.Find("Player").GetComponent<PlaneMovement>().turnOffGun = true;

				}

			
		}
		}
	}

	/// <summary>
	/// Pauses the game, hides the pause menu that PauseGame shows, stops the victory fly-forward
	/// and opens the results screen.
	/// </summary>
	public void MissionCompleteCutSceneOver()
	{
		PauseGame (true);
		pauseMenu.transform.GetChild (0).gameObject.SetActive (false);
		GameObject.Find ("Player").GetComponent<PlaneMovement> ().keepFlyingForwardForVictory = false;
		GameObject.Find ("ResultsGUI").GetComponent<ResultsScreen>().ActivateResultScreen();
	}

	public void SetMissionCompleteMessage(string MissionCompleteMessage)
	{
		// Expects "English|French", so "Done|Fini" gives EN "Done" and FR "Fini"; text without a
		// '|' throws on parts[1], and anything after a second '|' is dropped.
		string[] parts = MissionCompleteMessage.Split(new char[]{char.Parse("|")});
		missionCompleteMessageEN = parts[0];
		missionCompleteMessageFR = parts[1];
	}

	public void SetMissionFailMessage(string MissionFailMessage)
	{
		failedMessageOnGameOverScreen.text = MissionFailMessage;
		// The text is set first so the language component converts the new string.
		failedMessageOnGameOverScreen.GetComponent<ChangeUIObjectLanguage>().ChangeLanguage();
	}

	public void SetOnPathCheckPointNum(int NewCheckPointNum)
	{
		// Keeps the highest checkpoint reached: a call with 2 after 3 leaves 3.
		if(NewCheckPointNum > onPathCheckPointNum)
		onPathCheckPointNum = NewCheckPointNum;
	}


	/// <summary>
	/// Assigned in Start from MissionFailedCanvas; SetMissionFailMessage writes into it.
	/// </summary>
	public Text failedMessageOnGameOverScreen;

	/// <summary>
	/// Adds to the mission total and replays the popup with a signed label: 50 shows "+ 50", -20
	/// shows "  -20" and 0 shows "  0".
	/// </summary>
	public void AddMissionMoney(int Money)
	{
		moneyEarnedDuringMission += Money;

		string moreMoneyText = "  ";
		if(Money > 0)
		{
			moreMoneyText = "+ ";
		}

		moneyEarnedSpawnObject.SetActive(true);
		moneyEarnedSpawnObject.GetComponent<Animator>().StopPlayback();
		// Restarting at normalized time 0 replays the animation even when the popup is still
		// showing from a previous award.
		moneyEarnedSpawnObject.GetComponent<Animator>().Play ("Animation_Explode",0,0);
		moneyEarnedSpawnObject.transform.Find ("moneyEarnedSpawn").gameObject.GetComponent<Text>().text = moreMoneyText + Money.ToString();

	}

	bool hasMissionEndBeenReported;

	public void EndVictorySceneEarly()
	{
		// Zero means the next unpaused Update drops the timer below zero and ends the victory
		// wait.
		pauseForVictoryTimer = 0;
	}






}

/*
 * Runs a step-by-step flight tutorial. On level load, it hides the combat HUD and the camera
 * button, spawns the player with braking and swipe rolls disabled, and places a phone prompt on
 * the Canvas. Update then walks tutorialSection from -1 to 7: bank, climb, roll, hold the camera
 * button, drag it, brake, and fly to the barn. Most steps call CongradPlayer when the player does
 * the action; it awards money, sets doneSection and starts a 3-second timer, and the next step
 * begins when that timer runs out. While paused or without a player, the tutorial canvas is
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission1Tutorial : MonoBehaviour {
	
	private PlaneManager planeManager;
	private GameObject player;
	private bool pause = true;
	/// <summary>
	/// -1 means not yet started. Update moves it to 0 on the first unpaused frame, and 7 means the
	/// mission was reported complete.
	/// </summary>
	private int tutorialSection = -1;
	public int loopSection = 0;
	public GameObject cameraOrbitButton;
	public bool flashOrbitButton = false;
	public float flashButtonTimer = 0;
	
	private string missionNum = "1";
	public GameObject barnLoc = null;
	public GameObject tutorialPhone = null;
	private Vector3[] CPUSpawnPositions = new Vector3[6];
	private GameObject planeObject;
private bool hasDoneOneRoll = false;
	private GamePlayManager gamePlayManager;
	private float timerForNextSection;
	/// <summary>
	/// True between a step's success and the start of the next step. It stops the skip timer and
	/// keeps CongradPlayer from firing twice.
	/// </summary>
	private bool doneSection = false;
	private bool toldUserAboutSensitivity = false;
	private float lookAroundCameraTimer = 0;
	private bool lookAroundCameraPressed = false;
	/// <summary>
	/// The banking and climbing steps count as done once this reaches zero, even without the
	/// gesture.
	/// </summary>
	private float timerForSkipSection = 15.0f;
	private GameObject tutorialCanvas;

	void OnLevelWasLoaded()
	{
		// In the level named Book, this component removes itself and does no setup.
		if(Application.loadedLevelName == "Book"){
			Destroy (this);
			return;
		}
		
		
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		gamePlayManager = GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>();
		planeObject = Resources.Load("3DGame/plane") as GameObject;
		
		tutorialCanvas = GameObject.Find ("TutorialCanvas");
		
		// GameObject.Find cannot locate inactive objects, so the barn and the camera button are
		// found and kept in fields before being hidden.
		barnLoc = GameObject.Find ("BarracksATutorial");
		barnLoc.SetActive(false);
		
		cameraOrbitButton = GameObject.Find("LookAroundCameraButton");
		cameraOrbitButton.SetActive(false);
		
		// Re-centres the first mission text, so it sits 77 units above the middle of its parent.
		GameObject.Find("MissionTextFirst").GetComponent<RectTransform>().anchoredPosition = new Vector3(0,77,0);
		GameObject.Find("MissionTextFirst").GetComponent<RectTransform>().anchorMin = new Vector2(0.5f,0.5f);
		GameObject.Find("MissionTextFirst").GetComponent<RectTransform>().anchorMax = new Vector2(0.5f,0.5f);
		
		SpawnPlayer();
		
		// The step state is reset here, so every load starts the tutorial from the first step.
		tutorialSection = -1;
		loopSection = 0;
		
		hasDoneOneRoll = false;
		toldUserAboutSensitivity = false;
		lookAroundCameraTimer = 0;
		lookAroundCameraPressed = false;
		timerForSkipSection = 15.0f;
		timerForNextSection = 0;
		doneSection = false;
		
		GameObject.Find("PlanesInSceneAmount").SetActive(false);
		GameObject.Find("ShootButtonGUI").transform.GetChild(0).gameObject.SetActive(false);
		GameObject.Find("ShootButtonGUI").transform.GetChild(1).gameObject.SetActive(false);
		GameObject.Find("BombGUI").transform.GetChild(0).gameObject.SetActive(false);
		player.GetComponent<SwipeFlipPlane>().enabled = false;
		
		// The phone is parented to the Canvas first; its anchored position and unit scale are set
		// afterwards because reparenting keeps world placement and changes the local values.
		tutorialPhone = Instantiate (Resources.Load ("3DGame/Tutorial/TutorialPhone"),GameObject.Find("Canvas").transform.position,Quaternion.identity) as GameObject;
		
		tutorialPhone.transform.SetParent(GameObject.Find("Canvas").transform);
		tutorialPhone.GetComponent<RectTransform>().anchoredPosition = new Vector3(0,-80,0);
		tutorialPhone.GetComponent<TutorialPhone>().SetTutorialPlane("");
		tutorialPhone.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		
		player.GetComponent<PlaneMovement>().canBrake = false;
		player.GetComponent<PlaneMovement>().disableShowingHUD = true;
		
		GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
		RenderSettings.skybox = Resources.Load("Skybox/005-MidDaySunny") as Material;
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
		// The barn is passed to RemoveFromList right after the list is populated. It is handed
		// back to the manager through AddNewSpecial and AddNewEnemy only in step 6.
		GameObject.Find("PlaneManager").GetComponent<PlaneManager>().RemoveFromList(barnLoc,true);
		
	}
	
	public void SpawnPlayer(){
		player = Instantiate (planeObject,GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.position,GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement>().shootMode = 3;
		
		// Hides the crosshair through the manager's reference when it has one, otherwise by
		// finding the object named crosshair.
		if(GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().mainShootCrossHair != null)
			GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().mainShootCrossHair.gameObject.SetActive(false);
		else
			GameObject.Find("crosshair").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Shared success handler for the steps: awards 2 mission money, marks the step done and holds
	/// the message for 3 seconds before the next step can start.
	/// </summary>
	void CongradPlayer(string Message){
		timerForNextSection = 3.0f;
gamePlayManager.AddMissionMoney(2);
		doneSection = true;
		GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove",-1f);
		GameObject.Find("MissionText").SendMessage("SentMissionText",Message);
	}

	void Update () {
		
		if(!pause && player != null){
tutorialCanvas.GetComponent<Canvas>().enabled = true;
		// Both timers only count down while positive. The skip timer also pauses once the current
		// step is done.
		if(timerForNextSection > 0){ timerForNextSection -= Time.deltaTime; }
		
		if(timerForSkipSection > 0 && !doneSection){ timerForSkipSection -= Time.deltaTime; }
		
		if(flashOrbitButton){
			// Toggles the camera button's alpha between 0 and 1 about once per second while
			// flashing is on.
			if(flashButtonTimer > 1f){
				if(cameraOrbitButton.GetComponent<Image>().color.a == 0)
					cameraOrbitButton.GetComponent<Image>().color = new Color(1,1,1,1);
				else
					cameraOrbitButton.GetComponent<Image>().color = new Color(1,1,1,0);
				
				flashButtonTimer = 0;
			}else{
				flashButtonTimer += Time.deltaTime;
			}
		}
		
		// The camera button counts as pressed only after more than 0.5 s of continuous holding.
		// Releasing early resets the count, and once set the flag stays true.
		if(GameObject.Find("Main Camera").GetComponent<OrbitCameraPlane>().buttonHeldDown && !lookAroundCameraPressed){
			lookAroundCameraTimer += Time.deltaTime;
			if(lookAroundCameraTimer > 0.5f){
				lookAroundCameraPressed = true;
			}
		}else{
			lookAroundCameraTimer = 0;
		}
		
		//LEFT RIGHT
		if(tutorialSection == -1){
			tutorialSection = 0;
			tutorialPhone.GetComponent<TutorialPhone>().SetTutorialPlane("LeftRight");
			timerForSkipSection = 15.0f;
			GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove",-1f);
			GameObject.Find("MissionText").SendMessage("SentMissionText","Turn to Bank Left and Right");
		}
		
		if(tutorialSection == 0){
			// Banking past 30 in either direction on the gyro's y value, or 15 seconds passing,
			// completes this step.
			if(Mathf.Abs(player.GetComponent<PlaneMovement>().gyro.y) > 30 || timerForSkipSection <= 0){
				if(!doneSection)
					CongradPlayer("Great");
			}
			
			if(doneSection && timerForNextSection <= 0){
				tutorialSection = 1;
				doneSection = false;
				timerForSkipSection = 15.0f;
				
				tutorialPhone.GetComponent<TutorialPhone>().SetTutorialPlane("UpDown");
				GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove",-1f);
				GameObject.Find("MissionText").SendMessage("SentMissionText","Tilt to Climb and Dive");
			}
		}
		
		//Up Down
		if(tutorialSection == 1){
			if(Mathf.Abs(player.GetComponent<PlaneMovement>().gyro.x) > 30 || timerForSkipSection <= 0){
					if(!doneSection)
						CongradPlayer("Great");
				}
				
				// After the 3-second success delay, a sensitivity hint is shown once and the timer
				// is set to 6. Because that check comes first, the advance check below fails that
				// frame, so the climb step lasts 3 plus 6 seconds after success.
				if(doneSection && timerForNextSection <= 0 && !toldUserAboutSensitivity){
					GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove",-1f);
					GameObject.Find("MissionText").SendMessage("SentMissionText","If needed, You can Adjust your Sensitivity when Paused in the Options Menu");
					toldUserAboutSensitivity = true;
					tutorialPhone.GetComponent<TutorialPhone>().SetTutorialPlane("");
					timerForNextSection = 6.0f;
				}
				
				if(doneSection && timerForNextSection <= 0){
					tutorialSection = 2;
					doneSection = false;
					// Swiping to roll is enabled only from this step on.
					player.GetComponent<SwipeFlipPlane>().enabled = true;
					GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove",-1f);
					GameObject.Find("MissionText").SendMessage("SentMissionText","Swipe to Roll, use this to Evade Enemy Fire and Flip Over when Upside Down");
					GameObject.Find("RollSwipe").GetComponent<Image>().enabled = true;
				}
			}
		
		//TYPE OF CURRENT FLIP
		if(player.GetComponent<PlaneMovement>().typeOfCurrentFlip != 0 && !hasDoneOneRoll){
			hasDoneOneRoll = true;
			GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove",-1f);
			GameObject.Find("MissionText").SendMessage("SentMissionText",string.Empty);
			GameObject.Find("RollSwipe").GetComponent<Image>().enabled = false;
		}
		
		//FLIP
		if(tutorialSection == 2){			
				// The roll step succeeds once a roll has started and the flip type has returned to
				// 0, meaning the roll has ended.
				if(player.GetComponent<PlaneMovement>().typeOfCurrentFlip == 0 && hasDoneOneRoll && !doneSection){
				CongradPlayer("Great");
			}
			
			if(doneSection && timerForNextSection <= 0){
				tutorialSection = 3;
				doneSection = false;
				
				cameraOrbitButton.SetActive(true);
				cameraOrbitButton.GetComponent<Animator>().enabled = true;
				GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove",-1f);
				GameObject.Find("MissionText").SendMessage("SentMissionText","Press and Hold the Camera Button");
			}
		}
		
		//ORBIT CAMERA
		if(tutorialSection == 3){
			// Holding the camera button moves straight to step 4, with no reward and no delay.
			if(lookAroundCameraPressed && !doneSection){
				tutorialSection = 4;
				doneSection = false;
				GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove",-1f);
				GameObject.Find("MissionText").SendMessage("SentMissionText","Drag on the Camera Button to Look Around");
				cameraOrbitButton.GetComponent<Animator>().enabled = false;
				cameraOrbitButton.GetComponent<Image>().color = Color.white;
				GameObject.Find("CameraDrag").GetComponent<Image>().enabled = true;
			}
			
		}
		

		if(tutorialSection == 4){

			
			// Step 4 is entered while the button is still held, so releasing it completes the
			// step.
			if(!GameObject.Find("Main Camera").GetComponent<OrbitCameraPlane>().buttonHeldDown && !doneSection){
				CongradPlayer("Great");
				GameObject.Find("CameraDrag").GetComponent<Image>().enabled = false;
			}
			
			if(doneSection && timerForNextSection <= 0){
				tutorialSection = 5;
				doneSection = false;
				GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove",-1f);
				GameObject.Find("MissionText").SendMessage("SentMissionText","Press and Hold the Slide Slip Button to Slow Down");
				GameObject.Find("FlyingGUI").transform.GetChild(0).gameObject.SetActive(true);
				GameObject.Find("FlyingGUI").transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;
			}
		}
		
		if(tutorialSection == 5){
			// Succeeds once the brake animation value passes 0.25.
			if(player.GetComponent<PlaneMovement>().brakePowerAnimation > 0.25f && !doneSection){
				CongradPlayer("Great");
				GameObject.Find("FlyingGUI").transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = false;
				GameObject.Find("FlyingGUI").transform.GetChild(0).gameObject.GetComponent<Image>().color = Color.white;
			}
			
			if(doneSection && timerForNextSection <= 0){
				tutorialSection = 6;
				doneSection = false;
				GameObject.Find("Arrow").GetComponent<ArrowDirectToTarget>().alpha = 0;
				GameObject.Find("Arrow").GetComponent<ArrowDirectToTarget>().doNotFadeOutArrow = true;
				barnLoc.SetActive(true);
				
				// The barn becomes active but its main and LOD1 meshes stay hidden, so only its
				// position and the manager registration below take effect.
				barnLoc.GetComponent<LODGroup>().enabled = false;
				barnLoc.GetComponent<MeshRenderer>().enabled = false;
				barnLoc.transform.Find("BarracksA_LOD1").GetComponent<MeshRenderer>().enabled = false;
				
				GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(barnLoc);
				GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewEnemy(barnLoc);
				GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove",-1f);
				GameObject.Find("MissionText").SendMessage("SentMissionText","Fly to the Barn");
			}
		}
		
		if(tutorialSection == 6 && player != null){
			// Shows the distance left to the 100-unit goal radius. At 350 units from the barn, it
			// shows "250 m".
			GameObject.Find("MissionText").SendMessage("SetTimer",(Vector3.Distance(player.transform.position, barnLoc.transform.position) - 100).ToString("F0") + " m");
			// Entering the 100-unit radius reports completion and moves to step 7, which no branch
			// handles, so no tutorial steps run after that.
			if(Vector3.Distance(player.transform.position, barnLoc.transform.position) < 100 && !doneSection)
			{
				doneSection = false;
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				tutorialSection = 7;
			}
		}
		
		// In the editor, pressing Y completes the mission at once.
		if(Application.isEditor && Input.GetKeyDown(KeyCode.Y)){
					GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				}
		}else{
			if(tutorialCanvas != null){
				tutorialCanvas.GetComponent<Canvas>().enabled = false;
			}
		}
	}
	
	
	/// <summary>
	/// Angles above 60 are folded to 360 minus the angle, so 350 becomes 10 while 45 is returned
	/// unchanged.
	/// </summary>
	float ClampAngleWrap (float angle){

        if (angle > 60f)
            return (360f - angle);
        else
            return angle;
    }
	
	
	void isPaused(bool paused){
		pause = paused;
	}
}

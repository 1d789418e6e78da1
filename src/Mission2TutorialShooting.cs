/*
 * Drives a step-by-step shooting and bombing tutorial. On a non-Book level load it caches the
 * managers and UI, spawns the player, and takes two target buildings out of PlaneManager's list.
 * Update then walks tutorialSection from -1 to 6: setup, reload, shoot a building, enter bomb
 * mode, drop a bomb, leave bomb mode, bomb the second building, then MissionComplete.
 * CongradPlayer marks a stage done and starts a three-second wait. The stage's own block moves on
 * once doneSection is set and that timer has run out.
 */
using UnityEngine;

public class Mission2TutorialShooting : MonoBehaviour {

	void OnLevelWasLoaded(){
		if(Application.loadedLevelName=="Book"){
			Destroy (this);
		}else{
			planeManager=GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
			gamePlayManager=GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>();
			planeObject=Resources.Load("3DGame/plane") as GameObject;
			buildingToShoot=GameObject.Find("BarracksCTutorial2Shoot");
			buildingToBomb=GameObject.Find("BarracksDTutorial2Bomb");
			shootButton=GameObject.Find("ShootButtonGUI").transform.GetChild(1).gameObject;
			tutorialCanvas=GameObject.Find("TutorialCanvas");
			// Centres the anchors of MissionTextFirst and places it 77 units above the centre.
			GameObject.Find("MissionTextFirst").GetComponent<RectTransform>().anchoredPosition = new Vector3(0,77,0);
			GameObject.Find("MissionTextFirst").GetComponent<RectTransform>().anchorMin = new Vector2(0.5f,0.5f);
			GameObject.Find("MissionTextFirst").GetComponent<RectTransform>().anchorMax = new Vector2(0.5f,0.5f);
			SpawnPlayer();
			// -1 makes the first unpaused Update do the building and UI setup.
			tutorialSection=-1;
			loopSection=0;
			timerForNextSection=0;
			doneSection=false;
			cameraBombButton=GameObject.Find("BombGUI").transform.GetChild(0).gameObject;
			cameraBombButton.SetActive(false);
			cameraBombButton.GetComponent<BombViewToggle>().orginalPlayerWepondMode=1;
			GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
			RenderSettings.skybox = (Material)Resources.Load ("Skybox/005-MidDaySunny");
			GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
			// Removed after the list has been refreshed; each building is added back as a special
			// when its stage opens.
			GameObject.Find("PlaneManager").GetComponent<PlaneManager>().RemoveFromList(buildingToShoot,true);
			GameObject.Find("PlaneManager").GetComponent<PlaneManager>().RemoveFromList(buildingToBomb,true);
		}
	}
	
	private PlaneManager planeManager;
	private GameObject player;
	private int tutorialSection;
	public int loopSection;
	public GameObject cameraOrbitButton;
	public bool flashOrbitButton;
	public float flashButtonTimer;
	public GameObject barnLoc;
	public GameObject tutorialPhone;
	private GameObject planeObject;
	
	public GameObject buildingToShoot;
	public GameObject buildingToBomb;
	
	GamePlayManager gamePlayManager;
	
	private float timerForNextSection;
	private bool doneSection;
	
	GameObject cameraBombButton;
	GameObject shootButton;
	GameObject tutorialCanvas;
	
	private Vector3[] CPUSpawnPositions=new Vector3[6];
	
	private bool pause=true;
	private string missionNum="2";
	
	public void SpawnPlayer (){
		player = Instantiate(planeObject, GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.position, GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		player.tag="planePlayer";
		player.name="Player";
		player.GetComponent<PlaneMovement>().shootMode=1;
	}
	
	/// <summary>
	/// Sets a 3-second wait, adds 2 through AddMissionMoney when asked, and sets doneSection. The
	/// calling stage moves on in a later frame, once timerForNextSection has counted down to 0.
	/// </summary>
	private void CongradPlayer(string Message, bool shouldAddMoney){
		timerForNextSection=3.0f;
		if(shouldAddMoney){
			gamePlayManager.AddMissionMoney(2);
		}
		doneSection=true;
		GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove", -1.0f);
		GameObject.Find("MissionText").SendMessage("SentMissionText", Message);
	}
	
	void Update () {
		if(!pause && player!=null){
			// The tutorial canvas is shown only while the game is unpaused and the player exists.
			// The else branch hides it, with a null guard for the time before the canvas has been
			// found.
			tutorialCanvas.GetComponent<Canvas>().enabled=true;
			// Counts down only while positive, so between stages it rests at or just below 0.
			if(timerForNextSection>0){
				timerForNextSection-=Time.deltaTime;
			}
			
			// Uses the same one-second blink as the bomb button. cameraOrbitButton is never
			// assigned in this class, so it must be set whenever flashOrbitButton is true.
			if(flashOrbitButton){
				if(flashButtonTimer>1.0f){
					if(cameraOrbitButton.GetComponent<UnityEngine.UI.Image>().color.a==0){
						cameraOrbitButton.GetComponent<UnityEngine.UI.Image>().color=new Color(1.0f,1.0f,1.0f,1.0f);
						}else{
						cameraOrbitButton.GetComponent<UnityEngine.UI.Image>().color=new Color(1.0f,1.0f,1.0f,0.0f);
					}
					flashButtonTimer=0;
				}else{
					flashButtonTimer+=Time.deltaTime;
				}
			}
			if(tutorialSection==-1){
				tutorialSection=0;
				cameraBombButton.SetActive(false);
				// Both buildings stay invincible with their icons hidden until their own stages
				// begin.
				buildingToShoot.GetComponent<EnemyBuilding>().isInvincible=true;
				buildingToShoot.GetComponent<EnemyBuilding>().Icon.GetComponent<Renderer>().enabled=false;
				buildingToBomb.GetComponent<EnemyBuilding>().isInvincible=true;
				buildingToBomb.GetComponent<EnemyBuilding>().Icon.GetComponent<Renderer>().enabled=false;
				GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove", -1.0f);
				GameObject.Find("MissionText").SendMessage("SentMissionText", "Swipe Down to Reload your Gun");
				GameObject.Find("ReloadSwipe").GetComponent<UnityEngine.UI.Image>().enabled=true;
			}
			
			if(tutorialSection==0){
				// The first frame in which PlaneMovement reports reloading earns the reward.
				// doneSection stops the reward from repeating during the wait.
				if(player.GetComponent<PlaneMovement>().reloadingGun && !doneSection){
					CongradPlayer("Great",true);
					GameObject.Find("ReloadSwipe").GetComponent<UnityEngine.UI.Image>().enabled=false;
				}
				if(doneSection && timerForNextSection<=0){
					tutorialSection=1;
					doneSection=false;
					GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove", -1.0f);
					GameObject.Find("MissionText").SendMessage("SentMissionText", "Hold the Shoot Button and Destroy the Target Building");
					shootButton.GetComponent<Animator>().enabled=true;
					buildingToShoot.GetComponent<EnemyBuilding>().isInvincible=false;
					buildingToShoot.GetComponent<EnemyBuilding>().Icon.GetComponent<Renderer>().enabled=true;
					GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(buildingToShoot);
				}
			}
			if(tutorialSection==1){
				// Ends once PlaneManager reports no special targets left; this stage gives no
				// money.
				if(!planeManager.AreThereAnySpeicalPlanesLeft() && !doneSection){
					shootButton.GetComponent<Animator>().enabled=false;
					shootButton.GetComponent<UnityEngine.UI.Image>().color=Color.white;
					CongradPlayer("Great",false);
				}
				if(doneSection && timerForNextSection<=0){
					tutorialSection=2;
					doneSection=false;
					GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove", -1.0f);
					GameObject.Find("MissionText").SendMessage("SentMissionText", "Tap the Bomb Button to enter Bomb Mode. Your Plane will Be Kept Steady.");
					cameraBombButton.SetActive(true);
					cameraBombButton.SendMessage("RestartAfterPlayerSpawn");
					player.GetComponent<PlaneMovement>().bombingAllowed=true;
					cameraBombButton.GetComponent<Animator>().enabled=true;
					cameraBombButton.GetComponent<UnityEngine.UI.Button>().interactable=true;
				}
			}
			if(tutorialSection==2){
				// No wait here: entering bomb mode moves straight to stage 3.
				if( player.GetComponent<PlaneMovement>().bombingKeepPlaneSteady && !doneSection){
					tutorialSection=3;
					doneSection=false;
					GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove", -1.0f);
					GameObject.Find("MissionText").SendMessage("SentMissionText", "Press the Shoot Button to Drop a Bomb");
					cameraBombButton.GetComponent<Animator>().enabled=false;
					cameraBombButton.GetComponent<UnityEngine.UI.Image>().color=Color.white;
				}
			}
			if(tutorialSection==3){
				// Any object named Bomb(Clone), the default name Unity gives an instantiated Bomb
				// prefab, counts as a dropped bomb.
				if(GameObject.Find("Bomb(Clone)")!=null && !doneSection){
					CongradPlayer("Great",true);
				}
				if(doneSection && timerForNextSection<=0){
					tutorialSection=4;
					doneSection=false;
					GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove", -1.0f);
					GameObject.Find("MissionText").SendMessage("SentMissionText", "Tap the Bomb Button to Exit Bomb View");
				}
			}
			// Ends when the player leaves bomb mode, and opens the second building as a special
			// target.
			if(tutorialSection==4 && !player.GetComponent<PlaneMovement>().bombingKeepPlaneSteady && !doneSection){
				tutorialSection=5;
				doneSection=false;
				GameObject.Find("MissionText").SendMessage("SetTotalTimerToWaitToMove", -1.0f);
				GameObject.Find("MissionText").SendMessage("SentMissionText", "Bomb the building");
				buildingToBomb.GetComponent<EnemyBuilding>().isInvincible=false;
				buildingToBomb.GetComponent<EnemyBuilding>().Icon.GetComponent<Renderer>().enabled=true;
				GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(buildingToBomb);
			}
			// Stage 6 has no block, so MissionComplete is sent once.
			if(tutorialSection==5 && player!=null && !planeManager.AreThereAnySpeicalPlanesLeft() && !doneSection){
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				tutorialSection=6;
			}
			
			// In the editor, pressing Y sends MissionComplete at any stage.
			if(Application.isEditor && Input.GetKeyDown(KeyCode.Y)){
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
			}
		}else if(tutorialCanvas!=null){
			tutorialCanvas.GetComponent<Canvas>().enabled=false;
		}
	}
	
	/// <summary>
	/// Angles above 60 are mirrored against 360, so 350 becomes 10; angles of 60 and below come
	/// back unchanged.
	/// </summary>
	private float ClampAngleWrap(float angle){
		if (angle > 60)
		{
			return 360.0f-angle;
		}
		return angle;
	}
	
	private void isPaused(bool paused){
		pause=paused;
	}	
}

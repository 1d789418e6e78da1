/*
 * Sets up a back-seat gunner mission: PlaneMovement AI flies the player's own plane over spotting
 * targets while the player aims from the back-seat camera. OnLevelWasLoaded spawns the player
 * plane first, then four enemies that take it as their formation target. It then configures the
 * player plane, the back-seat GUI and the shoot button. Update reports MissionComplete once
 * unpaused, when no planes remain and the player is alive. isPaused switches that check on and
 * off.
 */
using UnityEngine;

public class MissionBackSeatGunner : MonoBehaviour {

	
	Vector3[] CPUSpawnPositions = new Vector3[4];
	
	bool pause = true;
	
	PlaneManager planeManager;
	GameObject player;
	
	// Use this for initialization
	void Start () {

	}

	void GetAISpawnLocations () {
			CPUSpawnPositions[0] = new Vector3(-200, 400, -1520);
			CPUSpawnPositions[1] = new Vector3(-250, 450, -1550);
			CPUSpawnPositions[2] = new Vector3(-300, 350, -1600);
			CPUSpawnPositions[3] = new Vector3(-350, 400, -1500);
	}

	void OnLevelWasLoaded () {

		
		if(Application.loadedLevelName == "Book") {
			Destroy(this);
			return;
		}
		else {
			planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
			
			GameObject.Find("MissionText").SendMessage("SentMissionText", "Defeat the Enemy Aircraft");
			
			GetAISpawnLocations();
			// The player must exist before the enemy loop, because each enemy stores it as its
			// formation target.
			player = Instantiate(Resources.Load("3DGame/plane"), new Vector3(-250, 400, -1500), Quaternion.identity) as GameObject;
			for (int rIndex = 0; rIndex < 4; rIndex++) {
				GameObject plane = Instantiate(Resources.Load("3DGame/plane"), CPUSpawnPositions[rIndex], Quaternion.identity) as GameObject;
				plane.tag = "planeAI";
				
				plane.GetComponent<PlaneMovement>().followBehindTargetFormationFlyingPlayer = player;
				plane.GetComponent<PlaneMovement>().followBehindTargetFormationFlyingBackSeatBoost = true;
			}
			
			// Setup me up as AI first
			
			GameObject.Find("Main Camera").SetActive(false);
			
			player.name = "Player";
			player.tag = "planePlayer";
			
			player.GetComponent<PlaneMovement>().isAI = true;
			player.GetComponent<PlaneMovement>().aiFollowMode = true;
			
			player.GetComponent<PlaneMovement>().shootMode = 4;
			
			// Needs scene objects SpottingMissionTarget0 to SpottingMissionTarget4 and a
			// followTargetsList with at least five slots. If a target is missing, Find returns
			// null and the .transform access throws.
			for(int rIndex = 0; rIndex < 5; rIndex++) {
				player.GetComponent<PlaneMovement>().followTargetsList[rIndex] = GameObject.Find("SpottingMissionTarget" + rIndex).transform;
			}
			// The first spotting target serves as both the current target and the initial follow
			// position.
			player.GetComponent<PlaneMovement>().targetCurrent = GameObject.Find("SpottingMissionTarget" + 0).transform;
			
			player.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find("SpottingMissionTarget" + 0).transform.position;
			
			player.transform.Find("BackSeatCamera").gameObject.SetActive(true);
			player.transform.Find("BackSeatCamera").gameObject.GetComponent<BackSeatCamera>().turnOffSpotting = true;
			player.transform.Find("BackSeatCamera/crosshair").gameObject.SetActive(true);
			
			// Hides the pilot view's arrow and crosshair in favour of the back-seat crosshair
			// enabled above.
			player.transform.Find("Poly/Arrow").gameObject.SetActive(false);
			player.transform.Find("Poly/crosshair").gameObject.SetActive(false);
			
			GameObject.Find("BackseatGUI").transform.GetChild(0).gameObject.SetActive(true);
			// Keeps the shoot button in step with the plane's shootMode of 4.
			GameObject.Find("ShootButton").SendMessage("SetShootMode", 4);
			
			player.GetComponent<PlaneMovement>().canBrake = false;
			
			player.GetComponent<PlaneMovement>().planeTypeName = "bristol";
		}
			
			GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}

	// Update is called once per frame
	void Update () {
		
			if(!pause) {
				if(!planeManager.AreThereAnyPlanesLeft(false)) {
					if(player != null) {
						GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
					}
				}
			}
	}
	
    void isPaused(bool paused) {
       pause = paused;
    }
}

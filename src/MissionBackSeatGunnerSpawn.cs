/*
 * Runs the back-seat gunner mission with enemies that keep coming back. OnLevelWasLoaded spawns
 * the player plane and four enemies held in the AI array. It switches the player plane to AI
 * flight over five spotting targets with the back-seat camera, then sets missionReady. From then
 * on, Update refills any AI slot whose plane is gone with a new enemy behind the player and
 * registers it with PlaneManager. Update here has no completion check.
 */
using UnityEngine;

public class MissionBackSeatGunnerSpawn : MonoBehaviour {

	
	Vector3[] CPUSpawnPositions = new Vector3[4];
	
	bool pause = true;
	
	PlaneManager planeManager;
	GameObject player;
	
	/// <summary>
	/// Stays false on the Book scene and until setup finishes, so Update never respawns before the
	/// player and the array are assigned.
	/// </summary>
	bool missionReady = false;
	
	/// <summary>
	/// One slot per enemy. Through Unity's overloaded ==, a destroyed plane compares equal to null,
	/// and that is what triggers its respawn.
	/// </summary>
	GameObject[] AI = new GameObject[4];
	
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
			player = Instantiate(Resources.Load("3DGame/plane"), new Vector3(-250, 400, -1500), Quaternion.identity) as GameObject;
			for (int rIndex = 0; rIndex < 4; rIndex++) {
				// Stored by index so Update can tell which of the four enemies is missing.
				AI[rIndex] = Instantiate(Resources.Load("3DGame/plane"), CPUSpawnPositions[rIndex], Quaternion.identity) as GameObject;
				AI[rIndex].tag = "planeAI";
				
				AI[rIndex].GetComponent<PlaneMovement>().followBehindTargetFormationFlyingPlayer = player;
				AI[rIndex].GetComponent<PlaneMovement>().followBehindTargetFormationFlyingBackSeatBoost = true;
			}
			
			// Setup me up as AI first
			
			GameObject.Find("Main Camera").SetActive(false);
			
			player.name = "Player";
			player.tag = "planePlayer";
			
			player.GetComponent<PlaneMovement>().isAI = true;
			player.GetComponent<PlaneMovement>().aiFollowMode = true;
			
			player.GetComponent<PlaneMovement>().shootMode = 4;
			
			// Requires SpottingMissionTarget0 to SpottingMissionTarget4 in the scene. A missing
			// one makes Find return null and throws.
			for(int rIndex = 0; rIndex < 5; rIndex++) {
				player.GetComponent<PlaneMovement>().followTargetsList[rIndex] = GameObject.Find("SpottingMissionTarget" + rIndex).transform;
			}
			player.GetComponent<PlaneMovement>().targetCurrent = GameObject.Find("SpottingMissionTarget" + 0).transform;
			
			player.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find("SpottingMissionTarget" + 0).transform.position;
			
			player.transform.Find("BackSeatCamera").gameObject.SetActive(true);
			player.transform.Find("BackSeatCamera").gameObject.GetComponent<BackSeatCamera>().turnOffSpotting = true;
			player.transform.Find("BackSeatCamera/crosshair").gameObject.SetActive(true);
			
			player.transform.Find("Poly/Arrow").gameObject.SetActive(false);
			player.transform.Find("Poly/crosshair").gameObject.SetActive(false);
			
			player.GetComponent<PlaneMovement>().planeTypeName = "bristol";
			player.GetComponent<PlaneMovement>().canBrake = false;
			
			// Set last so respawning starts only after every reference above is assigned.
			missionReady = true;
		}
		

		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}

	// Update is called once per frame
	void Update () {
		
			// The player != null check also stops all respawns once the player plane is destroyed.
			if(missionReady && player != null) {
				for (int rIndex = 0; rIndex < 4; rIndex++) {
					
					if(AI[rIndex] == null) {
						// With int arguments, Random.Range returns 30 to 69, and the replacement
						// spawns that far behind the player with the player's heading. For
						// example, a player at (0,400,-1600) facing +z with a roll of 50 gives
						// (0,400,-1650).
						AI[rIndex] = Instantiate(Resources.Load("3DGame/plane"), -player.transform.forward * Random.Range(30,70) + player.transform.position, player.transform.rotation) as GameObject;
						AI[rIndex].tag = "planeAI";
						// dontStartPaused and AddNewEnemy are needed because this plane arrives
						// after PopulateListOfPlanes has already run.
						AI[rIndex].GetComponent<PlaneMovement>().dontStartPaused = true;
						GameObject.Find("PlaneManager").SendMessage("AddNewEnemy", AI[rIndex]);
						AI[rIndex].GetComponent<PlaneMovement>().followBehindTargetFormationFlyingPlayer = player;
						AI[rIndex].GetComponent<PlaneMovement>().followBehindTargetFormationFlyingBackSeatBoost = true;
					}
					
				}
			}
			
	}
	
    void isPaused(bool paused) {
       pause = paused;
    }
}

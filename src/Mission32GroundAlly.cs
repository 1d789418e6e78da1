/*
 * Runs an escort mission. After a scene loads it spawns twelve enemy planes at difficulty 8, five
 * friendly ground units and the player, then puts snow on the scenery. Once isPaused(false)
 * arrives, Update counts enemy clears in waveCount: it activates waves 1 and 2 and completes the
 * mission on the third clear. The mission fails when PlaneManager has no follow objects left and
 * completes once a GroundEnemyFinishPath message arrives. sentFailMessage stops Update after
 * either ending until SpawnAlly(true) clears it on a mid-mission restart.
 */
using UnityEngine;

public class Mission32GroundAlly : MonoBehaviour {
	
	private PlaneManager planeManager;
	private GameObject player;
	private bool sentFailMessage;
	private bool groundEnemyFinishPath;
	private GameObject planeObject;
	private int waveCount;

	private Vector3[] groundSpawnPositions = new Vector3[4];
	private Vector3[] CPUSpawnPositions = new Vector3[6];
	private bool pause = true;
	private string missionNum = "32";
	
	private void GetAISpawnLocations () {
		CPUSpawnPositions [0] = new Vector3 (-60f, 400f, -1500f);
		CPUSpawnPositions [1] = new Vector3 (60f, 400f, -1500f);
		CPUSpawnPositions [2] = new Vector3 (-300f, 250f, -1800f);
		CPUSpawnPositions [3] = new Vector3 (280f, 400f, -1500f);
		CPUSpawnPositions [4] = new Vector3 (-700f, 150f, -1600f);
		CPUSpawnPositions [5] = new Vector3 (0f, 400f, -1500f);
		groundSpawnPositions [0] = new Vector3 (314.0f, 64.09f, -1744);
		groundSpawnPositions [1] = new Vector3 (274f, 64.9f, -1744);
		groundSpawnPositions [2] = new Vector3 (228f, 64.9f, -1744);
		groundSpawnPositions [3] = new Vector3 (187f, 64.9f, -1744);
		
	}
	
	void Start(){

	}

	void OnLevelWasLoaded(){
	
		// In the "Book" scene the component removes itself. The return matters because Destroy is
		// deferred to the end of the frame.
		if (Application.loadedLevelName == "Book") {
			Destroy(this);
			return;
		}
		
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		planeObject = Resources.Load ("3DGame/plane") as GameObject;
		
		GetAISpawnLocations ();
		sentFailMessage = false;
		groundEnemyFinishPath = false;
		waveCount = 0;
		
		//Spawn AI Planes
		for (int i = 0; i < 12; i++){
			// Mission32AISpawn0 to Mission32AISpawn11 must all exist, since a missing name makes
			// the chained Find access throw.
			GameObject planeAI = Instantiate (planeObject, 
			                                  GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position,  
			                                  GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation) as GameObject;
			planeAI.GetComponent<PlaneMovement> ().planeTypeName = 
				GameObject.Find("Mission" + missionNum + "AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			planeAI.GetComponent<PlaneMovement> ().spawnPointObjectAI = 
				GameObject.Find ("Mission" + missionNum + "AISpawn" + i).gameObject;
			planeAI.tag = "planeAI";
			planeAI.GetComponent<PlaneMovement> ().AIDifficulty = 8;
		}

		// Allies spawn before the player, so they are already follow objects if SpawnPlayer asks
		// PlaneManager for MoveCloseToFollowObject.
		SpawnAlly (false);
		SpawnPlayer ();
		GameObject.Find ("Mission" + missionNum + "_Intro").SendMessage ("Play");

		//SKYBOX
		RenderSettings.skybox = (Material)Resources.Load ("Skybox/WesternSkybox");

		Material snowTree = (Material)Resources.Load ("3DGame/Materials/Tree/Tree_Snow");
		// Broadcast after all spawning so new objects also get SetSnow. Objects without that
		// method are skipped.
		GameObject[] gameObjects = FindObjectsOfType (typeof(GameObject)) as GameObject[];
		
		foreach (GameObject go in gameObjects) {
			go.SendMessage ("SetSnow", snowTree, SendMessageOptions.DontRequireReceiver);
		}

		GameObject.Find ("PlaneManager").SendMessage ("PopulateListOfPlanes");

	}
	

	
	public void SpawnPlayer(){
		
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Protect the Ground Allies");
		
		player = Instantiate (planeObject, 
		                      GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position,  
		                      GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;
		
		// Past the first checkpoint, the player starts 10 units above the followed object and then
		// 20 back along its forward. Rotation is copied first so that forward is the object's.
		if (GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ().onPathCheckPointNum > 0) {
			player.transform.rotation = GameObject.Find ("PlaneManager").GetComponent<PlaneManager> ().MoveCloseToFollowObject ().transform.rotation;
			player.transform.position = GameObject.Find ("PlaneManager").GetComponent<PlaneManager> ().MoveCloseToFollowObject ().transform.position + new Vector3 (0, 10, 0);
			player.transform.position += player.transform.forward * -20;
		}
		
		player.tag = "planePlayer";
		player.name = "Player";
	}
	
	/// <summary>
	/// A fresh start places five allies at Mission32GroundAlly0 to Mission32GroundAlly4. A restart
	/// places one, at Mission32GroundAlly0.
	/// </summary>
	public void SpawnAlly(bool restartingDuringMission){

		int initialSpawn;
		if (restartingDuringMission) {
			initialSpawn = 1;
		} else {
			initialSpawn = 5;
		}

		for (int i = 0; i < initialSpawn; i++) {

			GameObject groundAlly = Instantiate (Resources.Load ("3DGame/GroundEnemy"), 
			                                  GameObject.Find ("Mission" + missionNum + "GroundAlly" + i).transform.position, 
			                                  GameObject.Find ("Mission" + missionNum + "GroundAlly" + i).transform.rotation) as GameObject;
			groundAlly.SendMessage ("SetMissionNum", missionNum);
			// The GroundEnemy prefab is made friendly by the planeBuildingAlly tag and isEnemy set
			// to false. It also gets health 20 and a resized box collider.
			groundAlly.tag = "planeBuildingAlly";
			groundAlly.GetComponent<EnemyBuilding>().health = 20;
			groundAlly.GetComponent<BoxCollider>().size = new Vector3(1.4f, 1.1f, 1.4f);
			groundAlly.GetComponent<EnemyBuilding>().isEnemy = false;

			// These are the only objects this script adds with AddNewFollow, which ties them to
			// the AreThereAnyFollowPlanesLeft check in Update.
			GameObject.Find ("PlaneManager").SendMessage ("AddNewFollow", groundAlly);

			if (restartingDuringMission) {
				// On restart the ally is also added through AddAlly and resumes from
				// GamePlayManager's current checkpoint. It is then unpaused, and sentFailMessage
				// is cleared so Update runs again.
				GameObject.Find ("PlaneManager").SendMessage ("AddAlly", groundAlly);
				groundAlly.SendMessage ("SetCurrentWayPoint", GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ().onPathCheckPointNum);
				groundAlly.SendMessage ("isPaused", false);
				sentFailMessage = false;
			}
		}
	}
	
	/// <summary>
	/// Receiver for the GroundEnemyFinishPath message. In this mission the flag leads to
	/// MissionComplete, not to a failure.
	/// </summary>
	void GroundEnemyFinishPath(){
		groundEnemyFinishPath = true;
	}
	
	void Update () {

		if (pause == false && sentFailMessage == false) {
			
			if (planeManager.AreThereAnyPlanesLeft(false) == false && player != null) {
				
				// Example: the first clear makes waveCount 1 and activates wave 1, and the second
				// makes it 2 and activates wave 2. The third makes it 3 and completes the mission.
				waveCount += 1;
				if(waveCount <= 2){
					
					planeManager.ActivateWave (waveCount);
					
				} else {
					
					GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
					
				}
				
			}

			if(planeManager.AreThereAnyFollowPlanesLeft() == false){
				
				// Marks the failure as caused by allies, sets its text, and reports it.
				// sentFailMessage then stops Update's checks.
				GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager>().failedBecaseOfAlly = true;
				GameObject.Find ("GamePlayManager").SendMessage ("SetMissionFailMessage", "Allies Destroyed");
				GameObject.Find ("GamePlayManager").SendMessage ("MissionFailed", false);
				sentFailMessage = true;
			}
				
			
			// The allies reaching the end of their path completes the mission. sentFailMessage is
			// reused to stop further checks.
			if (groundEnemyFinishPath) {
				GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
				
				sentFailMessage = true; 
			}
			
		}
	}
	
	/// <summary>
	/// Receiver for the isPaused message. pause starts true.
	/// </summary>
	void isPaused(bool paused){
		pause = paused;
	}
}

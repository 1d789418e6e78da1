/*
 * Runs a train-chase mission. After a scene loads it spawns ten enemy and three allied planes, a
 * train, and the player. The train's lead car is registered with PlaneManager as both a follow and
 * a special object. Once isPaused(false) arrives, Update completes the mission when PlaneManager
 * reports no special planes left. It fails the mission once a GroundEnemyFinishPath message has
 * set the flag. sentFailMessage then stops Update until SpawnEnemyPath(true) clears it when the
 * train is respawned mid-mission.
 */
using UnityEngine;

public class Mission31TrainOld : MonoBehaviour {
	
	private PlaneManager planeManager;
	private GameObject player;
	private GameObject leadTrain;
	private bool sentFailMessage;
	private bool groundEnemyFinishPath;
	private GameObject planeObject;
	
	private Vector3[] groundSpawnPositions = new Vector3[4];
	private bool pause = true;
	private string missionNum = "31";
	
	private void GetAISpawnLocations () {
		groundSpawnPositions [0] = new Vector3 (314.0f, 64.09f, -1744);
		groundSpawnPositions [1] = new Vector3 (274f, 64.9f, -1744);
		groundSpawnPositions [2] = new Vector3 (228f, 64.9f, -1744);
		groundSpawnPositions [3] = new Vector3 (187f, 64.9f, -1744);
		
	}
	
	void Start(){
	}
	
	/// <summary>
	/// In the "Book" scene the component removes itself. The return matters because Destroy only
	/// takes effect at the end of the frame.
	/// </summary>
	void OnLevelWasLoaded(){
		
		if (Application.loadedLevelName == "Book") {
			Destroy(this);
			return;
		}

		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		planeObject = Resources.Load ("3DGame/plane") as GameObject;
 
		GetAISpawnLocations ();
		sentFailMessage = false;
		groundEnemyFinishPath = false;
		
		//Spawn AI Planes
		for (int i = 0; i < 10; i++){
			GameObject planeAI = Instantiate (planeObject, 
			                                  GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position,  
			                                  GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation) as GameObject;
			planeAI.GetComponent<PlaneMovement> ().planeTypeName = 
				GameObject.Find("Mission" + missionNum + "AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			planeAI.GetComponent<PlaneMovement> ().spawnPointObjectAI = 
				GameObject.Find ("Mission" + missionNum + "AISpawn" + i).gameObject;
			planeAI.tag = "planeAI";
			planeAI.GetComponent<PlaneMovement> ().AIDifficulty = 6;
		}

		for (int i = 0; i < 3; i++){
			GameObject planeAI = Instantiate (planeObject, 
			                                  GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.position,  
			                                  GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.rotation) as GameObject;
			planeAI.GetComponent<PlaneMovement> ().planeTypeName = 
				GameObject.Find("Mission" + missionNum + "AllySpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			planeAI.GetComponent<PlaneMovement> ().spawnPointObjectAI = 
				GameObject.Find ("Mission" + missionNum + "AllySpawn" + i).gameObject;
			planeAI.tag = "planeHelpAI";
			planeAI.GetComponent<PlaneMovement> ().AIDifficulty = 4;
		}

		// The train is spawned before SpawnPlayer, so the lead car is already registered through
		// AddNewFollow when SpawnPlayer may ask PlaneManager for MoveCloseToFollowObject.
		SpawnEnemyPath (false);
		SpawnPlayer ();
		GameObject.Find ("Mission" + missionNum + "_Intro").SendMessage ("Play");
		
		//SKYBOX
		RenderSettings.skybox = (Material)Resources.Load ("Skybox/WesternSkybox");

		GameObject.Find ("PlaneManager").SendMessage ("PopulateListOfPlanes");
	}
	
	/// <summary>
	/// Receiver for the GroundEnemyFinishPath message. Update raises the failure on the next frame
	/// that is unpaused.
	/// </summary>
	void GroundEnemyFinishPath(){
		groundEnemyFinishPath = true;
	}
	
	public void SpawnEnemyPath(bool restartingDuringMission){

		GameObject spawnTrain = Instantiate(Resources.Load ("3DGame/SmallTrain"), 
		                                    GameObject.Find ("Mission" + missionNum + "TrainSpawn").transform.position, 
		                                    GameObject.Find ("Mission" + missionNum + "TrainSpawn").transform.rotation) as GameObject;

		// SetMissionNum goes to every active object, including the new train. DontRequireReceiver
		// skips objects without that method.
		GameObject[] gameObjects = FindObjectsOfType (typeof(GameObject)) as GameObject[];
		
		foreach (GameObject go in gameObjects) {
			go.SendMessage ("SetMissionNum", missionNum, SendMessageOptions.DontRequireReceiver);
		}

		// The lead car is looked up by its name, not taken from spawnTrain, so an active object
		// named GroundEnemyLead must exist by this point.
		leadTrain = GameObject.Find ("GroundEnemyLead");
		GameObject.Find ("PlaneManager").SendMessage ("AddNewFollow", leadTrain);
		GameObject.Find ("PlaneManager").GetComponent<PlaneManager> ().AddNewSpecial (leadTrain);

		// On a mid-mission restart, the lead car is also added as an enemy and resumes from
		// GamePlayManager's current checkpoint. It is then unpaused, and both flags are cleared so
		// Update watches the new train.
		if (restartingDuringMission) {
			GameObject.Find ("PlaneManager").SendMessage ("AddEnemy", leadTrain);
			leadTrain.SendMessage ("SetCurrentWayPoint", GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ().onPathCheckPointNum);
			leadTrain.SendMessage ("isPaused", false);
			groundEnemyFinishPath = false;
			sentFailMessage = false;
		}
		
	}
	
	public void SpawnPlayer(){
		
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Destroy the Train Engine");
		
		player = Instantiate (planeObject, 
		                      GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position,  
		                      GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;
		
		// Past the first checkpoint, the player starts at the object MoveCloseToFollowObject
		// returns, 10 units up and then 20 back along that object's forward. Rotation is set first
		// so that forward is already the object's. Example: an object at (100,50,0) facing +z
		// gives (100,60,-20).
		if (GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ().onPathCheckPointNum > 0) {
			player.transform.rotation = GameObject.Find ("PlaneManager").GetComponent<PlaneManager> ().MoveCloseToFollowObject ().transform.rotation;
			player.transform.position = GameObject.Find ("PlaneManager").GetComponent<PlaneManager> ().MoveCloseToFollowObject ().transform.position + new Vector3 (0, 10, 0);
			player.transform.position += player.transform.forward * -20;
		}
		
		player.tag = "planePlayer";
		player.name = "Player";
	}
	
	
	void Update () {
		
		/***Testing Only***///////////////
		if (Application.isEditor && Input.GetKeyDown (KeyCode.Y)) {
			// Editor-only: pressing Y acts as if the train reached the end of its path.
			GroundEnemyFinishPath ();
		}
		////////////////////////////////
		
		if (pause == false && sentFailMessage == false) {
			
			// Success depends on the special planes, and the lead car was added to them through
			// AddNewSpecial in SpawnEnemyPath.
			if (planeManager.AreThereAnySpeicalPlanesLeft () == false && player != null) {
				GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
			}
			
			if (groundEnemyFinishPath) {
				
				// Marks the failure as an escape, sets the fail text, and reports the failure.
				// Setting sentFailMessage keeps this block from running again on later frames.
				GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ().failedBecaseEnemyGotAway = true;
				GameObject.Find ("GamePlayManager").SendMessage ("SetMissionFailMessage", "Train Got Away|Ally Détruit");
				GameObject.Find ("GamePlayManager").SendMessage ("MissionFailed", false);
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

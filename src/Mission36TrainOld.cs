using UnityEngine;

//This script runs all the actions and functions for Mission 36 Train
//At the end of the mission, you have to destroy the train.

public class Mission36TrainOld : MonoBehaviour {

	//Variable instances
	private PlaneManager planeManager;
	private GameObject player;
	private Vector3[] groundSpawnPositions = new Vector3[4];
	private GameObject leadTrain;
	private bool sentFailMessage;
	
	private bool groundEnemyFinishPath;
	
	private GameObject ammoTrain, turret1Train, turrent2Train;

	private bool tellTrainToStop;
	private GameObject turret, turret2;

	public GameObject[] allTrainCarts = new GameObject[11];		
	

	//Change each mission
	private bool pause = true;
	private string missionNum = "36";


	//Sets the same ground spawn locations for all missions!
	private void GetAISpawnLocations() {
		groundSpawnPositions[0] = new Vector3(314f,64.09f,-1744f);
		groundSpawnPositions[1] = new Vector3(274f,64.9f,-1744f);
		groundSpawnPositions[2] = new Vector3(228f,64.9f,-1744f);
		groundSpawnPositions[3] = new Vector3(187f,64.9f,-1744f);
	}

	//Do not use this mission script on the menu scene!
	void Start () {
	
	}
	
	//Each time the scene is loaded (only happens once it seems), runs all the actions below.
	void OnLevelWasLoaded () {
		if (Application.loadedLevelName == "Book") {
			Destroy(this);
		} else {
			
			planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
			
			GetAISpawnLocations();
			
			//Start all booleans as default.
			sentFailMessage = false;
			groundEnemyFinishPath = false;
			tellTrainToStop = false;
			
			
			//Spawns ground enemy
			GameObject groundEnemy = Instantiate(Resources.Load("3DGame/BigTrain"), GameObject.Find("Mission"+missionNum+"TrainSpawn").transform.position, GameObject.Find("Mission"+missionNum+"TrainSpawn").transform.rotation) as GameObject;
			
			//SetMissionNum all objects, done after spawning the ground enemy.
			GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
			foreach (GameObject gameObj in allObjects) {
				gameObj.SendMessage("SetMissionNum", missionNum, SendMessageOptions.DontRequireReceiver);
			}
			
			//Spawn enemies, loops through spawn locations 0-7
			for (int i = 0; i <= 7; i++) {
				//This spawns ENEMY planes
				GameObject tempPlane = Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("Mission"+missionNum+"AISpawn"+i).transform.position, GameObject.Find("Mission"+missionNum+"AISpawn"+i).transform.rotation) as GameObject;
				tempPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission"+missionNum+"AISpawn"+i).GetComponent<SpawnTypeOfPlane>().planeName;
				tempPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission"+missionNum+"AISpawn"+i).gameObject;
				
				tempPlane.tag = "planeAI";		
				tempPlane.GetComponent<PlaneMovement>().AIDifficulty = 6;
			
			}
			
			//Spawn allies, loops through spawn locations 0-3
			for (int i = 0; i <= 3; i++) {
				//This spawns ally planes
				GameObject tempPlane = Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("Mission"+missionNum+"AllySpawn"+i).transform.position, GameObject.Find("Mission"+missionNum+"AllySpawn"+i).transform.rotation) as GameObject;
				tempPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission"+missionNum+"AllySpawn"+i).GetComponent<SpawnTypeOfPlane>().planeName;
				tempPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission"+missionNum+"AllySpawn"+i).gameObject;
				tempPlane.tag = "planeHelpAI";
				tempPlane.GetComponent<PlaneMovement>().AIDifficulty = 4;
				
			
			}
			
			
			for (int i = 0; i < 11; i++) {
				if (i != 0) {
				allTrainCarts[i] = GameObject.Find("GroundEnemy"+i);}
				else{
					allTrainCarts[i] = GameObject.Find("GroundEnemyLead");
				}
			}
			
			
			leadTrain = GameObject.Find ("GroundEnemyLead");
			
			ammoTrain = GameObject.Find ("GroundEnemy3");
			turret1Train = GameObject.Find ("GroundEnemy6");
			turrent2Train = GameObject.Find ("GroundEnemy9");
			
			leadTrain.GetComponent<EnemyBuilding>().health = 100;
			
			GameObject.Find("PlaneManager").SendMessage("AddNewFollow",leadTrain);
			
			GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(leadTrain);
			GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(ammoTrain);
			GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(turret1Train);
			GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(turrent2Train);

			//Spawns player	
			SpawnPlayer();
			//Starts mission introduction gui camera
			GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
			
			//Changes skybox
			RenderSettings.skybox = Resources.Load ("Skybox/WesternSkybox") as Material;
			
			
			GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
			
			
					
			GameObject turretLoc = GameObject.Find ("TurretLoc").gameObject;
			turret = Instantiate(Resources.Load("3DGame/turret"), turretLoc.transform.position, Quaternion.identity) as GameObject;
			turret.transform.parent = turretLoc.transform.parent;
			
			turret.transform.Find("Turret").gameObject.GetComponent<Turret>().targetObject = player;
			turret.transform.Find("Turret").gameObject.GetComponent<Turret>().turretTurnSpeed = .01f;
			
			turret.transform.Rotate(0, (180),0);
			turret.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
			
			
			turret1Train.GetComponent<EnemyBuilding>().otherObjectToDestoryWhenDead.Add(turret);
			
			Destroy(turretLoc);
			

			GameObject turretLoc2 = GameObject.Find ("TurretLoc2").gameObject;
			turret2 = Instantiate(Resources.Load("3DGame/turret"), turretLoc2.transform.position, Quaternion.identity) as GameObject;
			turret2.transform.parent = turretLoc2.transform.parent;
			
			turret2.transform.Find("Turret").gameObject.GetComponent<Turret>().targetObject = player;
			turret2.transform.Find("Turret").gameObject.GetComponent<Turret>().turretTurnSpeed = .01f;
			
			
			
			turret2.transform.Rotate(0, (180),0);
			turret2.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
			
			turrent2Train.GetComponent<EnemyBuilding>().otherObjectToDestoryWhenDead.Add(turret2);
			
			
			Destroy(turretLoc2);
			}
		}
		
		
		

	//Called when the train reaches the end of its path
	void GroundEnemyFinishPath() {
		groundEnemyFinishPath = true;
	}

	//Spawns player, near the follow object if restarting at a checkpoint
	public void SpawnPlayer () {
		
		GameObject.Find ("MissionText").SendMessage ("SentMissionText","Destroy the Train Engine");
		
		player = Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.position, GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		
		//Used to save you from respawning, if restarting a mission at a checkpoint location
		if (GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().onPathCheckPointNum > 0) {
			player.transform.rotation = GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.rotation;
			player.transform.position = GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.position + new Vector3(0,10,0);
			player.transform.position += player.transform.forward * -20;
		}
		player.tag = "planePlayer";
		player.name = "Player";
		
	}		
	

	//Completes the mission once all special targets are destroyed, stops the train once the engine is dead
	void Update () {
		if (!pause && !sentFailMessage) {
			if (!planeManager.AreThereAnySpeicalPlanesLeft() && player != null) {
				
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				
			}
			
			if (!planeManager.isThisPlaneStillAlive(true, leadTrain) && tellTrainToStop == false) {
				for (int i = 0; i < 11; i++) {
				allTrainCarts[i].SendMessage ("SetSlowDownToStop");
				}
				
				tellTrainToStop = true;
			}
			
			
			
			//Once leadTrain reaches end of the path	
			if (groundEnemyFinishPath) {
				GameObject.Find("GamePlayManager").SendMessage("SetMissionFailMessage","Train Got Away|Ally Détruit");
				GameObject.Find("GamePlayManager").SendMessage("MissionFailed",false);
				sentFailMessage = true;
			}
		}
	}
	
	void isPaused (bool paused) {
		pause = paused;
	}	
}

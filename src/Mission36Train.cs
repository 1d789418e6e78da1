/*
 * Sets up the mission scene when it loads: it spawns a train prefab, enemy and ally planes, the
 * player, and two turrets mounted on train carts, then runs the mission as a small state machine
 * in Update. While trainSection is 0, Update waits for the skies to clear and then triggers up to
 * three plane waves. In later sections it wakes the train, makes carts 3, 6 and 9 the special
 * targets, then turns the engine into the last target. The train reaching its path end, reported
 * through GroundEnemyFinishPath, fails the mission once. Update does nothing until isPaused(false)
 * arrives.
 */
using UnityEngine;

//This script runs all the actions and functions for Mission 36 Train
//At the end of the mission, you have to destroy the train.

public class Mission36Train : MonoBehaviour {

	//Variable instances
	private PlaneManager planeManager;
	private GameObject player;
	private GameObject planeObject;
	private Vector3[] groundSpawnPositions = new Vector3[4];
	private GameObject leadTrain;
	private bool sentFailMessage;
	
	/// <summary>
	/// Set by the GroundEnemyFinishPath message; once true, the next unpaused Update fails the
	/// mission.
	/// </summary>
	private bool groundEnemyFinishPath;

	/// <summary>
	/// Mission stage: 0 is plane waves, 1 starts the train, 2 waits for the three target carts, 3
	/// waits for the engine.
	/// </summary>
	private int trainSection;
	/// <summary>
	/// Counts how many times the planes were cleared in stage 0; counts 1 to 3 activate waves 1 to
	/// 3, and count 4 moves to stage 1.
	/// </summary>
	private int waveCount;
	private GameObject ammoTrain, turret1Train, turrent2Train;

	private bool tellTrainToStop;
	private GameObject turret, turret2;

	private GameObject groundEnemy;

	/// <summary>
	/// Index 0 holds the engine and indexes 1 to 10 hold the carts named GroundEnemy1 to
	/// GroundEnemy10, filled in OnLevelWasLoaded.
	/// </summary>
	public GameObject[] allTrainCarts = new GameObject[11];		
	

	//Change each mission
	private bool pause = true;
	/// <summary>
	/// Built into scene object names, for example "Mission36AISpawn0" or "Mission36_Intro".
	/// </summary>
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
		// On the "Book" scene the component removes itself, so none of the mission lookups below
		// run there.
		if (Application.loadedLevelName == "Book") {
			Destroy(this);
		} else {
			
			planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
			
			// Loaded once and reused for every enemy, ally and player plane, so it must be set
			// before SpawnPlayer runs.
			planeObject = Resources.Load("3DGame/plane") as GameObject;
			GetAISpawnLocations();
			
			//Start all booleans as default.
			sentFailMessage = false;
			groundEnemyFinishPath = false;
			tellTrainToStop = false;
			
			trainSection = 0;
			waveCount = 0;
			
			//Spawns ground enemy
			groundEnemy = Instantiate(Resources.Load("3DGame/BigTrain"), GameObject.Find("Mission"+missionNum+"TrainSpawn").transform.position, GameObject.Find("Mission"+missionNum+"TrainSpawn").transform.rotation) as GameObject;
			
			//SetMissionNum all objects, done after spawning the ground enemy.
			GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
			// Runs after the train is spawned, so the train's parts also receive the mission
			// number; objects without a SetMissionNum receiver are skipped.
			foreach (GameObject gameObj in allObjects) {
				gameObj.SendMessage("SetMissionNum", missionNum, SendMessageOptions.DontRequireReceiver);
			}
			
			//Spawn enemies, loops through spawn locations 0-11
			for (int i = 0; i <= 11; i++) {
				//This spawns ENEMY planes
				GameObject tempPlane = Instantiate(planeObject, GameObject.Find("Mission"+missionNum+"AISpawn"+i).transform.position, GameObject.Find("Mission"+missionNum+"AISpawn"+i).transform.rotation) as GameObject;
				// Each spawn point's own SpawnTypeOfPlane decides the plane type; the loop is
				// inclusive, so spawn points 0 to 11 (twelve) must exist or Find returns null and
				// this throws.
				tempPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission"+missionNum+"AISpawn"+i).GetComponent<SpawnTypeOfPlane>().planeName;
				tempPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission"+missionNum+"AISpawn"+i).gameObject;
				tempPlane.tag = "planeAI";		
				tempPlane.GetComponent<PlaneMovement>().AIDifficulty = 6;
				
			}
			
			//Spawn allies, loops through spawn locations 0-3
			for (int i = 0; i <= 3; i++) {
				//This spawns ally planes
				GameObject tempPlane = Instantiate(planeObject, GameObject.Find("Mission"+missionNum+"AllySpawn"+i).transform.position, GameObject.Find("Mission"+missionNum+"AllySpawn"+i).transform.rotation) as GameObject;
				tempPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission"+missionNum+"AllySpawn"+i).GetComponent<SpawnTypeOfPlane>().planeName;
				tempPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission"+missionNum+"AllySpawn"+i).gameObject;
				tempPlane.tag = "planeHelpAI";
				tempPlane.GetComponent<PlaneMovement>().AIDifficulty = 4;
				
				
			}
			
			
			// i = 0 maps to GroundEnemyLead and i = 1..10 to GroundEnemy1..GroundEnemy10, searched
			// only among the spawned train's direct children.
			for (int i = 0; i < 11; i++) {
				if (i != 0) {
				allTrainCarts[i] = groundEnemy.transform.Find("GroundEnemy"+i).gameObject;}
				else{
					allTrainCarts[i] = groundEnemy.transform.Find("GroundEnemyLead").gameObject;
				}
			}
			
			
			leadTrain = groundEnemy.transform.Find ("GroundEnemyLead").gameObject;
			
			ammoTrain = groundEnemy.transform.Find ("GroundEnemy3").gameObject;
			turret1Train = groundEnemy.transform.Find ("GroundEnemy6").gameObject;
			turrent2Train = groundEnemy.transform.Find ("GroundEnemy9").gameObject;
			
			leadTrain.GetComponent<EnemyBuilding>().health = 100;
			
			//Spawns player	
			SpawnPlayer();
			//Starts mission introduction gui camera
			GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
			
			GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager>().turnOffweatherEffects = true;
			//Changes skybox
			RenderSettings.skybox = Resources.Load ("Skybox/08-SunsetStorm-A") as Material;
			
			// Cart references were taken above, before deactivation; the train stays hidden until
			// Update reaches stage 1.
			groundEnemy.SetActive(false); //We don't want it to go anywhere til the plane waves are cleared!
			
			// Sent after all planes and the player exist, so the list is built from them.
			GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
			
			
					
			// The turret is placed at the TurretLoc marker on cart 6 and parented to that cart so
			// it rides with the train; the marker is destroyed once used.
			GameObject turretLoc = groundEnemy.transform.Find("GroundEnemy6").transform.Find("TurretLoc").gameObject;
			turret = Instantiate(Resources.Load("3DGame/turret"), turretLoc.transform.position, Quaternion.identity) as GameObject;
			turret.transform.parent = turretLoc.transform.parent;
			
			turret.tag = "Untagged";
			
			
			
			// player was set by SpawnPlayer earlier in this method; moving that call below here
			// would leave the turret without the new player as its target.
			turret.transform.Find("Turret").gameObject.GetComponent<Turret>().targetObject = player;
			turret.transform.Find("Turret").gameObject.GetComponent<Turret>().levelOfTurret = 1;
			
			turret.transform.Rotate(0, (180),0);
			turret.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
			
			// With its icon removed and collider off, the turret is not hit separately; it is
			// destroyed through cart 6's otherObjectToDestoryWhenDead list.
			Destroy (turret.GetComponent<EnemyBuilding>().Icon);
			turret.GetComponent<BoxCollider>().enabled = false;
			turret1Train.GetComponent<EnemyBuilding>().otherObjectToDestoryWhenDead.Add(turret);
			
			Destroy(turretLoc);
			
			turret.GetComponent<EnemyBuilding>().health = 5;
			
			
			
			
			// Same setup as the first turret, on cart 9 at the TurretLoc2 marker.
			GameObject turretLoc2 = groundEnemy.transform.Find("GroundEnemy9").transform.Find("TurretLoc2").gameObject;
			turret2 = Instantiate(Resources.Load("3DGame/turret"), turretLoc2.transform.position, Quaternion.identity) as GameObject;
			turret2.transform.parent = turretLoc2.transform.parent;
			
			turret2.tag = "Untagged";
			
			
			
			turret2.transform.Find("Turret").gameObject.GetComponent<Turret>().targetObject = player;
			turret2.transform.Find("Turret").gameObject.GetComponent<Turret>().levelOfTurret = 1;
			
			
			
			turret2.transform.Rotate(0, (180),0);
			turret2.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
			
			Destroy (turret2.GetComponent<EnemyBuilding>().Icon);
			turret2.GetComponent<BoxCollider>().enabled = false;
			turrent2Train.GetComponent<EnemyBuilding>().otherObjectToDestoryWhenDead.Add(turret2);
			
			
			Destroy(turretLoc2);
			
			turret2.GetComponent<EnemyBuilding>().health = 5;
			}
		}
		
		
		

	//Called when the train reaches the end of its path
	void GroundEnemyFinishPath() {
		groundEnemyFinishPath = true;
	}

	//Spawns player, near the follow object if restarting at a checkpoint
	public void SpawnPlayer () {
		
		GameObject.Find ("MissionText").SendMessage ("SentMissionText","You've been intercepted! Take out the Enemies");
		player = Instantiate(planeObject, GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.position, GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		
		//Used to save you from respawning, if restarting a mission at a checkpoint location
		if (GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().onPathCheckPointNum > 0) {
			player.transform.rotation = GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.rotation;
			player.transform.position = GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.position + new Vector3(0,10,0);
			player.transform.position += player.transform.forward * -20;
		}
		player.tag = "planePlayer";
		// The name matters: Update later finds the player with GameObject.Find("Player").
		player.name = "Player";
		
	}		
	

	//Runs the plane waves, then the train sections, until the mission is complete or failed
	void Update () {
		if (!pause && !sentFailMessage) {
			// Example: the first twelve enemies die, waveCount becomes 1 and wave 1 starts; after
			// wave 3 is cleared, waveCount reaches 4 and stage 1 begins.
			if (!planeManager.AreThereAnyPlanesLeft(false) && player != null && trainSection == 0) {
				waveCount++;
				
				if (waveCount <= 3) {
					planeManager.ActivateWave(waveCount);
				} else {
					trainSection = 1;
				}
			}
			
			
			// Runs in the same frame that stage 1 is set, and each later stage waits until
			// PlaneManager reports no special targets left.
			if (!planeManager.AreThereAnySpeicalPlanesLeft() && player != null && trainSection != 0) {
				if (trainSection == 1) {
					groundEnemy.SetActive(true);
					// The engine becomes the object PlaneManager follows, which SpawnPlayer uses
					// for checkpoint restarts.
					GameObject.Find("PlaneManager").SendMessage("AddNewFollow",leadTrain);
					
					GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(ammoTrain);
					GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(turret1Train);
					GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(turrent2Train);
					
					// While the carts are targets, the engine cannot be damaged and its icon is
					// hidden.
					leadTrain.GetComponent<EnemyBuilding>().isInvincible = true;
					leadTrain.GetComponent<EnemyBuilding>().transform.Find("Icon").gameObject.SetActive(false);
					
					GameObject.Find ("MissionText").SendMessage ("SentMissionText","The Train is Getting Away, Shoot out it's Turrets and Ammo Cars!");	
					GameObject.Find("Mission"+missionNum+"_Intro_Train").SendMessage("Play");
					GameObject.Find("Player").SendMessage("GoToCutSceneMode");
					
					// Stage 2 runs only after the ammo cart and both turret carts are gone from
					// the special list.
					trainSection = 2;
		
				} else if (trainSection == 2) {
					// The engine becomes vulnerable and is added as the single remaining special
					// target.
					leadTrain.GetComponent<EnemyBuilding>().isInvincible = false;
					leadTrain.GetComponent<EnemyBuilding>().transform.Find("Icon").gameObject.SetActive(true);
					
					GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(leadTrain);
					GameObject.Find ("MissionText").SendMessage ("SentMissionText","Quick, Destroy the Train Engine!");
					
					trainSection = 3;
					
				} else if (trainSection == 3) {
				
					GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				}
			}
			
			//Once leadTrain reaches end of the path	
			if (groundEnemyFinishPath) {
				// sentFailMessage blocks all later Update work, so the fail is reported only once.
				GameObject.Find("GamePlayManager").SendMessage("SetMissionFailMessage","Train Got Away");
				GameObject.Find("GamePlayManager").SendMessage("MissionFailed",false);
				sentFailMessage = true;
			}
		}
	}
	
	/// <summary>
	/// Received by message; pause starts true, so the mission idles until something sends
	/// isPaused(false).
	/// </summary>
	void isPaused (bool paused) {
		pause = paused;
	}	
}

/*
 * Runs a back-seat gunner mission. The player plane flies itself around a looping chain of
 * waypoints while the user aims from a rear camera, and ten enemy planes are set to chase that
 * plane. SpawnPlayer must run before the enemy loop because every enemy stores player as its
 * backSeatGunnerTarget. After isPaused(false) arrives, Update sends MissionComplete whenever
 * PlaneManager finds no enemy planes left. While fewer than five special planes remain, it
 * activates the next wave and moves that wave's plane behind and below the player, up to wave 6.
 */
using UnityEngine;

public class Mission31BackSeatGunner : MonoBehaviour {

	private GameObject player;
	private PlaneManager planeManager;
	private GameObject planeObject;
	public float amountOfExtraAIPlanesToSpawn = 3;
	public int currentAmountOfAIPlanes;
	public int amountOfExtraPlanesToSpawn;
	public int currentAmountOfExtraPlanesToSpawn;
	public int waveCount;
	private Vector3[] CPUSpawnPositions = new Vector3[4];
	private bool pause = true;
	private string missionNum = "31";

	private void GetAISpawnLocations () {
		CPUSpawnPositions [0] = new Vector3 (-200f, 400f, - 1520f);
		CPUSpawnPositions [1] = new Vector3 (-250f, 450f, - 1550);
		CPUSpawnPositions [2] = new Vector3 (-300, 350f, - 1600f);
		CPUSpawnPositions [3] = new Vector3 (-350f, 400f, - 1500f);
	}

	/// <summary>
	/// Unity calls this after a scene loads. In the "Book" scene the component removes itself. The
	/// return matters because Destroy is deferred to the end of the frame.
	/// </summary>
	void OnLevelWasLoaded(){
	
		if (Application.loadedLevelName == "Book") {
			Destroy(this);
			return;
		}
		
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		planeObject = Resources.Load ("3DGame/plane") as GameObject;

		waveCount = 0;

		GetAISpawnLocations ();

		SpawnPlayer ();

		//Spawn AI Planes
		for (int i = 0; i < 10; i++){
			// Mission31AISpawn0 to Mission31AISpawn9 must all exist, since a missing name makes
			// GameObject.Find return null and the chained access throw.
			GameObject planeAI = Instantiate (planeObject, 
			                                  GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position,  
			                                  GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation) as GameObject;
			planeAI.GetComponent<PlaneMovement> ().planeTypeName = 
				GameObject.Find("Mission" + missionNum + "AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			planeAI.GetComponent<PlaneMovement> ().spawnPointObjectAI = 
				GameObject.Find ("Mission" + missionNum + "AISpawn" + i).gameObject;
			planeAI.tag = "planeAI";

			planeAI.GetComponent<PlaneMovement> ().AIDifficulty = 5;

			planeAI.GetComponent<PlaneMovement> ().followBehindTargetFormationFlyingBackSeatBoost = true;
			planeAI.GetComponent<PlaneMovement> ().backSeatGunnerTarget = player;
		}
		
		GameObject.Find ("Mission" + missionNum + "_Intro").SendMessage ("Play");

		//SKYBOX
		RenderSettings.skybox = (Material)Resources.Load ("Skybox/003-Dawn Overcast");

		Material snowTree = (Material)Resources.Load ("3DGame/Materials/Tree/Tree_Snow");
		GameObject[] gameObjects = FindObjectsOfType (typeof(GameObject)) as GameObject[];
		
		foreach (GameObject go in gameObjects) {
			go.SendMessage ("SetSnow", snowTree, SendMessageOptions.DontRequireReceiver);
		}

		GameObject.Find ("PlaneManager").SendMessage ("PopulateListOfPlanes");

		// SendMessage runs synchronously, so PopulateListOfPlanes has finished before this count
		// is read.
		currentAmountOfAIPlanes = planeManager.SpecialPlanes.Count;
	}

	/// <summary>
	/// Puts a BE2C plane at the given rig point and moves it 5 units back along its own forward
	/// axis, because Translate works in local space by default. It then sets the plane to fly in
	/// formation on that point and registers it with PlaneManager through AddNewFollow.
	/// </summary>
	private void SpawnBomber(GameObject partOfRigToFollow){

		GameObject planeAI = Instantiate (planeObject, 
		                                  partOfRigToFollow.transform.position,  
		                                  partOfRigToFollow.transform.rotation) as GameObject;
		
		planeAI.GetComponent<PlaneMovement>().planeTypeName = "BE2C";
		planeAI.transform.Translate(-Vector3.forward * 5);
		planeAI.tag = "planeAI";
		planeAI.GetComponent<PlaneMovement>().AIDifficulty = 5;
		planeAI.GetComponent<PlaneMovement>().aiFollowMode = true;
		planeAI.GetComponent<PlaneMovement> ().followTargetsList [0] = partOfRigToFollow.transform;
		planeAI.GetComponent<PlaneMovement>().targetCurrent = partOfRigToFollow.transform;
		planeAI.GetComponent<PlaneMovement> ().aiTargetPositionFollow = partOfRigToFollow.transform.position;
		planeAI.GetComponent<PlaneMovement> ().aiFormation = true;
		planeAI.GetComponent<PlaneMovement> ().followBehindTargetFormationFlyingPlayer = partOfRigToFollow;
		GameObject.Find ("PlaneManager").SendMessage ("AddNewFollow", planeAI);
	}
	
	public void SpawnEnemyBehindBackSeatGunner(){
		
		// With no player there is no place to spawn, and waveCount is left unchanged.
		if (player == null) {
			return;
		}

		// This is 15 units down and 15 back in the player's own frame. Example: a level plane at
		// (0,400,0) facing +z gives (0,385,-15).
		Vector3 placeToSpawn = player.transform.position + (-(player.transform.up) * 15) + (-(player.transform.forward) * 15);

		waveCount += 1;
		planeManager.ActivateWave (waveCount);

		// Takes the last entry of EnemyPlanes once ActivateWave has run and moves it to
		// placeToSpawn, facing the same way as the player.
		GameObject planeAI = planeManager.EnemyPlanes [planeManager.EnemyPlanes.Count - 1];
		planeAI.transform.position = placeToSpawn;
		planeAI.transform.rotation = player.transform.rotation;
	}
	
	public void SpawnPlayer(){

		GameObject.Find ("MissionText").SendMessage ("SentMissionText", "Defeat the Enemy Aircraft");

		player = Instantiate (planeObject, 
			                       GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position,  
			                       GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;
		player.name = "Player";
		player.tag = "planePlayer";

		GameObject.Find ("PlaneManager").SendMessage ("AddNewFollow", player);
		
		// isAI and aiFollowMode give the player plane's flying over to PlaneMovement's waypoint
		// following instead of the user.
		player.GetComponent<PlaneMovement> ().isAI = true;
		player.GetComponent<PlaneMovement> ().aiFollowMode = true;
		player.GetComponent<PlaneMovement> ().shootMode = 4;
		
		// Copies Mission31FlyingWaypoint0, 1, 2 and so on into followTargetsList until the first
		// missing index, so a gap in the numbering ends the route there. The route starts at
		// waypoint 0, and aiFollowModeLoop makes it repeat.
		for (int i = 0; GameObject.Find("Mission" + missionNum + "FlyingWaypoint" + i) != null; i++) {
			player.GetComponent<PlaneMovement> ().followTargetsList [i] = 
				GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i).transform;
		}
		
		player.GetComponent<PlaneMovement> ().targetCurrent = 
			GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + "0").transform;
		player.GetComponent<PlaneMovement> ().aiTargetPositionFollow = 
			GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + "0").transform.position;
		player.GetComponent<PlaneMovement> ().aiFollowModeLoop = true;

		
		// Turns on the rear camera. When AppManagerGame's currentPlane is "Bristol", the camera is
		// moved to a fixed local position.
		player.transform.Find ("BackSeatCamera").gameObject.SetActive (true);
		if(GameObject.Find ("AppManager").GetComponent<AppManagerGame>().currentPlane == "Bristol")
			player.transform.Find ("BackSeatCamera").gameObject.transform.localPosition = new Vector3 (0.08f, 1.43f, -1.12f);
		player.transform.Find ("BackSeatCamera").gameObject.GetComponent<BackSeatCamera> ().turnOffSpotting = true;
		player.transform.Find ("BackSeatCamera/crosshair").gameObject.SetActive (true);
		// Both shoot button children are shown, and ShootButton switches to mode 4 to match the
		// plane's shootMode.
		GameObject.Find ("ShootButtonGUI").transform.GetChild (0).gameObject.SetActive (true);
		GameObject.Find ("ShootButtonGUI").transform.GetChild (1).gameObject.SetActive (true);
		GameObject.Find ("ShootButton").SendMessage ("SetShootMode", 4);
		
		player.GetComponent<PlaneMovement> ().canBrake = false;
		player.GetComponent<PlaneMovement> ().healthBonus = 3;
		player.GetComponent<PlaneMovement> ().planeTypeName = "Bristol";

		//Spawn Rig for AI to follow
		GameObject rigObj = Instantiate (Resources.Load ("3DGame/FormationRigV"), 
		                                 player.transform.position, 
		                                 player.transform.rotation) as GameObject;
		// Parented to the player so the formation rig stays with the plane as it flies.
		rigObj.transform.parent = player.transform;
	}

	void Update () {
		if (pause == false) {
			
			if (planeManager.AreThereAnyPlanesLeft(false) == false && player != null) {
				
				GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
				
			}
			
			// CPUSpawnPositions.Length is 4, so this fires while PlaneManager holds fewer than 5
			// special planes. Example: with 3 special planes and waveCount at 5, wave 6 activates
			// and waveCount becomes 6, after which the condition stays false.
			if ((CPUSpawnPositions.Length +1) > planeManager.SpecialPlanes.Count && waveCount <= 5) {
				SpawnEnemyBehindBackSeatGunner();
			}
			
		}

		// Editor-only shortcut: pressing A completes the mission, whether or not the game is
		// paused.
		if(Application.isEditor && Input.GetKeyDown(KeyCode.A)){
			GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
		}
	}

	/// <summary>
	/// Receiver for the isPaused message. pause starts true, so Update's mission checks wait for
	/// false.
	/// </summary>
	void isPaused(bool paused){
		pause = paused;
	}
}

/*
 * Builds a combat mission after a scene loads: eight enemy and three allied AI planes at named
 * spawn objects, the player, and two balloons whose turrets aim at the player. It then puts snow
 * on the scenery and has PlaneManager build its plane list. Update does nothing until
 * isPaused(false) arrives. After that, each time no enemy planes remain while the player exists,
 * waveCount rises: the first clear activates wave 1 and the second sends MissionComplete.
 */
using UnityEngine;

public class Mission30Combat : MonoBehaviour {

	private PlaneManager planeManager;
	private GameObject player;
	private GameObject planeObject;
	private int waveCount;
	private Vector3[] CPUSpawnPositions = new Vector3[6];
	private bool pause = true;
	private string missionNum = "30";

	private void GetAISpawnLocations () {
		CPUSpawnPositions [0] = new Vector3 (-60f, 400f, -1500f);
		CPUSpawnPositions [1] = new Vector3 (60f, 400f, -1500f);
		CPUSpawnPositions [2] = new Vector3 (-300f, 250f, -1800f);
		CPUSpawnPositions [3] = new Vector3 (280f, 400f, -1500f);
		CPUSpawnPositions [4] = new Vector3 (-700f, 150f, -1600f);
		CPUSpawnPositions [5] = new Vector3 (0f, 400f, -1500f);
	}

	/// <summary>
	/// Unity calls this after a scene loads. In the "Book" scene the component removes itself. The
	/// return is needed because Destroy only takes effect at the end of the frame, so the setup
	/// below would otherwise still run there.
	/// </summary>
	void OnLevelWasLoaded(){
	
		if (Application.loadedLevelName == "Book") {
			Destroy(this);
			return;
		}
		
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		planeObject = Resources.Load ("3DGame/plane") as GameObject;

		GetAISpawnLocations ();
		//Spawn AI Planes
		for (int i = 0; i < 8; i++){
			// Mission30AISpawn0 to Mission30AISpawn7 must all exist, since GameObject.Find returns
			// null for a missing name and the chained transform access then throws. Each spawn
			// object's SpawnTypeOfPlane gives the plane type, and the object is kept as the
			// plane's spawnPointObjectAI.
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
			// Allies get the same setup as enemies but with the planeHelpAI tag and difficulty 4
			// instead of planeAI and 6.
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
		
		
		// Must run before the balloon loop, which hands player to every turret as its
		// targetObject.
		SpawnPlayer ();
		waveCount = 0;

		// Spawn AA Balloons//
		for (int i = 0; i < 2; i++) {
			// Each balloon gets a turret parented to its ShootPosition child, so the turret moves
			// with the balloon. The turret's flak, gun and icon children and its box collider are
			// switched off, its level is set to 5, and its X clamp is set to -10 to 30.
			GameObject aaObj = Instantiate(Resources.Load("3DGame/ObBalloon"), 
				GameObject.Find("Mission" + missionNum + "BalloonSpawn" + i).transform.position,  
				GameObject.Find("Mission" + missionNum + "BalloonSpawn" + i).transform.rotation) as GameObject;
			aaObj.tag = "planeBuildingEnemy";
			GameObject turretObj = Instantiate (Resources.Load ("3DGame/turret"), 
			                                    aaObj.transform.Find ("ShootPosition").transform.position, 
			                                    Quaternion.identity) as GameObject;
			turretObj.tag = "Untagged";
			turretObj.transform.parent = aaObj.transform.Find ("ShootPosition");
			turretObj.transform.Find ("MaximFlak").gameObject.SetActive (false);
			turretObj.transform.Find ("Turret/Gun").gameObject.SetActive (false);
			turretObj.transform.Find ("Icon").gameObject.SetActive (false);
			turretObj.transform.Find ("Turret").gameObject.GetComponent<Turret>().levelOfTurret = 5;
			turretObj.GetComponent<BoxCollider>().enabled= false;
			turretObj.transform.Find ("Turret").gameObject.GetComponent<Turret>().clampTurretMinX = -10;
			turretObj.transform.Find ("Turret").gameObject.GetComponent<Turret>().clampTurretMaxX = 30;
			turretObj.transform.Find ("Turret").gameObject.GetComponent<Turret>().targetObject = player;
		}


		GameObject.Find ("Mission" + missionNum + "_Intro").SendMessage ("Play");

		//SKYBOX
		RenderSettings.skybox = (Material)Resources.Load ("Skybox/WesternSkybox");

		Material snowTree = (Material)Resources.Load ("3DGame/Materials/Tree/Tree_Snow");
		// Broadcast after all spawning so the new planes and balloons also get SetSnow.
		// DontRequireReceiver skips objects without a SetSnow method instead of logging an error.
		GameObject[] gameObjects = FindObjectsOfType (typeof(GameObject)) as GameObject[];
		
		foreach (GameObject go in gameObjects) {
			go.SendMessage ("SetSnow", snowTree, SendMessageOptions.DontRequireReceiver);
		}

		// Sent last, when every plane and balloon of the mission already exists.
		GameObject.Find ("PlaneManager").SendMessage ("PopulateListOfPlanes");


	}
	
	public void SpawnPlayer(){
		
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Defeat the Enemy Aircraft");

		player = Instantiate (planeObject, 
		                      GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position,  
		                      GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement> ().shootMode = 1;
	}

	void Update () {
		if (pause == false) {
			
			if (planeManager.AreThereAnyPlanesLeft(false) == false && player != null) {
				
				// Example: the first clear takes waveCount from 0 to 1 and activates wave 1. The
				// next clear makes it 2, which fails the check and completes the mission.
				waveCount += 1;
				if(waveCount <= 1){
					
					planeManager.ActivateWave (waveCount);
				
				} else {
					
					GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
					
				}
				
			}
		}
	}

	/// <summary>
	/// Receiver for the isPaused message. pause starts true, so Update stays idle until false is
	/// sent.
	/// </summary>
	void isPaused(bool paused){
		pause = paused;
	}
}

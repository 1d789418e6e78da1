/*
 * Sets up and runs a dogfight mission. When a level loads outside the "Book" scene, it finds the
 * PlaneManager, loads the plane prefab, spawns six enemy and three allied AI planes at named spawn
 * objects, and then spawns the player. It then plays the intro, sets the skybox and tells
 * PlaneManager to populate its plane list; in the "Book" scene the component destroys itself
 * instead. Once unpaused, Update checks each frame: when AreThereAnyPlanesLeft(false) reports none
 * while the player exists, waveCount advances, first activating wave 1 and after that sending
 * MissionComplete.
 */
using UnityEngine;



public class Mission17Combat : MonoBehaviour
{

	PlaneManager planeManager;

	Vector3 [] CPUSpawnPositions = new Vector3 [6] ;
	Vector3 [] allySpawnPositions = new Vector3[2];

	GameObject player;


	/// <summary>
	/// Starts true, so Update checks nothing until isPaused(false) arrives; isPaused just copies
	/// its argument here.
	/// </summary>
	bool pause  = true;

	/// <summary>
	/// Counts how many times the enemies have been cleared; reset to 0 on each level load.
	/// </summary>
	int waveCount;

	string missionNum = "17";

	void GetAISpawnLocations(){

		CPUSpawnPositions [0] = new Vector3 (-2960, 400, -1500);
		CPUSpawnPositions [1] = new Vector3 (-2960, 300, -1500);
		CPUSpawnPositions [2] = new Vector3 (-2800, 250, -1800);
		CPUSpawnPositions [3] = new Vector3 (-2900, 200, -1600);
		CPUSpawnPositions [4] = new Vector3 (-2850, 375, -1550);
		CPUSpawnPositions [5] = new Vector3 (-2800, 425, -1700);


		allySpawnPositions [0] =  new Vector3 (-2960, 350, -1700);
		allySpawnPositions [1] =  new Vector3 (-2960, 400, -1700);

	}



	void OnLevelWasLoaded() {	
		if (Application.loadedLevelName == "Book") {
			Destroy (this);
		} else {
	

			planeManager = GameObject.Find ("PlaneManager").GetComponent<PlaneManager> ();

			planeObject = Resources.Load ("3DGame/plane")as GameObject;


			GetAISpawnLocations ();



			// Spawn objects are looked up by name, e.g. i = 3 gives "Mission17AISpawn3"; each one
			// supplies the plane type through its SpawnTypeOfPlane and is stored as the plane's
			// spawnPointObjectAI.
			for (int i = 0; i < 6; i++) {
				GameObject plane = Instantiate (planeObject, GameObject.Find ("Mission" + missionNum + "AISpawn" +i).transform.position, GameObject.Find ("Mission" + missionNum + "AISpawn" + i).transform.rotation) as GameObject;
				plane.GetComponent<PlaneMovement> ().planeTypeName = GameObject.Find ("Mission" + missionNum + "AISpawn" +i).GetComponent<SpawnTypeOfPlane>().planeName;
				plane.GetComponent<PlaneMovement> ().spawnPointObjectAI = GameObject.Find ("Mission" + missionNum + "AISpawn" + i).gameObject;
				plane.tag = "planeAI";
				plane.GetComponent<PlaneMovement> ().AIDifficulty = 4;

			}
			for (int i = 0; i < 3; i++) {
				GameObject plane = Instantiate (planeObject, GameObject.Find ("Mission" + missionNum + "AllySpawn" +i).transform.position, GameObject.Find ("Mission" + missionNum + "AllySpawn" + i).transform.rotation) as GameObject;
				plane.GetComponent<PlaneMovement> ().planeTypeName = GameObject.Find ("Mission" + missionNum + "AllySpawn" +i).GetComponent<SpawnTypeOfPlane>().planeName;
				plane.GetComponent<PlaneMovement> ().spawnPointObjectAI = GameObject.Find ("Mission" + missionNum + "AllySpawn" + i).gameObject;
				plane.tag = "planeHelpAI";
				plane.GetComponent<PlaneMovement> ().AIDifficulty = 2;
			
			}

			SpawnPlayer ();

			waveCount = 0;
		
			GameObject.Find ("Mission" + missionNum + "_Intro").SendMessage ("Play");

			RenderSettings.skybox = Resources.Load ("Skybox/002-Dawn Gold") as Material;
		
		
			// Sent only after every AI plane and the player have been instantiated.
			GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes"); 
		}
	}

	public void SpawnPlayer(){
	
		GameObject.Find ("MissionText").SendMessage ("SentMissionText","Defeat the Enemy Aircraft");
		player = Instantiate ( planeObject, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement> ().shootMode = 1;
	}


	/// <summary>
	/// Loaded from Resources in OnLevelWasLoaded; SpawnPlayer instantiates it, so it must be loaded
	/// before SpawnPlayer runs.
	/// </summary>
	GameObject planeObject;
	// Update is called once per frame
	void Update () {
		if (!pause) {
			if (!planeManager.AreThereAnyPlanesLeft (false) && (player != null)) {

				// Trace: the first time no enemies remain, waveCount goes from 0 to 1 and wave 1
				// is activated; the next time it reaches 2 and MissionComplete is sent.
				waveCount++;
				if (waveCount <= 1) {
					planeManager.ActivateWave (waveCount);
				} else {

					GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
				}
			}
		}
		
		// These keyboard wave triggers work only when running in the editor.
		if (Application.isEditor && Input.GetKeyDown (KeyCode.L)) {
			planeManager.ActivateWave(1);
		}
		if (Application.isEditor && Input.GetKeyDown (KeyCode.K)) {
			planeManager.ActivateWave(2);
		}
		if (Application.isEditor && Input.GetKeyDown (KeyCode.J)) {
			planeManager.ActivateWave(2);
		}
	}
		
	void isPaused(bool paused){
		pause = paused;
	}

}

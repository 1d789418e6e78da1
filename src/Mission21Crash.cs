/*
 * Sets up a mission on load by spawning four AI planes at markers Mission21AISpawn0 to
 * Mission21AISpawn3, then the player, the intro and the plane list. Each plane takes its type from
 * its marker's SpawnTypeOfPlane and flies at difficulty 2. Update sends MissionComplete when
 * AreThereAnyPlanesLeft(false) returns false, the player exists, the mission is unpaused and
 * forcePlaneToCrash is false.
 */
using UnityEngine;

public class Mission21Crash : MonoBehaviour {
	PlaneManager planeManager;
	Vector3[] CPUSpawnPositions = new Vector3[6];
	Vector3[] allySpawnPositions = new Vector3[2];
	GameObject player;
	bool pause = true;
	string missionNum = "21";

	bool forcePlaneToCrash;

	// Use this for initialization
	void GetAISpawnLocations()
	{
		CPUSpawnPositions[0] = new Vector3(-60,400,-1500);
		CPUSpawnPositions[1] = new Vector3(60,400,-1500);
		CPUSpawnPositions[2] = new Vector3(-300,250,-1800);
		CPUSpawnPositions[3] = new Vector3(280,400,-1500);
		CPUSpawnPositions[4] = new Vector3(-700,150,-1600);
		CPUSpawnPositions[5] = new Vector3(0,400,-1500);
	}

	void OnLevelWasLoaded() {
		// Loading the Book scene destroys this component only, which stops its setup and its
		// per-frame check.
		if (Application.loadedLevelName == "Book") {
			Destroy (this);
		} else {

			planeManager = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>();
			GetAISpawnLocations();
			for(int i=0;i<4;i++)
			{
				// The prefab is loaded through Resources on each spawn instead of being cached.
				// Every marker lookup throws if the named object is missing.
				GameObject bomberPlaneSpawned = Instantiate (Resources.Load ("3DGame/plane"), GameObject.Find ("Mission"+missionNum+"AISpawn"+i).transform.position, GameObject.Find ("Mission"+missionNum+"AISpawn"+i).transform.rotation) as GameObject;
				bomberPlaneSpawned.GetComponent<PlaneMovement> ().planeTypeName = GameObject.Find ("Mission"+missionNum+"AISpawn"+i).GetComponent<SpawnTypeOfPlane> ().planeName;

				bomberPlaneSpawned.GetComponent<PlaneMovement> ().spawnPointObjectAI = GameObject.Find ("Mission"+missionNum+"AISpawn"+i).gameObject;

				bomberPlaneSpawned.tag = "planeAI";
				bomberPlaneSpawned.GetComponent<PlaneMovement> ().AIDifficulty = 2;
			}

			// Reset on every load so that a stale true value cannot block the completion check in
			// Update.
			forcePlaneToCrash = false;
				SpawnPlayer ();
				
			
			GameObject.Find ("Mission"+missionNum+"_Intro").SendMessage ("Play");
			
			GameObject.Find ("PlaneManager").SendMessage ("PopulateListOfPlanes");
			
		}
		
		
	}
	
	public void SpawnPlayer()
	{
		GameObject.Find ("MissionText").SendMessage ("SentMissionText", "Defeat the Enemy Aircraft");
		// Needs a Mission21PlayerSpawn marker, and its position and rotation become the player's.
		// shootMode 1 is set after the tag and name.
		player = Instantiate (Resources.Load ("3DGame/plane"), GameObject.Find ("Mission"+missionNum+"PlayerSpawn").transform.position, GameObject.Find ("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement> ().shootMode = 1;
	}

	void Update () {
		if (pause == false && planeManager.AreThereAnyPlanesLeft (false) == false && player != null && forcePlaneToCrash == false) 
		{
			GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
		}


	}

	/// <summary>
	/// pause starts true, so Update stays idle until a false value is sent here by message.
	/// </summary>
	private void isPaused(bool paused) {
		pause = paused;	
	}
}

/*
 * Sets up a two-wave dogfight mission when a level loads. It spawns enemy and allied AI planes at
 * named scene markers, then the player, starts the intro, sets the shadow and skybox, and asks the
 * plane manager to build its plane list. Update does nothing until an isPaused(false) message
 * arrives. After that, each time the plane manager reports no enemy planes left while the player
 * exists, it advances a wave counter, activating wave 1 first and sending MissionComplete once the
 * counter reaches 2.
 */
using UnityEngine;

public class Mission13Combat : MonoBehaviour {

	//Set Variable
	PlaneManager planeManager;
	GameObject player;
	GameObject planeObject;
	/// <summary>
	/// Counts how many times the enemy field has been found empty since load. It is reset to 0 in
	/// OnLevelWasLoaded, so a reloaded level starts again from wave 1.
	/// </summary>
	int waveCount;

	Vector3[] CPUSpawnPositions = new Vector3[5];
	Vector3[] allySpawnPositions = new Vector3[2];
	
	/// <summary>
	/// Starts true, so Update does nothing until the isPaused message clears it.
	/// </summary>
	bool pause = true;
	/// <summary>
	/// Prefix for every scene object name looked up here, for example "Mission13AISpawn0" or
	/// "Mission13PlayerSpawn".
	/// </summary>
	string missionNum = "13";
	
	void GetAISpawnLocations()
	{
		CPUSpawnPositions[0] = new Vector3(-2960,400,-1500);
		CPUSpawnPositions[1] = new Vector3(-2960,350,-1500);
		CPUSpawnPositions[2] = new Vector3(-2900,250,-1800);
		CPUSpawnPositions[3] = new Vector3(-2900,200,-1600);
		CPUSpawnPositions[4] = new Vector3(-2850,375,-1550);
		
		allySpawnPositions[0] = new Vector3(-2960,350,-1700);
		allySpawnPositions[1] = new Vector3(-2960,400,-1700);
	}
	
	
	//After Level Load
	void OnLevelWasLoaded()
	{
		
		
		//If Book Then Destroy Script
		if(Application.loadedLevelName == "Book"){Destroy(this);return;}

		//Setup Variables
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		planeObject = Resources.Load("3DGame/plane") as GameObject;
		GetAISpawnLocations();
		//Cpu Spawn Planes
		for(int i = 0; i <= 5; i++)
		{
			GameObject temp;
			
			// Marker names are built from missionNum and the loop index, so indices 0 to 5 need
			// six markers named Mission13AISpawn0 to Mission13AISpawn5. If GameObject.Find returns
			// null, reading .transform throws.
			temp = Instantiate(planeObject,GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position,GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation) as GameObject;
			// The plane type and the spawn-point object come from the marker, so each marker needs
			// a SpawnTypeOfPlane component.
			temp.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			temp.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AISpawn" + i).gameObject;
			temp.tag = "planeAI";
			temp.GetComponent<PlaneMovement>().AIDifficulty = 3;
		}
	
		//Cpu Spawn Ally
		for(int i = 0; i <= 2; i++)
		{
			GameObject temp;
			
			temp = Instantiate(planeObject,GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.position,GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.rotation) as GameObject;
			temp.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			temp.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).gameObject;
			temp.tag = "planeHelpAI";
			temp.GetComponent<PlaneMovement>().AIDifficulty = 2;
		}
	
		// The player is spawned after all AI planes, and before PopulateListOfPlanes, so that
		// plane list includes it.
		SpawnPlayer();
		waveCount = 0;
		GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");
		planeManager.SendMessage("OverwriteShadowMapNotBasedOnSkybox", "BelgiumWestSun");
		RenderSettings.skybox = (Material)Resources.Load("Skybox/NewSky");
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}
	
	public void SpawnPlayer()
	{
		//Send Mission Text
		GameObject.Find("MissionText").SendMessage("SentMissionText","Defeat the Enemy Aircraft");
		
		//Instantiate player
		player = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement>().shootMode = 1;
	}
	
	//Update
	void Update()
	{
		//If Mission Is Playing
		if(!pause)
		{
			//If No Enemy Planes are Left Then Activate Next Wave
			if(!planeManager.AreThereAnyPlanesLeft(false) && player != null)
			{
				// Trace: when the field first empties, waveCount becomes 1 and ActivateWave(1)
				// runs. When that wave is cleared too, waveCount becomes 2 and MissionComplete is
				// sent. Any later frame with the field still empty raises the counter again and
				// sends the message again.
				waveCount++;
				if(waveCount <= 1)
				{
					planeManager.ActivateWave(waveCount);
				}
			
				if(waveCount >= 2)
				{
					GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				}
			}
		}
	}
	
	//If Mission is Paused
	void isPaused(bool paused)
	{
		// Called by name through SendMessage. The flag it sets gates every check in Update.
		pause = paused;
	}



}

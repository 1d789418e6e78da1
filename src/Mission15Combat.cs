/*
 * Sets up a single-wave dogfight. On level load it spawns enemy and allied AI planes at scene
 * markers, then the player, starts the intro, sets the skybox and has the plane manager collect
 * all planes. Update sends MissionComplete once no enemy planes remain and the player exists, but
 * only while unpaused. In the editor, pressing Y sends it at any time.
 */
using UnityEngine;

public class Mission15Combat : MonoBehaviour {

	//Set Variable
	PlaneManager planeManager;
	GameObject player;
	GameObject planeObject;

	/// <summary>
	/// Filled by GetAISpawnLocations. The spawn loops below take positions from named scene markers
	/// instead.
	/// </summary>
	Vector3[] CPUSpawnPositions = new Vector3[6];
	Vector3[] allySpawnPositions = new Vector3[2];
	
	/// <summary>
	/// True until an isPaused(false) message arrives, so the completion check waits for the mission
	/// to start.
	/// </summary>
	bool pause = true;
	string missionNum = "15";
	
	void GetAISpawnLocations()
	{
		CPUSpawnPositions[0] = new Vector3(-2960,400,-1500);
		CPUSpawnPositions[1] = new Vector3(-2960,300,-1500);
		CPUSpawnPositions[2] = new Vector3(-2800,250,-1800);
		CPUSpawnPositions[3] = new Vector3(-2900,200,-1600);
		CPUSpawnPositions[4] = new Vector3(-2850,375,-1550);
		CPUSpawnPositions[5] = new Vector3(-2800,425,-1700);
		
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
		for(int i = 0; i <= 4; i++)
		{
			GameObject temp;
			
			temp = Instantiate(planeObject,GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position,GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation) as GameObject;
			temp.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			temp.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AISpawn" + i).gameObject;
			temp.tag = "planeAI";
			temp.GetComponent<PlaneMovement>().AIDifficulty = 4;
		}
	
		//Cpu Spawn Ally
		for(int i = 0; i <= 3; i++)
		{
			GameObject temp;
			
			temp = Instantiate(planeObject,GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.position,GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.rotation) as GameObject;
			temp.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			temp.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).gameObject;
			temp.tag = "planeHelpAI";
			temp.GetComponent<PlaneMovement>().AIDifficulty = 2;
		}
	
		// The player spawns last, before PopulateListOfPlanes, so the manager's list includes it.
		SpawnPlayer();
		GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");
		RenderSettings.skybox = (Material)Resources.Load("Skybox/09-SunsetStorm-B");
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
		// shootMode 1 is set on the player plane here, after its tag and name.
		player.GetComponent<PlaneMovement>().shootMode = 1;
	}
	
	//Update
	void Update()
	{
		// Editor-only shortcut: Y completes the mission regardless of pause or remaining enemies.
		if(Application.isEditor && Input.GetKeyDown(KeyCode.Y))
		{
			GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
		}
		//If Mission Is Playing
		if(!pause)
		{
			//If No Enemy Planes are Left Then Complete Mission
			if(!planeManager.AreThereAnyPlanesLeft(false) && player != null)
			{
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
			}
		}
	}
	
	//If Mission is Paused
	void isPaused(bool paused)
	{
		// Message handler. It gates the non-editor part of Update.
		pause = paused;
	}



}

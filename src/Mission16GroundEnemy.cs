/*
 * Spawns ground enemies that follow a path, plus enemy and allied planes and the player, then
 * checks two outcomes each frame. The mission completes when the plane manager has no special
 * targets left. It fails once the GroundEnemyFinishPath message arrives or Y is pressed in the
 * editor, and sentFailMessage then stops further checks. SpawnEnemyPath can be called again with
 * true to respawn one ground enemy at the game manager's current checkpoint. SpawnPlayer likewise
 * places the player behind the follow target once a checkpoint has been reached.
 */
using UnityEngine;

public class Mission16GroundEnemy : MonoBehaviour {

	//Set Variable
	PlaneManager planeManager;
	GameObject player;
	GameObject planeObject;

	Vector3[] groundSpawnPositions = new Vector3[6];
	Vector3[] CPUSpawnPositions = new Vector3[2];

	/// <summary>
	/// Set by the GroundEnemyFinishPath message and cleared in SpawnEnemyPath each time ground
	/// enemies are spawned.
	/// </summary>
	bool groundEnemyFinishPath;
	/// <summary>
	/// Latches after the fail messages go out, so they are sent once. It is reset on load and when
	/// a ground enemy is respawned mid-mission.
	/// </summary>
	bool sentFailMessage;

	bool pause = true;
	string missionNum = "16";

	void GetAISpawnLocations()
	{
		groundSpawnPositions[0] = new Vector3(314,-1,-1744);
		groundSpawnPositions[1] = new Vector3(274,-1,-1744);
		groundSpawnPositions[2] = new Vector3(228,-1,-1744);
		groundSpawnPositions[3] = new Vector3(187,-1,-1744);
		groundSpawnPositions[4] = new Vector3(147,-1,-1744);
		groundSpawnPositions[5] = new Vector3(107,-1,-1744);	
		
		CPUSpawnPositions[0] = new Vector3(-60,400,-1500);
		CPUSpawnPositions[1] = new Vector3(60,400,-1500);
	}
	
	//Start
	void Start () {
	
	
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
		
		//Set Values
		sentFailMessage = false;
		
		//Spawn Enemy Path
		SpawnEnemyPath(false);
		
		//Cpu Spawn Planes
		for(int i = 0; i <= 2; i++)
		{
			GameObject temp;
			temp = Instantiate(planeObject,GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position,GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation) as GameObject;
			temp.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			temp.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AISpawn" + i).gameObject;
			temp.tag = "planeAI";
			temp.GetComponent<PlaneMovement>().AIDifficulty = 0;
		}
	
		//Cpu Spawn Ally
		for(int i = 0; i <= 2; i++)
		{
			GameObject temp;
			
			temp = Instantiate(planeObject,GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.position,GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.rotation) as GameObject;
			temp.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			temp.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).gameObject;
			temp.tag = "planeHelpAI";
			temp.GetComponent<PlaneMovement>().AIDifficulty = 8;
		}
		
		//Spawn and Setup Player
		SpawnPlayer();
		
		// The GamePlayManager component is fetched and its turnOffweatherEffects flag is set to
		// true before the intro plays.
		GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().turnOffweatherEffects = true;
		
		//Call Mission Create Sub
		GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");
		RenderSettings.skybox = (Material)Resources.Load("Skybox/NewSky");
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}
	
	public void SpawnPlayer()
	{
		//Send Mission Text
		GameObject.Find("MissionText").SendMessage("SentMissionText","Destroy the Ground Enemies");
		
		//Instantiate player
		player = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;
		// A checkpoint number above 0 means the path has progressed. The player takes the follow
		// object's rotation, sits 10 units above it, then moves 20 units back along its own
		// forward. For a follow object at (0,0,0) facing +z, the player ends up at (0,10,-20).
		if(GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().onPathCheckPointNum > 0)
		{
			player.transform.rotation = GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.rotation;
			player.transform.position = GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.position + new Vector3(0,10,0);
			player.transform.position += player.transform.forward * -20;
		}
		player.tag = "planePlayer";
		player.name = "Player";
	}
	
	public void SpawnEnemyPath(bool restartingDuringMission)
	{
		// spawnAmount is 1 for a mid-mission restart and 6 otherwise. The loop runs from 0 to
		// spawnAmount-1, so a restart spawns only at marker GroundEnemy0.
		int spawnAmount;
		if(restartingDuringMission)
			spawnAmount = 1;
		else
			spawnAmount = 6;
			
		groundEnemyFinishPath = false;
		for(int i = 0; i <= spawnAmount-1; i++)
		{
			GameObject temp = Instantiate(Resources.Load("3DGame/GroundEnemy"),GameObject.Find("Mission" + missionNum + "GroundEnemy" + i).transform.position,GameObject.Find("Mission" + missionNum + "GroundEnemy" + i).transform.rotation) as GameObject;
			// Each ground enemy is told the mission number, tagged, and registered both as a
			// follow target and as a special. The special list is what Update's completion check
			// reads.
			temp.SendMessage("SetMissionNum",missionNum);
			temp.tag = "planeBuildingEnemy";
			GameObject.Find("PlaneManager").SendMessage("AddNewFollow", temp);
			GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(temp);
			
			// Mid-mission respawns are also added as enemies, resume at the current checkpoint's
			// waypoint and are unpaused here. The first spawn on load gets none of these calls.
			if(restartingDuringMission)
			{
				GameObject.Find("PlaneManager").SendMessage("AddEnemy",temp);
				temp.SendMessage("SetCurrentWayPoint",GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().onPathCheckPointNum);
				temp.SendMessage("isPaused",false);
				sentFailMessage = false;
			}
		}
	}
	
	/// <summary>
	/// Receives a SendMessage of this name and only sets the flag. Update acts on it if the mission
	/// is unpaused and no fail message has gone out.
	/// </summary>
	void GroundEnemyFinishPath()
	{
		groundEnemyFinishPath = true;
	}

	void Update()
	{
		// Editor-only shortcut: Y forces the enemy-got-away failure path.
		if(Application.isEditor && Input.GetKeyDown(KeyCode.Y))
		{
			groundEnemyFinishPath = true;
		}
		if(!pause && !sentFailMessage)
		{
			// Completion is tested before failure. If both hold on the same frame, MissionComplete
			// goes out first and then the fail messages.
			if(!planeManager.AreThereAnySpeicalPlanesLeft() && player != null)
			{
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
			}
			
			if(groundEnemyFinishPath)
			{
				// The failure reason flag and text are set before MissionFailed(false) is sent.
				// sentFailMessage then stops the next frame from repeating them.
				GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().failedBecaseEnemyGotAway = true;
				GameObject.Find("GamePlayManager").SendMessage("SetMissionFailMessage","Enemy Got Away");
				GameObject.Find("GamePlayManager").SendMessage("MissionFailed", false);
				sentFailMessage = true;
			}
		}

	}
	
	//If Mission is Paused
	void isPaused(bool paused)
	{
		pause = paused;
	}



}

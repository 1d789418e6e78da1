/*
 * Runs a staged U-boat mission. On level load it spawns the player, ally and enemy AI planes, and
 * a ship with two turrets parented to it, then starts the intro and sets the skybox. Update, gated
 * by pause and sentFailMessage, moves stageOfUBoat from 0 to 4. Losing a turret makes the sub dive
 * and releases wave 1. When enemies are thinned to two, it rises. Losing both turrets makes it
 * dive again with wave 2. When one enemy is left, it rises and becomes vulnerable. Mission
 * completion is checked separately on every frame against the plane manager's special list.
 */
using UnityEngine;

public class Mission14UBoatPlanes : MonoBehaviour {

	//Set Variable
	PlaneManager planeManager;
	GameObject player;
	GameObject ship;
	GameObject Turret1;
	GameObject Turret2;
	GameObject planeObject;
	
	/// <summary>
	/// Stage of the sub sequence: 0 is turrets up, 1 is the first dive, 2 is surfaced again, 3 is
	/// the second dive, and 4 is the final surfacing with invincibility off. Each check in Update
	/// acts only from its own stage, so the stages run in order.
	/// </summary>
	public int stageOfUBoat;
	/// <summary>
	/// While true, Update skips all checks. It is reset to false on level load.
	/// </summary>
	bool sentFailMessage;

	Vector3[] shipSpawnPositions = new Vector3[2];
	Vector3[] CPUSpawnPositions = new Vector3[3];
	Vector3[] allySpawnPositions = new Vector3[2];

	bool pause = true;
	string missionNum = "14";
	
	//Start
	void Start () {
	
	
	}
	
	
	void GetAISpawnLocations()
	{
			CPUSpawnPositions[0] = new Vector3(-4320,40,-563);
			CPUSpawnPositions[1] = new Vector3(-4420,35,-543);
			CPUSpawnPositions[2] = new Vector3(-4380,25,-533);
			
			allySpawnPositions[0] = new Vector3(-4460,35,-380);
			allySpawnPositions[1] = new Vector3(-4660,40,-400);
			
			shipSpawnPositions[0] = new Vector3(-4320,-8.9f,-543);
	}
	
	
	//After Level Load
	void OnLevelWasLoaded()
	{
		//If Book Then Destroy Script
		if(Application.loadedLevelName == "Book"){Destroy(this);return;}
		
		//Setup Variables
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		planeObject = Resources.Load("3DGame/plane") as GameObject;
		// Reset before any spawning, so a reloaded level restarts the sequence at stage 0.
		stageOfUBoat = 0;
		GetAISpawnLocations();
		
		//Spawn and Setup Player
		SpawnPlayer();
		// Cleared before the spawns, so the turret checks in Update only ever see the instances
		// created in this load.
		Turret1 = null;
		Turret2 = null;
		sentFailMessage = false;
		//Cpu Spawn Ally
		for(int i = 0; i <= 1; i++)
		{
			GameObject temp;
			
			temp = Instantiate(planeObject,GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.position,GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.rotation) as GameObject;
			temp.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			temp.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).gameObject;
			temp.tag = "planeHelpAI";
			temp.GetComponent<PlaneMovement>().AIDifficulty = 4;
			temp.GetComponent<PlaneMovement>().groundDistanceLimitOrg = 20;
		}
		//Cpu Spawn Planes
		for(int i = 0; i <= 5; i++)
		{
			GameObject temp;
			
			temp = Instantiate(planeObject,GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position,GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation) as GameObject;
			temp.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			temp.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AISpawn" + i).gameObject;
			temp.tag = "planeAI";
			temp.GetComponent<PlaneMovement>().AIDifficulty = 5;
			temp.GetComponent<PlaneMovement>().groundDistanceLimitOrg = 20;
		}
		//U-Boat
		ship = Instantiate(Resources.Load("3DGame/ShipLarge"),GameObject.Find("Mission" + missionNum + "UBoatSpawn").transform.position,GameObject.Find("Mission" + missionNum + "UBoatSpawn").transform.rotation) as GameObject;
		ship.tag = "planeBuildingEnemy";
		ship.GetComponent<EnemyBuilding>().health = 5;
		ship.GetComponent<EnemyBuilding>().dontDestoryObjectWhenKilled = true;
		ship.GetComponent<EnemyBuilding>().isInvincible = true;
		ship.GetComponent<EnemyBuilding>().Icon.SetActive(false);
		ship.GetComponent<MoveForward>().speed = 5;
		GameObject.Find("PlaneManager").SendMessage("AddNewFollow", ship);

		//Turret1
		Turret1 = Instantiate(Resources.Load("3DGame/Turret"),ship.transform.Find("TurretPos1").position,Quaternion.identity) as GameObject;
		Turret1.transform.Find("Turret").GetComponent<Turret>().keepBaseGun = false;
		Turret1.transform.Find("Turret").GetComponent<Turret>().shootRate = 0.08f;
		// getRidOfColliderWhenKilled is set on each turret. Their death is read through
		// isThisPlaneStillAlive in Update.
		Turret1.GetComponent<EnemyBuilding>().health = 10;
		Turret1.GetComponent<EnemyBuilding>().getRidOfColliderWhenKilled = true; 
		Turret1.transform.localScale = new Vector3(1,1,1);
		Turret1.transform.parent = ship.transform;
		// EnemySub gets both turret references, alongside the ones kept in this class.
		ship.GetComponent<EnemySub>().Turret1 = Turret1;
		//Turret 2
		Turret2 = Instantiate(Resources.Load("3DGame/Turret"),ship.transform.Find("TurretPos2").position,Quaternion.identity) as GameObject;
		Turret2.transform.Find("Turret").GetComponent<Turret>().keepBaseGun = false;
		Turret2.transform.Find("Turret").GetComponent<Turret>().shootRate = 0.08f;
		Turret2.GetComponent<EnemyBuilding>().health = 10;
		Turret2.GetComponent<EnemyBuilding>().getRidOfColliderWhenKilled = true; 
		Turret2.transform.localScale = new Vector3(1,1,1);
		ship.GetComponent<EnemySub>().Turret2 = Turret2;
		Turret2.transform.parent = ship.transform;

		//Call Mission Create Sub
		GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");
		RenderSettings.skybox = (Material)Resources.Load("Skybox/01-DawnStorm");
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}
	
	public void SpawnPlayer()
	{
		//Send Mission Text
		GameObject.Find("MissionText").SendMessage("SentMissionText","Destroy the U-Boat Turrets");
		
		//Instantiate player
		player = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
	}
	
	void Update()
	{
		
		if(!pause && !sentFailMessage)
		{
			
			// Either turret dying triggers the first dive, but only from stage 0, so later frames
			// with a dead turret do not repeat it.
			if(!planeManager.isThisPlaneStillAlive(true, Turret1) || !planeManager.isThisPlaneStillAlive(true, Turret2))
			{
				if(stageOfUBoat == 0)
				{
					GameObject.Find("MissionText").SendMessage("SentMissionText","Defeat the Enemy Aircraft");
					
					// The dive target is the scene marker Mission14SubDivePos0, and the second
					// dive uses SubDivePos1.
					ship.GetComponent<EnemySub>().SubDive(GameObject.Find("Mission" + missionNum + "SubDivePos0"));
					stageOfUBoat = 1;
					planeManager.ActivateWave(1);
				}
			}
			if(stageOfUBoat == 1)
			{
				// The test is equality, so the sub surfaces only on a frame where the enemy list
				// holds exactly two entries.
				if(planeManager.EnemyPlanes.Count == 2)
				{
					GameObject.Find("MissionText").SendMessage("SentMissionText","Destroy the U-Boat Turrets");
					ship.GetComponent<EnemySub>().SubRise();
					stageOfUBoat = 2;
				}
			}
			
			// Both turrets must be dead, and only stage 2 reacts, so the second dive can only
			// follow the first rise.
			if(!planeManager.isThisPlaneStillAlive(true, Turret1) && !planeManager.isThisPlaneStillAlive(true, Turret2))
			{
				if(stageOfUBoat == 2)
				{
					GameObject.Find("MissionText").SendMessage("SentMissionText","Defeat the Enemy Aircraft");
					
					ship.GetComponent<EnemySub>().SubDive(GameObject.Find("Mission" + missionNum + "SubDivePos1"));
					stageOfUBoat = 3;
					planeManager.ActivateWave(2);
				}
			}
			
			if(stageOfUBoat == 3)
			{
				// Exactly one enemy plane left triggers the final rise. It turns off isInvincible
				// and shows the ship's icon, so the ship can now be destroyed.
				if(planeManager.EnemyPlanes.Count == 1)
				{
					GameObject.Find("MissionText").SendMessage("SentMissionText","Destroy the U-Boat");
					ship.GetComponent<EnemySub>().SubRise();
					ship.GetComponent<EnemyBuilding>().isInvincible = false;
					ship.GetComponent<EnemyBuilding>().Icon.SetActive(true);
					stageOfUBoat = 4;
				}
			}
			
			// Completion does not look at stageOfUBoat. It fires whenever no special targets
			// remain and the player exists, and it repeats on each frame that stays true.
			if(!planeManager.AreThereAnySpeicalPlanesLeft() && player != null)
			{
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
			}
		}

	}
	
	//If Mission is Paused
	void isPaused(bool paused)
	{
		// Message handler. Update runs its checks only while this is false.
		pause = paused;
	}



}

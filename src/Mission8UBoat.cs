using UnityEngine;

 //This is the 8th Mission in the "campagin" Destroy U-Boat
public class Mission8UBoat : MonoBehaviour 
{
	private PlaneManager planeManager;
	private GameObject player, ship, planeObject;
	private bool sentFailMessage;
	private float posUBoatDives;
	private GameObject Turret1;
	private string missionNum = "8"; //Which mission number we are on in the game
	
	Vector3[] shipSpawnPositions = new Vector3[2];
	
	void Start () 
	{
	}
	
	//Starts first and only does this once
	void GetAISpawnLocations()
	{
		shipSpawnPositions[0] = new Vector3(-4320f, -8.9f, -543f);
	}
	
	//Happens after simiar to START, but works better with moving over scenes
	void OnLevelWasLoaded()
	{
		//Get rid if this is in the book
		if(Application.loadedLevelName == "Book")
		{
			Destroy(this);
		}
		else
		{
		//Get the players's manager so we can hand off AI planes to it
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		//Find the plane
		planeObject = Resources.Load("3DGame/plane") as GameObject;
		
		//Get the locations of this level
		GetAISpawnLocations();
		
		//Spawn the U-Boat and its turret
		SpawnEnemyPath(false);
		
		//Spawn in Formation AI plane and setup
		GameObject currentAllyBomber = Instantiate(planeObject, new Vector3(GameObject.Find("Mission" + missionNum + "AllySpawn").transform.position.x, GameObject.Find("Mission" + missionNum + "AllySpawn").transform.position.y, GameObject.Find("Mission" + missionNum + "AllySpawn").transform.position.z), GameObject.Find("Mission" + missionNum + "AllySpawn").transform.rotation )as GameObject;
		currentAllyBomber.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AllySpawn").GetComponent<SpawnTypeOfPlane>().planeName;
		currentAllyBomber.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AllySpawn").gameObject;
		currentAllyBomber.tag = "planeHelpAI";
		currentAllyBomber.GetComponent<PlaneMovement>().AIDifficulty = 1;
		
		//Spawn in player plane
		SpawnPlayer();
		
		//Play the intro objects
		GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");
		
		//Setup this scene differently
		planeManager.SendMessage("OverwriteShadowMapNotBasedOnSkybox", "BelgiumWestSun");
		RenderSettings.skybox = Resources.Load("Skybox/003-Dawn Overcast") as Material;
		
		//Let the planemanager know to handle the new planes. Basically makes them show up in the HUD
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
		}
	}
	
	
	//Spawns the U-Boat with its turret, again on a continue after it got away
	public void SpawnEnemyPath(bool restartingDuringMission)
	{
		//Reset values when the level loads
		sentFailMessage = false;
		
		//Posistion where it moves alway
		posUBoatDives = GameObject.Find("Mission" + missionNum + "UBoatDistanceLimit").transform.position.x;
		
		//Spawn the ship
		ship = Instantiate(Resources.Load("3DGame/ShipSmall"), new Vector3(GameObject.Find("Mission" + missionNum + "UBoatSpawn").transform.position.x, GameObject.Find("Mission" + missionNum + "UBoatSpawn").transform.position.y, GameObject.Find("Mission" + missionNum + "UBoatSpawn").transform.position.z), GameObject.Find("Mission" + missionNum + "UBoatSpawn").transform.rotation )as GameObject;
		ship.tag = "planeBuildingEnemy";
		ship.GetComponent<EnemyBuilding>().health = 12;
		ship.GetComponent<MoveForward>().speed = 2f;
		
		//The ship at first has no guns, so it's sitting ducks - but also invincilbe so it can't be auto priorityed
		ship.GetComponent<EnemyBuilding>().isInvincible = true;
		
		//Turn off the icon while it has no guns
		ship.GetComponent<EnemyBuilding>().Icon.SetActive(false);
		
		//Spawn in the turret
		Turret1 = Instantiate(Resources.Load("3DGame/Turret"), ship.transform.Find("TurretPos1").position, Quaternion.identity) as GameObject;
		Turret1.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = false;
		Turret1.transform.localScale = new Vector3(1,1,1);
		Turret1.GetComponent<EnemyBuilding>().health = 15;
		Turret1.GetComponent<BoxCollider>().center = new Vector3(0,0,-0.31f);
		Turret1.GetComponent<BoxCollider>().size = new Vector3(5.06f,3.8f,4f);
		Turret1.GetComponent<EnemyBuilding>().getRidOfColliderWhenKilled = true;
		
		
		//The guns will be childrn of the ship
		Turret1.transform.parent = ship.transform;
		
		//Special planes include buildings, so we add this in as a misplane, to be removed when the priorty attack queue has been changed
		GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial( ship );
		
		//Turn off the display default
		ship.GetComponent<EnemyBuilding>().dontDestoryObjectWhenKilled = true;
		
		if(restartingDuringMission)
		{
			planeManager.AddEnemy(ship);
			planeManager.AddEnemy(Turret1);
		}
	}
	
	//Spawns in a player, only user input planes get removed from the Plane list if they die in-game..
	//..because they don't show up in the HUD minimap, so it conserves resources
	public void SpawnPlayer()
	{
		//First, send the objective over to the text manager
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Destroy the U-Boat Turrets");
		
		//Spawn in and tag the player plane
		player = Instantiate(planeObject, new Vector3(GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position.x, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position.y, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position.z), GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation )as GameObject;
		player.tag = "planePlayer";
		
		//Make the GameObject&Transform name "Player" so other code can reference it. //NOTE: PlayerCamera.cs has a string to look for it
		player.name = "Player";
	}

	//Called during Update when AI are all destroyed on this level
	void Update () 
	{
		if(pause == false)
		{
			//If the ship didn't escape
			if(planeManager.AreThereAnySpeicalPlanesLeft() == false && player != null)
			{
			//Runs the gameplaymanger MissionComplete()
			GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
			}
			
			//The boat got away
			if(posUBoatDives > ship.transform.position.x && sentFailMessage == false)
			{
				GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().failedBecaseEnemyGotAway = true;
				GameObject.Find("GamePlayManager").SendMessage("SetMissionFailMessage", "U-Boat Got Away");
				GameObject.Find("GamePlayManager").SendMessage("MissionFailed", false);
				sentFailMessage = true;
			}
			
			//Turret killed,  so attack the boat
			if(planeManager.AreThereAnySpeicalPlanesLeft() == true && planeManager.isThisPlaneStillAlive(true, Turret1 ) == false && ship.GetComponent<EnemyBuilding>().isInvincible == true)
			{
				//New objective
				GameObject.Find("MissionText").SendMessage("SentMissionText", "Destroy the U-Boat Before It Escapes!");
				
				//Set the boat to vulnerablites of atatck
				ship.GetComponent<EnemyBuilding>().isInvincible = false;
				ship.GetComponent<EnemyBuilding>().Icon.SetActive(true);
			}
		}
	}
	//Part of the pasue game system
	bool pause = true;
	void isPaused(bool paused) {
		pause = paused;
	}
	
}

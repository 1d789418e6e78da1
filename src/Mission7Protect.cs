using UnityEngine;

//This is the Protect your allied planes mission
public class Mission7Protect : MonoBehaviour 
{
	private PlaneManager planeManager; //Used to talk to the PlaneManager in the scene
	private GameObject player; //The player's plane
	private bool sentFailMessage; //Sends up a fail message if all their old aircraft were destroyed
	private bool flyingEnemyFinishPath;
	private GameObject planeObject; //Objects of the plane
	private string missionNum = "7"; //Which mission number we are on in the game
	
	//Amount of AI this scene uses
	Vector3[] CPUSpawnPositions = new Vector3[4];
	
	void Start () 
	{	
	}
	
	//Starts first and only does this once
	void GetAISpawnLocations()
	{
		CPUSpawnPositions[0] = new Vector3(-60f, 430f, -1700f);
		CPUSpawnPositions[1] = new Vector3(60f, 410f, -1700f);
		CPUSpawnPositions[2] = new Vector3(-300f, 250f, -1800f);
		CPUSpawnPositions[3] = new Vector3(280f, 420f, -1700f);
	}
	
	//Happens after simiar to START, but works better with moving over scenes
	//This method runs when a new scene is loaded
	void OnLevelWasLoaded()
	{
		//Change in the book, cause it doesnt need a manager, it can kill itself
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
		
		//Reset values when the level loads
		sentFailMessage = false;
		
		//Spawn in Allied Bombers
		SpawnBombFormation(false, -1);
		
		//Set enemy flying forward to false upon loadup
		flyingEnemyFinishPath = false;
		
		//Spawn in the AI planes and give them their plane model and behavoir
		for(int i = 0; i < 3; i++)
		{
		GameObject currentEnemyPlane = Instantiate(planeObject, new Vector3(GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position.x, GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position.y, GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position.z), GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation )as GameObject;
			currentEnemyPlane.tag = "planeAI";
			currentEnemyPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			currentEnemyPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AISpawn" + i).gameObject;
			currentEnemyPlane.GetComponent<PlaneMovement>().AIDifficulty = 3;
		}
		
		//Spawn in player plane
		SpawnPlayer();
		
		//Play the intro objects
		GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");
		
		//Setup this scene differently
		RenderSettings.skybox = Resources.Load("Skybox/01-DawnStorm") as Material;
		
		//Let the planemanager know to handle the new planes. Basically makes them show up in the HUD
		planeManager.PopulateListOfPlanes();
		
		}
	}
	
	//Triggered when you hit the final location
	void FlyingEnemyFinishPath()
	{
		flyingEnemyFinishPath = true;
	}
	
	//Spawn bombers that will fly by certain points on the map. More info in function
	public void SpawnBombFormation(bool restartingDuringMission, int GroupNumber)
	{
		//Group denotes which location to place it, -1 is used for multiple spawn position, while others use a seperate listing
		string numberAddedTolocation;
		if(GroupNumber  >= 0)
		{
			numberAddedTolocation = "_" + GroupNumber;
		}else
		{
			numberAddedTolocation = "";
		}
		
		
		//Grab the position spawn point for this formation of bombers
		GameObject SpawnPointOfPlaneFormation = GameObject.Find("Mission" + missionNum + "FormationSpawn" + numberAddedTolocation);
		
		//Spawn in leader object and put the rig behind it
		GameObject FormationLeader = Instantiate(planeObject, new Vector3(GameObject.Find("Mission" + missionNum + "FormationSpawn" + numberAddedTolocation).transform.position.x, GameObject.Find("Mission" + missionNum + "FormationSpawn" + numberAddedTolocation).transform.position.y, GameObject.Find("Mission" + missionNum + "FormationSpawn" + numberAddedTolocation).transform.position.z), GameObject.Find("Mission" + missionNum + "FormationSpawn" + numberAddedTolocation).transform.rotation )as GameObject;
		
		//Setup some stuff on the bomber
		FormationLeader.GetComponent<PlaneMovement>().spawnPointObjectAI = SpawnPointOfPlaneFormation;
		FormationLeader.GetComponent<PlaneMovement>().planeTypeName = "BE2C"; //A model for the plane that won't darken when put into the shadow map
		FormationLeader.tag = "PlaneLeader";
		
		FormationLeader.GetComponent<PlaneMovement>().AIDifficulty = 0; //Fly straight casue I don't need any random movement patterns
		FormationLeader.GetComponent<PlaneMovement>().aiFollowMode = true; //We'll make him follow some points on a line
		FormationLeader.GetComponent<PlaneMovement>().shootMode = 3; //Dont' dit the orginal leader as it will be destroyed, therfore, set to 3
		
		//Set points in the listing to follow it through the mission
		for(int i = 0; GameObject.Find("Mission" + missionNum + "FlyingWaypoint" + i + "" + numberAddedTolocation) != null; i++)
		{
			FormationLeader.GetComponent<PlaneMovement>().followTargetsList[i] = GameObject.Find("Mission" + missionNum + "FlyingWaypoint" + i + "" + numberAddedTolocation).transform;
		}
		
		FormationLeader.GetComponent<PlaneMovement>().targetCurrent = GameObject.Find("Mission" + missionNum + "FlyingWaypoint0" + numberAddedTolocation).transform;
		
		FormationLeader.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find("Mission" + missionNum + "FlyingWaypoint0" + numberAddedTolocation).transform.position; //get the target position of the current position
		
		
		#region FollowPlanes
		//Get the formation rig and attach it to the leader, as if it is following it in the air
		GameObject planesFormationRig = Instantiate(Resources.Load("3DGame/FormationRigVBombers"), FormationLeader.transform.position, FormationLeader.transform.rotation )as GameObject;
		planesFormationRig.transform.parent = FormationLeader.transform;
		
		//Make the planes do not get anywhere until the mission starts
		FormationLeader.GetComponent<PlaneMovement>().speedOfPlane = 10; //get him out of update
		FormationLeader.GetComponent<PlaneMovement>().isInvisableFormationLeader = true;
		
		//Flying mode for the fake leader
		FormationLeader.GetComponent<PlaneMovement>().aiFollowModeLoop = true;
		
		//All the children of the leader bombers are invisable, so they need to be in the planemanger's array
		//Add the leader itself into the follow leader's invisable list
		FormationLeader.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(planesFormationRig, true, SpawnPointOfPlaneFormation));
		
		//Add in the extra planes, if they are defined
		int howManyExtraPlanesAddedOnLeader = SpawnPointOfPlaneFormation.GetComponent<SpawnTypeOfPlane>().howManyPlanesForFormation;
		if(howManyExtraPlanesAddedOnLeader >= 1) //Add one as long as there is atleast one defined
		{
			FormationLeader.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(planesFormationRig.transform.Find("PlaneLeft1").gameObject, true, SpawnPointOfPlaneFormation));
		}
		
		if(howManyExtraPlanesAddedOnLeader >= 2) //Add two as long as there is atleast two defined
		{
			FormationLeader.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(planesFormationRig.transform.Find("PlaneRight1").gameObject, true, SpawnPointOfPlaneFormation));
		}
		
		if(howManyExtraPlanesAddedOnLeader >= 3) //Add threee as long as there is atleast three defined
		{
			FormationLeader.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(planesFormationRig.transform.Find("PlaneLeft2").gameObject, true, SpawnPointOfPlaneFormation));
		}
		
		if(howManyExtraPlanesAddedOnLeader >= 4) //Add four as long as there is atleast four defined
		{
			FormationLeader.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(planesFormationRig.transform.Find("PlaneRight2").gameObject, true, SpawnPointOfPlaneFormation));
		}
		
		if(howManyExtraPlanesAddedOnLeader >= 5) //Add five as long as there is atleast five defined
		{
			FormationLeader.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(planesFormationRig.transform.Find("PlaneLeft3").gameObject, true, SpawnPointOfPlaneFormation));
		}
		
		if(howManyExtraPlanesAddedOnLeader >= 6) //Add six as long as there is atleast six defined
		{
			FormationLeader.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(planesFormationRig.transform.Find("PlaneRight3").gameObject, true, SpawnPointOfPlaneFormation));
		}
		#endregion
	}
	
	//Spawns the allied bombers again on a continue after they were lost
	public void SpawnAlly(bool restartingDuringMission)
	{
		int firstBomber = planeManager.FollowPlanes.Count;
		SpawnBombFormation(restartingDuringMission, -1);
		planeManager.AllyPlanes.AddRange(planeManager.FollowPlanes.GetRange(firstBomber, planeManager.FollowPlanes.Count - firstBomber));
		sentFailMessage = false;
	}
	
	//Spawn a bomber that follows a part of the moving bomber rig
	GameObject SpawnBomber(GameObject partOfRigToFollow, bool needABackSeatGunner, GameObject spawnObject)
	{
		//Spawn in the Formation AI plane
		GameObject bomber = Instantiate(planeObject, new Vector3(partOfRigToFollow.transform.position.x, partOfRigToFollow.transform.position.y, partOfRigToFollow.transform.position.z), partOfRigToFollow.transform.rotation )as GameObject;
		
		//Actually spawn it behind the bomber rig a little so it registers it
		bomber.transform.Translate(-Vector3.forward * 5);
		
		//if this is on the enemy team, make this an enemy - just for fun. 
		if(spawnObject.GetComponent<SpawnTypeOfPlane>().isEnemyFormation == true)
		{
			//Make it an enemy, basic setup
			bomber.tag = "planeAI";
		}else
		{
			//Allied
			bomber.tag = "planeHelpAI";
		}
			
			//Setup this plane to use a spawn object and to Motion Capture Followm to another plane
			bomber.GetComponent<PlaneMovement>().spawnPointObjectAI = spawnObject;
			bomber.GetComponent<PlaneMovement>().aiFollowMode = true;
			bomber.GetComponent<PlaneMovement>().shootMode = 3;

			//Pick which plane we follow - doesn't need to cycle because its a simple plane
			bomber.GetComponent<PlaneMovement>().followTargetsList[0] = partOfRigToFollow.transform;
			
			//Set the current target to the same point
			bomber.GetComponent<PlaneMovement>().targetCurrent = partOfRigToFollow.transform;

			//get the target position of the current position
			bomber.GetComponent<PlaneMovement>().aiTargetPositionFollow = partOfRigToFollow.transform.position;
		
		//AI plane will now follow bombers		
		bomber.GetComponent<PlaneMovement>().aiFormation = true;
		
		
		//Tell the AI to follow behind this target no matter what
		bomber.GetComponent<PlaneMovement>().followBehindTargetFormationFlyingPlayer = partOfRigToFollow;
		
		//A flying AI that just follows behind a target
		bomber.GetComponent<PlaneMovement>().aiFollowModeLoop = true;
		
		//Make bomber tougher than normal - bombers need a little more health
		bomber.GetComponent<PlaneMovement>().bomberHealthOverride = 40;
		
		//Add in back gunner AI, if needed
		if(needABackSeatGunner == true)
		{
			bomber.GetComponent<PlaneMovement>().addBackSetAITurret = true;
		}
		
		//Add into the follow list as part of the formation, does not need to be destroyed (even if they currently lack the ability to shoot)
		planeManager.AddNewFollow(bomber);
		
		return bomber;
	}
		
	//Spawns in a player, only user input planes get removed from the Plane list if they die in-game..
	//..because they don't show up in the HUD minimap, so it conserves resources
	public void SpawnPlayer()
	{
		//First, send the objective over to the text manager
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Protect the Allied Bombers");
		
		//Spawn in and tag the player plane
		player = Instantiate(planeObject, new Vector3(GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position.x, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position.y, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position.z), GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation )as GameObject;
		player.tag = "planePlayer";
		
		//Make the GameObject&Transform name "Player" so other code can reference it. //NOTE: PlayerCamera.cs has a string to look for it
		player.name = "Player";
		
		//Give the plane some behavoir, in this case, firing normal bullets
		player.GetComponent<PlaneMovement>().shootMode = 1;
	}
	
	//Called during Update when AI are all destroyed on this level
	void Update () 
	{
		if(pause == false)
		{
			//if not failed off the bat
			if(sentFailMessage == false)
			{
				//ALl planes destroyed, Mission Complete
				if(planeManager.AreThereAnyPlanesLeft(false) == false && player != null && planeManager.AreThereAnyPlanesLeft(true) == true)
				{
				//Runs the gameplaymanger MissionComplete()
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				}
				
				if(planeManager.AreThereAnyPlanesLeft(true) == false )
				{
					GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().failedBecaseOfAlly = true;
					GameObject.Find("GamePlayManager").SendMessage("SetMissionFailMessage", "Allies Destroyed");
					GameObject.Find("GamePlayManager").SendMessage("MissionFailed", false);
					sentFailMessage = true;
				}
				
				//If the plane has finished their cycle
				if(flyingEnemyFinishPath == true)
				{
					GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				}
			}
		}
	}
	
	//Part of the pasue game system
	bool pause = true;
	void isPaused(bool paused) {
		pause = paused;
	}
	
}

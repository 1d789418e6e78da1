/*
 * Sets up a night bombing mission. OnLevelWasLoaded spawns two allied planes, the player, a turret
 * aimed at the player and a flak gun, and enables the bomb GUI. It then plays the intro, sets the
 * skybox and has PlaneManager populate its plane list. While unpaused, Update sends
 * MissionComplete once PlaneManager reports at least three fewer special planes than its
 * orgAmountOfSpecialPlanes.
 */
using UnityEngine;

public class Mission12CombatOld : MonoBehaviour {

	private PlaneManager planeManager;
	
	private GameObject player;
	
	Vector3[] CPUSpawnPositions = new Vector3[4];
	Vector3[] allySpawnPositions = new Vector3[3];
	
	/// <summary>
	/// Starts true, so Update does nothing until an isPaused message clears it.
	/// </summary>
	private bool pause = true;
	
	private string missionNum = "12";
	
	private GameObject planeObject;
	
	void GetAISpawnLocations(){
		
		CPUSpawnPositions[0] = new Vector3(-4560, 400, -1500);
		CPUSpawnPositions[1] = new Vector3(-4560, 350, -1500);
		CPUSpawnPositions[2] = new Vector3(-4300, 250, -1800);
		CPUSpawnPositions[3] = new Vector3(-4400, 200, -1600);
		
		
		allySpawnPositions[0] = new Vector3(-4460, 350, -1700);
		allySpawnPositions[1] = new Vector3(4660, 400, -1700);
		allySpawnPositions[2] = new Vector3(4560, 420, -1600);
	}
	
	void OnLevelWasLoaded(){
		
		if(Application.loadedLevelName == "Book")
		{
			//no need for a script if book is loaded
			Destroy(this);
			return;
		}
		
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		planeObject = Resources.Load("3DGame/plane") as GameObject;
		
		GetAISpawnLocations();
		
		// Expects Mission12AllySpawn0 and Mission12AllySpawn1 to exist. Each one's
		// SpawnTypeOfPlane supplies the plane type.
		for(int i = 0; i < 2; i++)
			
		{
			GameObject allyPlane = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.position, 
				                           GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.rotation) as GameObject;
			
			allyPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			
			allyPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).gameObject;
			
			allyPlane.tag = "planeHelpAI"; 
			
			allyPlane.GetComponent<PlaneMovement>().AIDifficulty = 2;
			
		}
		
		SpawnPlayer();
		// Enables the first child of BombGUI and tells BombViewToggle that the player's original
		// weapon mode is 1, matching the shootMode set in SpawnPlayer.
		GameObject.Find ("BombGUI").transform.GetChild(0).gameObject.SetActive(true);
		GameObject.Find("BombViewButton").GetComponent<BombViewToggle>().orginalPlayerWepondMode = 1;
		
		// Placed at Mission12Turret0 with no rotation and aimed at player, so SpawnPlayer must
		// have run before this.
		GameObject turret = Instantiate(Resources.Load("3DGame/turret"), GameObject.Find("Mission" + missionNum + "Turret0").transform.position, Quaternion.identity) as GameObject;
		turret.transform.Find("Turret").gameObject.GetComponent<Turret>().turretTurnSpeed = 0.025f;
		turret.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
		turret.transform.Find("Turret").gameObject.GetComponent<Turret>().targetObject = player;
		
		// Placed at Mission12FlackGun0 with no rotation. Nothing else is set on it here.
		GameObject flak1 = Instantiate(Resources.Load("3DGame/FlackGun"), GameObject.Find("Mission" + missionNum + "FlackGun0").transform.position, Quaternion.identity) as GameObject;
		
		GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");


		RenderSettings.skybox = Resources.Load("Skybox/NightSkybox") as Material;

		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");

	}
	
	
	
	public void SpawnPlayer()
	{
		
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Bomb the Buildings");
		
		player = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position, 
			                           GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement>().shootMode = 1;



	}
	
	// Update is called once per frame
	void Update () {
		if(!pause)
		{
			
			// For example, if orgAmountOfSpecialPlanes is 5, this holds once 2 or fewer remain. If
			// it is 3 or less, the right-hand side is 0 or below.
			if(planeManager.HowManySpecialPlanesAreLeft() <= planeManager.orgAmountOfSpecialPlanes - 3)
			{
				if(player != null)
				{
					// Sent on every frame in which the condition holds, as long as the player
					// exists.
					GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				}
				
				
				
			}
	
		}
	
	}
	


	/// <summary>
	/// Receives the pause state by message.
	/// </summary>
	void isPaused(bool paused){
		pause = paused;
	}
}

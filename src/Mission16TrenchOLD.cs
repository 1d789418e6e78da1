/*
 * Sets up a trench attack mission. On level load it spawns the player, six soldier groups
 * registered as special targets with an enemy icon, and two turrets, then starts the intro and has
 * the plane manager collect all planes. Update sends MissionComplete when the mission is unpaused,
 * no special targets remain and the player exists.
 */
using UnityEngine;

public class Mission16TrenchOLD : MonoBehaviour {

	//Set Variable
	PlaneManager planeManager;
	GameObject player;
	
	Vector3[] balloonSpawnPositions = new Vector3[6];
	Vector3[] turretSpawnPositions = new Vector3[2];

	bool pause = true;
	string missionNum = "16";
	
	//Start
	void Start () {
	
	
	}
	
	void GetAISpawnLocations()
	{
		balloonSpawnPositions[0] = new Vector3(-300,-2.7f,-787);
		balloonSpawnPositions[1] = new Vector3(-260,-2.7f,-787);
		balloonSpawnPositions[2] = new Vector3(-200,-2.7f,-787);
		balloonSpawnPositions[3] = new Vector3(-160,-2.7f,-787);
		balloonSpawnPositions[4] = new Vector3(-100,-2.7f,-787);	
		balloonSpawnPositions[5] = new Vector3(-80,-2.7f,-787);	
		
		turretSpawnPositions[0] = new Vector3(-308,-2.7f,-787);
		turretSpawnPositions[1] = new Vector3(-100,4.7f,-787);
	}
	
	
	//After Level Load
	void OnLevelWasLoaded()
	{
		// This runs before the Book check, so the position arrays are filled even when this
		// component then destroys itself.
		GetAISpawnLocations();
		
		//If Book Then Destroy Script
		if(Application.loadedLevelName == "Book"){Destroy(this);return;}
		
		//Setup Variables
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
	
		//Spawn and Setup Player
		SpawnPlayer();

		//Cpu Spawn Ground Enemies
		for(int i = 0; i <= 5; i++)
		{
			GameObject temp;
			
			temp = Instantiate(Resources.Load("3DGame/SoldierGroup"),GameObject.Find("Mission" + missionNum + "GroundEnemy" + i).transform.position,GameObject.Find("Mission" + missionNum + "GroundEnemy" + i).transform.rotation) as GameObject;
			// Each soldier group's child "Icon" gets the enemy sprite, and the group is added to
			// the special list that Update's completion check reads.
			temp.transform.Find("Icon").gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("3DGame/Icons/EnemyIcon");
			GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(temp);
		}
	
		//Cpu Spawn Turret
		for(int i = 0; i <= 1; i++)
		{
			GameObject temp;
			
			// Turrets are created at Mission16Turret0 and Mission16Turret1 with identity rotation.
			// They are not registered with the plane manager here, so they do not count toward
			// completion.
			temp = Instantiate(Resources.Load("3DGame/turret"),GameObject.Find("Mission" + missionNum + "Turret" + i).transform.position,Quaternion.identity) as GameObject;
			temp.transform.Find("Turret").GetComponent<Turret>().keepBaseGun = true;
			
		}
		
		
		//Call Mission Create Sub
		GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");
		
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}
	
	public void SpawnPlayer()
	{
		//Send Mission Text
		GameObject.Find("MissionText").SendMessage("SentMissionText","Kill the Troops in the Trenches!");
		
		//Instantiate player
		player = Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
	}
	
	void Update()
	{
		
		// All three conditions are checked on every frame, and the message repeats as long as they
		// hold.
		if(!pause && !planeManager.AreThereAnySpeicalPlanesLeft() && player != null)
		{
			GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
		}

	}
	
	//If Mission is Paused
	void isPaused(bool paused)
	{
		// Message handler. It gates the completion check in Update.
		pause = paused;
	}



}

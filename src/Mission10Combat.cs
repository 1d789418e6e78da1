/*
 * Sets up and runs a bomber-interception mission. When a level other than "Book" loads,
 * OnLevelWasLoaded builds one bomber formation, one allied plane and the player from the same
 * plane prefab. It then plays the intro, sets the skybox and asks PlaneManager to populate its
 * plane list. SpawnBombFormation creates an invisible leader that loops through numbered waypoint
 * objects and carries a formation rig, and SpawnBomber places one bomber on each used rig slot,
 * registering each with PlaneManager as a follower. Update stays idle until isPaused(false)
 * arrives, then sends MissionComplete once PlaneManager reports no special planes left while the
 * player still exists.
 */
using UnityEngine;

public class Mission10Combat : MonoBehaviour {

	private PlaneManager planeManager;

	/// <summary>
	/// Starts true, so Update does nothing until an isPaused message clears it.
	/// </summary>
	private bool pause = true;
	
	private GameObject player;
	
	Vector3[] CPUSpawnPositions = new Vector3[4];
	Vector3[] allySpawnPositions = new Vector3[1];
	
	private string missionNum = "10";
	
	private bool spawnUBoat = false;
	private GameObject ship;
	
	private bool sentFailMessage = false;
	
	private GameObject planeObject;
	
	void GetAISpawnLocations(){
		
		CPUSpawnPositions[0] = new Vector3(-4560, 400, -1500);
		CPUSpawnPositions[1] = new Vector3(-4560, 350, -1500);
		CPUSpawnPositions[2] = new Vector3(-4300, 250, -1800);
		CPUSpawnPositions[3] = new Vector3(-4400, 200, -1600);
		
		
		allySpawnPositions[0] = new Vector3(-4460, 350, -1700);
		
	}

	/// <summary>
	/// Unity calls this after a scene load. Every spawn object looked up by name must exist in that
	/// scene, because each Find result is dereferenced directly.
	/// </summary>
	void OnLevelWasLoaded(){
		
		if(Application.loadedLevelName == "Book")
		{
			//no need for a script if book is loaded
			Destroy(this);
			return;
		}
		
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		// Every plane in this mission, the player included, is instantiated from this one prefab,
		// so it must be loaded before SpawnBombFormation and SpawnPlayer run.
		planeObject = Resources.Load("3DGame/plane") as GameObject;
		
		flyingEnemyFinishPath = false;
		
		GetAISpawnLocations();
		
		sentFailMessage = false;
		
		// Passing -1 selects the names with no group suffix, such as Mission10FormationSpawn and
		// Mission10FlyingWaypoint0.
		SpawnBombFormation(false,-1);

		// Ally spawn points are numbered from Mission10AllySpawn0. With a bound of 1, only that
		// one is used, and its SpawnTypeOfPlane component supplies the plane type.
		for(int i = 0; i < 1; i++)

		{
			GameObject allyPlane = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.position, 
				                           GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.rotation) as GameObject;
			
			allyPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			
			allyPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).gameObject;
			
			allyPlane.tag = "planeHelpAI"; 
			
			allyPlane.GetComponent<PlaneMovement>().AIDifficulty = 2;
			
		}
		
		SpawnPlayer();
		
		GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");

		RenderSettings.skybox = Resources.Load("Skybox/01-DawnStorm") as Material;


		// Sent only after the formation, ally and player planes have all been instantiated.
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");

		
	}
	
	/// <summary>
	/// Posts the objective text, then creates the player at Mission10PlayerSpawn with the name
	/// "Player", the tag "planePlayer" and shootMode 1.
	/// </summary>
	public void SpawnPlayer()
	{
		
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Destroy the Bombers");
		
		player = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement>().shootMode = 1;
		

	}
	
	
	private bool flyingEnemyFinishPath = false;
	
	
	/// <summary>
	/// Reached only by message name, since nothing in this class calls it. OnLevelWasLoaded resets
	/// the flag on each load.
	/// </summary>
	void FlyingEnemyFinishPath()
	{

		flyingEnemyFinishPath = true;


	}
	
	/// <summary>
	/// A GroupNumber below zero means no suffix, while 0 or more appends "_N". For example, group 2
	/// uses Mission10FormationSpawn_2 together with Mission10FlyingWaypoint0_2,
	/// Mission10FlyingWaypoint1_2 and so on.
	/// </summary>
	public void SpawnBombFormation(bool restartingDuringMission, int GroupNumber)
	{
		
		string groupString;
		
		if(GroupNumber >= 0)
		{
			groupString = "_" + GroupNumber;

		}
		else

		{
			groupString = "";
			
		}

		GameObject spawnObject = GameObject.Find("Mission" + missionNum + "FormationSpawn" + groupString);
		

		GameObject formationLeader = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "FormationSpawn" + groupString).transform.position, GameObject.Find("Mission" + missionNum + "FormationSpawn" + groupString).transform.rotation) as GameObject;
		
		formationLeader.GetComponent<PlaneMovement>().spawnPointObjectAI = spawnObject;
		
		PlaneMovement planeMove = formationLeader.GetComponent<PlaneMovement>();
		
		planeMove.planeTypeName = "BE2C";
		
		// The leader is tagged PlaneLeader, not planeAI, and is flagged below as an invisible
		// formation leader whose followers are the bombers.
		formationLeader.tag = "PlaneLeader";
		planeMove.AIDifficulty = 0;
		
		
		planeMove.aiFollowMode = true;
		planeMove.shootMode = 3;
		
			
		// Collects waypoints in index order until the first missing one, so a gap in the numbering
		// ends the route early. followTargetsList needs a slot for every index found.
		for(int i = 0; GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i + groupString) != null; i++)

		{
				
				planeMove.followTargetsList[i] = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i + groupString).transform;
			

		}
		// Waypoint 0 is the starting target and must exist.
		planeMove.targetCurrent = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0" + groupString).transform; 
		planeMove.aiTargetPositionFollow = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0" + groupString).transform.position;
		
		// The rig is parented to the leader, so its PlaneLeft and PlaneRight slots move with it
		// and each bomber tracks its own slot.
		GameObject formationRig = Instantiate(Resources.Load("3DGame/FormationRigVBombers"), formationLeader.transform.position,formationLeader.transform.rotation)as GameObject;
				//do 6 for full formation
		
		formationRig.transform.parent = formationLeader.transform;
		
		formationLeader.GetComponent<PlaneMovement>().speedOfPlane = 10;
		
		formationLeader.GetComponent<PlaneMovement>().isInvisableFormationLeader = true;
		formationLeader.GetComponent<PlaneMovement>().aiFollowModeLoop = true;
		
		// This first bomber follows the rig root itself, so a formation always contains at least
		// one bomber.
		formationLeader.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber (formationRig, true, spawnObject));
		
		
		// Read from the spawn point. For example, a value of 3 adds bombers at PlaneLeft1,
		// PlaneRight1 and PlaneLeft2, giving four in total with the root bomber. Any value above 6
		// still adds only six.
		int numberOfPlanes = spawnObject.GetComponent<SpawnTypeOfPlane>().howManyPlanesForFormation;
		
		
		
		if(numberOfPlanes >= 1)
		{
			formationLeader.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber ( formationRig.transform.Find ("PlaneLeft1").gameObject, true, spawnObject));
		}
		
		
		if(numberOfPlanes >= 2)
		{
			formationLeader.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber ( formationRig.transform.Find ("PlaneRight1").gameObject, true, spawnObject)); 
		}

		

		if(numberOfPlanes >= 3)
		{
			formationLeader.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber ( formationRig.transform.Find ("PlaneLeft2").gameObject, true, spawnObject));
		}

		if(numberOfPlanes >= 4)
		{
			formationLeader.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber ( formationRig.transform.Find ("PlaneRight2").gameObject, true, spawnObject));
		}

		

		if(numberOfPlanes >= 5)
		{
			formationLeader.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber ( formationRig.transform.Find ("PlaneLeft3").gameObject, true, spawnObject));
		}


		if(numberOfPlanes >= 6)
		{
			formationLeader.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber ( formationRig.transform.Find ("PlaneRight3").gameObject, true, spawnObject));
		}
	}
	
	
	
	/// <summary>
	/// Creates one bomber at a rig slot, pushed 5 units back along its own forward axis, and sets
	/// it to fly in formation on that slot. The spawn point's isEnemyFormation chooses the tag:
	/// planeAI for enemies, planeHelpAI for allies. The bomber is registered with PlaneManager and
	/// returned so the caller can add it to the leader's follower list.
	/// </summary>
	GameObject SpawnBomber(GameObject partOfRigToFollow, bool needABackSeatGunner,  GameObject spawnObject)
	{

		GameObject bomber = Instantiate(planeObject, partOfRigToFollow.transform.position, partOfRigToFollow.transform.rotation) as GameObject;
		
		bomber.transform.Translate(-Vector3.forward * 5);
		
		PlaneMovement planeMove = bomber.GetComponent<PlaneMovement>();
		if(spawnObject.GetComponent<SpawnTypeOfPlane>().isEnemyFormation)
		{
			
			bomber.tag = "planeAI";
		
		}
		else
		{
			bomber.tag = "planeHelpAI";
		}

		planeMove.spawnPointObjectAI = spawnObject;
	
		planeMove.aiFollowMode = true;
		planeMove.shootMode = 3;
		planeMove.followTargetsList[0] = partOfRigToFollow.transform;
		planeMove.targetCurrent = partOfRigToFollow.transform; 
		planeMove.aiTargetPositionFollow = partOfRigToFollow.transform.position;
		
		planeMove.aiFormation = true;
		planeMove.followBehindTargetFormationFlyingPlayer = partOfRigToFollow;
		planeMove.aiFollowModeLoop = true;
		
		if(needABackSeatGunner)
		{
			
			planeMove.addBackSetAITurret = true;
			
		}
		
		planeManager.AddNewFollow(bomber);

		
		return bomber;

	}
	
	

	
	void Update () {
		if(!pause)
		{
			
			// Completion depends only on this special-plane check. If the player has been
			// destroyed and is null, the message is not sent.
			if(!planeManager.AreThereAnySpeicalPlanesLeft())
            {

				if(player != null)
				{
					// Sent on every frame in which the condition holds, not just once.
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

/*
 * Runs a bomber-interception scene. On load it builds two bomber formations, spawns six enemy
 * fighters, three allies and the player from named markers, and sets the sky, sun and weather.
 * Each formation has a lead plane that loops along a waypoint path. A formation rig is parented to
 * the lead plane, and the bombers follow the rig's child slots. Bombers are registered with
 * PlaneManager as special and follow planes. Update watches PlaneManager's special-plane checks:
 * when three or fewer remain it activates wave 1 once, and when none remain, and the player
 * exists, it sends MissionComplete.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission34Combat : MonoBehaviour
{
	
	PlaneManager planeManager;
	GameObject player;
	GameObject commanderPlane;
	
	Vector3[] CPUSpawnPositions = new Vector3[6];
	bool pause = true;
	
	
	GameObject planeObject;
	
	string missionNum = "34";
	
	bool flyingEnemyFinishPath;
	/// <summary>
	/// This makes sure wave 1 is activated only once; it is cleared on every load so a reloaded
	/// level can trigger the wave again.
	/// </summary>
	bool turnOnNextWave;
	
	
	
	
	void GetAISpawnLocations()
	{	  	
		
		CPUSpawnPositions[0] = new Vector3(-60,400,-1500);
		CPUSpawnPositions[1] = new Vector3(60,400,-1500);
		CPUSpawnPositions[2] = new Vector3(-300, 250, -1800);
		CPUSpawnPositions[3] = new Vector3(280,400,-1500);
		CPUSpawnPositions[4] = new Vector3(-700, 150, -1600);
		CPUSpawnPositions[5] = new Vector3(0,400,-1500);
	}
	
	
	
	void OnLevelWasLoaded()
	{
				
		if(Application.loadedLevelName == "Book")
		{
			Destroy(this);
			return;
		}
		
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		
		
		planeObject = Resources.Load("3DGame/plane") as GameObject;
		
		
		turnOnNextWave = false;
		
		//spawn AI planes
		GetAISpawnLocations();
		
		//Spawn formations
		SpawnBombFormation(false, 0);
		// Group numbers 0 and 1 select the markers suffixed _0 and _1. These calls use
		// planeManager and planeObject, so they must come after those assignments.
		SpawnBombFormation(false, 1);
		
		
		for(int i = 0; i < 6; i ++)
		{
			GameObject enemyPlane = Instantiate(planeObject,GameObject.Find("Mission"+missionNum+"AISpawn"+i).transform.position ,GameObject.Find("Mission"+missionNum+"AISpawn"+i).transform.rotation) as GameObject;
			enemyPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission"+missionNum+"AISpawn"+i).GetComponent<SpawnTypeOfPlane>().planeName;
			enemyPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission"+missionNum+"AISpawn"+i).gameObject;	
			enemyPlane.tag = "planeAI"; 	
			enemyPlane.GetComponent<PlaneMovement>().AIDifficulty = 6f;
		}	
		
		
		for(int i = 0; i < 3; i++)
		{
			GameObject allyPlane = Instantiate(planeObject,GameObject.Find("Mission"+missionNum+"AllySpawn"+i).transform.position ,GameObject.Find("Mission"+missionNum+"AllySpawn"+i).transform.rotation) as GameObject;
			allyPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission"+missionNum+"AllySpawn"+i).GetComponent<SpawnTypeOfPlane>().planeName;
			allyPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission"+missionNum+"AllySpawn"+i).gameObject;
			allyPlane.tag = "planeHelpAI"; 
			allyPlane.GetComponent<PlaneMovement>().AIDifficulty = 5f;
		}
		
		//spawn player
		SpawnPlayer();
		
		
		
		GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
		
		
		GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().turnOffweatherEffects = true;
		// OverWriteSunRot and PopulateListOfPlanes are called by message name on the PlaneManager
		// object. Under SendMessage's default options, a missing receiver is logged as an error.
		planeManager.SendMessage("OverWriteSunRot", new Vector3(10,280,9));
		RenderSettings.skybox = Resources.Load("Skybox/003-Dawn Overcast") as Material;
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
		
		
	}
	
	void FlyingEnemyFinishPath()
	{
		flyingEnemyFinishPath = true;
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Builds one formation. A GroupNumber such as 1 gives the suffix _1, so the code uses
	/// Mission34FormationSpawn_1 and waypoints Mission34FlyingWaypoint0_1, 1_1 and so on. A
	/// negative number drops the suffix. The lead plane, type BE2C, follows the waypoints in a loop
	/// at speed 10 and carries the rig whose slots the bombers follow.
	/// </summary>
	public void SpawnBombFormation(bool restartingDuringMission, int GroupNumber)
	{

		string groupSuffix;
		
		if(GroupNumber >= 0)
		{
			groupSuffix = "_"+GroupNumber;
		}
		else
		{
			groupSuffix = string.Empty;
		}
			
		GameObject spawnPointObject = GameObject.Find("Mission"+missionNum+"FormationSpawn"+groupSuffix);
		GameObject leadPlane = Instantiate(planeObject, GameObject.Find("Mission"+missionNum+"FormationSpawn"+groupSuffix).transform.position, GameObject.Find("Mission"+missionNum+"FormationSpawn"+groupSuffix).transform.rotation) as GameObject;
		leadPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = spawnPointObject;
		
		
		leadPlane.GetComponent<PlaneMovement>().planeTypeName = "BE2C";
		leadPlane.tag = "PlaneLeader";
		leadPlane.GetComponent<PlaneMovement>().AIDifficulty = 0f;
		leadPlane.GetComponent<PlaneMovement>().aiFollowMode = true;
		leadPlane.GetComponent<PlaneMovement>().shootMode = 3;
		
		//add targets to lead plane
		for(int i = 0; GameObject.Find("Mission"+missionNum+"FlyingWaypoint"+i+groupSuffix) != null; i++)
		{
			leadPlane.GetComponent<PlaneMovement>().followTargetsList[i] = GameObject.Find("Mission"+missionNum+"FlyingWaypoint"+i+groupSuffix).transform;
		}
		
		//give lead plane first target
		leadPlane.GetComponent<PlaneMovement>().targetCurrent = GameObject.Find("Mission"+missionNum+"FlyingWaypoint0"+groupSuffix).transform;
		leadPlane.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find("Mission"+missionNum+"FlyingWaypoint0"+groupSuffix).transform.position;
		
		
		// The rig is created at the lead plane's pose and parented to it, so the slots the bombers
		// follow move along with the lead plane.
		GameObject FormationRig = Instantiate(Resources.Load("3DGame/FormationRigVBombers"), leadPlane.transform.position, leadPlane.transform.rotation) as GameObject;
		FormationRig.transform.parent = leadPlane.transform;
		
		leadPlane.GetComponent<PlaneMovement>().speedOfPlane = 10f;
		
		
		leadPlane.GetComponent<PlaneMovement>().isInvisableFormationLeader = true;
		leadPlane.GetComponent<PlaneMovement>().aiFollowModeLoop = true;
		// The first bomber follows the rig root itself, so every formation has at least one bomber
		// even when howManyPlanesForFormation is zero or negative.
		leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(FormationRig, true, spawnPointObject));
		int HowManyPlanes = spawnPointObject.GetComponent<SpawnTypeOfPlane>().howManyPlanesForFormation;
		
		// Each threshold adds one slot, in the fixed order Left1, Right1, Left2, Right2, Left3,
		// Right3. For example, a count of 3 adds Left1, Right1 and Left2, which gives four bombers
		// counting the root one. Counts above 6 add nothing more, and each named child must exist
		// in the rig or .gameObject throws.
		if(HowManyPlanes >= 1 )
		{
			leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(FormationRig.transform.Find("PlaneLeft1").gameObject, true, spawnPointObject));
		}
		if(HowManyPlanes >= 2 )
		{
			leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(FormationRig.transform.Find("PlaneRight1").gameObject, true, spawnPointObject));	
		}
		if(HowManyPlanes >= 3 )
		{
			leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(FormationRig.transform.Find("PlaneLeft2").gameObject, true, spawnPointObject));
		}
		if(HowManyPlanes >= 4 )
		{
			leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(FormationRig.transform.Find("PlaneRight2").gameObject, true, spawnPointObject));
		}
		if(HowManyPlanes >= 5 )
		{
			leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(FormationRig.transform.Find("PlaneLeft3").gameObject, true, spawnPointObject));
		}
		
		if(HowManyPlanes >= 6 )
		{
			leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(FormationRig.transform.Find("PlaneRight3").gameObject, true, spawnPointObject));
		}

		
	}
	
	
	

	
	/// <summary>
	/// Creates a bomber bound to one rig slot and returns it for the lead plane's follower list.
	/// Its tag comes from the marker's isEnemyFormation flag, and it follows its slot in looping
	/// formation mode. It is registered with PlaneManager both as a special plane, which Update's
	/// checks query, and as a follow plane.
	/// </summary>
	GameObject SpawnBomber(GameObject partOfRigToFollow, bool needABackSeatGunner, GameObject spawnObject)
	{
		GameObject bomber = Instantiate(planeObject, partOfRigToFollow.transform.position, partOfRigToFollow.transform.rotation) as GameObject;
		
		
		
		// Translate works in local space by default, so the bomber starts 5 units behind its slot
		// along its own forward axis.
		bomber.transform.Translate(-Vector3.forward * 5);
		if(spawnObject.GetComponent<SpawnTypeOfPlane>().isEnemyFormation == true){
			bomber.tag = "planeAI";
		}
		else
		{
			bomber.tag = "planeHelpAI";
		}
		bomber.GetComponent<PlaneMovement>().spawnPointObjectAI = spawnObject;
		bomber.GetComponent<PlaneMovement>().aiFollowMode = true;
		bomber.GetComponent<PlaneMovement>().shootMode = 3;
		
		// Slot 0 must already exist in followTargetsList, because it is written by index.
		bomber.GetComponent<PlaneMovement>().followTargetsList[0] = partOfRigToFollow.transform;
		
		bomber.GetComponent<PlaneMovement>().targetCurrent = partOfRigToFollow.transform;
		bomber.GetComponent<PlaneMovement>().aiTargetPositionFollow = partOfRigToFollow.transform.position;
		bomber.GetComponent<PlaneMovement>().aiFormation = true;
		bomber.GetComponent<PlaneMovement>().followBehindTargetFormationFlyingPlayer = partOfRigToFollow;
		bomber.GetComponent<PlaneMovement>().aiFollowModeLoop = true;
		
		
		
		planeManager.AddNewSpecial(bomber);
		
		
		if(needABackSeatGunner == true)
		{
			bomber.GetComponent<PlaneMovement>().addBackSetAITurret = true;
		}
		
		
		
		planeManager.AddNewFollow(bomber);
		
		return bomber;
	}
	
	
	
	public void SpawnPlayer()
	{
		GameObject.Find("MissionText").SendMessage("SentMissionText","Destroy the Bombers");
		player = Instantiate(planeObject,GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.position , GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement>().shootMode = 1;
		
	}
	
	
	void Update()
	{
		
		if(pause == false)
		{
			// In this class the special planes come only from SpawnBomber, so this check concerns
			// the formation bombers.
			if(!planeManager.AreThereAnySpeicalPlanesLeft())
			{
				if(player != null)
				{
					GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				}
			}
			
			
			// This runs once: after turnOnNextWave becomes true it stays true until the next load.
			if(planeManager.HowManySpecialPlanesAreLeft() <= 3 && turnOnNextWave == false)
			{
				planeManager.ActivateWave(1);
				turnOnNextWave = true;
			}

			
		}
		
		
		
	}
	
	/// <summary>
	/// This is private, so it is reached through Unity message dispatch or from inside this class.
	/// </summary>
	void isPaused(bool paused)
	{
		this.pause = paused;
	}
	

}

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
		SpawnBombFormation(false, 1);
		
		
		for(int i = 0; i < 6; i ++)
		{
			GameObject PlanePart = Instantiate(planeObject,GameObject.Find("Mission"+missionNum+"AISpawn"+i).transform.position ,GameObject.Find("Mission"+missionNum+"AISpawn"+i).transform.rotation) as GameObject;
			PlanePart.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission"+missionNum+"AISpawn"+i).GetComponent<SpawnTypeOfPlane>().planeName;
			PlanePart.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission"+missionNum+"AISpawn"+i).gameObject;	
			PlanePart.tag = "planeAI"; 	
			PlanePart.GetComponent<PlaneMovement>().AIDifficulty = 6f;
		}	
		
		
		for(int i = 0; i < 3; i++)
		{
			GameObject PlanePart = Instantiate(planeObject,GameObject.Find("Mission"+missionNum+"AllySpawn"+i).transform.position ,GameObject.Find("Mission"+missionNum+"AllySpawn"+i).transform.rotation) as GameObject;
			PlanePart.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission"+missionNum+"AllySpawn"+i).GetComponent<SpawnTypeOfPlane>().planeName;
			PlanePart.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission"+missionNum+"AllySpawn"+i).gameObject;
			PlanePart.tag = "planeHelpAI"; 
			PlanePart.GetComponent<PlaneMovement>().AIDifficulty = 5f;
		}
		
		//spawn player
		SpawnPlayer();
		
		
		
		GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
		
		
		GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().turnOffweatherEffects = true;
		planeManager.SendMessage("OverWriteSunRot", new Vector3(10,280,9));
		RenderSettings.skybox = Resources.Load("Skybox/003-Dawn Overcast") as Material;
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
		
		
	}
	
	void FlyingEnemyFinishPath()
	{
		flyingEnemyFinishPath = true;
	}
	
	
	
	
	
	
	
	public void SpawnBombFormation(bool restartingDuringMission, int GroupNumber)
	{

		string GroupSpist;
		
		if(GroupNumber >= 0)
		{
			GroupSpist = "_"+GroupNumber;
		}
		else
		{
			GroupSpist = string.Empty;
		}
			
		GameObject spawnPointObject = GameObject.Find("Mission"+missionNum+"FormationSpawn"+GroupSpist);
		GameObject leadPlane = Instantiate(planeObject, GameObject.Find("Mission"+missionNum+"FormationSpawn"+GroupSpist).transform.position, GameObject.Find("Mission"+missionNum+"FormationSpawn"+GroupSpist).transform.rotation) as GameObject;
		leadPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = spawnPointObject;
		
		
		leadPlane.GetComponent<PlaneMovement>().planeTypeName = "BE2C";
		leadPlane.tag = "PlaneLeader";
		leadPlane.GetComponent<PlaneMovement>().AIDifficulty = 0f;
		leadPlane.GetComponent<PlaneMovement>().aiFollowMode = true;
		leadPlane.GetComponent<PlaneMovement>().shootMode = 3;
		
		//add targets to lead plane
		for(int i = 0; GameObject.Find("Mission"+missionNum+"FlyingWaypoint"+i+GroupSpist) != null; i++)
		{
			leadPlane.GetComponent<PlaneMovement>().followTargetsList[i] = GameObject.Find("Mission"+missionNum+"FlyingWaypoint"+i+GroupSpist).transform;
		}
		
		//give lead plane first target
		leadPlane.GetComponent<PlaneMovement>().targetCurrent = GameObject.Find("Mission"+missionNum+"FlyingWaypoint0"+GroupSpist).transform;
		leadPlane.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find("Mission"+missionNum+"FlyingWaypoint0"+GroupSpist).transform.position;
		
		
		GameObject FormationRig = Instantiate(Resources.Load("3DGame/FormationRigVBombers"), leadPlane.transform.position, leadPlane.transform.rotation) as GameObject;
		FormationRig.transform.parent = leadPlane.transform;
		
		leadPlane.GetComponent<PlaneMovement>().speedOfPlane = 10f;
		
		
		leadPlane.GetComponent<PlaneMovement>().isInvisableFormationLeader = true;
		leadPlane.GetComponent<PlaneMovement>().aiFollowModeLoop = true;
		leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(FormationRig, true, spawnPointObject));
		int HowManyPlanes = spawnPointObject.GetComponent<SpawnTypeOfPlane>().howManyPlanesForFormation;
		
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
	
	
	

	
	GameObject SpawnBomber(GameObject partOfRigToFollow, bool needABackSeatGunner, GameObject spawnObject)
	{
		GameObject planePart = Instantiate(planeObject, partOfRigToFollow.transform.position, partOfRigToFollow.transform.rotation) as GameObject;
		
		
		
		planePart.transform.Translate(-Vector3.forward * 5);
		if(spawnObject.GetComponent<SpawnTypeOfPlane>().isEnemyFormation == true){
			planePart.tag = "planeAI";
		}
		else
		{
			planePart.tag = "planeHelpAI";
		}
		planePart.GetComponent<PlaneMovement>().spawnPointObjectAI = spawnObject;
		planePart.GetComponent<PlaneMovement>().aiFollowMode = true;
		planePart.GetComponent<PlaneMovement>().shootMode = 3;
		
		planePart.GetComponent<PlaneMovement>().followTargetsList[0] = partOfRigToFollow.transform;
		
		planePart.GetComponent<PlaneMovement>().targetCurrent = partOfRigToFollow.transform;
		planePart.GetComponent<PlaneMovement>().aiTargetPositionFollow = partOfRigToFollow.transform.position;
		planePart.GetComponent<PlaneMovement>().aiFormation = true;
		planePart.GetComponent<PlaneMovement>().followBehindTargetFormationFlyingPlayer = partOfRigToFollow;
		planePart.GetComponent<PlaneMovement>().aiFollowModeLoop = true;
		
		
		
		planeManager.AddNewSpecial(planePart);
		
		
		if(needABackSeatGunner == true)
		{
			planePart.GetComponent<PlaneMovement>().addBackSetAITurret = true;
		}
		
		
		
		planeManager.AddNewFollow(planePart);
		
		return planePart;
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
			if(!planeManager.AreThereAnySpeicalPlanesLeft())
			{
				if(player != null)
				{
					GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				}
			}
			
			
			if(planeManager.HowManySpecialPlanesAreLeft() <= 3 && turnOnNextWave == false)
			{
				planeManager.ActivateWave(1);
				turnOnNextWave = true;
			}

			
		}
		
		
		
	}
	
	void isPaused(bool paused)
	{
		this.pause = paused;
	}
	

}

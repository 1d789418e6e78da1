/*
 * Runs a mission whose goal is to shoot down a bomber formation. On level load outside the "Book"
 * scene, it loads the plane prefab and spawns the player and two allied AI planes.
 * SpawnBombFormation then builds the formation: a leader flagged as invisible follows a looped
 * chain of numbered waypoints and carries a rig prefab as a child. SpawnBomber places bombers at
 * the rig's named slots, points them at those slots and registers each with PlaneManager as both a
 * special and a follow plane. Once unpaused, Update sends MissionComplete when the special-plane
 * check reports none left while the player exists.
 */
using UnityEngine;

public class Mission18Aerodrome : MonoBehaviour
{

	PlaneManager planeManager;

	Vector3 [] balloonSpawnPositions = new Vector3 [6] ;
	
	GameObject player;

	GameObject parkedPlane; 

	GameObject planeObject;
	
	/// <summary>
	/// Nothing is checked in Update until isPaused(false) clears this.
	/// </summary>
	bool pause  = true;

	bool flyingEnemyFinishPath;

	string missionNum = "18";
	
	void GetAISpawnLocations(){
		
		balloonSpawnPositions [0] = new Vector3 (-200, 600, -1500);
		balloonSpawnPositions [1] = new Vector3 (-75, 300, -1800);
		balloonSpawnPositions [2] = new Vector3 (-300, 250, -2100);
		balloonSpawnPositions [3] = new Vector3 (500, 500, -1200);
		balloonSpawnPositions [4] = new Vector3 (-700, 250, -1600);
		balloonSpawnPositions [5] = new Vector3 (0, 400, -1400);
		
	}
	
	
	
	void OnLevelWasLoaded() {	

		GetAISpawnLocations ();

		if (Application.loadedLevelName == "Book") {
			Destroy (this);
		} else {
	
			planeManager = GameObject.Find ("PlaneManager").GetComponent<PlaneManager> ();
			
			planeObject = Resources.Load ("3DGame/plane")as GameObject;
		
			// SpawnPlayer instantiates planeObject, so the prefab must be loaded on the line above
			// first.
			SpawnPlayer ();


			for (int i = 0; i < 2; i++) {
				GameObject plane = Instantiate (planeObject, GameObject.Find ("Mission" + missionNum + "AllySpawn" +i).transform.position, GameObject.Find ("Mission" + missionNum + "AllySpawn" + i).transform.rotation) as GameObject;
				plane.GetComponent<PlaneMovement> ().planeTypeName = GameObject.Find ("Mission" + missionNum + "AllySpawn" +i).GetComponent<SpawnTypeOfPlane>().planeName;
				plane.GetComponent<PlaneMovement> ().spawnPointObjectAI = GameObject.Find ("Mission" + missionNum + "AllySpawn" + i).gameObject;
				plane.tag = "planeHelpAI";
				plane.GetComponent<PlaneMovement> ().AIDifficulty = 2;
			}





			// GroupNumber -1 selects the unsuffixed spawn and waypoint objects.
			SpawnBombFormation (false, -1);



			GameObject.Find ("Mission" + missionNum + "_Intro").SendMessage ("Play");
		
			RenderSettings.skybox = Resources.Load ("Skybox/003-Dawn Overcast") as Material;

			GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes"); 

		}




	}
	
	void FlyingEnemyFinishPath(){
		flyingEnemyFinishPath = true;
	}

	public void SpawnBombFormation(bool restartingDuringMission, int GroupNumber){

		string loaction;
		// A non-negative group adds a suffix: GroupNumber 2 gives "Mission18FormationSpawn_2" and
		// first waypoint "Mission18FlyingWaypoint0_2", while -1 gives the plain names.
		if (GroupNumber >= 0) {
			loaction = "_" + GroupNumber;				
		} else {
			loaction = "";		
		}

		GameObject formationSpawn = GameObject.Find ("Mission" + missionNum + "FormationSpawn" + loaction);


		GameObject FormationLeader = Instantiate (planeObject, GameObject.Find ("Mission" + missionNum + "FormationSpawn" + loaction).transform.position, GameObject.Find ("Mission" + missionNum + "FormationSpawn" + loaction).transform.rotation) as GameObject;

		FormationLeader.GetComponent<PlaneMovement > ().spawnPointObjectAI = formationSpawn;


		FormationLeader.GetComponent<PlaneMovement>().planeTypeName = "BE2C";
		
		FormationLeader.tag = "PlaneLeader";
		FormationLeader.GetComponent<PlaneMovement> ().AIDifficulty = 0;
		FormationLeader.GetComponent<PlaneMovement> ().aiFollowMode = true;
		FormationLeader.GetComponent<PlaneMovement> ().shootMode = 3;

		

		// Copies waypoints 0, 1, 2 and so on into followTargetsList by index until the first
		// missing name, so the waypoints must be numbered without gaps and the list must already
		// be large enough to hold them.
		for (int i = 0;GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i + loaction) != null ; i++) {
			FormationLeader.GetComponent<PlaneMovement> ().followTargetsList [i] = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i + loaction).transform;
		}
		
		FormationLeader.GetComponent<PlaneMovement> ().targetCurrent = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0" + loaction).transform;
		FormationLeader.GetComponent<PlaneMovement> ().aiTargetPositionFollow = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0" + loaction).transform.position;



		// The rig is parented to the leader so its named slots move with it; the bombers follow
		// those slots rather than the waypoints.
		GameObject rig = Instantiate (Resources.Load ("3DGame/FormationRigVBombers"),FormationLeader.transform.position, FormationLeader.transform.rotation) as GameObject;
		rig.transform.parent = FormationLeader.transform;


		FormationLeader.GetComponent<PlaneMovement> ().speedOfPlane = 10;

		FormationLeader.GetComponent<PlaneMovement> ().isInvisableFormationLeader = true;

		FormationLeader.GetComponent<PlaneMovement> ().aiFollowModeLoop = true;

		// One bomber always sits at the rig root. Each further slot is added only when
		// howManyPlanesForFormation reaches its threshold, in the order Left1, Right1, Left2,
		// Right2, Left3, Right3. Example: 3 gives the root bomber plus Left1, Right1 and Left2,
		// four in all; 0 or less gives only the root one, and anything above 6 gives seven.
		FormationLeader.GetComponent<PlaneMovement> ().invisableFollowerPlanes.Add ( SpawnBomber( rig, true, formationSpawn));

		int numOfPlanes = formationSpawn.GetComponent<SpawnTypeOfPlane> ().howManyPlanesForFormation;

		if (numOfPlanes >= 1) {
			FormationLeader.GetComponent<PlaneMovement> ().invisableFollowerPlanes.Add ( SpawnBomber( rig.transform.Find("PlaneLeft1").gameObject, true, formationSpawn));
		}

		if (numOfPlanes >= 2) {
			FormationLeader.GetComponent<PlaneMovement> ().invisableFollowerPlanes.Add ( SpawnBomber( rig.transform.Find("PlaneRight1").gameObject, true, formationSpawn));
		}
		if (numOfPlanes >= 3) {
			FormationLeader.GetComponent<PlaneMovement> ().invisableFollowerPlanes.Add ( SpawnBomber( rig.transform.Find("PlaneLeft2").gameObject, true, formationSpawn));
		}
		
		if (numOfPlanes >= 4) {
			FormationLeader.GetComponent<PlaneMovement> ().invisableFollowerPlanes.Add ( SpawnBomber( rig.transform.Find("PlaneRight2").gameObject, true, formationSpawn));
		}

		if (numOfPlanes >= 5) {
			FormationLeader.GetComponent<PlaneMovement> ().invisableFollowerPlanes.Add ( SpawnBomber( rig.transform.Find("PlaneLeft3").gameObject, true, formationSpawn));
		}
		if (numOfPlanes >= 6) {
			FormationLeader.GetComponent<PlaneMovement> ().invisableFollowerPlanes.Add ( SpawnBomber( rig.transform.Find("PlaneRight3").gameObject, true, formationSpawn));
		}
	}

	/// <summary>
	/// Creates one bomber that tracks a rig slot, registers it with PlaneManager as both special
	/// and follow plane, and returns it for the leader's invisableFollowerPlanes list.
	/// </summary>
	GameObject SpawnBomber(GameObject partOfRigToFollow, bool needABackSeatGunner, GameObject spawnObject){

		GameObject plane = Instantiate (planeObject, partOfRigToFollow.transform.position, partOfRigToFollow.transform.rotation) as GameObject;
		

		// Translate works in the plane's local space by default, so this starts the bomber 5 units
		// behind its slot.
		plane.transform.Translate (-Vector3.forward * 5);

		// The spawn object's isEnemyFormation decides the side: planeAI for enemies, planeHelpAI
		// for allies.
		if (spawnObject.GetComponent<SpawnTypeOfPlane> ().isEnemyFormation) {
			plane.tag = "planeAI";
		} else {
			plane.tag = "planeHelpAI";
		}
		
		plane.GetComponent<PlaneMovement> ().spawnPointObjectAI = spawnObject;

		plane.GetComponent<PlaneMovement> ().aiFollowMode = true;
		plane.GetComponent<PlaneMovement> ().shootMode = 3;
		// The follow list, the current target and the target position all point at the rig slot,
		// with looping enabled.
		plane.GetComponent<PlaneMovement> ().followTargetsList[0] = partOfRigToFollow.transform;
		
		
		plane.GetComponent<PlaneMovement> ().targetCurrent = partOfRigToFollow.transform;
		plane.GetComponent<PlaneMovement> ().aiTargetPositionFollow = partOfRigToFollow.transform.position;

		plane.GetComponent<PlaneMovement> ().aiFormation = true;
		plane.GetComponent<PlaneMovement> ().followBehindTargetFormationFlyingPlayer = partOfRigToFollow;

		plane.GetComponent<PlaneMovement> ().aiFollowModeLoop = true;

		// Registering the bomber as special ties it to the completion check in Update.
		planeManager.AddNewSpecial (plane);

		if (needABackSeatGunner) {
			plane.GetComponent<PlaneMovement> ().addBackSetAITurret = true;
		}
		
		planeManager.AddNewFollow (plane);

		return plane;

	}

	

	public void SpawnPlayer(){

		GameObject.Find ("MissionText").SendMessage ("SentMissionText","Destroy the Bombers");
		player = Instantiate ( planeObject, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";



	}


	// Update is called once per frame
	void Update ()
	{
		if (!pause) {
			// Completion waits for the special-plane check to report none while the player object
			// still exists.
			if (!planeManager.AreThereAnySpeicalPlanesLeft () && (player != null))
				GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
		}
	}
	
	void isPaused(bool paused){
		pause = paused;
	}
	
}

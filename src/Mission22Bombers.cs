/*
 * Runs a night interception in which two allied planes and a formation of seven bombers are
 * spawned, the scene lighting is darkened, and the bombers must be destroyed before they finish
 * their path. SpawnBombFormation builds a leader marked as the invisible formation leader. The
 * leader loops through numbered waypoints and carries a formation rig, and each bomber follows one
 * of the rig's child slots. SpawnBomber creates each bomber and registers it with the PlaneManager
 * through AddNewFollow. Update completes the mission when no special planes remain and fails it
 * once when flyingEnemyFinishPath is set. SpawnEnemyPath can then rebuild the formation and clear
 * both flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mission22Bombers : MonoBehaviour {
	PlaneManager planeManager;
	GameObject player;
	GameObject formationDecectionBox;
	bool sentFailMessage = false;
	bool flyingEnemyFinishPath = false;

	GameObject planeObject;

	bool pause = true;


	string missionNum = "22";


	Vector3[] CPUSpawnPositions = new Vector3[6];

	// Use this for initialization
	void GetAISpawnLocations()
	{
		// Fills only indices 0 to 3, so entries 4 and 5 keep Vector3.zero.
		CPUSpawnPositions[0] = new Vector3(-360,400,-1500);
		CPUSpawnPositions[1] = new Vector3(-360,350,-1500);
		CPUSpawnPositions[2] = new Vector3(-300,250,-1800);
		CPUSpawnPositions[3] = new Vector3(-300,200,-1600);
	}

	void OnLevelWasLoaded() {
		if (Application.loadedLevelName == "Book") {
			Destroy (this);
		} else {

		GetAISpawnLocations();
		
		planeManager = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>();

		planeObject = Resources.Load ("3DGame/plane") as GameObject;



		// Both flags are cleared on each load so that a fail state from an earlier attempt does
		// not carry over and block Update.
		sentFailMessage = false;
		flyingEnemyFinishPath = false;

		for (int i = 0; i < 2; i++) {
			// The allies come from Mission22AllySpawn0 and Mission22AllySpawn1. They are tagged
			// planeHelpAI rather than planeAI and fly at difficulty 2.
			GameObject planeSpawned = Instantiate (planeObject, GameObject.Find ("Mission"+missionNum+"AllySpawn" + i ).transform.position, GameObject.Find ("Mission"+missionNum+"AllySpawn" + i ).transform.rotation) as GameObject;
			planeSpawned.GetComponent<PlaneMovement> ().planeTypeName = GameObject.Find ("Mission"+missionNum+"AllySpawn" + i ).GetComponent<SpawnTypeOfPlane> ().planeName;
			planeSpawned.GetComponent<PlaneMovement> ().spawnPointObjectAI = GameObject.Find ("Mission"+missionNum+"AllySpawn" +i).gameObject;
			planeSpawned.tag = "planeHelpAI";

			planeSpawned.GetComponent<PlaneMovement> ().AIDifficulty = 2;

		}
		
		// Passing -1 selects the unsuffixed marker names, so the first formation uses
		// Mission22FormationSpawn and Mission22FlyingWaypoint0, 1 and onward.
		SpawnBombFormation (false, -1);

		
		// Runs after the formation exists, so that its bombers have already been passed to
		// AddNewFollow when SpawnPlayer asks PlaneManager for a follow object after a checkpoint.
		SpawnPlayer ();


		RenderSettings.skybox = (Material)Resources.Load ("Skybox/NightSkybox");
        RenderSettings.ambientSkyColor = new Color(0.34f, 0.45f, 0.57f);
        RenderSettings.fogColor = new Color(0.05f, 0.05f, 0.07f, 1);
        RenderSettings.fogStartDistance = 2000;
        RenderSettings.fogEndDistance = 6500;
        // The objects named Sun and Directional light must exist in the scene, or these lookups
        // return null and the component access throws.
        GameObject SunL = GameObject.Find("Sun");
        SunL.GetComponent<Light>().intensity = 1.5f;
        SunL.GetComponent<Light>().color = new Color(0.67f, 0.73f, 0.77f, 1.0f);
        SunL.transform.eulerAngles = new Vector3(23.4f, -266.9f, -106.8f);
        SunL.GetComponent<Light>().flare = null;
		// Uses SendMessage, so the main camera needs a component with a setIntensity method to
		// receive 0.5.
		Camera.main.gameObject.SendMessage ("setIntensity", 0.5f);


        GameObject DirectionL = GameObject.Find("Directional light");
        DirectionL.transform.position = new Vector3(-44, -90, 43);
        DirectionL.GetComponent<Light>().color = new Color(0.34f, 0.6f, 0.82f, 1.0f);
        DirectionL.GetComponent<Light>().intensity = 0.5f;

		GameObject.Find ("Mission"+missionNum+"_Intro").SendMessage ("Play");
			RenderSettings.skybox = (Material)Resources.Load ("Skybox/NightSkybox");
		 
			GameObject.Find ("PlaneManager").SendMessage ("PopulateListOfPlanes");

		}

	}
	/// <summary>
	/// Private, but reachable by name through Unity's message system. Setting the flag makes the
	/// next unpaused Update report the mission as failed.
	/// </summary>
	void FlyingEnemyFinishPath()
	{
		flyingEnemyFinishPath = true;
	}
	

	public void SpawnBombFormation(bool restartingDuringMission, int GroupNumber)
	{
		string numberExtra;
		// A GroupNumber of 2 gives the suffix "_2", so the markers become
		// Mission22FormationSpawn_2 and Mission22FlyingWaypoint0_2. Any negative number gives no
		// suffix.
		if (GroupNumber >= 0) {
			numberExtra = "_"+GroupNumber;
		} 
		else {
			numberExtra = string.Empty;
		}

		GameObject SpawnObject = GameObject.Find ("Mission"+missionNum+"FormationSpawn"+numberExtra );
		
		GameObject bombFormationLeader = Instantiate (planeObject, GameObject.Find ("Mission"+missionNum+"FormationSpawn"+numberExtra).transform.position, GameObject.Find ("Mission"+missionNum+"FormationSpawn"+numberExtra).transform.rotation) as GameObject;
		bombFormationLeader.GetComponent<PlaneMovement>().spawnPointObjectAI = SpawnObject;
		// The leader is type BE2C at difficulty 0 with follow mode and shootMode 3. Together with
		// the flags set below, it only steers the rig that the bombers trail.
		bombFormationLeader.GetComponent<PlaneMovement> ().planeTypeName = "BE2C";
		bombFormationLeader.tag = "PlaneLeader";
		bombFormationLeader.GetComponent<PlaneMovement>().AIDifficulty = 0;
		bombFormationLeader.GetComponent<PlaneMovement>().aiFollowMode = true;
		bombFormationLeader.GetComponent<PlaneMovement>().shootMode = 3;
		

		// Collects waypoints 0, 1, 2 and so on, and stops at the first missing number, so a gap in
		// the numbering ends the path early. Each waypoint is written directly at its index, so
		// followTargetsList must already have a slot for every waypoint found.
		for (int i = 0; GameObject.Find ("Mission"+missionNum+"FlyingWaypoint"+i+numberExtra) != null; i++) 
		{
			bombFormationLeader.GetComponent<PlaneMovement>().followTargetsList[i] = GameObject.Find ("Mission"+missionNum+"FlyingWaypoint"+i+numberExtra).transform;
		}	
		
		// Waypoint 0 with the same suffix must exist, or this lookup returns null and throws.
		bombFormationLeader.GetComponent<PlaneMovement>().targetCurrent =	GameObject.Find ("Mission"+missionNum+"FlyingWaypoint0"+numberExtra).transform;
		bombFormationLeader.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find ("Mission"+missionNum+"FlyingWaypoint0"+numberExtra).transform.position;
		
		GameObject formationRig = Instantiate(Resources.Load("3DGame/FormationRigVBombers"), bombFormationLeader.transform.position, bombFormationLeader.transform.rotation) as GameObject;
		
		// Parenting the rig to the leader makes its named slots move and turn with the leader,
		// which gives each bomber a moving point to follow.
		formationRig.transform.parent = bombFormationLeader.transform;

		bombFormationLeader.GetComponent<PlaneMovement> ().speedOfPlane = 10;
		bombFormationLeader.GetComponent<PlaneMovement> ().isInvisableFormationLeader = true;
		bombFormationLeader.GetComponent<PlaneMovement> ().aiFollowModeLoop = true;

		// Seven bombers are spawned: one on the rig root, then pairs on the Left/Right 1, 2 and 3
		// slots. Only the second pair has no back-seat gunner. Each bomber goes into the leader's
		// invisableFollowerPlanes list and is registered through AddNewFollow inside SpawnBomber.
		bombFormationLeader.GetComponent<PlaneMovement> ().invisableFollowerPlanes.Add (SpawnBomber(formationRig,true,SpawnObject));
		bombFormationLeader.GetComponent<PlaneMovement> ().invisableFollowerPlanes.Add (SpawnBomber(formationRig.transform.Find("PlaneLeft1").gameObject,true,SpawnObject));
		bombFormationLeader.GetComponent<PlaneMovement> ().invisableFollowerPlanes.Add(SpawnBomber(formationRig.transform.Find("PlaneRight1").gameObject,true,SpawnObject));

		
		bombFormationLeader.GetComponent<PlaneMovement> ().invisableFollowerPlanes.Add (SpawnBomber(formationRig.transform.Find("PlaneLeft2").gameObject,false,SpawnObject));
		bombFormationLeader.GetComponent<PlaneMovement> ().invisableFollowerPlanes.Add(SpawnBomber(formationRig.transform.Find("PlaneRight2").gameObject,false,SpawnObject));
		
		bombFormationLeader.GetComponent<PlaneMovement> ().invisableFollowerPlanes.Add (SpawnBomber(formationRig.transform.Find("PlaneLeft3").gameObject,true,SpawnObject));
		bombFormationLeader.GetComponent<PlaneMovement> ().invisableFollowerPlanes.Add (SpawnBomber(formationRig.transform.Find("PlaneRight3").gameObject,true,SpawnObject));



	}

	//Spawns the enemy bombers again on a continue after they escaped
	public void SpawnEnemyPath(bool restartingDuringMission)
	{
		// Records the size of FollowPlanes before spawning. The range taken afterwards assumes
		// that the bombers registered through AddNewFollow are appended after that point. For
		// example, with 9 entries before and 7 new bombers, GetRange(9, 7) picks indices 9 to 15.
		int firstBomber = planeManager.FollowPlanes.Count;
		SpawnBombFormation(restartingDuringMission, -1);
		List<GameObject> bombers = planeManager.FollowPlanes.GetRange(firstBomber, planeManager.FollowPlanes.Count - firstBomber);
		planeManager.EnemyPlanes.AddRange(bombers);
		planeManager.SpecialPlanes.AddRange(bombers);
		// Clearing both flags re-arms Update, so an escape by the new formation can fail the
		// mission again.
		sentFailMessage = flyingEnemyFinishPath = false;
	}

	GameObject SpawnBomber(GameObject partOfRigToFollow, bool needABackSeatGunner, GameObject spawnObject)
	{
	
		// The bomber starts at the slot's pose. Translate then moves it 5 units back along its own
		// forward axis, which places it behind the point it follows.
		GameObject newBombPlane = Instantiate(planeObject, partOfRigToFollow.transform.position, partOfRigToFollow.transform.rotation) as GameObject;
		
		
		newBombPlane.transform.Translate(-Vector3.forward * 5);
		
		newBombPlane.tag = "planeAI";
		newBombPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = spawnObject;
		newBombPlane.GetComponent<PlaneMovement>().aiFollowMode = true;
		
		newBombPlane.GetComponent<PlaneMovement>().shootMode = 3;

		
		// Only the first follow target is set, so the bomber tracks its single rig slot in a loop
		// instead of walking the waypoint path.
		newBombPlane.GetComponent<PlaneMovement>().followTargetsList[0] = partOfRigToFollow.transform;
		
		newBombPlane.GetComponent<PlaneMovement>().targetCurrent =	partOfRigToFollow.transform;
		newBombPlane.GetComponent<PlaneMovement>().aiTargetPositionFollow = partOfRigToFollow.transform.position;
		
		newBombPlane.GetComponent<PlaneMovement> ().aiFormation = true;
		
		newBombPlane.GetComponent<PlaneMovement> ().followBehindTargetFormationFlyingPlayer = partOfRigToFollow;
		newBombPlane.GetComponent<PlaneMovement> ().aiFollowModeLoop = true;

		// When false, addBackSetAITurret is left as it is on the spawned prefab.
		if (needABackSeatGunner == true) 
		{
			newBombPlane.GetComponent<PlaneMovement> ().addBackSetAITurret = true;
		}
        planeManager.AddNewFollow(newBombPlane);
		
        return newBombPlane;
	}

	
	public void SpawnPlayer()
	{
		GameObject.Find ("MissionText").SendMessage ("SentMissionText", "Destroy the Bombers");
		player = Instantiate (planeObject, GameObject.Find ("Mission"+missionNum+"PlayerSpawn").transform.position, GameObject.Find ("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		// The default start is 20 units behind the Mission22PlayerSpawn marker along the player's
		// forward axis.
		player.transform.Translate (-Vector3.forward * 20);

		// Past a checkpoint, the player takes the rotation of the object that
		// MoveCloseToFollowObject returns, is placed 10 units above it, and then moves 20 units
		// back. The rotation is set first so that this backward offset follows the object's
		// heading.
		if(GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ().onPathCheckPointNum > 0)
		{
			player.transform.rotation = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.rotation;
			player.transform.position = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.position + new Vector3(0,10,0);
			player.transform.position += player.transform.forward * -20;
		}

		player.tag = "planePlayer";
		player.name = "Player";
	}

	void Update () {
		// In the editor only, pressing Y forces the escape, which triggers the fail branch below.
		if (Application.isEditor && Input.GetKeyDown (KeyCode.Y)) 
		{
			flyingEnemyFinishPath = true;
		}

		//Stops it from causing an error near the end of the level
		if (pause == false && sentFailMessage == false) {
			// sentFailMessage gates both checks, so after an escape neither the completion message
			// nor the fail message is sent again until SpawnEnemyPath clears it.
			if (planeManager.AreThereAnySpeicalPlanesLeft () == false && player != null) {
				GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
			} 
			if (flyingEnemyFinishPath == true) 
			{
				// The failedBecaseEnemyGotAway flag is set on GamePlayManager before the fail text
				// and MissionFailed(false) are sent.
				GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ().failedBecaseEnemyGotAway = true;
				GameObject.Find ("GamePlayManager").SendMessage ("SetMissionFailMessage", "Enemy Bomber Escaped");
				GameObject.Find ("GamePlayManager").SendMessage ("MissionFailed", false);
				sentFailMessage = true;
			}
		}
	}

	/// <summary>
	/// pause starts true, so nothing completes or fails until a false value arrives here by
	/// message.
	/// </summary>
	private void isPaused(bool paused) {
		pause = paused;	
	}
}

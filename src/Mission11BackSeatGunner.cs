/*
 * Runs a rear-gunner mission in which the player's plane flies itself along a looping waypoint
 * route while the back-seat camera, crosshair and shoot buttons are enabled. OnLevelWasLoaded
 * spawns the player first, so the six enemies created next can take it as their
 * backSeatGunnerTarget. It then adds the back-seat canvas and records PlaneManager's special-plane
 * count. While unpaused, Update sends MissionComplete when PlaneManager reports no planes left. It
 * also calls SpawnEnemyBehindBackSeatGunner to activate further waves whenever fewer than three
 * special planes remain.
 */
using UnityEngine;

public class Mission11BackSeatGunner : MonoBehaviour {

	private PlaneManager planeManager;
	
	private GameObject player;
	Vector3[] CPUSpawnPositions = new Vector3[4];
	
	private string missionNum = "11";
	
	/// <summary>
	/// Starts true, so Update does nothing until an isPaused message clears it. The editor shortcut
	/// below is the exception.
	/// </summary>
	private bool pause = true;
	
	private GameObject planeObject;
	
	/// <summary>
	/// Set from PlaneManager.SpecialPlanes.Count at the end of OnLevelWasLoaded.
	/// </summary>
	public int currentAmountOfAIPlanes = 0;

	/// <summary>
	/// Counts the waves activated so far. It is reset to 0 on load and raised only by
	/// SpawnEnemyBehindBackSeatGunner.
	/// </summary>
	public int waveCount = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	void GetAISpawnLocations(){
		
		CPUSpawnPositions[0] = new Vector3(-200, 400, -1520);
		CPUSpawnPositions[1] = new Vector3(-250, 450, -1550);
		CPUSpawnPositions[2] = new Vector3(-300, 350, -1600);
		CPUSpawnPositions[3] = new Vector3(-350, 400, -1500);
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
		

		// Must run before the enemy loop, which reads player for backSeatGunnerTarget.
		SpawnPlayer();
		
		Instantiate(Resources.Load("3DGame/BackSeatCanvas") , new Vector3(0,0,0), Quaternion.identity);
		
		// Expects objects Mission11AISpawn0 through Mission11AISpawn5 to exist in the scene.
		for(int i = 0; i < 6; i++)
			
		{
			GameObject enemyPlane = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position, 
				                           GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation) as GameObject;

			enemyPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			
			enemyPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AISpawn" + i).gameObject;
			
			enemyPlane.tag = "planeAI"; 
			
			enemyPlane.GetComponent<PlaneMovement>().AIDifficulty = 5;
			
			enemyPlane.GetComponent<PlaneMovement>().followBehindTargetFormationFlyingBackSeatBoost  = true;
			
			enemyPlane.GetComponent<PlaneMovement>().backSeatGunnerTarget = player;
			
		}
		
		waveCount = 0;
		GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");
		
		planeManager.SendMessage("OverwriteShadowMapNotBasedOnSkybox", "BelgiumWestSun");
		
		RenderSettings.skybox = Resources.Load("Skybox/NewBlue") as Material;
		
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
		
		// Taken after PopulateListOfPlanes has been sent.
		currentAmountOfAIPlanes = planeManager.SpecialPlanes.Count;
		

	}
	
	
	
/// <summary>
/// Places a BE2C bomber 5 units behind a rig slot, tagged planeAI at difficulty 5 and flying in
/// formation on that slot. It registers the bomber with PlaneManager through the same AddNewFollow
/// message the player uses.
/// </summary>
void SpawnBomber(GameObject partOfRigToFollow)
	{
		GameObject bomber = Instantiate(planeObject, partOfRigToFollow.transform.position, partOfRigToFollow.transform.rotation) as GameObject;
		
		bomber.GetComponent<PlaneMovement>().planeTypeName = "BE2C";
		
		bomber.transform.Translate(-Vector3.forward * 5);
		
		bomber.tag = "planeAI";
		
		bomber.GetComponent<PlaneMovement>().AIDifficulty = 5;
	
		bomber.GetComponent<PlaneMovement>().aiFollowMode = true;
		bomber.GetComponent<PlaneMovement>().followTargetsList[0] = partOfRigToFollow.transform;
		bomber.GetComponent<PlaneMovement>().targetCurrent = partOfRigToFollow.transform; 
		bomber.GetComponent<PlaneMovement>().aiTargetPositionFollow = partOfRigToFollow.transform.position;
		
		bomber.GetComponent<PlaneMovement>().aiFormation = true;
		bomber.GetComponent<PlaneMovement>().followBehindTargetFormationFlyingPlayer = partOfRigToFollow;
		
		GameObject.Find("PlaneManager").SendMessage("AddNewFollow", bomber);

	}
	
	
	
	/// <summary>
	/// Does nothing once the player is gone. Otherwise it raises waveCount, activates that wave and
	/// takes the last entry of EnemyPlanes as the new attacker. EnemyPlanes must be non-empty at
	/// that point, or the index Count - 1 is -1.
	/// </summary>
	public void SpawnEnemyBehindBackSeatGunner()
	{
		if(player == null)
		{
			return;
		}
		
		
		// With the player at the origin, level and facing +Z, this gives (0, -15, -15): below and
		// behind the plane. The enemy also takes the player's rotation.
		Vector3 startPos = player.transform.position 
                            + -player.transform.up * 15 
                            + -player.transform.forward * 15;
		
        waveCount++;
		planeManager.ActivateWave(waveCount);

        GameObject enemyPlane = planeManager.EnemyPlanes[planeManager.EnemyPlanes.Count - 1];
        enemyPlane.transform.position = startPos;
        enemyPlane.transform.rotation = player.transform.rotation;
		
	}
	
	public void SpawnPlayer()
	{
        GameObject.Find("MissionText").SendMessage("SentMissionText", "Defeat the Enemy Aircraft");
		
		player = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position, 
			                    GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;
		
		player.name = "Player";
		player.tag = "planePlayer";
		
		// Registers the player with PlaneManager as a follower, using the same message SpawnBomber
		// sends.
		GameObject.Find ("PlaneManager").SendMessage("AddNewFollow", player);
		
		//Move player
		player.GetComponent<PlaneMovement>().isAI = true; 	
		player.GetComponent<PlaneMovement>().aiFollowMode = true; 	
		player.GetComponent<PlaneMovement>().shootMode = 4;
		for(int i = 0; GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i) != null; i++)
		{
			player.GetComponent<PlaneMovement>().followTargetsList[i] = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i).transform;
			
		}
		player.GetComponent<PlaneMovement>().targetCurrent = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0").transform;
		player.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0").transform.position;
		
		player.GetComponent<PlaneMovement>().aiFollowModeLoop = true;

		// Switches to the back-seat camera with spotting turned off. It enables the crosshair and
		// the first two children of ShootButtonGUI, and sets the button to shoot mode 4 to match
		// the player's shootMode.
		player.transform.Find("BackSeatCamera").gameObject.SetActive(true);
		player.transform.Find("BackSeatCamera").gameObject.GetComponent<BackSeatCamera>().turnOffSpotting = true;
		player.transform.Find("BackSeatCamera/crosshair").gameObject.SetActive(true);
		
		GameObject.Find ("ShootButtonGUI").transform.GetChild(0).gameObject.SetActive(true);
		GameObject.Find ("ShootButtonGUI").transform.GetChild(1).gameObject.SetActive(true);
		GameObject.Find ("ShootButton").SendMessage("SetShootMode", 4);
		
		// Braking is disabled for this player, and healthBonus is set to 3.
		player.GetComponent<PlaneMovement>().canBrake = false;
		player.GetComponent<PlaneMovement>().healthBonus = 3;
		
		player.GetComponent<PlaneMovement>().planeTypeName = "Bristol";
		
		
		// A V-formation rig is parented to the player so its slots move with the plane.
		GameObject formationRig = Instantiate(Resources.Load("3DGame/FormationRigV"), player.transform.position,player.transform.rotation)as GameObject;
		formationRig.transform.parent = player.transform;
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!pause)
		{
		
			
			if(!planeManager.AreThereAnyPlanesLeft(false))
			{
				if(player != null)
				{
					GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				}
				
				
				
			}
			
			
			// While fewer than three special planes remain and waveCount is 3 or less, one wave is
			// activated per frame. Since waveCount rises to 4 at most, waves 1 to 4 can be
			// triggered in total.
			if(3 > planeManager.SpecialPlanes.Count  && waveCount <= 3)
			{
				
					SpawnEnemyBehindBackSeatGunner();
				
			}
		
	
		}
	
		
		// In the editor, pressing A sends MissionComplete even while paused.
		if(Application.isEditor && Input.GetKeyDown(KeyCode.A))
		{
			GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
		}
		
	}
	
	void isPaused(bool paused){
		pause = paused;
	}
	


}

/*
 * Runs a mission in which the player protects friendly ground units. When a level loads, it spawns
 * six enemy AI planes and four friendly ground units from named scene markers, then spawns the
 * player and hands everything to the PlaneManager. Update does nothing until an isPaused(false)
 * message arrives. After that, it starts one more enemy wave when the first is cleared and fails
 * the mission when no followed units remain. It completes the mission when a GroundEnemyFinishPath
 * message arrives. SpawnAlly(true) respawns a single ally part-way through and resumes the failure
 * checks.
 */
using UnityEngine;

public class Mission19GroundAlly : MonoBehaviour {
	
	private PlaneManager planeManager;
	private GameObject player;
	/// <summary>
	/// Starts true, so Update stays idle until an isPaused(false) message is received.
	/// </summary>
	private bool pause = true;
	/// <summary>
	/// While set, Update skips every check. The fail and path-end branches set it so they do not
	/// repeat, and SpawnAlly(true) clears it again.
	/// </summary>
	private bool sentFailMessage = false;
	private bool groundEnemyFinishPath = false;
	private int waveCount = 0;
	private string missionNum = "19";
	private Vector3[] groundSpawnPositions = new Vector3[4];
	private Vector3[] CPUSpawnPositions = new Vector3[6];
	private GameObject planeObject;

	void Start(){}
	
	void OnLevelWasLoaded()
	{
		// In the level named Book, this component removes itself and does no setup.
		if(Application.loadedLevelName == "Book"){
			Destroy (this);
			return;
		}
		
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		planeObject = Resources.Load("3DGame/plane") as GameObject;
		
		sentFailMessage = false;
		groundEnemyFinishPath = false;
		
		for(int i = 0;i < 6;i++){
			// The markers Mission19AISpawn0 to Mission19AISpawn5 must each exist and carry a
			// SpawnTypeOfPlane, or these lookups throw.
			GameObject newPlane = Instantiate (planeObject,GameObject.Find("Mission"+missionNum+"AISpawn"+i).transform.position,GameObject.Find("Mission"+missionNum+"AISpawn"+i).transform.rotation) as GameObject;
			newPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission"+missionNum+"AISpawn"+i).GetComponent<SpawnTypeOfPlane>().planeName;
			newPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission"+missionNum+"AISpawn"+i).gameObject;
			newPlane.tag = "planeAI";
			newPlane.GetComponent<PlaneMovement>().AIDifficulty = 8.0f;
		}
		
		SpawnAlly(false);
		SpawnPlayer();
		
		waveCount = 0;
		
		GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
		RenderSettings.skybox = Resources.Load("Skybox/003-Dawn Overcast") as Material;
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}
	
	public void SpawnPlayer(){
		GameObject.Find("MissionText").SendMessage("SentMissionText","Protect the Ground Allies");
		
		player = Instantiate (planeObject,GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.position,GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		
		// When resuming from a checkpoint, the player is placed relative to the PlaneManager's
		// follow target instead of at the spawn marker.
		if(GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().onPathCheckPointNum > 0){
				player.transform.rotation = GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.rotation;
				player.transform.position = GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.position + new Vector3(0,10,0);
				// Rotation is copied before this offset, so forward is the target's heading and
				// the player ends 10 units above and 20 units behind it.
				player.transform.position += player.transform.forward*-20;
			}
		
		
		player.tag = "planePlayer";
		player.name = "Player";
	}
	
	public void SpawnAlly(bool restartingDuringMission){
		int allyLimit = 4;
		
		// On a mid-mission restart, only the first marker, Mission19GroundAlly0, is used.
		if(restartingDuringMission) allyLimit = 1;
		
		for(int i = 0;i < allyLimit;i++){
			GameObject new_ally = Instantiate (Resources.Load("3DGame/GroundEnemy"),GameObject.Find("Mission"+missionNum+"GroundAlly"+i).transform.position,GameObject.Find("Mission"+missionNum+"GroundAlly"+i).transform.rotation) as GameObject;
			new_ally.SendMessage("SetMissionNum",missionNum);
			new_ally.tag = "planeBuildingAlly";
			new_ally.GetComponent<EnemyBuilding>().health = 35;
			new_ally.GetComponent<BoxCollider>().size = new Vector3(1.4f,1.1f,1.4f);
			new_ally.GetComponent<EnemyBuilding>().isEnemy = false;
			new_ally.transform.Find("Icon").gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("3DGame/Icons/FriendIcon");
			GameObject.Find("PlaneManager").SendMessage("AddNewFollow",new_ally);
			
			// Only a restarted ally is also added as an ally, sent to the current checkpoint's
			// waypoint and unpaused. Clearing sentFailMessage lets Update run its checks again.
			if(restartingDuringMission){
				GameObject.Find("PlaneManager").SendMessage("AddAlly",new_ally);
				new_ally.SendMessage("SetCurrentWayPoint",GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().onPathCheckPointNum);
				new_ally.SendMessage("isPaused",false);
				sentFailMessage = false;
			}
			
		}
	}
	
	void GroundEnemyFinishPath(){
		groundEnemyFinishPath = true;
	}

	void Update () {
	
		if(!pause && !sentFailMessage){
			if(!planeManager.AreThereAnyPlanesLeft(false) && player != null){
				// The first time no enemy planes remain, waveCount goes from 0 to 1 and wave 1 is
				// activated. The next time, it goes to 2 and completion is reported instead. That
				// branch does not set sentFailMessage.
				waveCount += 1;
				
				if(waveCount <= 1)
					planeManager.ActivateWave(waveCount);
				else
					GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
			}
			
			// Runs every unpaused frame. Losing every followed unit fails the mission, and the
			// failure is flagged as caused by allies before the fail messages are sent.
			if(!planeManager.AreThereAnyFollowPlanesLeft()){
				GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().failedBecaseOfAlly = true;
				GameObject.Find("GamePlayManager").SendMessage("SetMissionFailMessage","Allies Destroyed");
				GameObject.Find("GamePlayManager").SendMessage("MissionFailed",false);
				sentFailMessage = true;
			}
			
			if(groundEnemyFinishPath){
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				sentFailMessage = true;
			}
		}
	}
	
	void isPaused(bool paused){
		pause = paused;
	}
}

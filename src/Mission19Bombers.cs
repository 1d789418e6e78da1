/*
 * Runs an escort mission for allied bombers. On load outside the "Book" scene, it spawns a lead
 * bomber that follows the numbered flying waypoints with a formation rig attached. It also spawns
 * three wing planes started at rig slots and given the same waypoint chain, all registered with
 * PlaneManager through AddNewFollow, and then the player and six enemy AI planes. SpawnPlayer, and
 * SpawnAlly when restarting, read GamePlayManager's onPathCheckPointNum to place planes relative
 * to the current checkpoint. Once unpaused, Update sends MissionComplete when enemies are gone and
 * allies remain, or a single failure when no allies remain.
 */
using UnityEngine;

public class Mission19Bombers : MonoBehaviour
{
	
	
	PlaneManager planeManager;
	
	Vector3 [] CPUSpawnPositions = new Vector3 [6] ;
	
	GameObject player;

	GameObject formationDecectionBox;
	
	bool pause  = true;

	/// <summary>
	/// Latch for the failure message: once set, Update stops all checks, and SpawnAlly clears it on
	/// a mid-mission restart.
	/// </summary>
	bool sentFailMessage;

	string missionNum = "19";

	void Start(){

	}

	void GetAISpawnLocations(){
		
		CPUSpawnPositions [0] = new Vector3 (-360, 400, -1500);
		CPUSpawnPositions [1] = new Vector3 (-360, 350, -1500);
		CPUSpawnPositions [2] = new Vector3 (-300, 250, -1800);
		CPUSpawnPositions [3] = new Vector3 (-300, 200, -1600);
		CPUSpawnPositions [4] = new Vector3 (-250, 375, -1550);
		CPUSpawnPositions [5] = new Vector3 (-345, 400, -1450);
		
	}
	
	void OnLevelWasLoaded() {	
		
		if (Application.loadedLevelName == "Book") {
			Destroy (this);
		} else {
			GetAISpawnLocations ();
			
			planeManager = GameObject.Find ("PlaneManager").GetComponent<PlaneManager> ();
			
			sentFailMessage = false;
			
			// The lead bomber flies the numbered waypoint chain and carries the formation rig; it
			// is registered with AddNewFollow before its waypoints are filled in.
			GameObject bomber = Instantiate (Resources.Load ("3DGame/plane"), GameObject.Find ("Mission" + missionNum + "LeadBombSpawn").transform.position, GameObject.Find ("Mission" + missionNum + "LeadBombSpawn").transform.rotation) as GameObject;
			
			bomber.tag = "planeHelpAI";
			bomber.GetComponent<PlaneMovement> ().AIDifficulty = 0;
			bomber.GetComponent<PlaneMovement> ().aiFollowMode = true;
			bomber.GetComponent<PlaneMovement> ().shootMode = 3;
			
			
			GameObject.Find ("PlaneManager").SendMessage ("AddNewFollow", bomber);
			
			// Waypoints are copied by index until the first missing name, so they must be numbered
			// from 0 without gaps; each wing plane below gets the same chain.
			for (int i = 0; GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i) != null; i++) {
				bomber.GetComponent<PlaneMovement> ().followTargetsList [i] = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i).transform;
			}
			
			bomber.GetComponent<PlaneMovement> ().targetCurrent = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0").transform;
			bomber.GetComponent<PlaneMovement> ().aiTargetPositionFollow = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0").transform.position;

			// Parenting the rig to the lead bomber puts its named slots at the bomber's position
			// and rotation.
			GameObject rig = Instantiate (Resources.Load ("3DGame/FormationRigV"),bomber.transform.position, bomber.transform.rotation) as GameObject;

			rig.transform.parent = bomber.transform;
			bomber.GetComponent<PlaneMovement> ().speedOfPlane = 20.5f;

			// The slot is resolved with GameObject.Find, which searches the whole scene by name,
			// so the slot of the rig just created is found only if no other object shares that
			// name.
			GameObject wingOne =  Instantiate (Resources.Load ("3DGame/plane"), GameObject.Find ("PlaneLeft2").transform.position, GameObject.Find ("PlaneLeft2").transform.rotation) as GameObject;

			// Local-space Translate moves the wing plane 5 units back from its slot.
			wingOne.transform.Translate (-Vector3.forward * 5);

			wingOne.tag = "planeHelpAI";
			wingOne.GetComponent<PlaneMovement> ().AIDifficulty = 0;
			wingOne.GetComponent<PlaneMovement> ().aiFollowMode = true;
			wingOne.GetComponent<PlaneMovement> ().shootMode = 3;
			GameObject.Find ("PlaneManager").SendMessage ("AddNewFollow", wingOne);

			for (int i = 0; GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i) != null; i++) {
				wingOne.GetComponent<PlaneMovement> ().followTargetsList [i] = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i).transform;
			}

			wingOne.GetComponent<PlaneMovement> ().targetCurrent = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0").transform;
			wingOne.GetComponent<PlaneMovement> ().aiTargetPositionFollow = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0").transform.position;

			// Same setup as wingOne, started from the PlaneLeft1 slot; wingTwo below uses
			// PlaneRight1.
			GameObject wingOne1 =  Instantiate (Resources.Load ("3DGame/plane"), GameObject.Find ("PlaneLeft1").transform.position, GameObject.Find ("PlaneLeft1").transform.rotation) as GameObject;
		
			wingOne1.transform.Translate (-Vector3.forward * 5);

			wingOne1.tag = "planeHelpAI";
			wingOne1.GetComponent<PlaneMovement> ().AIDifficulty = 0;
			wingOne1.GetComponent<PlaneMovement> ().aiFollowMode = true;
			wingOne1.GetComponent<PlaneMovement> ().shootMode = 3;
			GameObject.Find ("PlaneManager").SendMessage ("AddNewFollow", wingOne1);

			for (int i = 0; GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i) != null; i++) {
				wingOne1.GetComponent<PlaneMovement> ().followTargetsList [i] = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i).transform;
			}
			
			wingOne1.GetComponent<PlaneMovement> ().targetCurrent = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0").transform;
			wingOne1.GetComponent<PlaneMovement> ().aiTargetPositionFollow = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0").transform.position;

			GameObject wingTwo =  Instantiate (Resources.Load ("3DGame/plane"), GameObject.Find ("PlaneRight1").transform.position, GameObject.Find ("PlaneRight1").transform.rotation) as GameObject;

			wingTwo.transform.Translate (-Vector3.forward * 5);

			wingTwo.tag = "planeHelpAI";
			wingTwo.GetComponent<PlaneMovement> ().AIDifficulty = 0;
			wingTwo.GetComponent<PlaneMovement> ().aiFollowMode = true;
			wingTwo.GetComponent<PlaneMovement> ().shootMode = 3;

			GameObject.Find ("PlaneManager").SendMessage ("AddNewFollow", wingTwo);
			

			for (int i = 0; GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i) != null; i++) {
				wingTwo.GetComponent<PlaneMovement> ().followTargetsList [i] = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i).transform;
			}
			
			wingTwo.GetComponent<PlaneMovement> ().targetCurrent = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0").transform;
			wingTwo.GetComponent<PlaneMovement> ().aiTargetPositionFollow = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0").transform.position;


			SpawnPlayer ();

			// Six enemies are spawned at Mission19AISpawn0 through Mission19AISpawn5, each taking
			// its plane type from the spawn object's SpawnTypeOfPlane.
			for (int i = 0; i < 6; i++) {
				GameObject plane = Instantiate (Resources.Load ("3DGame/plane"), GameObject.Find ("Mission" + missionNum + "AISpawn" +i).transform.position, GameObject.Find ("Mission" + missionNum + "AISpawn" + i).transform.rotation) as GameObject;
				plane.GetComponent<PlaneMovement> ().planeTypeName = GameObject.Find ("Mission" + missionNum + "AISpawn" +i).GetComponent<SpawnTypeOfPlane>().planeName;
				
				plane.tag = "planeAI";
				plane.GetComponent<PlaneMovement> ().AIDifficulty = 3;
		

			}

			GameObject.Find ("Mission" + missionNum + "_Intro").SendMessage ("Play");

			GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes"); 



		}
	}
	
	public void SpawnPlayer(){
		
		GameObject.Find ("MissionText").SendMessage ("SentMissionText","Protect the Allied Bombers");
		player = Instantiate ( Resources.Load ("3DGame/plane"), GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;

		// After a checkpoint past 0, the player is placed relative to the object
		// MoveCloseToFollowObject returns: same rotation, 10 units higher, then 20 units back
		// along that rotation's forward. Example: an object at (0, 100, 0) facing +Z puts the
		// player at (0, 110, -20).
		if (GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ().onPathCheckPointNum > 0) {
			player.transform.rotation = GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.rotation;
			player.transform.position = GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.position + new Vector3(0,10,0);
			// Uses the forward of the rotation copied above, which is why rotation is assigned
			// before position.
			player.transform.position += (player.transform.forward * -20);

		}

		player.tag = "planePlayer";
		player.name = "Player";

	}
	
	/// <summary>
	/// Builds a lead bomber like the one in OnLevelWasLoaded, at the same spawn and on the same
	/// waypoint chain at speed 20.5, but without a rig or wing planes.
	/// </summary>
	public void SpawnAlly(bool restartingDuringMission){

		GameObject ally = Instantiate (Resources.Load ("3DGame/plane"), GameObject.Find ("Mission" + missionNum + "LeadBombSpawn").transform.position, GameObject.Find ("Mission" + missionNum + "LeadBombSpawn").transform.rotation) as GameObject;
		
		ally.tag = "planeHelpAI";
		ally.GetComponent<PlaneMovement> ().AIDifficulty = 0;
		ally.GetComponent<PlaneMovement> ().aiFollowMode = true;
		ally.GetComponent<PlaneMovement> ().shootMode = 3;

		GameObject.Find ("PlaneManager").SendMessage ("AddNewFollow", ally);
		
		for (int i = 0; GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i) != null; i++) {
			ally.GetComponent<PlaneMovement> ().followTargetsList [i] = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint" + i).transform;
		}
		
		ally.GetComponent<PlaneMovement> ().targetCurrent = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0").transform;
		ally.GetComponent<PlaneMovement> ().aiTargetPositionFollow = GameObject.Find ("Mission" + missionNum + "FlyingWaypoint0").transform.position;

		ally.GetComponent<PlaneMovement> ().speedOfPlane = 20.5f;
				
		
		GameObject.Find ("PlaneManager").SendMessage ("AddNewFollow", ally);


			

		// On a mid-mission restart, the ally is also registered with AddAlly and marked not to
		// start paused. Its follow index is set to the current checkpoint number, and the fail
		// latch is cleared so Update checks again.
		if (restartingDuringMission) {

			GameObject.Find ("PlaneManager").SendMessage ("AddAlly", ally);

			ally.GetComponent<PlaneMovement>().dontStartPaused = true;
			ally.GetComponent<PlaneMovement>().aifollowIndex = GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager>().onPathCheckPointNum;


			sentFailMessage = false;
		}

	}
	
	// Update is called once per frame
	void Update ()
	{

		// Both checks stop once the failure has been sent.
		if (!pause && sentFailMessage == false) {
			// Completion needs no enemies left, the player present and the allies check still
			// true; the failure branch below runs only when that allies check is false, so a
			// single frame never sends both.
			if (!planeManager.AreThereAnyPlanesLeft (false) && (player != null) && planeManager.AreThereAnyPlanesLeft (true))
				GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
			
			
			if (!planeManager.AreThereAnyPlanesLeft (true)) {
				
				// failedBecaseOfAlly is set before MissionFailed is sent; SendMessage calls
				// receivers immediately, so the handler can already see it.
				GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ().failedBecaseOfAlly = true;
				GameObject.Find ("GamePlayManager").SendMessage ("SetMissionFailMessage", "Allies Destroyed");
				GameObject.Find ("GamePlayManager").SendMessage ("MissionFailed", false);
				
				sentFailMessage = true;
			}
		}
	}
	
	void isPaused(bool paused){
		pause = paused;
	}
	
}

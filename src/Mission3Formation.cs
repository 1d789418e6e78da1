/*
 * Runs an escort mission where the player must stay behind a V formation of five bombers. The
 * formation follows a leader plane that flies a chain of named waypoints and is flagged as an
 * invisible formation leader. OnLevelWasLoaded builds the formation first and the player second,
 * because SpawnPlayer finds the rig by its clone name and moves the detection box made with it.
 * Each bomber follows one slot of the FormationRigV parented to the leader, and the fifth bomber
 * is converted into a ghost. Update completes the mission once FlyingEnemyFinishPath has been
 * called, the player is alive and the game is unpaused.
 */
using UnityEngine;

public class Mission3Formation : MonoBehaviour
{
	private PlaneManager planeManager;

	private GameObject formationDecectionBox;
	private GameObject player;
	private GameObject leaderPlane;
	private GameObject ghostPlane;
	/// <summary>
	/// Set by FlyingEnemyFinishPath and reset to false on each level load.
	/// </summary>
	private bool flyingEnemyFinishPath = false;
	/// <summary>
	/// Makes the completion in Update fire only once per load.
	/// </summary>
	private bool sentFailMessage = false;

	private GameObject planeObject;

	private bool pause = true;
    private string missionNum = "3";

    void Start()
    {

    }
	
	private void OnLevelWasLoaded()
	{
		//This means that we returned back to the Book. Kill Script
		if(Application.loadedLevelName == "Book")
		{
			Destroy(this);
			return;
		}

		planeManager= GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		// Loaded before either spawn method runs, since both instantiate from it.
		planeObject = Resources.Load("3DGame/plane") as GameObject;

		flyingEnemyFinishPath = false;
		sentFailMessage = false;
		
		// Group -1 selects the marker names without a suffix. The formation must exist before
		// SpawnPlayer, which finds FormationRigV(Clone), moves formationDecectionBox and points
		// the arrow at leaderPlane.
		SpawnBombFormation(false, -1);
		SpawnPlayer();
		
		//Do intro
		GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");
		
		RenderSettings.skybox = (Material)Resources.Load("Skybox/005-MidDaySunny");

		//Populate the list of enemies, shooting turrets can now activate
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}
	
	/// <summary>
	/// GroupNumber picks which set of scene markers to use. For example, 2 gives
	/// Mission3FormationSpawn_2 and Mission3FlyingWaypoint0_2, while any negative value gives
	/// Mission3FormationSpawn and Mission3FlyingWaypoint0. Each call overwrites leaderPlane,
	/// ghostPlane and formationDecectionBox.
	/// </summary>
	public void SpawnBombFormation(bool restartingDuringMission, int GroupNumber)
	{
		bool isGhost = true;
		float howlongToFlyInFormationFromIntro = 0;
		string addNumberToSpawnPos;
		
		//The Main Spawn Position
		if (GroupNumber >= 0)
		{
			addNumberToSpawnPos = "_"+GroupNumber;
		}
		else
		{
			addNumberToSpawnPos = string.Empty;
		}
		
		leaderPlane = Instantiate(planeObject,
		                          GameObject.Find("Mission"+missionNum+"FormationSpawn"+addNumberToSpawnPos).transform.position,
		                          GameObject.Find("Mission"+missionNum+"FormationSpawn"+addNumberToSpawnPos).transform.rotation) as GameObject;
		
		leaderPlane.GetComponent<PlaneMovement>().planeTypeName = "BE2C";
		leaderPlane.tag = "PlaneLeader";

		leaderPlane.GetComponent<PlaneMovement>().AIDifficulty = 0;
		leaderPlane.GetComponent<PlaneMovement>().aiFollowMode = true;
		leaderPlane.GetComponent<PlaneMovement>().shootMode = 3;
		
		// Copies waypoints 0, 1, 2 and so on until the first missing name, so the numbering must
		// have no gaps. followTargetsList must already hold a slot for every index written.
		// Waypoint 0 must exist, or the targetCurrent assignment below throws.
		for (int i = 0; GameObject.Find("Mission"+missionNum+"FlyingWaypoint"+i+addNumberToSpawnPos) != null; i++)
		{
			leaderPlane.GetComponent<PlaneMovement>().followTargetsList[i] = GameObject.Find("Mission"+missionNum+"FlyingWaypoint"+i+addNumberToSpawnPos).transform;
		}
		leaderPlane.GetComponent<PlaneMovement>().targetCurrent = GameObject.Find("Mission"+missionNum+"FlyingWaypoint0"+addNumberToSpawnPos).transform;
		leaderPlane.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find("Mission"+missionNum+"FlyingWaypoint0"+addNumberToSpawnPos).transform.position;
		
		GameObject FormationManager = Instantiate(Resources.Load("3DGame/FormationRigV"), leaderPlane.transform.position, leaderPlane.transform.rotation)as GameObject;
		// Parenting the rig to the leader makes its slot transforms move with it, and those slots
		// are what the bombers chase.
		FormationManager.transform.parent = leaderPlane.transform;

		leaderPlane.GetComponent<PlaneMovement>().speedOfPlane = 10;
		
		GameObject.Find("PlaneManager").SendMessage("AddNewFollow", leaderPlane);

		leaderPlane.GetComponent<PlaneMovement>().isInvisableFormationLeader = true;
			
		// The five bombers sit at the rig root, PlaneLeft1, PlaneRight1, PlaneLeft2 and
		// PlaneRight2. The fifth is kept in ghostPlane and still joins the follower list before it
		// is converted.
		leaderPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(FormationManager, false));
		leaderPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(FormationManager.transform.Find("PlaneLeft1").gameObject, false));
		leaderPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(FormationManager.transform.Find("PlaneRight1").gameObject, false));
		leaderPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(FormationManager.transform.Find("PlaneLeft2").gameObject, false));
		ghostPlane = SpawnBomber(FormationManager.transform.Find("PlaneRight2").gameObject, false);

		leaderPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(ghostPlane);
		
		//make the ghost plane a ghost
		ConvertToGhostPlane(ghostPlane, isGhost);
		
		formationDecectionBox = Instantiate(Resources.Load("3DGame/FormationDecectionBox"), leaderPlane.transform.position, leaderPlane.transform.rotation) as GameObject;
		// Parented to the leader so it travels with the formation; SpawnPlayer later shifts it 35
		// units back.
		formationDecectionBox.transform.parent = leaderPlane.transform;
		
		if (!isGhost)
		{
			leaderPlane.GetComponent<PlaneMovement>().invisableFormationLeaderHowLongToFlyInFormationFromIntro = howlongToFlyInFormationFromIntro;
		}
	}
	
	/// <summary>
	/// Creates one BE2C bomber at a rig slot, 5 units behind it along the slot's own forward axis,
	/// because Translate defaults to local space. The bomber uses that slot as its current target
	/// and its formation reference. It registers as a follow plane and is returned for the caller
	/// to track.
	/// </summary>
	private GameObject SpawnBomber(GameObject partOfRigToFollow, bool needABackSeatGunner)
	{
		GameObject tempPlane = Instantiate(planeObject, partOfRigToFollow.transform.position, partOfRigToFollow.transform.rotation) as GameObject;
		
		tempPlane.GetComponent<PlaneMovement>().planeTypeName = "BE2C";

		tempPlane.transform.Translate(-Vector3.forward * 5);
		tempPlane.tag = "planeHelpAI";

		tempPlane.GetComponent<PlaneMovement>().AIDifficulty = 0;
		tempPlane.GetComponent<PlaneMovement>().aiFollowMode = true;
		tempPlane.GetComponent<PlaneMovement>().shootMode = 3;
		
		tempPlane.GetComponent<PlaneMovement>().followTargetsList[0] = partOfRigToFollow.transform;
		tempPlane.GetComponent<PlaneMovement>().targetCurrent = partOfRigToFollow.transform;
		tempPlane.GetComponent<PlaneMovement>().aiTargetPositionFollow = partOfRigToFollow.transform.position;

		tempPlane.GetComponent<PlaneMovement>().aiFormation = true;
		tempPlane.GetComponent<PlaneMovement>().followBehindTargetFormationFlyingPlayer = partOfRigToFollow;

		if (needABackSeatGunner)
		{
			tempPlane.GetComponent<PlaneMovement>().addBackSetAITurret = true;
		}
		
		GameObject.Find("PlaneManager").SendMessage("AddNewFollow", tempPlane);

		return tempPlane;
	}
	
	/// <summary>
	/// Disables the first two BoxColliders on Poly, which throws if there are fewer than two. It
	/// also destroys PlaneMeshCollider and the Prop child, and gives all three LOD renderers the
	/// Camel_DTrans material. ForceLOD(0) pins the group to its first level whatever the distance.
	/// </summary>
	private void ConvertToGhostPlane(GameObject ghostPlane, bool isGhost)
	{		
		if (isGhost)
		{
			//Make Plane Collider not belive in it. 
			
			BoxCollider[] planesBoxCollider = ghostPlane.transform.Find("Poly").gameObject.GetComponents<BoxCollider>();
			planesBoxCollider[0].enabled = false;
			planesBoxCollider[1].enabled = false;

			//Remove Plane Mesh Script
			Destroy(ghostPlane.transform.Find("Poly").gameObject.GetComponent<PlaneMeshCollider>());
			Destroy(ghostPlane.transform.Find("Poly").transform.Find("Prop").gameObject);
			
			//PlaneMaterials
			ghostPlane.transform.Find("Poly/PolyLOD0").gameObject.GetComponent<Renderer>().material = Resources.Load("3DGame/Camel_DTrans") as Material;
			ghostPlane.transform.Find("Poly/PolyLOD1").gameObject.GetComponent<Renderer>().material = Resources.Load("3DGame/Camel_DTrans") as Material;
			ghostPlane.transform.Find("Poly/PolyLOD2").gameObject.GetComponent<Renderer>().material = Resources.Load("3DGame/Camel_DTrans") as Material;
			
			ghostPlane.transform.Find("Poly").gameObject.GetComponent<LODGroup>().ForceLOD(0);
		}
	}
	
	/// <summary>
	/// Public; sets the flag that Update checks for completion.
	/// </summary>
	public void FlyingEnemyFinishPath()
	{
		flyingEnemyFinishPath = true;
	}

	/// <summary>
	/// Needs SpawnBombFormation to have run first. The player spawns 50 units behind the rig, and
	/// the detection box is moved 35 units behind the leader, so it sits between the formation and
	/// the player. The box is given the player to recolour. The camera arrow and the player's
	/// follow target both point at leaderPlane.
	/// </summary>
	public void SpawnPlayer()
	{
			GameObject.Find("MissionText").SendMessage("SentMissionText", "Stay Behind the Formation");

			player = Instantiate(planeObject, GameObject.Find("FormationRigV(Clone)").transform.position, GameObject.Find("FormationRigV(Clone)").transform.rotation);
			player.transform.Translate(-Vector3.forward * 50);
			formationDecectionBox.transform.Translate(-Vector3.forward * 35);
			formationDecectionBox.GetComponent<FormationDecectionBox>().planeToChangeColor = player;
			player.tag = "planePlayer";
			player.name = "Player";
			player.GetComponent<PlaneMovement>().shootMode = 3;
			Destroy(player.transform.Find("Poly/crosshair").gameObject);
			
			GameObject.Find("Main Camera/Arrow").gameObject.GetComponent<ArrowDirectToTarget>().target = leaderPlane;

			player.GetComponent<PlaneMovement>().followBehindTargetFormationFlyingPlayer = leaderPlane;
	}

    void Update()
    {
		// Editor-only shortcut: Y completes the mission at once, even while paused.
		if (Application.isEditor && Input.GetKeyDown(KeyCode.Y))
		{
			GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
		}

		if (!pause)
		{
			// sentFailMessage limits MissionComplete and MissionOver to the first frame the
			// condition holds.
			if (flyingEnemyFinishPath && player != null && sentFailMessage == false)
			{
				GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
				
				formationDecectionBox.GetComponent<FormationDecectionBox>().MissionOver();
				
				sentFailMessage = true;
			}
		}
    }
	
	/// <summary>
	/// The only setter for pause, which starts true.
	/// </summary>
	void isPaused(bool paused)
	{
		pause = paused;
	}
}

/*
 * Runs the mission where the player protects an ally plane that carries a sock target. On each
 * non-Book level load it spawns the ally and then the player, plays the intro, sets the skybox and
 * refreshes PlaneManager's list. The ally cannot be shot and flies the scene's numbered waypoints
 * with the sock parented below it. Once unpaused, Update waits for the sock to be destroyed, then
 * puts the player into a one-hit crash landing. It sends MissionComplete once, after
 * PlaneHasSurvivedCrash has been called.
 */
using UnityEngine;

public class Mission2AirTarget : MonoBehaviour {

	void OnLevelWasLoaded(){
		if(Application.loadedLevelName=="Book"){
			// On the Book level the component removes itself and no mission setup runs.
			Destroy (this);
		}else{
			planeManager=GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
			// Loaded before both spawn calls, because each of them instantiates this prefab.
			planeObject=Resources.Load("3DGame/plane") as GameObject;
			GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().crashLandingToEndMission=true;
			sentFailMessage=false;
			SpawnAlly(false);
			SpawnPlayer();
			GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
			RenderSettings.skybox = (Material)Resources.Load ("Skybox/005-MidDaySunny");
			planeManager.PopulateListOfPlanes();
		}
	}
	
	private PlaneManager planeManager;
	private GameObject player;
	public GameObject HelpAI;
	bool sentFailMessage;
	private GameObject sockToShoot;
	public bool crashLandingMode;
	public bool planeHasSurvivedCrashLanding;
	public bool planeHasSurvivedCrashLandingTemp;
	
	private Vector3[] CPUSpawnPositions=new Vector3[4];
	
	/// <summary>
	/// Starts true, so Update does nothing until isPaused(false) is received.
	/// </summary>
	private bool pause=true;
	private string missionNum="2";
	
	private GameObject planeObject;
	
	/// <summary>
	/// When restartingDuringMission is true, the ally is also registered with PlaneManager as an
	/// ally. It then starts unpaused and resumes its route at GamePlayManager's current checkpoint
	/// index.
	/// </summary>
	public void SpawnAlly(bool restartingDuringMission){
		HelpAI = Instantiate(planeObject, GameObject.Find("Mission"+missionNum+"AllySpawn").transform.position, (GameObject.Find("Mission"+missionNum+"AllySpawn")).transform.rotation) as GameObject;
		HelpAI.GetComponent<PlaneMovement>().planeTypeName=GameObject.Find("Mission"+missionNum+"AllySpawn").GetComponent<SpawnTypeOfPlane>().planeName;
		HelpAI.GetComponent<PlaneMovement>().spawnPointObjectAI=GameObject.Find("Mission"+missionNum+"AllySpawn").gameObject;
		HelpAI.tag="planeHelpAI";
		HelpAI.GetComponent<PlaneMovement>().AIDifficulty=0;
		HelpAI.GetComponent<PlaneMovement>().aiFollowMode=true;
		HelpAI.GetComponent<PlaneMovement>().aiFollowModeLoop=true;
		HelpAI.GetComponent<PlaneMovement>().shootMode=3;
		// Disabling the first two Poly box colliders, removing the mesh collider and setting
		// cantBeShot keep fire from hitting the ally. The Poly child must have at least two
		// BoxColliders.
		BoxCollider[] childPolyColliders=HelpAI.transform.Find("Poly").gameObject.GetComponents<BoxCollider>();
		childPolyColliders[0].enabled=false;
		childPolyColliders[1].enabled=false;
		Destroy(HelpAI.transform.Find("Poly").gameObject.GetComponent<PlaneMeshCollider>());
		HelpAI.GetComponent<PlaneMovement>().cantBeShot=true;
		// Widens the root collider four times on x and y and halves its depth, so a size of
		// (2,1,6) becomes (8,4,3).
		HelpAI.GetComponent<BoxCollider>().size=new Vector3(HelpAI.GetComponent<BoxCollider>().size.x*4.0f,HelpAI.GetComponent<BoxCollider>().size.y*4.0f,HelpAI.GetComponent<BoxCollider>().size.z/2.0f);
		
		// Waypoints are found by consecutive names, FlyingWaypoint0, 1, 2 and so on, up to the
		// first missing index, so a gap cuts the route short. followTargetsList must have room for
		// every index found.
		for(int i=0; GameObject.Find("Mission"+missionNum+"FlyingWaypoint"+i)!=null; i++){
			HelpAI.GetComponent<PlaneMovement>().followTargetsList[i]=GameObject.Find("Mission"+missionNum+"FlyingWaypoint"+i).transform;
		}
		HelpAI.GetComponent<PlaneMovement>().targetCurrent=GameObject.Find("Mission"+missionNum+"FlyingWaypoint0").transform;
		HelpAI.GetComponent<PlaneMovement>().aiTargetPositionFollow=GameObject.Find("Mission"+missionNum+"FlyingWaypoint0").transform.position;
		HelpAI.transform.Find("Icon").gameObject.GetComponent<SpriteRenderer>().sprite=Resources.Load<Sprite>(Application.loadedLevelName+"/Icons/FriendIcon");
		
		// Parented to the ally so it travels with it; Update reacts when this object is destroyed.
		sockToShoot=Instantiate(Resources.Load("3DGame/Sock"), HelpAI.transform.position, HelpAI.transform.rotation) as GameObject;
		sockToShoot.transform.parent=HelpAI.transform;
		sockToShoot.transform.Rotate(new Vector3(270,270,0));
		// Both Translate calls move in the sock's local space after the rotation, giving an offset
		// of 10 units back and 5 units down in that frame.
		sockToShoot.transform.Translate(-Vector3.forward*10.0f);
		sockToShoot.transform.Translate(-Vector3.up*5.0f);
		GameObject.Find("PlaneManager").SendMessage("AddNewFollow", HelpAI);
		if(restartingDuringMission){
			GameObject.Find("PlaneManager").SendMessage("AddAlly", HelpAI);
			HelpAI.GetComponent<PlaneMovement>().dontStartPaused=true;
			HelpAI.GetComponent<PlaneMovement>().aifollowIndex=GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().onPathCheckPointNum;
			sentFailMessage=false;
		}
	}
	
	public void PlaneHasSurvivedCrash(){
		planeHasSurvivedCrashLanding=true;
	}
	
	public void SpawnPlayer (){
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Protect the Allied Bombers");
		player = Instantiate(planeObject, GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.position, GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		// After a checkpoint has been passed, the player starts near PlaneManager's follow object
		// instead. It takes that object's rotation, sits 10 units above it, and is then moved 20
		// units back along its new facing.
		if(GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().onPathCheckPointNum>0){
			player.transform.rotation=GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.rotation;
			player.transform.position=GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.position+new Vector3(0,10.0f,0);
			player.transform.position+=player.transform.forward*-20.0f;
		}
		player.tag="planePlayer";
		player.name="Player";
		player.GetComponent<PlaneMovement>().shootMode=1;
		player.GetComponent<PlaneMovement>().crashLandingToEndMission=true;
	}
	
	void Update () {
		if(!pause){
			// A destroyed sock compares equal to null here. crashLandingMode latches, so this
			// block runs once and leaves the player on 1.0 health.
			if(sockToShoot==null && player!=null && !crashLandingMode){
				player.GetComponent<PlaneMovement>().crashLanding=true;
				player.GetComponent<PlaneMovement>().DamageSmoke(true);
				GameObject.Find("MissionText").SendMessage("SentMissionText", "Survive the Crash!");
				player.GetComponent<PlaneMovement>().health=1.0f;
				crashLandingMode=true;
			}
			// The Temp flag makes sure MissionComplete is sent only once, even though the survival
			// flag stays set.
			if(crashLandingMode && planeHasSurvivedCrashLanding && !planeHasSurvivedCrashLandingTemp){
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				planeHasSurvivedCrashLandingTemp=true;
			}
		}
	}
	
	private void isPaused(bool paused){
		pause=paused;
	}	
}

/*
 * Runs a bombing mission scene. When a level loads it spawns enemy and ally AI planes, the player
 * and an inactive small train, and keeps the two bridge trains invincible with their icons hidden.
 * Update watches the plane manager's specials; once none remain it starts a second phase in which
 * the bridge trains become vulnerable specials and the small train and wave 1 are activated. When
 * specials run out again it reports completion. A flag set by GroundEnemyFinishPath instead fails
 * the mission, and Update does nothing while the pause flag, which starts true, is set.
 */
using UnityEngine;


public class Mission24BombingRaillines : MonoBehaviour {

    PlaneManager planeManager;
    GameObject formationDecectionBox;
    GameObject player;      
    GameObject ghostPlane;
    GameObject planeObject;
    GameObject bridgeTrain1;
    GameObject bridgeTrain2;
    GameObject groundEnemy;
    /// <summary>
    /// False during the first phase; Update sets it just before SpawnTrainMode, so the phase switch
    /// runs one time.
    /// </summary>
    bool trainBridgeMode;
    /// <summary>
    /// Once true, Update skips all of its checks, so the failure messages go out a single time.
    /// </summary>
    bool sentFailMessage;
    /// <summary>
    /// Set by GroundEnemyFinishPath or the editor Y key; Update turns it into a mission failure.
    /// </summary>
    bool groundEnemyFinishPath;

	/// <summary>
	/// Starts true, so Update does nothing until a message calls isPaused with false.
	/// </summary>
	private bool pause = true;
    /// <summary>
    /// Prefix for scene object names, e.g. the third enemy spawn is looked up as
    /// "Mission24AISpawn2".
    /// </summary>
    private string missionNum = "24";
    private void Start()
    {
  
    }

    void OnLevelWasLoaded()
    {
        // Loading the Book scene removes this component instead of setting up the mission.
        if (Application.loadedLevelName == "Book")
        {
            Destroy(this);
            return;
        }    
       
        // A PlaneManager object must exist in the loaded scene, because Update and SpawnTrainMode
        // call this reference directly.
        planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();	

		planeObject  = Resources.Load("3DGame/plane") as GameObject;	

        // Clear the phase and failure flags for the newly loaded level.
        trainBridgeMode = false;
        sentFailMessage = false;
        groundEnemyFinishPath = false;      

        //special train on bridge
        bridgeTrain1 = GameObject.Find("BridgeTrain1");
        // Both bridge trains start invincible and without a map icon; SpawnTrainMode reverses both
        // when the second phase begins.
        bridgeTrain1.GetComponent<EnemyBuilding>().isInvincible = true;
        bridgeTrain1.GetComponent<EnemyBuilding>().Icon.SetActive(false);
        bridgeTrain2 = GameObject.Find("BridgeTrain2");
        bridgeTrain2.GetComponent<EnemyBuilding>().isInvincible = true;
        bridgeTrain2.GetComponent<EnemyBuilding>().Icon.SetActive(false);

        //set up back of enemy train
        SpawnEnemyPath(false);        

	    //Create AI 
	    for(int i=0;i<6;i++)
	    {		   
            // Each enemy takes position, rotation and plane type from the scene objects
            // "Mission24AISpawn0" through "Mission24AISpawn5", and keeps that object as its spawn
            // point.
            GameObject planeEnemyAI = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position,
                GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation);
            planeEnemyAI.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;            
            planeEnemyAI.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AISpawn" + i).gameObject;
	   	    planeEnemyAI.tag = "planeAI";
            planeEnemyAI.GetComponent<PlaneMovement>().AIDifficulty = 2f;
	    }

        for (int i = 0; i < 2; i++)
        {
            // The two allies use "Mission24AllySpawn0" and "Mission24AllySpawn1" in the same way
            // but are tagged as helpers.
            GameObject planeAllyAI = (GameObject)Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.position,
            GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.rotation);
            planeAllyAI.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
            planeAllyAI.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).gameObject;
            planeAllyAI.tag = "planeHelpAI";
            planeAllyAI.GetComponent<PlaneMovement>().AIDifficulty = 2f;
        }

        SpawnPlayer();
        // Turns on the bomb GUI's first child and sets the bomb view's stored weapon mode to 1,
        // the same shootMode the player gets.
        GameObject.Find("BombGUI").transform.GetChild(0).gameObject.SetActive(true);
        GameObject.Find("BombViewButton").GetComponent<BombViewToggle>().orginalPlayerWepondMode = 1;
        GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");
        RenderSettings.skybox = (Material)Resources.Load("Skybox/08-SunsetStorm-A");
        // Sent after all spawning, so the list can include the planes created above.
        GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
    } 
    //spawn player always
    public void SpawnPlayer()
    {
        // The player is named "Player" and tagged planePlayer; Update's phase checks only act
        // while this reference is non-null.
        GameObject.Find("MissionText").SendMessage("SentMissionText", "Bomb the Bridge");
        player = (GameObject)Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position,
            GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation);
        player.tag = "planePlayer";
        player.name = "Player";
        player.GetComponent<PlaneMovement>().shootMode = 1;
    }    

    private void SpawnTrainMode()
    {
        // Second phase: wave 1 starts and each bridge train becomes damageable, shows its icon and
        // is registered as both an enemy and a special, which is what Update's next special check
        // waits on.
        planeManager.ActivateWave(1);

        bridgeTrain1.GetComponent<EnemyBuilding>().isInvincible = false;
        bridgeTrain1.GetComponent<EnemyBuilding>().Icon.SetActive(true);
        planeManager.AddNewEnemy(bridgeTrain1);
        planeManager.AddNewSpecial(bridgeTrain1);

        bridgeTrain2.GetComponent<EnemyBuilding>().isInvincible = false;
        bridgeTrain2.GetComponent<EnemyBuilding>().Icon.SetActive(true);
        planeManager.AddNewEnemy(bridgeTrain2);
        planeManager.AddNewSpecial(bridgeTrain2);

        // The small train built by SpawnEnemyPath stays inactive until this point.
        groundEnemy.SetActive(true);
    }

    private void GroundEnemyFinishPath()
    {
        // Private, so it is reachable only through a Unity message such as SendMessage; the flag
        // makes Update fail the mission.
        groundEnemyFinishPath = true;
    }

    public void SpawnEnemyPath(bool restartingDuringMission)
    {

        // Creates the small train at "Mission24TrainSpawn" and broadcasts the mission number and
        // invincibility to it and its children; DontRequireReceiver means no error is logged where
        // no receiver exists.
        groundEnemy = (GameObject)Instantiate(Resources.Load("3DGame/SmallTrain"), GameObject.Find("Mission" + missionNum + "TrainSpawn").transform.position,
        GameObject.Find("Mission" + missionNum + "TrainSpawn").transform.rotation);
        groundEnemy.BroadcastMessage("SetMissionNum", missionNum, SendMessageOptions.DontRequireReceiver);
        groundEnemy.BroadcastMessage("TurnInvincible", SendMessageOptions.DontRequireReceiver);
        groundEnemy.SetActive(false);
    }

    public void SpawnBombFormation(bool restartingDuringMission, int GroupNumber)
    {
        bool isGhostPlane = false;
        float timeToBeInFormation = 15;
        string GroupNumStr;
        // A non-negative group selects suffixed scene objects, e.g. group 1 uses
        // "Mission24FormationSpawn_1"; a negative group uses the bare names.
        if (GroupNumber >= 0)
        {
            GroupNumStr = "_" + GroupNumber;
        }
        else
        {
            GroupNumStr = string.Empty;
        }




        //spawn leader
        GameObject leaderPlane = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "FormationSpawn"+GroupNumStr).transform.position,
            GameObject.Find("Mission" + missionNum + "FormationSpawn" + GroupNumStr).transform.rotation);
        leaderPlane.GetComponent<PlaneMovement>().planeTypeName = "BE2C";
        leaderPlane.tag = "PlaneLeader";
        leaderPlane.GetComponent<PlaneMovement>().AIDifficulty = 0f;
        leaderPlane.GetComponent<PlaneMovement>().aiFollowMode = true;
        leaderPlane.GetComponent<PlaneMovement>().shootMode = 3;
        // Collects waypoints by index until the first missing name, e.g.
        // "Mission24FlyingWaypoint0_1", then "Mission24FlyingWaypoint1_1"; the indexed assignment
        // needs followTargetsList to already have a slot for each waypoint found.
        for (int i = 0; GameObject.Find("Mission" + missionNum + "FlyingWaypoint" + i + GroupNumStr) != null; i++)
        {
            leaderPlane.GetComponent<PlaneMovement>().followTargetsList[i] = GameObject.Find("Mission" + missionNum + "FlyingWaypoint" + i + GroupNumStr).transform;
        }
        // Waypoint 0 of the group must exist for this lookup to find an object.
        leaderPlane.GetComponent<PlaneMovement>().targetCurrent = GameObject.Find("Mission" + missionNum + "FlyingWaypoint0" + GroupNumStr).transform;
        leaderPlane.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find("Mission" + missionNum + "FlyingWaypoint0" + GroupNumStr).transform.position ;

        //spawn rig
        GameObject formationRigV = (GameObject)Instantiate(Resources.Load("3DGame/FormationRigV"), leaderPlane.transform.position, leaderPlane.transform.rotation);
        // Parenting the rig to the leader makes its slot children move with the leader, so bombers
        // following those slots keep formation.
        formationRigV.transform.parent = leaderPlane.transform;
        leaderPlane.GetComponent<PlaneMovement>().speedOfPlane = 10f;      
        GameObject.Find("PlaneManager").SendMessage("AddNewFollow", leaderPlane);//adds objectt that can be followed by ai player
        leaderPlane.GetComponent<PlaneMovement>().isInvisableFormationLeader = true;
        //spawn real planes to follow




        leaderPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(formationRigV, false));
        leaderPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(formationRigV.transform.Find("PlaneLeft1").gameObject, false));

        //ghost plane
        ghostPlane = SpawnBomber(formationRigV.transform.Find("PlaneRight1").gameObject, false);
        leaderPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(ghostPlane);
        // isGhostPlane is false here, so the right-hand bomber keeps its colliders and looks and
        // only receives the detection box.
        ConvertToGhostPlane(ghostPlane, isGhostPlane);    


       

        if (!isGhostPlane)
        {
            // With no ghost plane, the leader gets 15 seconds of formation flight from the intro.
            leaderPlane.GetComponent<PlaneMovement>().invisableFormationLeaderHowLongToFlyInFormationFromIntro = timeToBeInFormation;
        }
    }

    //spawns a bomber to be controlled by AI later
    private GameObject SpawnBomber(GameObject partOfRigToFollow, bool needABackSeatGunner)
    {
         //spawn plane
        GameObject bomber = Instantiate(planeObject, partOfRigToFollow.transform.position,partOfRigToFollow.transform.rotation);
        bomber.GetComponent<PlaneMovement>().planeTypeName = "BE2C";
        // Translate works in local space by default, so the bomber starts 5 units behind its slot;
        // a slot facing world +z puts it 5 units toward -z.
        bomber.transform.Translate((-Vector3.forward) * 5.0f);
        bomber.tag = "planeHelpAI";
        bomber.GetComponent<PlaneMovement>().AIDifficulty = 0f;
        bomber.GetComponent<PlaneMovement>().aiFollowMode = true;
        bomber.GetComponent<PlaneMovement>().shootMode = 3;
        // Slot 0 of followTargetsList and the current target both point at the rig part, so the AI
        // steers toward that slot.
        bomber.GetComponent<PlaneMovement>().followTargetsList[0] = partOfRigToFollow.transform;
        bomber.GetComponent<PlaneMovement>().targetCurrent = partOfRigToFollow.transform;
        bomber.GetComponent<PlaneMovement>().aiTargetPositionFollow = partOfRigToFollow.transform.position;


        bomber.GetComponent<PlaneMovement>().aiFormation = true;
        bomber.GetComponent<PlaneMovement>().followBehindTargetFormationFlyingPlayer = partOfRigToFollow;

        //if need a back seat turret
        if (needABackSeatGunner)
        {
            bomber.GetComponent<PlaneMovement>().addBackSetAITurret = true;
        }
        GameObject.Find("PlaneManager").SendMessage("AddNewFollow", bomber);//adds objectt that can be followed by ai player  

        return bomber;
    }

    //changes collider to trigger
    private void ConvertToGhostPlane(GameObject ghostPlane, bool isGhost)
    {
        // A ghost loses the first two box colliders on its Poly child, so at least two must exist.
        // It also loses its mesh collider and propeller, gets a transparent material on all three
        // LODs, and has LOD 0 forced.
        if (isGhost)
        {
            BoxCollider[] BC = ghostPlane.transform.Find("Poly").gameObject.GetComponents<BoxCollider>();
            BC[0].enabled = false;
            BC[1].enabled = false;
            Destroy(ghostPlane.transform.Find("Poly").gameObject.GetComponent<PlaneMeshCollider>());

            //destory prop
            Destroy(ghostPlane.transform.Find("Poly").transform.Find("Prop").gameObject);
            //set transparnet skin

            ghostPlane.transform.Find("Poly/PolyLOD0").gameObject.GetComponent<Renderer>().material = Resources.Load("3DGame/Camel_DTrans") as Material;
            ghostPlane.transform.Find("Poly/PolyLOD1").gameObject.GetComponent<Renderer>().material = Resources.Load("3DGame/Camel_DTrans") as Material;
            ghostPlane.transform.Find("Poly/PolyLOD2").gameObject.GetComponent<Renderer>().material = Resources.Load("3DGame/Camel_DTrans") as Material;

            //forece most detialed, so no lod affect, to keep it clean
            ghostPlane.transform.Find("Poly").gameObject.GetComponent<LODGroup>().ForceLOD(0);
        }

        //spawn collider that tells if player has broken formation
        formationDecectionBox = (GameObject)Instantiate(Resources.Load("3DGame/FormationDecectionBox"), ghostPlane.transform.position, ghostPlane.transform.rotation);
        formationDecectionBox.transform.parent = ghostPlane.transform;
    }

    public void formationBroken()
    {
        //mission message
        GameObject.Find("MissionText").SendMessage("SentMissionText", "Bomb the Bridge");
    }
            
    void Update()
    {
         	//this is here because this code was copied from ally convviy protection mission
            if (Application.isEditor && Input.GetKeyDown(KeyCode.Y))
            {
                // Outside the editor this key check never fires; inside it, Y forces the escape
                // failure below.
                groundEnemyFinishPath = true;
            }

            if (!pause && !sentFailMessage)
            {  
                 //switch to the train on the bridge
                if (!planeManager.AreThereAnySpeicalPlanesLeft() && player != null && trainBridgeMode == false)
                {                    
                    GameObject.Find("MissionText").SendMessage("SentMissionText", "Bomb the Bridge Before the Train Gets There!");
                     trainBridgeMode = true;
                    SpawnTrainMode();                   
                }
                else if (!planeManager.AreThereAnySpeicalPlanesLeft() && player != null && trainBridgeMode == true)
                {                  
                    GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
                }


                if (groundEnemyFinishPath == true)
                {
                    // Marks the failure as an escape before the fail message and
                    // MissionFailed(false) are sent; sentFailMessage then stops every later check.
                    GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().failedBecaseEnemyGotAway = true;
                    GameObject.Find("GamePlayManager").SendMessage("SetMissionFailMessage", "Train Got To Bridge");
                    GameObject.Find("GamePlayManager").SendMessage("MissionFailed", false);
                    sentFailMessage = true;
                }
            }
    }

    void isPaused(bool paused)
    {
        // Receives the pause state by message; while it is true, Update skips all checks.
        pause = paused;
    }  
}

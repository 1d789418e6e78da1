/*
 * Runs a bomber escort mission. On any scene load other than Book it builds two bomber formations,
 * each an invisible leader plane that loops along named waypoints and carries a rig whose slots
 * the bombers follow. It then spawns nine enemies and the player, applies a snow material to the
 * scene and starts the intro. Once unpaused, Update activates wave 1 and then completes as special
 * planes are cleared, completes early when FlyingEnemyFinishPath is received, and fails when no
 * follow planes remain. After a failure, sentFailMessage halts every check until SpawnAlly
 * respawns the formations or the next load resets it.
 */
using UnityEngine;

public class Mission29Bombers : MonoBehaviour
{
    PlaneManager planeManager;

    GameObject player;
    GameObject formationDecectionBox;

    Vector3[] CPUSpawnPositions = new Vector3[6];
    bool pause = true;
    string missionNum = "29";
    /// <summary>
    /// Set once the failure has been reported; while true, Update skips all wave, completion and
    /// failure checks.
    /// </summary>
    bool sentFailMessage;

    /// <summary>
    /// Raised by FlyingEnemyFinishPath or, in the editor, by the Y key; Update then reports
    /// completion.
    /// </summary>
    bool flyingEnemyFinishPath;

    GameObject planeObject;

    int waveCount;

  
    void GetAISpawnLocations()
    {
      CPUSpawnPositions[0] = new Vector3(-360,400,-1500);
      CPUSpawnPositions[1] = new Vector3(-360,350,-1500);  
      CPUSpawnPositions[2] = new Vector3(-300,250,-1800);
      CPUSpawnPositions[3] = new Vector3(-300,200,-1600); 
    }

    void OnLevelWasLoaded()
    {
        if (Application.loadedLevelName == "Book")
        {
            Destroy(this);
        }
        else
        {
            GetAISpawnLocations();
          
      
            planeManager = GameObject.Find(
                "PlaneManager").GetComponent<PlaneManager>();
     
            planeObject = Resources.Load("3DGame/plane") as GameObject;
           
            sentFailMessage = false;
            
            flyingEnemyFinishPath = false;
            
            // Groups 0 and 1 use markers suffixed _0 and _1, and they are spawned before the
            // enemies and the player.
            SpawnBombFormation(false,0);
          
            SpawnBombFormation(false,1);
          
            
                  //Enemy
            for (int i = 0; i < 9; i ++)
            {
                GameObject plane_clone = Instantiate(planeObject, 
                    GameObject.Find("Mission"+missionNum+"AISpawn" + i).transform.position,
                    GameObject.Find("Mission"+missionNum+"AISpawn" + i).transform.rotation) as GameObject;
                
                plane_clone.GetComponent<PlaneMovement>().planeTypeName = 
                    GameObject.Find("Mission"+missionNum+"AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
                
                plane_clone.GetComponent<PlaneMovement>().spawnPointObjectAI = 
                    GameObject.Find("Mission"+missionNum+"AISpawn" + i).gameObject;
                
                plane_clone.tag = "planeAI";
            
                plane_clone.GetComponent<PlaneMovement>().AIDifficulty = 3;
            }   
 
            SpawnPlayer();
            
            waveCount = 0;
            
            GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
            
            RenderSettings.skybox = (Material)Resources.Load("Skybox/WesternSkybox");
            
            // The snow material is offered by name to every active GameObject; DontRequireReceiver
            // lets objects without a SetSnow method ignore it instead of raising an error.
            Material bushSnow = (Material)Resources.Load("3DGame/Materials/Tree/Tree_Snow");
            
            GameObject[] objects = FindObjectsOfType(typeof(GameObject)) as GameObject[];

            foreach (GameObject o in objects) 
            {
                o.SendMessage("SetSnow", bushSnow, SendMessageOptions.DontRequireReceiver);
            }
            
            GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
        }
    }

    /// <summary>
    /// Private, so it is reached only by name, such as through SendMessage.
    /// </summary>
    void FlyingEnemyFinishPath()
    {
        flyingEnemyFinishPath = true;
    }

    /// <summary>
    /// Builds one formation from markers named with a group suffix: GroupNumber 1 gives
    /// Mission29FormationSpawn_1 and waypoints Mission29FlyingWaypoint0_1,
    /// Mission29FlyingWaypoint1_1 and so on. A negative GroupNumber drops the suffix, giving
    /// Mission29FormationSpawn.
    /// </summary>
    public void SpawnBombFormation(bool restartingDuringMission, int GroupNumber)
    {
        string groupSuffix;
        
        if (GroupNumber >= 0)
        {
            groupSuffix = "_" + GroupNumber;
        }
        else
        {
            groupSuffix = string.Empty;
        }
      
        GameObject spawnObect = 
            GameObject.Find("Mission" + missionNum + "FormationSpawn" + groupSuffix);
        
        GameObject leadPlane = Instantiate(planeObject, 
            GameObject.Find("Mission"+missionNum+"FormationSpawn" + groupSuffix).transform.position,
            GameObject.Find("Mission"+missionNum+"FormationSpawn" + groupSuffix).transform.rotation) as GameObject;
        
        
        leadPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = spawnObect;

        leadPlane.GetComponent<PlaneMovement>().planeTypeName = "BE2C";
     
        // The leader is a BE2C tagged PlaneLeader with difficulty 0, speed 10 and the
        // invisible-leader flag. It carries the rig and the looping waypoint path that the bombers
        // track.
        leadPlane.tag = "PlaneLeader";

        leadPlane.GetComponent<PlaneMovement>().AIDifficulty = 0;

        leadPlane.GetComponent<PlaneMovement>().aiFollowMode = true;

        leadPlane.GetComponent<PlaneMovement>().shootMode = 3;

      
        // Waypoints are read by index until a name lookup fails, so numbering must have no gaps:
        // with 0, 1, 2 and 4 present, 4 is never read. followTargetsList needs a slot for each
        // index written, and waypoint 0 must exist because it becomes the first target and follow
        // position.
        for (int i = 0; GameObject.Find("Mission"+missionNum+"FlyingWaypoint"+i+groupSuffix) != null; i ++) 
        {

            leadPlane.GetComponent<PlaneMovement>().followTargetsList[i] = 
                GameObject.Find("Mission"+missionNum+"FlyingWaypoint"+i+groupSuffix).transform;
        }


        leadPlane.GetComponent<PlaneMovement>().targetCurrent = 
            GameObject.Find("Mission"+missionNum+"FlyingWaypoint"+0+groupSuffix).transform;

        leadPlane.GetComponent<PlaneMovement>().aiTargetPositionFollow = 
            GameObject.Find("Mission"+missionNum+"FlyingWaypoint"+0+groupSuffix).transform.position;
     
        //Rig
        GameObject RIG_v_bombers = Instantiate(Resources.Load("3DGame/FormationRigVBombers"),
            leadPlane.transform.position, leadPlane.transform.rotation) as GameObject;    
      
        RIG_v_bombers.transform.parent = leadPlane.transform;
        
        leadPlane.GetComponent<PlaneMovement>().speedOfPlane = 10;
        leadPlane.GetComponent<PlaneMovement>().isInvisableFormationLeader = true;

        leadPlane.GetComponent<PlaneMovement>().aiFollowModeLoop = true;
    
        // The first bomber follows the rig root. howManyPlanesForFormation then adds up to six
        // more, in the order Left1, Right1, Left2, Right2, Left3, Right3. For example, 3 gives
        // four bombers (root, Left1, Right1, Left2); values above 6 stop at seven, and 0 or less
        // gives only the root bomber.
        leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(RIG_v_bombers,true,spawnObect));
     
        int planesForGroup = spawnObect.GetComponent<SpawnTypeOfPlane>().howManyPlanesForFormation;
        
        if (planesForGroup >= 1)
        leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(RIG_v_bombers.transform.Find("PlaneLeft1").gameObject,true,spawnObect));

        if (planesForGroup >= 2)
        leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(RIG_v_bombers.transform.Find("PlaneRight1").gameObject,true,spawnObect));
        
        if (planesForGroup >= 3)
        leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(RIG_v_bombers.transform.Find("PlaneLeft2").gameObject,true,spawnObect));

        if (planesForGroup >= 4)
        leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(RIG_v_bombers.transform.Find("PlaneRight2").gameObject,true,spawnObect));

        if (planesForGroup >= 5)
        leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(RIG_v_bombers.transform.Find("PlaneLeft3").gameObject,true,spawnObect));

        if (planesForGroup >= 6)
        leadPlane.GetComponent<PlaneMovement>().invisableFollowerPlanes.Add(SpawnBomber(RIG_v_bombers.transform.Find("PlaneRight3").gameObject,true,spawnObect));

    }
    
    //Spawns both allied formations again on a continue after they were lost
    public void SpawnAlly(bool restartingDuringMission)
    {
        // The count taken before spawning marks where the new followers start. With 4 follow
        // planes before and 11 after, GetRange(4, 7) copies the seven new entries into AllyPlanes,
        // provided AddNewFollow appends to FollowPlanes.
        int firstBomber = planeManager.FollowPlanes.Count;
        SpawnBombFormation(restartingDuringMission, 0);
        SpawnBombFormation(restartingDuringMission, 1);
        planeManager.AllyPlanes.AddRange(planeManager.FollowPlanes.GetRange(firstBomber, planeManager.FollowPlanes.Count - firstBomber));
        // Clearing the flag lets Update resume its checks for the respawned formations.
        sentFailMessage = false;
    }

    /// <summary>
    /// Creates one follower at a rig slot and moves it 5 units back along its own forward axis. It
    /// is tagged planeAI or planeHelpAI according to the marker's isEnemyFormation. It follows the
    /// slot in looping formation mode with shootMode 3, health override 20 and an optional rear
    /// gunner, is registered through AddNewFollow, and is returned for the leader's follower list.
    /// </summary>
    GameObject SpawnBomber(GameObject partOfRigToFollow, bool needABackSeatGunner, GameObject spawnObject)
    {
        GameObject planeFollower = Instantiate(planeObject, partOfRigToFollow.transform.position,
                                               partOfRigToFollow.transform.rotation) as GameObject;
      
        planeFollower.transform.Translate(-Vector3.forward * 5);
       
        if (spawnObject.GetComponent<SpawnTypeOfPlane>().isEnemyFormation )
        {
            planeFollower.tag = "planeAI";
        }
        else
        {
            planeFollower.tag = "planeHelpAI";
        }
        
        planeFollower.GetComponent<PlaneMovement>().spawnPointObjectAI = spawnObject;

        planeFollower.GetComponent<PlaneMovement>().aiFollowMode = true;

        planeFollower.GetComponent<PlaneMovement>().shootMode = 3;
    
        planeFollower.GetComponent<PlaneMovement>().followTargetsList[0] = partOfRigToFollow.transform;
      
        planeFollower.GetComponent<PlaneMovement>().targetCurrent = partOfRigToFollow.transform;

        planeFollower.GetComponent<PlaneMovement>().aiTargetPositionFollow = partOfRigToFollow.transform.position;
     
        planeFollower.GetComponent<PlaneMovement>().aiFormation = true;
        
        planeFollower.GetComponent<PlaneMovement>().followBehindTargetFormationFlyingPlayer = partOfRigToFollow;
        
        planeFollower.GetComponent<PlaneMovement>().aiFollowModeLoop = true;
       
        planeFollower.GetComponent<PlaneMovement>().bomberHealthOverride = 20;
        
        if (needABackSeatGunner)
        {
            planeFollower.GetComponent<PlaneMovement>().addBackSetAITurret = true;
        }
        
        planeManager.AddNewFollow(planeFollower);
        
        return planeFollower;
        
    }   


    /// <summary>
    /// The player starts 20 units behind the marker along the marker's forward. If GamePlayManager
    /// reports a checkpoint above 0, the player instead takes the rotation of the
    /// MoveCloseToFollowObject result and a position 10 units above it, then moves 20 units back
    /// along that new forward.
    /// </summary>
    public void SpawnPlayer()
    {
        GameObject.Find("MissionText").SendMessage("SentMissionText","Protect the Allied Bombers");

        player = Instantiate(planeObject,GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.position,
            GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
        
        player.transform.Translate(-Vector3.forward * 20);
        
        if (GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().onPathCheckPointNum > 0)
        {      
            player.transform.rotation = 
                GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.rotation;
            player.transform.position = 
                GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.position
                    + new Vector3(0,10,0);
            player.transform.position += player.transform.forward * -20;
        }
        
        player.tag = "planePlayer";
        player.name = "Player";
     
    }

    void Update()
    {   
        
        // Application.isEditor is false in builds, so this Y-key shortcut to completion works only
        // in the editor.
        if (Application.isEditor && Input.GetKeyDown(KeyCode.Y))
        {
            flyingEnemyFinishPath = true;
        }
        
        if (!pause && !sentFailMessage)
        {
            
            //Progressing Waves
            if (!planeManager.AreThereAnySpeicalPlanesLeft() 
                && player != null && planeManager.AreThereAnyFollowPlanesLeft()) 
            {
                waveCount ++;
                
                if (waveCount <= 1)
                {
                  planeManager.ActivateWave(waveCount);
                  
                }
                else
                {
                    GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
                }
            }
            
            
            //Complete
            if (flyingEnemyFinishPath)
            GameObject.Find("GamePlayManager").SendMessage("MissionComplete");

            //Fail
            if (!planeManager.AreThereAnyFollowPlanesLeft())
            {
                GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().failedBecaseOfAlly = true;
                GameObject.Find("GamePlayManager").SendMessage("SetMissionFailMessage","Allies Destroyed");                
                GameObject.Find("GamePlayManager").SendMessage("MissionFailed",false);
                sentFailMessage = true;
            }

        }
    }

    /// <summary>
    /// Private, so it can be reached only by name, such as through SendMessage; it is the only
    /// writer of pause.
    /// </summary>
    void isPaused(bool paused )
    {
        pause = paused;
    }
}

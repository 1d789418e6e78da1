/*
 * Runs a staged airfield assault. On any scene load other than Book it spawns three allies, two
 * turrets, two flak guns and eight enemies, registers the guns as specials with the PlaneManager,
 * and locks two groups of boss buildings (invincible, icon hidden) until their stage comes. Once
 * isPaused clears the pause flag, Update moves stageOfAerodrome from 0 to 4 as the PlaneManager
 * reports no special planes left. The order is wave 1, unlock building group 1, wave 2, unlock
 * group 2, then mission complete. buildingsPart1 and buildingsPart2 carry the locked buildings
 * from load until their unlock stage.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mission28Aerodrome : MonoBehaviour
{
    PlaneManager planeManager;
    GameObject player;

    bool pause = true;
    public bool turretsAreDestroyed;

    string missionNum = "28";

    /// <summary>
    /// Number of objects tagged planeBuildingEnemy, counted on each load after the boss buildings
    /// have been set up.
    /// </summary>
    public int lastLength;
    int planesThatHaveTakenOffIndex;
    float timerToMakePlanesTakeOff;

    GameObject planeObject;

    public GameObject[] AIArrayOfParkedPlanes = new GameObject[5];
    int totalAIPlanesToTakeOff = 5;

    /// <summary>
    /// Direct children of the Mission28BossPart1 and Mission28BossPart2 scene objects, cleared and
    /// refilled on every load.
    /// </summary>
    List<GameObject> buildingsPart1 = new List<GameObject>();
    List<GameObject> buildingsPart2 = new List<GameObject>();

    /// <summary>
    /// Stage meanings: 0 before wave 1, 1 while wave 1 is active, 2 while building group 1 is
    /// targetable, 3 while wave 2 is active, 4 while building group 2 is targetable.
    /// </summary>
    public int stageOfAerodrome;

  
    void OnLevelWasLoaded()
    {
        if (Application.loadedLevelName == "Book")
        {
            Destroy(this);
        }
        else
        {
            planeManager = GameObject.Find(
                "PlaneManager").GetComponent<PlaneManager>();
            
            planeObject = Resources.Load("3DGame/plane") as GameObject;

            // These counters are reset here and again after SpawnPlayer, so each load starts them
            // from zero.
            planesThatHaveTakenOffIndex = 0;
            timerToMakePlanesTakeOff = 0;
            stageOfAerodrome = 0;
            
            // Clearing first stops a later load from appending to buildings collected on an
            // earlier load.
            buildingsPart1.Clear();
            buildingsPart2.Clear();
                
                                         //Ally
            for (int i = 0; i < 3; i ++)
            {
                // Three allies at Mission28AllySpawn0 to 2, with difficulty 2; unlike the enemies,
                // they get no spawnPointObjectAI.
                GameObject plane_clone = Instantiate(planeObject, 
                    GameObject.Find("Mission"+missionNum+"AllySpawn" + i).transform.position, 
                    GameObject.Find("Mission"+missionNum+"AllySpawn" + i).transform.rotation) as GameObject;
              
                plane_clone.GetComponent<PlaneMovement>().planeTypeName = 
                    GameObject.Find("Mission"+missionNum+"AllySpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
             
                plane_clone.tag = "planeHelpAI";
            
                plane_clone.GetComponent<PlaneMovement>().AIDifficulty = 2; 
            } 
            
            //Turret
            for (int i = 0; i < 2; i ++)
            {
                // Resources.Load returns a plain Object, so the Instantiate result is cast with
                // as. The Turret component sits on a child named Turret, which transform.Find has
                // to locate. Each turret and flak gun is registered through AddNewSpecial, and
                // Update leaves stage 0 only when AreThereAnySpeicalPlanesLeft returns false.
                GameObject turret = Instantiate(Resources.Load("3DGame/turret"),
                GameObject.Find("Mission"+missionNum+"Turret" + i).transform.position,
                Quaternion.identity) as GameObject;
                
         
                turret.transform.Find("Turret").gameObject.GetComponent<Turret>().turretTurnSpeed = 0.025f;
                turret.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
                turret.transform.Find("Turret").gameObject.GetComponent<Turret>().targetObject = player;
                planeManager.AddNewSpecial(turret);
            }
            
            //Flack Gun
            for (int i = 0; i < 2; i ++)
            {
                GameObject flakGun= Instantiate(Resources.Load("3DGame/FlackGun"),
                GameObject.Find("Mission"+missionNum+"FlackGun" + i).transform.position,
                Quaternion.identity) as GameObject;
                
                planeManager.AddNewSpecial(flakGun);

            }
            
            
      
                      //Enemy
            for (int i = 0; i < 8; i ++)
            {
                // Eight enemies with difficulty 2 at Mission28AISpawn0 to 7, each keeping its
                // marker as spawnPointObjectAI.
                GameObject plane_clone = Instantiate(planeObject, 
                    GameObject.Find("Mission"+missionNum+"AISpawn" + i).transform.position, 
                    GameObject.Find("Mission"+missionNum+"AISpawn" + i).transform.rotation) as GameObject;

                plane_clone.GetComponent<PlaneMovement>().planeTypeName = 
                    GameObject.Find("Mission"+missionNum+"AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
                
                plane_clone.GetComponent<PlaneMovement>().spawnPointObjectAI = 
                    GameObject.Find("Mission"+missionNum+"AISpawn" + i).gameObject;
                
                plane_clone.tag = "planeAI";
            
                plane_clone.GetComponent<PlaneMovement>().AIDifficulty = 2; 
            }   
            
            //Set up buildings
            GameObject buildings1 = GameObject.Find("Mission"+missionNum+"BossPart1");
            
            // Iterating a Transform visits only its direct children, and each child must carry an
            // EnemyBuilding. Making it invincible, hiding its icon and setting
            // dontGetAddedAsEnemyWhenStart keeps it out of play until Update unlocks its group.
            foreach(Transform child in buildings1.transform)
            {
                buildingsPart1.Add(child.gameObject); 
                child.GetComponent<EnemyBuilding>().isInvincible = true;
                child.GetComponent<EnemyBuilding>().Icon.SetActive(false);
                child.GetComponent<EnemyBuilding>().dontGetAddedAsEnemyWhenStart = true;
                
            }   
            
            GameObject buildings2 = GameObject.Find("Mission"+missionNum+"BossPart2");
            
            foreach(Transform child in buildings2.transform)
            {
                buildingsPart2.Add(child.gameObject); 
                child.GetComponent<EnemyBuilding>().isInvincible = true;
                child.GetComponent<EnemyBuilding>().Icon.SetActive(false);
                child.GetComponent<EnemyBuilding>().dontGetAddedAsEnemyWhenStart = true;
            }   
            
            lastLength = GameObject.FindGameObjectsWithTag("planeBuildingEnemy").Length;
     
            SpawnPlayer();
            // Weather effects are switched off for this mission. The first child of the bomb GUI
            // is shown, and the bomb-view toggle is told to restore weapon mode 1.
            GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().turnOffweatherEffects = true;
            
            turretsAreDestroyed = false;
            
            planesThatHaveTakenOffIndex = 0;
            timerToMakePlanesTakeOff = 0;
            totalAIPlanesToTakeOff = 5;
            
            GameObject.Find("BombGUI").transform.GetChild(0).gameObject.SetActive(true);
            GameObject.Find("BombViewButton").GetComponent<BombViewToggle>().orginalPlayerWepondMode = 1;
            
            GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
            RenderSettings.skybox = (Material)Resources.Load("Skybox/NewSky");    
          
            GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
        }
    }

    /// <summary>
    /// Unlike the other spawns, the player takes identity rotation rather than the marker's
    /// rotation, so it faces world forward.
    /// </summary>
    public void SpawnPlayer()
    {
        GameObject.Find("MissionText").SendMessage("SentMissionText","Find and Destroy the Turrets");
        player = Instantiate(planeObject, 
            GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.position, Quaternion.identity) as GameObject;
        
        player.tag = "planePlayer";
        player.name = "Player";
        player.GetComponent<PlaneMovement>().shootMode = 1;
    }

    void Update()
    {   

        
        // The five stage blocks are separate ifs, not else-ifs. After one block advances
        // stageOfAerodrome, the next block is tested in the same frame and also runs if
        // AreThereAnySpeicalPlanesLeft still returns false at that point.
        if (!pause)
        {
              //SPECIALS
            
             //Spawn Wave 1
            if (!planeManager.AreThereAnySpeicalPlanesLeft() && player != null && stageOfAerodrome == 0)
            {  
                GameObject.Find("MissionText").SendMessage("SentMissionText","Defeat the Enemy Aircraft");
                planeManager.ActivateWaveSepcial(1); 
                stageOfAerodrome = 1;
            }
           
            //SpawnBuilding Part 1
            if (!planeManager.AreThereAnySpeicalPlanesLeft() && player != null && stageOfAerodrome == 1)
            {  

                GameObject.Find("MissionText").SendMessage("SentMissionText","Bomb the Buildings");
  
                // Unlocking a group makes each building vulnerable, shows its icon and registers
                // it through both AddNewEnemy and AddNewSpecial.
                for (int i = 0; i < buildingsPart1.Count; i ++)
                {
                    buildingsPart1[i].GetComponent<EnemyBuilding>().isInvincible = false;
                    buildingsPart1[i].GetComponent<EnemyBuilding>().Icon.SetActive(true);
                    planeManager.AddNewEnemy(buildingsPart1[i]);
                    planeManager.AddNewSpecial(buildingsPart1[i]);
                }
                
                stageOfAerodrome = 2;
            }
            
            //Spawn Wave 2
            if (!planeManager.AreThereAnySpeicalPlanesLeft() && player != null && stageOfAerodrome == 2)
            {  
                GameObject.Find("MissionText").SendMessage("SentMissionText","Defeat the Enemy Aircraft");
                planeManager.ActivateWaveSepcial(2); 
                stageOfAerodrome = 3;
            }
           
            //SpawnBuilding Part 2
            if (!planeManager.AreThereAnySpeicalPlanesLeft() && player != null && stageOfAerodrome == 3)
            {  
                GameObject.Find("MissionText").SendMessage("SentMissionText","Bomb the Buildings");
                
                for (int i = 0; i < buildingsPart2.Count; i ++)
                {
                    buildingsPart2[i].GetComponent<EnemyBuilding>().isInvincible = false;
                    buildingsPart2[i].GetComponent<EnemyBuilding>().Icon.SetActive(true);
                    planeManager.AddNewEnemy(buildingsPart2[i]);
                    planeManager.AddNewSpecial(buildingsPart2[i]);
                }
                
                stageOfAerodrome = 4;
            }
            
             //Complete
            if (!planeManager.AreThereAnySpeicalPlanesLeft() && player != null && stageOfAerodrome == 4)
            {  
                GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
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

/*
 * Sets up and runs a dogfight mission. When a scene other than Book loads, it spawns eight enemy
 * and four allied planes at named scene markers, spawns the player, starts the intro, sets the
 * skybox and tells the PlaneManager to build its plane list. Update then waits for isPaused to
 * clear the pause flag. Each time no planes remain while the player lives, it advances a wave
 * counter: it activates waves 1 and 2, then reports completion to the GamePlayManager.
 */
using UnityEngine;

public class Mission27Combat : MonoBehaviour
{
    PlaneManager planeManager;

    GameObject player;
    /// <summary>
    /// Six fixed world positions, refilled by GetAISpawnLocations on each load.
    /// </summary>
    Vector3[] CPUSpawnPositions = new Vector3[6];
    /// <summary>
    /// Starts true, so Update does nothing until isPaused(false) arrives.
    /// </summary>
    bool pause = true;
    string missionNum = "27";

    /// <summary>
    /// Counts how many times the field was found empty; reset to 0 on every load.
    /// </summary>
    int waveCount;

    GameObject planeObject;

    public Mission27Combat()
    {
        
    }

    void GetAISpawnLocations()
    {
      CPUSpawnPositions[0] = new Vector3(-60,400,-1500);
      CPUSpawnPositions[1] = new Vector3(60,400,-1500);  
      CPUSpawnPositions[2] = new Vector3(-300,250,-1800);
      CPUSpawnPositions[3] = new Vector3(280,400,-1500); 
      CPUSpawnPositions[4] = new Vector3(-700,150,-1600);
      CPUSpawnPositions[5] = new Vector3(0,400,-1500); 
    }

    void OnLevelWasLoaded()
    {
        // Loading the Book scene removes only this component; any other scene gets the full
        // mission setup.
        if (Application.loadedLevelName == "Book")
        {
            Destroy(this);
        }
        else
        {
          
            planeManager = GameObject.Find(
                "PlaneManager").GetComponent<PlaneManager>();
      
            planeObject = Resources.Load("3DGame/plane") as GameObject;
                
            GetAISpawnLocations();
      
            //Enemy
            for (int i = 0; i < 8; i ++)
            {
                // Markers are named by mission number and index, so i = 3 gives Mission27AISpawn3.
                // Each marker is looked up by name for position, rotation, plane type and spawn
                // reference, so a missing marker throws a NullReferenceException.
                GameObject plane_clone = Instantiate(planeObject, 
                    GameObject.Find("Mission"+missionNum+"AISpawn" + i).transform.position,
                    GameObject.Find("Mission"+missionNum+"AISpawn" + i).transform.rotation) as GameObject;
                
                plane_clone.GetComponent<PlaneMovement>().planeTypeName = 
                    GameObject.Find("Mission"+missionNum+"AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
                
                plane_clone.GetComponent<PlaneMovement>().spawnPointObjectAI = 
                    GameObject.Find("Mission"+missionNum+"AISpawn" + i).gameObject;
                
                // Enemies get the planeAI tag and difficulty 5; the allies below get planeHelpAI
                // and difficulty 2.
                plane_clone.tag = "planeAI";
            
                plane_clone.GetComponent<PlaneMovement>().AIDifficulty = 5;
            }   
        
            //Ally
            for (int i = 0; i < 4; i ++)
            {
                GameObject plane_clone = Instantiate(planeObject, 
                    GameObject.Find("Mission"+missionNum+"AllySpawn" + i).transform.position,
                    GameObject.Find("Mission"+missionNum+"AllySpawn" + i).transform.rotation) as GameObject;
                
                plane_clone.GetComponent<PlaneMovement>().planeTypeName = 
                    GameObject.Find("Mission"+missionNum+"AllySpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
            
                plane_clone.GetComponent<PlaneMovement>().spawnPointObjectAI = 
                    GameObject.Find("Mission"+missionNum+"AllySpawn" + i).gameObject;
                
                plane_clone.tag = "planeHelpAI";
            
                plane_clone.GetComponent<PlaneMovement>().AIDifficulty = 2; 
            }   
      
            SpawnPlayer();
 
            waveCount = 0;
            
            GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
         
            RenderSettings.skybox = 
                (Material)Resources.Load("Skybox/08-SunsetStorm-A");  
            
            // Sent last, once every plane and the player have been instantiated.
            GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
        
        }
    }

  /// <summary>
  /// Shows the objective and places the player at the Mission27PlayerSpawn marker with that
  /// marker's rotation; the name Player and tag planePlayer mark it, and shootMode is set to 1.
  /// </summary>
  public void SpawnPlayer()
  {
        GameObject.Find("MissionText").SendMessage("SentMissionText","Defeat the Enemy Aircraft");
        player = Instantiate(planeObject, 
            GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.position,
            GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject; 

       
        player.tag = "planePlayer";
        player.name = "Player";
        player.GetComponent<PlaneMovement>().shootMode = 1;

  }

    void Update()
    {   

        if (!pause)
        {
            //Progressing Waves
            if (!planeManager.AreThereAnyPlanesLeft(false) 
                && player != null) 
            {
                waveCount ++;
                
                if (waveCount <= 2)
                {
                    planeManager.ActivateWave(waveCount);
                }
                else
                {
                    GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
                }
                
            }
            
        }
    }

    /// <summary>
    /// Private, so other objects can reach it only by name, such as through SendMessage; it is the
    /// only place pause changes.
    /// </summary>
    void isPaused(bool paused )
    {
        pause = paused;
    }


}

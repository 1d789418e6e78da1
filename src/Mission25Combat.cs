/*
 * Runs a two-round dogfight mission. On level load it places eight enemy and five ally AI planes
 * at named scene spawns, then the player. Update advances a round counter each time the plane
 * manager reports no planes left: the first time activates wave 1, and the second time sends
 * MissionComplete. Nothing in Update runs until a message clears the pause flag, which starts
 * true.
 */
using UnityEngine;

public class Mission25Combat : MonoBehaviour {

    PlaneManager planeManager;
    GameObject player;
    int waveCount;
    GameObject planeObject;
    bool pause = true;
	/// <summary>
	/// Six fixed coordinates filled by GetAISpawnLocations; the spawn loops below place planes at
	/// scene objects instead.
	/// </summary>
	private Vector3[] CPUSpawnPositions = new Vector3[6];
    private string missionNum = "25";

    void GetAISpawnLocations()
    {
        CPUSpawnPositions[0] = new Vector3(-60, 400.0f, -1500);
        CPUSpawnPositions[1] = new Vector3(60, 400.0f, -1500);
        CPUSpawnPositions[2] = new Vector3(-300, 250.0f, -1800);
        CPUSpawnPositions[3] = new Vector3(280, 400.0f, -1500);
        CPUSpawnPositions[4] = new Vector3(-700, 150.0f, -1600);
        CPUSpawnPositions[5] = new Vector3(0, 400.0f, -1500);
    }


    void OnLevelWasLoaded()
    {
        if (Application.loadedLevelName == "Book")
        {
            Destroy(this);
            return;
        }    
       
        planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();	
		planeObject  = Resources.Load("3DGame/plane") as GameObject;	

		GetAISpawnLocations ();


		//Create AI 
		for(int i=0;i<8;i++)
		{		   
            // Enemies i = 0 to 7 take position, rotation and type from "Mission25AISpawn" + i at
            // difficulty 6; allies use "Mission25AllySpawn0" to "Mission25AllySpawn4" at
            // difficulty 4.
            GameObject planeEnemyAI = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position,
                GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation);
            planeEnemyAI.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;            
            planeEnemyAI.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AISpawn" + i).gameObject;
			
			planeEnemyAI.tag = "planeAI";
            planeEnemyAI.GetComponent<PlaneMovement>().AIDifficulty = 6f;
		}

		//Create ally AI
		for(int i=0;i<5;i++)
		{
           
            GameObject planeAllyAI = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.position,
                GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.rotation);
            planeAllyAI.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
            planeAllyAI.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).gameObject;
			
			planeAllyAI.tag = "planeHelpAI";
            planeAllyAI.GetComponent<PlaneMovement>().AIDifficulty = 4f;
		} 

		SpawnPlayer();

		// Zero means wave 1 has not started yet.
		waveCount = 0;
        GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");
        RenderSettings.skybox = (Material)Resources.Load("Skybox/003-Dawn Overcast");
        GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
    }
       
    //spawn player   
    public void SpawnPlayer()
    {
        GameObject.Find("MissionText").SendMessage("SentMissionText", "Defeat the Enemy Aircraft");
        player = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position,
            GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation);
        player.tag = "planePlayer";
        player.name = "Player";
        player.GetComponent<PlaneMovement>().shootMode = 1;
    }      
     
    void Update()
    {        
        if (!pause)
        {
            // Example: waveCount goes from 0 to 1 and wave 1 starts; once that wave is cleared it
            // goes to 2 and the mission completes. A null player halts the count.
            if (!planeManager.AreThereAnyPlanesLeft(false) && player != null)              
            {
				waveCount++;
				if(waveCount == 1)
				{
					planeManager.ActivateWave (waveCount);
				}
				else
				{
                    GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				}
            }
        }
    }

    void isPaused(bool paused)
    {
        // Set by message; while true, Update does nothing.
        pause = paused;
    }   
}

/*
 * Runs a ground-enemy interception mission. On load it spawns six ground enemies at named spawn
 * objects, six enemy and three ally AI planes and the player, and turns weather effects off. Each
 * ground enemy is tagged planeBuildingEnemy and registered with the plane manager as a follow
 * target and a special. Update spawns a second batch of six and starts wave 1 when the first batch
 * is gone, and completes the mission when the second batch is gone. It fails the mission once when
 * GroundEnemyFinishPath has set its flag, and SpawnEnemyPath(true) spawns a single enemy resumed
 * at a checkpoint.
 */
using UnityEngine;

public class Mission26GroundEnemy : MonoBehaviour {

    PlaneManager planeManager;
    GameObject player;
    bool groundEnemyFinishPath;
    bool sentFailMessage;
    /// <summary>
    /// Public. It is false while the first batch of ground enemies is alive and true once Update
    /// has spawned the second batch.
    /// </summary>
    public bool firstWaveDone;

    /// <summary>
    /// Counts waves started by Update; the check below only lets wave 1 activate.
    /// </summary>
    int waveCount;

	/// <summary>
	/// Fixed coordinates filled by GetAISpawnLocations; the spawns below use scene objects instead.
	/// </summary>
	private Vector3[] groundSpawnPositions = new Vector3[6];
    private Vector3[] CPUSpawnPositions = new Vector3[2];

    GameObject planeObject;
    private string missionNum = "26";

    private bool pause = true;

    void GetAISpawnLocations()
    {
        groundSpawnPositions[0] = new Vector3(314, -1, -1744);
        groundSpawnPositions[1] = new Vector3(274, -1, -1744);
        groundSpawnPositions[2] = new Vector3(228, -1, -1744);
        groundSpawnPositions[3] = new Vector3(187, -1, -1744);
        groundSpawnPositions[4] = new Vector3(147, -1, -1744);
        groundSpawnPositions[5] = new Vector3(107, -1, -1744);

        CPUSpawnPositions[0] = new Vector3(-60, 400.0f, -1500);
        CPUSpawnPositions[1] = new Vector3(60, 400.0f, -1500);

    }

    private void Start()
    {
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

        // Spawns the first batch of six ground enemies before the flags are reset.
        SpawnEnemyPath(false);

        sentFailMessage = false;
        groundEnemyFinishPath = false;
        firstWaveDone = false;


		//Create AI 
		for(int i=0;i<6;i++)
		{		   
            GameObject planeEnemyAI = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position,
                GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation);
            planeEnemyAI.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
            planeEnemyAI.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AISpawn" + i).gameObject;
			
			planeEnemyAI.tag = "planeAI";
            // Enemy planes fly at difficulty 0; the three allies below get no difficulty
            // assignment here.
            planeEnemyAI.GetComponent<PlaneMovement>().AIDifficulty = 0f;
		}

		//Create ally AI
		for(int i=0;i<3;i++)
		{
           
            GameObject planeAllyAI = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.position,
                GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.rotation);
            planeAllyAI.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
            planeAllyAI.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).gameObject;
			
			planeAllyAI.tag = "planeHelpAI";
		} 

		SpawnPlayer();


        // Tells the game play manager to disable weather for this mission.
        GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().turnOffweatherEffects = true;


		waveCount = 0;
        GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");
        RenderSettings.skybox = (Material)Resources.Load("Skybox/003-Dawn Overcast");
        GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
    }

    private void GroundEnemyFinishPath()
    {
        // Private, so it is reachable only through a Unity message such as SendMessage; the flag
        // makes Update fail the mission.
        groundEnemyFinishPath = true;
    }


    //different than first one - spawns a single one at restest   
    public void SpawnEnemyPath(bool restartingDuringMission)
    {
        
        int howManyEnemies;
        // A checkpoint restart spawns one enemy from "Mission26GroundEnemy0"; a normal spawn
        // creates six, from "Mission26GroundEnemy0" to "Mission26GroundEnemy5".
        if(restartingDuringMission)
        {howManyEnemies=1;}else{howManyEnemies=6;}

        // Clears any pending escape before the new enemies exist, so a restart does not fail
        // straight away.
        groundEnemyFinishPath = false;
        for (int i = 0; i < howManyEnemies; i++)         {            
            GameObject groundEnemy = (GameObject)Instantiate(Resources.Load("3DGame/GroundEnemy"), GameObject.Find("Mission" + missionNum + "GroundEnemy" + i).transform.position,
                GameObject.Find("Mission" + missionNum + "GroundEnemy" + i).transform.rotation);
            groundEnemy.SendMessage("SetMissionNum", missionNum);
            groundEnemy.tag = "planeBuildingEnemy";
            GameObject.Find("PlaneManager").SendMessage("AddNewFollow", groundEnemy);//adds objectt that can be followed by ai player
            //special objects is the list of important objects not to leave out of mission
            GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(groundEnemy);

            if (restartingDuringMission)
            {//when spawning a checkpoint you need to add enemy
                GameObject.Find("PlaneManager").SendMessage("AddEnemy", groundEnemy);
                groundEnemy.SendMessage("SetCurrentWayPoint", GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().onPathCheckPointNum);
                groundEnemy.SendMessage("isPaused", false);
                sentFailMessage = false;
            }
        }

    }
    //spawn player   
    public void SpawnPlayer()
    {
        GameObject.Find("MissionText").SendMessage("SentMissionText", "Destroy the Ground Enemies Before they Escape");
        player = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position,
            GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation);      

        // After a checkpoint the player takes the rotation of the object returned by
        // MoveCloseToFollowObject, then moves 10 units above it and 20 units back along its
        // forward; an object at (100, 0, 50) facing +z gives (100, 10, 30).
        if (GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().onPathCheckPointNum > 0)
        {//turn object to be faving other direction
            player.transform.rotation = GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.rotation;
            player.transform.position = GameObject.Find("PlaneManager").GetComponent<PlaneManager>().MoveCloseToFollowObject().transform.position + new Vector3(0, 10, 0);
            player.transform.position = player.transform.position + (player.transform.forward * -20);
        }
        player.tag = "planePlayer";
        player.name = "Player";
    }  
     
    void Update()
    {
            //this is here because this code was copied from ally convviy protection mission
            if (Application.isEditor && Input.GetKeyDown(KeyCode.Y))
            {
                groundEnemyFinishPath = true;
            }

            if (!pause && !sentFailMessage)
            {
                // With no ground enemy left and firstWaveDone false, spawn the second batch of
                // six, rebuild the plane list and start wave 1 as waveCount goes from 0 to 1.
                if (GameObject.FindGameObjectWithTag("planeBuildingEnemy") == null && player != null && firstWaveDone == false)
                {
                    SpawnEnemyPath(false);
                    firstWaveDone = true;
                    GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");

                    waveCount++;
                    if (waveCount <= 1)
                    {
                        planeManager.ActivateWave(waveCount);
                    }
                }

                //wave management
                if (GameObject.FindGameObjectWithTag("planeBuildingEnemy") == null && player != null && firstWaveDone == true)
                {
                    GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
                }

                // An escape fails the mission once; sentFailMessage blocks further checks until a
                // checkpoint respawn clears it.
                if (groundEnemyFinishPath == true)
                {
                    GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().failedBecaseEnemyGotAway = true;
                    GameObject.Find("GamePlayManager").SendMessage("SetMissionFailMessage", "Enemy Got Away|Ally Détruit");
                    GameObject.Find("GamePlayManager").SendMessage("MissionFailed", false);
                    sentFailMessage = true;
                }
            }
    }

    void isPaused(bool paused)
    {
        // Set by message; while true, Update does nothing.
        pause = paused;
    }   
}

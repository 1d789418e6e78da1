/*
 * Sets up and runs an air-combat scene. On load it places a fog wall, spawns twelve enemy planes,
 * six allies and the player from named scene markers, and sets the sky and weather. Update waits
 * until PlaneManager reports no planes left. The first time, it activates wave 1, and the next
 * time it sends MissionComplete, both only while the player exists. The pause flag, changed
 * through isPaused, gates this progression.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission35Combat : MonoBehaviour
{
	
	PlaneManager planeManager;
	GameObject player;
	public int indexOfSpawningPlanes;
	public int spawnNextBatch;
	
	GameObject planeObject;
	Vector3[] CPUSpawnPositions = new Vector3[6];
	/// <summary>
	/// Starts true, so nothing advances until isPaused(false) is received.
	/// </summary>
	bool pause = true;
	
	/// <summary>
	/// Starts at 0. The first cleared check makes it 1 and activates wave 1, and the second makes
	/// it 2 and completes the mission.
	/// </summary>
	int waveCount; 
	
	string missionNum = "35";
	
	
	
	void GetAISpawnLocations()
	{	  	
		
		CPUSpawnPositions[0] = new Vector3(-60,400,-1500);
		CPUSpawnPositions[1] = new Vector3(60,400,-1500);
		CPUSpawnPositions[2] = new Vector3(-300, 250, -1800);
		CPUSpawnPositions[3] = new Vector3(280,400,-1500);
		CPUSpawnPositions[4] = new Vector3(-700, 150, -1600);
		CPUSpawnPositions[5] = new Vector3(0,400,-1500);
	}
	
	
	
	void OnLevelWasLoaded()
	{
				
		// Destroy is deferred to the end of the frame, so the return is what stops setup in the
		// Book scene.
		if(Application.loadedLevelName == "Book")
		{
			Destroy(this);
			return;
		}
		
		// Both spawning and Update use planeManager. A missing PlaneManager object makes Find
		// return null, and GetComponent then throws.
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		
		
		planeObject = Resources.Load("3DGame/plane") as GameObject;
		
		
		GetAISpawnLocations();
		
		//set fog wall
		GameObject fogWall = Instantiate(Resources.Load("3DGame/HighFlyingBarrior"), new Vector3(1650, 1614, 3800), Quaternion.Euler(new Vector3(-90,-90, 0))) as GameObject;
		
		
		//spawn AI planes
		
		for(int i = 0; i < 12; i ++)
		{
			// Markers Mission35AISpawn0 to Mission35AISpawn11 must all exist, for example
			// Mission35AISpawn7 when i is 7, or Find returns null and the call throws.
			GameObject enemyPlane = Instantiate(planeObject,GameObject.Find("Mission"+missionNum+"AISpawn"+i).transform.position ,GameObject.Find("Mission"+missionNum+"AISpawn"+i).transform.rotation) as GameObject;
			enemyPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission"+missionNum+"AISpawn"+i).GetComponent<SpawnTypeOfPlane>().planeName;
			enemyPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission"+missionNum+"AISpawn"+i).gameObject;	
			enemyPlane.tag = "planeAI"; 	
			enemyPlane.GetComponent<PlaneMovement>().AIDifficulty = 6f;
		}	
		
		
		for(int i = 0; i < 6; i++)
		{
			// Allies come from Mission35AllySpawn0 to Mission35AllySpawn5. They are tagged
			// planeHelpAI and get difficulty 5 instead of the enemies' 6.
			GameObject allyPlane = Instantiate(planeObject,GameObject.Find("Mission"+missionNum+"AllySpawn"+i).transform.position ,GameObject.Find("Mission"+missionNum+"AllySpawn"+i).transform.rotation) as GameObject;
			allyPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission"+missionNum+"AllySpawn"+i).GetComponent<SpawnTypeOfPlane>().planeName;
			allyPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission"+missionNum+"AllySpawn"+i).gameObject;
			allyPlane.tag = "planeHelpAI"; 
			allyPlane.GetComponent<PlaneMovement>().AIDifficulty = 5f;
		}
		
		//spawn player
		SpawnPlayer();
		
		
		
		GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
		
		
		GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().turnOffweatherEffects = true;
		RenderSettings.skybox = Resources.Load("Skybox/08-SunsetStorm-A") as Material;
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
		
		
	}
	
	
	
	public void SpawnPlayer()
	{
		GameObject.Find("MissionText").SendMessage("SentMissionText","Defeat the Enemy Aircraft");
		player = Instantiate(planeObject,GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.position , GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement>().shootMode = 1;
		
	}
	
	
	void Update()
	{
		
		if(pause == false)
		{
			
			if(!planeManager.AreThereAnyPlanesLeft(false))
			{
				// A destroyed player equals null under Unity's equality, so neither the wave nor
				// completion happens after the player is lost.
				if(player != null)
				{
					
					waveCount += 1;
					if (waveCount <= 1)
					{
						//activate waves
						planeManager.ActivateWave(waveCount);
					}
					else
					{
						//go to win screen
						GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
					}
				}
				
				
			}
			
			
		}
		
		// This editor-only key forces wave 1, ignores pause and leaves waveCount unchanged.
		if (Application.isEditor && Input.GetKeyDown(KeyCode.L) ){
			
			planeManager.ActivateWave(1);
			
		}
		
		
	}
	
	/// <summary>
	/// This is private, so it is reachable only through Unity message dispatch or from within this
	/// class.
	/// </summary>
	void isPaused(bool paused)
	{
		this.pause = paused;
	}
	

	
}

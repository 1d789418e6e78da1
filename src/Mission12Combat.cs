/*
 * Runs a dogfight mission in two rounds. OnLevelWasLoaded spawns six enemies at difficulty 4 and
 * two allies at difficulty 2, each taking its type from its spawn point, and then spawns the
 * player. Next it plays the intro, sets the lighting and skybox, and has PlaneManager populate its
 * plane list. While unpaused, Update counts each time PlaneManager reports no planes left. The
 * first clear activates wave 1, and the next clear sends MissionComplete.
 */
using UnityEngine;

public class Mission12Combat : MonoBehaviour {

	private PlaneManager planeManager;
	
	private GameObject player;
	
	/// <summary>
	/// Starts true, so Update does nothing until an isPaused message clears it.
	/// </summary>
	private bool pause = true;
	
	private string missionNum = "12";
	
	private GameObject planeObject;
	
	/// <summary>
	/// Counts cleared rounds, and is 0 until the first clear.
	/// </summary>
	private int waveCount;
	
	
	void OnLevelWasLoaded(){
		
		if(Application.loadedLevelName == "Book")
		{
			//no need for a script if book is loaded
			Destroy(this);
			return;
		}
		
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		planeObject = Resources.Load("3DGame/plane") as GameObject;
		
		for(int i = 0; i < 6; i++)
			
		{
			GameObject enemyPlane = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position, 
				                           GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation) as GameObject;
			
			// Each spawn point's SpawnTypeOfPlane chooses the plane type, and the spawn object
			// itself is stored on the plane.
			enemyPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			
			enemyPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AISpawn" + i).gameObject;
			
			enemyPlane.tag = "planeAI"; 
			
			enemyPlane.GetComponent<PlaneMovement>().AIDifficulty = 4;
			
		}
		
		for(int i = 0; i < 2; i++)
			
		{
			GameObject allyPlane = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.position, 
				                           GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.rotation) as GameObject;
			
			allyPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			
			allyPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AllySpawn" + i).gameObject;
			
			allyPlane.tag = "planeHelpAI"; 
			
			allyPlane.GetComponent<PlaneMovement>().AIDifficulty = 2;
			
		}
		
		SpawnPlayer();

		waveCount = 0;
		GameObject.Find("Mission" + missionNum + "_Intro").SendMessage("Play");
		
		
		planeManager.SendMessage("OverwriteShadowMapNotBasedOnSkybox", "BelgiumWestSun");
		
		RenderSettings.skybox = Resources.Load("Skybox/005-MidDaySunny") as Material;
		

		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");

	}
	
	
	
	public void SpawnPlayer()
	{
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Defeat the Enemy Aircraft");
		
		player = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position, 
			                           GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement>().shootMode = 1;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!pause)
		{
			
			if(!planeManager.AreThereAnyPlanesLeft(false))
			{
				// Without a player, waveCount is not raised, so the mission neither advances nor
				// completes.
				if(player != null)
				{
					// Trace: on the first clear, waveCount becomes 1 and wave 1 is activated. On
					// the second clear it becomes 2 and MissionComplete is sent. Because waveCount
					// keeps rising while the check holds, the message repeats on each later frame.
					waveCount++;
					if(waveCount <= 1)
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

	}
	


	/// <summary>
	/// Receives the pause state by message.
	/// </summary>
	void isPaused(bool paused){
		pause = paused;
	}
}

using UnityEngine;

//This is the Mission5Combat scene
public class Mission5Combat : MonoBehaviour 
{
	private PlaneManager planeManager; //Used to talk to the PlaneManager in the scene
	private GameObject player, planeObject; //Objects of the plane
	private int waveCount; //How many waves we've had in this scene
	private string missionNum = "5"; //Which mission number we are on in the game

	//Amount of AI this scene uses
	Vector3[] CPUSpawnPositions = new Vector3[1];
	
	//Starts first and only does this once
	void GetAISpawnLocations()
	{
		CPUSpawnPositions[0] = new Vector3(-60f, 400f, -1500f);
	}
	
	//Happens after simiar to START, but works better with moving over scenes
	void OnLevelWasLoaded()
	{
		//Change in the book, cause it doesnt need a manager, it can kill itself
		if(Application.loadedLevelName == "Book")
		{
			Destroy(this);
		}
		else
		{
		//Get the players's manager so we can hand off AI planes to it
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		//Find the plane
		planeObject = Resources.Load("3DGame/plane") as GameObject;
		
		//Spawn in the AI planes and give them their plane model and behavoir
		for(int i = 0; i < 2; i++)
		{
		GameObject currentEnemyPlane = Instantiate(planeObject, new Vector3(GameObject.Find("Mission5AISpawn" + i).transform.position.x, GameObject.Find("Mission5AISpawn" + i).transform.position.y, GameObject.Find("Mission5AISpawn" + i).transform.position.z), GameObject.Find("Mission5AISpawn" + i).transform.rotation )as GameObject;
			
			currentEnemyPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission5AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			currentEnemyPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission5AISpawn" + i).gameObject;
			currentEnemyPlane.tag = "planeAI";
			currentEnemyPlane.GetComponent<PlaneMovement>().AIDifficulty = 2;
		}
		
		//Spawn in player plane
		SpawnPlayer();
		
		//Reset values when the level loads
		waveCount = 0;
		
		//Play the intro objects
		GameObject.Find("Mission5_Intro").SendMessage("Play");
		
		//Setup this scene differently
		planeManager.SendMessage("OverwriteShadowMapNotBasedOnSkybox", "BelgiumWestSun");
		RenderSettings.skybox = Resources.Load("Skybox/NewBlue") as Material;
		
		//Let the planemanager know to handle the new planes. Basically makes them show up in the HUD
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
		}
	}
	
	
	//Spawns in a player, only user input planes get removed from the Plane list if they die in-game..
	//..because they don't show up in the HUD minimap, so it conserves resources
	public void SpawnPlayer()
	{
		//First, send the objective over to the text manager
		GameObject.Find("MissionText").SendMessage("SentMissionText", "You found an Enemy Plane, Shoot them Down");
		
		//Spawn in and tag the player plane
		player = Instantiate(planeObject, new Vector3(GameObject.Find("Mission5PlayerSpawn").transform.position.x, GameObject.Find("Mission5PlayerSpawn").transform.position.y, GameObject.Find("Mission5PlayerSpawn").transform.position.z), GameObject.Find("Mission5PlayerSpawn").transform.rotation )as GameObject;
		player.tag = "planePlayer";
		
		//Make the GameObject&Transform name "Player" so other code can reference it. //NOTE: PlayerCamera.cs has a string to look for it
		player.name = "Player";
		
		//Give the plane some behavoir, in this case, firing normal bullets
		player.GetComponent<PlaneMovement>().shootMode = 1;
	}

	//Called during Update when AI are all destroyed on this level
	void Update () 
	{
		if(pause == false)
		{
			//If the current wave is cleared, go to the next one
			//..The code avoids find() in update by tracking if the player is ""dead"" (null)
			if(planeManager.AreThereAnyPlanesLeft(false) == false && player != null)
			{
			//Increment to next wave
			waveCount++;
			
			//Only run if there are more waves to run
			if(waveCount <= 1)
			{
				planeManager.ActivateWave(waveCount);
				
			//The end of the game
			}else
			{
				//Runs the gameplaymanger MissionComplete()
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
			}
			}
		}
	}
	
	//Part of the pasue game system
	bool pause = true;
	void isPaused(bool paused) {
		pause = paused;
	}
	
}

/*
 * Runs a dogfight mission. When a level loads, it spawns five enemy AI planes and two helper AI
 * planes at scene markers, all at difficulty 2. It then spawns the player with shootMode 1, turns
 * off weather effects, plays the intro and has the PlaneManager populate its list. Update, once
 * unpaused, reports completion when the manager says no planes remain while the player exists.
 */
using UnityEngine;

public class Mission20Combat : MonoBehaviour {
	
	private PlaneManager planeManager;
	private GameObject player;
	private GameObject commanderPlane;
	private bool pause = true;
	private string missionNum = "20";
	private Vector3[] CPUSpawnPositions = new Vector3[6];
	private Vector3[] allySpawnPositions = new Vector3[2];
	private GameObject planeObject;

	/// <summary>
	/// Fills the position arrays with fixed world coordinates: six enemy entries and two ally
	/// entries.
	/// </summary>
	void GetAISpawnLocations(){
		//Enemies
		CPUSpawnPositions[0] = new Vector3(-60, 400, -1500);
		CPUSpawnPositions[1] = new Vector3(60, 400, -1500);
		CPUSpawnPositions[2] = new Vector3(-300, 250, -1800);
		CPUSpawnPositions[3] = new Vector3(280, 400, -1500);
		CPUSpawnPositions[4] = new Vector3(-700, 150, -1600);
		CPUSpawnPositions[5] = new Vector3(0, 400, -1500);
		
		//Allies
		allySpawnPositions[0] = new Vector3(200, 350, -1700);
		allySpawnPositions[1] = new Vector3(-100, 300, -1700);
	}

	void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName == "Book"){
			Destroy (this);
			return;
		}
		
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		planeObject = Resources.Load("3DGame/plane") as GameObject;
		
		GetAISpawnLocations();
		
		// The markers Mission20AISpawn0 to Mission20AISpawn4 must exist with a SpawnTypeOfPlane.
		// Each plane takes its type and spawn object from its marker.
		for(int i = 0;i < 5;i++){
			GameObject newPlane = Instantiate (planeObject,GameObject.Find("Mission"+missionNum+"AISpawn"+i).transform.position,GameObject.Find("Mission"+missionNum+"AISpawn"+i).transform.rotation) as GameObject;
			newPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission"+missionNum+"AISpawn"+i).GetComponent<SpawnTypeOfPlane>().planeName;
			newPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission"+missionNum+"AISpawn"+i).gameObject;
			newPlane.tag = "planeAI";
			newPlane.GetComponent<PlaneMovement>().AIDifficulty = 2.0f;
		}
		
		for(int i = 0;i < 2;i++){
			GameObject newPlane = Instantiate (planeObject,GameObject.Find("Mission"+missionNum+"AllySpawn"+i).transform.position,GameObject.Find("Mission"+missionNum+"AllySpawn"+i).transform.rotation) as GameObject;
			newPlane.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission"+missionNum+"AllySpawn"+i).GetComponent<SpawnTypeOfPlane>().planeName;
			newPlane.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission"+missionNum+"AllySpawn"+i).gameObject;
			// The planeHelpAI tag separates the two helpers from the planeAI enemies spawned
			// above.
			newPlane.tag = "planeHelpAI";
			newPlane.GetComponent<PlaneMovement>().AIDifficulty = 2.0f;
		}
		
		SpawnPlayer();
		
		// Set before the intro plays and the plane list is populated.
		GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().turnOffweatherEffects = true;
		GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
		RenderSettings.skybox = Resources.Load("Skybox/002-Dawn Gold") as Material;
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}
	
	public void SpawnPlayer(){
		GameObject.Find("MissionText").SendMessage("SentMissionText","Defeat the Enemy Aircraft");
		
		player = Instantiate (planeObject,GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.position,GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement>().shootMode = 1;
	}

	void Update () {
		if(!pause){
			// No flag is set here, so MissionComplete is sent on every unpaused frame in which the
			// condition holds.
			if(!planeManager.AreThereAnyPlanesLeft(false) && player != null){
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
			}
		}
	}
	
	void isPaused(bool paused){
		pause = paused;
	}
}

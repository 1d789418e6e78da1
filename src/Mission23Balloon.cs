/*
 * Sets up a mission with two balloons carrying turrets, seven enemy planes at difficulty 6 and two
 * allied planes at difficulty 2. The player, the weather setting, the intro and the skybox follow.
 * Update works in two stages counted by waveCount. The first time AreThereAnyPlanesLeft(false)
 * returns false, it calls ActivateWave(1) on the PlaneManager, and the second time it reports
 * MissionComplete.
 */
using UnityEngine;

public class Mission23Balloon : MonoBehaviour {
	PlaneManager planeManager;
	GameObject player;
	GameObject planeObject;
	int waveCount; 

	bool pause = true;
	string missionNum = "23";

	void Start () {

	}

	void OnLevelWasLoaded() {
		if (Application.loadedLevelName == "Book") {
			Destroy (this);
		} else {

		planeManager = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>();

		planeObject = Resources.Load ("3DGame/plane") as GameObject;

		for(int i = 0; i < 2; i++)
			{
				GameObject balloon = Instantiate (Resources.Load ("3DGame/ObBalloon"), GameObject.Find ("Mission"+missionNum+"BalloonSpawn"+i).transform.position, GameObject.Find ("Mission"+missionNum+"BalloonSpawn"+i).transform.rotation) as GameObject;
				// Balloons are tagged planeBuildingEnemy, apart from the planeAI tag given to the
				// enemy planes.
				balloon.tag = "planeBuildingEnemy";
				
				
				
				// Each turret is placed at the balloon's ShootPosition child and parented to it so
				// that it moves with the balloon. Its tag is cleared to Untagged.
				GameObject turretPlaced = Instantiate(Resources.Load("3DGame/turret"),balloon.transform.Find("ShootPosition").transform.position,Quaternion.identity) as GameObject;
				turretPlaced.tag = "Untagged";
				turretPlaced.transform.parent = balloon.transform.Find("ShootPosition");
				
				//Limits the View of the turret
				turretPlaced.transform.Find("MaximFlak").gameObject.SetActive(false);
				turretPlaced.transform.Find("Turret/Gun").gameObject.SetActive(false);
				
				turretPlaced.transform.Find("Icon").gameObject.SetActive(false);
				// The inner Turret component gets level 5 and a pitch clamp from -10 to 30. The
				// outer object's BoxCollider is switched off.
				turretPlaced.transform.Find("Turret").gameObject.GetComponent<Turret>().levelOfTurret = 5;
				turretPlaced.GetComponent<BoxCollider>().enabled = false;
				turretPlaced.transform.Find("Turret").gameObject.GetComponent<Turret>().clampTurretMinX = -10;
				turretPlaced.transform.Find("Turret").gameObject.GetComponent<Turret>().clampTurretMaxX = 30;
				
				
				turretPlaced.transform.Find("Turret").gameObject.GetComponent<Turret>().targetObject = player;
			}

		for (int i = 0; i < 7; i++) {
			// Uses markers Mission23AISpawn0 to Mission23AISpawn6; the allies below use
			// Mission23AllySpawn0 and 1. Every one must exist, or the lookup returns null and
			// throws.
			GameObject planeSpawned = Instantiate (planeObject, GameObject.Find ("Mission"+missionNum+"AISpawn" + i ).transform.position, GameObject.Find ("Mission"+missionNum+"AISpawn" + i ).transform.rotation) as GameObject;
			planeSpawned.GetComponent<PlaneMovement> ().planeTypeName = GameObject.Find ("Mission"+missionNum+"AISpawn" + i ).GetComponent<SpawnTypeOfPlane> ().planeName;
			planeSpawned.GetComponent<PlaneMovement> ().spawnPointObjectAI = GameObject.Find ("Mission"+missionNum+"AISpawn" +i).gameObject;
			planeSpawned.tag = "planeAI";
			planeSpawned.GetComponent<PlaneMovement> ().AIDifficulty = 6;
		}

		for (int i = 0; i < 2; i++) {
			GameObject planeSpawned = Instantiate (planeObject, GameObject.Find ("Mission"+missionNum+"AllySpawn" + i ).transform.position, GameObject.Find ("Mission"+missionNum+"AllySpawn" + i ).transform.rotation) as GameObject;
			planeSpawned.GetComponent<PlaneMovement> ().planeTypeName = GameObject.Find ("Mission"+missionNum+"AllySpawn" + i ).GetComponent<SpawnTypeOfPlane> ().planeName;
			planeSpawned.GetComponent<PlaneMovement> ().spawnPointObjectAI = GameObject.Find ("Mission"+missionNum+"AllySpawn" +i).gameObject;
			planeSpawned.tag = "planeHelpAI";
			
			planeSpawned.GetComponent<PlaneMovement> ().AIDifficulty = 2;
			
		}

		//We have one player
		SpawnPlayer ();





		GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ().turnOffweatherEffects = true;
		// Reset on every load so that the wave sequence in Update starts over.
		waveCount = 0;


		GameObject.Find ("Mission"+missionNum+"_Intro").SendMessage ("Play");
			RenderSettings.skybox = (Material)Resources.Load ("Skybox/NewSky");
		 
		
			GameObject.Find ("PlaneManager").SendMessage ("PopulateListOfPlanes");

			}
	}

	public void SpawnPlayer()
	{
		GameObject.Find ("MissionText").SendMessage ("SentMissionText", "Defeat the Enemy Aircraft");
		player = Instantiate (planeObject, GameObject.Find ("Mission"+missionNum+"PlayerSpawn").transform.position, GameObject.Find ("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";

	}

	void Update () {
		//Stops it from causing an error near the end of the level
		if (pause == false && planeManager.AreThereAnyPlanesLeft (false) == false && player != null) {


			// On the first clear, waveCount goes from 0 to 1, so ActivateWave(1) starts another
			// wave. On the next clear it goes to 2 and the mission completes.
			waveCount ++;
			if(waveCount <= 1)
			{
				planeManager.ActivateWave(waveCount);
			}
			else
			{
				GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
			}
		}
	}

	/// <summary>
	/// pause starts true, so no wave or completion check runs until a false value arrives by
	/// message.
	/// </summary>
	private void isPaused(bool paused) {
		pause = paused;	
	}
}

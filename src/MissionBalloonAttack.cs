/*
 * Sets up a balloon attack mission in which each observation balloon carries its own turret.
 * OnLevelWasLoaded first clears objects tagged planeBuildingEnemy, then exits on the Book scene.
 * Otherwise it spawns the player plane and six balloons, each with a turret aimed at the player,
 * and asks PlaneManager to rebuild its list. Update reports MissionComplete once unpaused, when no
 * planes remain and the player still exists.
 */
using UnityEngine;

public class MissionBalloonAttack : MonoBehaviour {

	
	Vector3[] balloonSpawnPositions = new Vector3[6];
	
	bool pause = true;
	
	PlaneManager planeManager;
	GameObject player;
	
	// Use this for initialization
	void Start () {

	}

	void GetAISpawnLocations () {
			balloonSpawnPositions[0] = new Vector3(-200, 600, -1500); //NorthWest
			balloonSpawnPositions[1] = new Vector3(-75, 300, -1800); //NorthEast
			balloonSpawnPositions[2] = new Vector3(-300, 250, -2100); //SouthWest
			balloonSpawnPositions[3] = new Vector3(500, 500, -1200); //SouthEast
			balloonSpawnPositions[4] = new Vector3(-700, 250, -1600); //UnderHanger
			balloonSpawnPositions[5] = new Vector3(0, 400, -1400); //UnderHanger
	}

	void OnLevelWasLoaded () {

		// This runs before the Book check, so tagged objects are removed on every scene load,
		// including Book.
		GameObject[] enemyBuildings = GameObject.FindGameObjectsWithTag("planeBuildingEnemy");
			foreach (GameObject building in enemyBuildings) {
              Destroy(building.gameObject);
			}
		
		GetAISpawnLocations();
		
		if(Application.loadedLevelName == "Book") {
			Destroy(this);
			return;
		}
		else {
			planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
			
			GameObject.Find("MissionText").SendMessage("SentMissionText", "Destroy all the Observation Balloons!");
			
			player = Instantiate(Resources.Load("3DGame/plane"), new Vector3(0, 400, -1600), Quaternion.identity) as GameObject;
			player.tag = "planePlayer";
			player.name = "Player";
			
			// One balloon per entry of the six-slot array. Each is tagged planeBuildingEnemy, the
			// same tag cleared at load.
			for (int rIndex = 0; rIndex < 6; rIndex++) {
				GameObject balloon = Instantiate(Resources.Load("3DGame/ObBalloon"), balloonSpawnPositions[rIndex], Quaternion.identity) as GameObject;
				balloon.tag = "planeBuildingEnemy";
				
				// Each turret spawns at the balloon's ShootPosition child and is parented to the
				// balloon, so it moves and is destroyed with it.
				GameObject turretBalloon = Instantiate(Resources.Load("3DGame/turret"), balloon.transform.Find("ShootPosition").transform.position, Quaternion.identity) as GameObject;
				turretBalloon.transform.parent = balloon.transform;
				// Limits the turret's X rotation to the range -50 to 30.
				turretBalloon.transform.Find("Turret").gameObject.GetComponent<Turret>().clampTurretMinX = -50;
				turretBalloon.transform.Find("Turret").gameObject.GetComponent<Turret>().clampTurretMaxX = 30;
				turretBalloon.transform.Find("Turret").gameObject.GetComponent<Turret>().targetObject = player;
			}
		}
		
		// Sent after spawning so the rebuilt list includes the balloons and the player.
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}

	// Update is called once per frame
	void Update () {
		
		if(!pause) {
			if(!planeManager.AreThereAnyPlanesLeft(false)) {
				if(player != null) {
					GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				}
			}
		}
	}
	
    void isPaused(bool paused) {
       pause = paused;
    }
}

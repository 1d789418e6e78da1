/*
 * Sets up the aerodrome attack mission when a scene loads, then watches for its end.
 * OnLevelWasLoaded removes this component on the "Book" scene. On any other scene it posts the
 * mission text, clears objects tagged planeBuildingEnemy, and spawns an ally plane, the player
 * plane and three turrets aimed at the player. It then asks PlaneManager to rebuild its plane
 * list. Update sends MissionComplete to GamePlayManager once the mission is unpaused, PlaneManager
 * reports no planes left and the player still exists.
 */
using UnityEngine;

public class MissionAerodrome : MonoBehaviour {
	
	Vector3[] balloonSpawnPositions = new Vector3[6];
	
	/// <summary>
	/// Starts true, so no completion check runs until an isPaused(false) message arrives.
	/// </summary>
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
		GetAISpawnLocations();
		
		if(Application.loadedLevelName == "Book") {
			Destroy(this);
			return;
		}
		else {
			GameObject.Find("MissionText").SendMessage("SentMissionText", "Destroy Aerodrome Base");
			planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();

			GameObject[] turrets = GameObject.FindGameObjectsWithTag("planeBuildingEnemy");
			foreach (GameObject turret in turrets) {
              Destroy(turret.gameObject);
			}

			// The ally gets the planeHelpAI tag and an AIDifficulty of 8 on its PlaneMovement.
			GameObject ally = Instantiate(Resources.Load("3DGame/plane"), new Vector3(-100, 400, -1500), Quaternion.identity) as GameObject;
			ally.tag = "planeHelpAI";
			ally.GetComponent<PlaneMovement>().AIDifficulty = 8;
			
			player = Instantiate(Resources.Load("3DGame/plane"), new Vector3(0, 400, -1600), Quaternion.identity) as GameObject;
			player.tag = "planePlayer";
			player.name = "Player";
			
			// rIndex runs from 1 to 3, so the scene must contain Turret1, Turret2 and Turret3.
			// Each new turret copies its marker's position and rotation.
			for (int rIndex = 1; rIndex < 4; rIndex++) {
				GameObject turret = Instantiate(Resources.Load("3DGame/turret"), GameObject.Find("Turret" + rIndex).transform.position, GameObject.Find("Turret" + rIndex).transform.rotation) as GameObject;
				turret.GetComponent<Turret>().turretTurnSpeed = 0.025f;
				// keepBaseGun goes on the child named Turret, while turn speed and target go on
				// the root's Turret component.
				turret.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
				turret.GetComponent<Turret>().targetObject = player;
			}
			
		}
		
		// Sent last so the rebuilt list includes the planes spawned above.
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

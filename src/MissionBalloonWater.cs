/*
 * Sets up a balloon mission over a separate area near x = -5000. OnLevelWasLoaded exits on the
 * Book scene. Otherwise it spawns six balloons tagged planeBuildingEnemy and a player plane facing
 * them, then asks PlaneManager to rebuild its list. Update reports MissionComplete once unpaused,
 * when no planes remain and the player still exists.
 */
using UnityEngine;

public class MissionBalloonWater : MonoBehaviour {

	
	Vector3[] balloonSpawnPositions = new Vector3[6];
	
	bool pause = true;
	
	PlaneManager planeManager;
	GameObject player;
	
	// Use this for initialization
	void Start () {

	}

	void GetAISpawnLocations () {
			balloonSpawnPositions[0] = new Vector3(-4680, 300, -1000); //NorthWest
			balloonSpawnPositions[1] = new Vector3(-4680, 250, -900); //NorthEast
			balloonSpawnPositions[2] = new Vector3(-5200, 450, -900); //SouthWest
			balloonSpawnPositions[3] = new Vector3(-5280, 150, -300); //SouthEast
			balloonSpawnPositions[4] = new Vector3(-4800, 225, -400); //UnderHanger
			balloonSpawnPositions[5] = new Vector3(-5000, 200, 200); //UnderHanger
	}

	void OnLevelWasLoaded () {
	
		if(Application.loadedLevelName == "Book") {
			Destroy(this);
			return;
		}
		else {
			// Fills the positions before the loop below reads them.
			GetAISpawnLocations();
			planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
			
			GameObject.Find("MissionText").SendMessage("SentMissionText", "Destroy all the Observation Balloons!");
			
			for (int rIndex = 0; rIndex < 6; rIndex++) {
				GameObject balloon = Instantiate(Resources.Load("3DGame/ObBalloon"), balloonSpawnPositions[rIndex], Quaternion.identity) as GameObject;
				balloon.tag = "planeBuildingEnemy";
			}
			// Euler(0,270,0) turns forward from +z to -x. That points toward the balloons, which
			// all lie at x -4680 to -5280, west of the spawn at x -4600.
			player = Instantiate(Resources.Load("3DGame/plane"), new Vector3(-4600, 125, -380), Quaternion.Euler(0,270,0)) as GameObject;
			player.tag = "planePlayer";
			player.name = "Player";
		}
		
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}

	// Update is called once per frame
	void Update () {
		
		// Every frame while unpaused, PlaneManager decides whether any planes remain.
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

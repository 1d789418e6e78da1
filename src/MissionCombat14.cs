/*
 * Sets up a mission with three enemy planes, a balloon carrying a turret, and the player plane,
 * then sends PopulateListOfPlanes to the plane manager. The balloon is tagged planeBuildingEnemy.
 * The turret is placed at the balloon's ShootPosition child and parented to the balloon, so its
 * transform follows the balloon's. Update watches for the end of the fight once unpaused.
 */
using UnityEngine;

public class MissionCombat14 : MonoBehaviour {
	PlaneManager planeManager;
	GameObject player;
	Vector3[] CPUSpawnPositions = new Vector3[3];
	Vector3[] allySpawnPositions = new Vector3[1];
	bool pause = true;

	void GetAISpawnLocations () {
		CPUSpawnPositions[0] = new Vector3 (-60f, 400f, -1500f);
		CPUSpawnPositions[1] = new Vector3 (60f, 400f, -1800f);
		CPUSpawnPositions[2] = new Vector3 (0f, 350f, -1500f);
	}

	void OnLevelWasLoaded () {
		if(Application.loadedLevelName == "Book") { Destroy(this); return; }
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		GameObject.Find("MissionText").SendMessage("SentMissionText","Defeat the Enemy Aircraft");
		GetAISpawnLocations();
		for(int i=0; i < 3; i++) {
			GameObject clone = Instantiate(Resources.Load("3DGame/plane"), CPUSpawnPositions[i], Quaternion.identity) as GameObject;
			clone.tag = "planeAI";
			clone.GetComponent<PlaneMovement>().AIDifficulty = 0f;
		}
		
		GameObject balloon = Instantiate(Resources.Load("3DGame/ObBalloon"), new Vector3(-200f, 300f, -1500f), Quaternion.identity) as GameObject;
		balloon.tag = "planeBuildingEnemy";
		// transform.Find with a plain name searches only direct children; if none is named
		// ShootPosition, reading .gameObject throws NullReferenceException.
		GameObject shootPosition = balloon.transform.Find("ShootPosition").gameObject;
		GameObject balloonTurret= Instantiate(Resources.Load("3DGame/turret"), shootPosition.transform.position, Quaternion.identity) as GameObject;
		balloonTurret.transform.parent = balloon.transform;
        // The Turret child is looked up again for each of the three settings; all three land on
        // the same component.
        balloonTurret.transform.Find("Turret").gameObject.GetComponent<Turret>().clampTurretMinX = -50f;
		balloonTurret.transform.Find("Turret").gameObject.GetComponent<Turret>().clampTurretMaxX = 30f;
		balloonTurret.transform.Find("Turret").gameObject.GetComponent<Turret>().targetObject = player;
		
		player = Instantiate(Resources.Load("3DGame/plane"), new Vector3 (0f, 400f, -1600), Quaternion.identity) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement>().shootMode = 1;
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}

	void Update () {
		if(!pause){
			if(!planeManager.AreThereAnyPlanesLeft(false) && player != null){
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
			}
		}
	}

	void isPaused(bool paused) {
		pause = paused;
	}
}

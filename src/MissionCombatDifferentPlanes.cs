/*
 * Sets up the six-enemy, one-ally combat mission with the player flying the Fokker plane type.
 * Planes are spawned from one prefab and tagged by side, and the player's PlaneMovement gets
 * shootMode 1 and planeTypeName Fokker before the plane manager builds its list. Update reports
 * completion once unpaused and no planes are reported left while the player exists.
 */
using UnityEngine;

public class MissionCombatDifferentPlanes : MonoBehaviour {
	PlaneManager planeManager;
	GameObject player;
	Vector3[] CPUSpawnPositions = new Vector3[6];
	bool pause = true;

	void GetAISpawnLocations () {
		CPUSpawnPositions[0] = new Vector3 (-60f, 400f, -1500f);
		CPUSpawnPositions[1] = new Vector3 (60f, 400f, -1500f);
		CPUSpawnPositions[2] = new Vector3 (-300f, 250f, -1800f);
		CPUSpawnPositions[3] = new Vector3 (280f, 400f, -1500f);
		CPUSpawnPositions[4] = new Vector3 (-700f, 150f, -1600f);
		CPUSpawnPositions[5] = new Vector3 (0f, 400f, -1500f);
	}

	void OnLevelWasLoaded () {
		if(Application.loadedLevelName == "Book") { Destroy(this); return; }
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		GameObject.Find("MissionText").SendMessage("SentMissionText","Defeat the Enemy Aircraft!");
		GetAISpawnLocations();
		for(int i=0; i < 6; i++) {
			GameObject clone = Instantiate(Resources.Load("3DGame/plane"), CPUSpawnPositions[i], Quaternion.identity) as GameObject;
			clone.tag = "planeAI";
			// Enemies and the ally get AIDifficulty 0, the value MissionCombatHard raises to 10.
			clone.GetComponent<PlaneMovement>().AIDifficulty = 0f;
		}
		GameObject allyPlane = Instantiate(Resources.Load("3DGame/plane"), new Vector3 (-500f, 400f, -1500), Quaternion.identity) as GameObject;
		allyPlane.tag = "planeHelpAI";
		allyPlane.GetComponent<PlaneMovement>().AIDifficulty = 0f;
		player = Instantiate(Resources.Load("3DGame/plane"), new Vector3 (0f, 400f, -1600), Quaternion.identity) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement>().shootMode = 1;
		// Only the player's type changes; the AI planes keep whatever planeTypeName the prefab
		// carries.
		player.GetComponent<PlaneMovement>().planeTypeName = "Fokker";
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

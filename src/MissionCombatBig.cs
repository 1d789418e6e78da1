using UnityEngine;

/// <summary>
/// Sets up a large battle: twenty enemy planes are spawned from one prefab at fixed points and
/// tagged planeAI, then the player plane, and PopulateListOfPlanes is sent to the plane manager.
/// Update sends MissionComplete to the GamePlayManager object once unpaused and no planes are
/// reported left while the player still exists.
/// </summary>
public class MissionCombatBig : MonoBehaviour {
	PlaneManager planeManager;
	GameObject player;
	Vector3[] CPUSpawnPositions = new Vector3[20];
	Vector3[] allySpawnPositions = new Vector3[6];
	bool pause = true;

	/// <summary>
	/// Entries 0 and 12 hold the same point, (-60, 400, -1500), so two enemies start overlapping
	/// there.
	/// </summary>
	void GetAISpawnLocations () {
		CPUSpawnPositions[0] = new Vector3 (-60f, 400f, -1500f);
		CPUSpawnPositions[1] = new Vector3 (60f, 400f, -1500f);
		CPUSpawnPositions[2] = new Vector3 (-300f, 250f, -1800f);
		CPUSpawnPositions[3] = new Vector3 (280f, 400f, -1500f);
		CPUSpawnPositions[4] = new Vector3 (-700f, 150f, -1600f);
		CPUSpawnPositions[5] = new Vector3 (0f, 400f, -1500f);
		CPUSpawnPositions[6] = new Vector3 (-60f, 450f, -1500f);
		CPUSpawnPositions[7] = new Vector3 (60f, 300f, -1500f);
		CPUSpawnPositions[8] = new Vector3 (-200f, 250f, -1800f);
		CPUSpawnPositions[9] = new Vector3 (200f, 400f, -1500f);
		CPUSpawnPositions[10] = new Vector3 (-700f, 150f, -1400f);
		CPUSpawnPositions[11] = new Vector3 (0f, 400f, -1200f);
		CPUSpawnPositions[12] = new Vector3 (-60f, 400f, -1500f);
		CPUSpawnPositions[13] = new Vector3 (60f, 200f, -1300f);
		CPUSpawnPositions[14] = new Vector3 (-300f, 150f, -1800f);
		CPUSpawnPositions[15] = new Vector3 (280f, 600f, -1500f);
		CPUSpawnPositions[16] = new Vector3 (-700f, 100f, -1600f);
		CPUSpawnPositions[17] = new Vector3 (80f, 400f, -1000f);
		CPUSpawnPositions[18] = new Vector3 (-20f, 400f, -1500f);
		CPUSpawnPositions[19] = new Vector3 (230f, 400f, -1500f);
		allySpawnPositions[0] = new Vector3 (-60f, 350f, -1700f);
		allySpawnPositions[1] = new Vector3 (60f, 400f, -1700f);
		allySpawnPositions[2] = new Vector3 (210f, 300f, -1650f);
		allySpawnPositions[3] = new Vector3 (60f, 400f, -1400f);
		allySpawnPositions[4] = new Vector3 (-630f, 450f, -1400f);
		allySpawnPositions[5] = new Vector3 (450f, 450f, -1500f);
	}

	void OnLevelWasLoaded () {
		if(Application.loadedLevelName == "Book") { Destroy(this); return; }
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		GameObject.Find("MissionText").SendMessage("SentMissionText","Defeat the Enemy Aircraft!");
		GetAISpawnLocations();
		// All twenty instantiations happen within this one load callback; the bound 20 must equal
		// the CPUSpawnPositions length or indexing throws.
		for(int i=0; i < 20; i++) {
			GameObject clone = Instantiate(Resources.Load("3DGame/plane"), CPUSpawnPositions[i], Quaternion.identity) as GameObject;
			clone.tag = "planeAI";
			clone.GetComponent<PlaneMovement>().AIDifficulty = 0f;
		}
		// The player spawns at (0, 400, -1600), 100 units lower on Z than enemy 5 at (0, 400,
		// -1500).
		player = Instantiate(Resources.Load("3DGame/plane"), new Vector3 (0f, 400f, -1600), Quaternion.identity) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement>().shootMode = 1;
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}

	void Update () {
		if(!pause){
			// The null check also covers a destroyed player, through Unity's overloaded null
			// comparison, so a lost player never completes the mission.
			if(!planeManager.AreThereAnyPlanesLeft(false) && player != null){
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
			}
		}
	}

	void isPaused(bool paused) {
		pause = paused;
	}
}

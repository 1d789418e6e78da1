/*
 * Sets up a house attack mission where guns and bombs are both available. OnLevelWasLoaded exits
 * on the Book scene. Otherwise it spawns the house, makes the terrain collider a trigger, spawns
 * the player plane in shootMode 1 with the bomb GUI, and has PlaneManager rebuild its list. Update
 * reports MissionComplete once unpaused, when no planes remain and the player exists.
 */
using UnityEngine;

public class MissionBombingShoot : MonoBehaviour {

	
	bool pause = true;
	
	PlaneManager planeManager;
	GameObject player;
	
	// Use this for initialization
	void Start () {

	}

	void OnLevelWasLoaded () {
		
		if(Application.loadedLevelName == "Book") {
			Destroy(this);
			return;
		}
		else {
			planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
			
			GameObject.Find("MissionText").SendMessage("SentMissionText", "Shoot or Bomb the House!");
			
			Instantiate(Resources.Load("3DGame/EnemyBuilding"), new Vector3(1255f, 36f, -487f), Quaternion.identity);
	  
	  		// Unity allows a MeshCollider to be a trigger only when it is convex, so convex is set
	  		// before isTrigger.
	  		GameObject.Find("terrain").GetComponent<MeshCollider>().convex = true;
	  		
	  		GameObject.Find("terrain").GetComponent<MeshCollider>().isTrigger = true;
	  
			player = Instantiate(Resources.Load("3DGame/plane"), new Vector3(1255, 200, -800), Quaternion.identity) as GameObject;
			player.tag = "planePlayer";
			player.name = "Player";
			
			player.GetComponent<PlaneMovement>().shootMode = 1;
			
			GameObject.Find("BombGUI").transform.GetChild(0).gameObject.SetActive(true);
			
			// Uses the same value as shootMode above, so the bomb-view toggle matches the starting
			// weapon mode.
			GameObject.Find("BombViewButton").GetComponent<BombViewToggle>().orginalPlayerWepondMode = 1;
		}
		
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

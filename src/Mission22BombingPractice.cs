/*
 * Sets up a bombing practice. A tow target with 3 health is spawned at the Mission22BombTarget
 * marker. The player is spawned with shootMode 0 and the gun crosshair hidden, and the first child
 * of the bomb GUI is shown. Update reports MissionComplete once AreThereAnyPlanesLeft(false)
 * returns false, the player exists and the mission is unpaused.
 */
using UnityEngine;

public class Mission22BombingPractice : MonoBehaviour {
	PlaneManager planeManager;
	GameObject player;

	bool pause = true;

	string missionNum = "22";

	void Start () {

	}
	
	void OnLevelWasLoaded() {
		if (Application.loadedLevelName == "Book") {
			// Entering the Book scene removes this component, so none of the setup below runs
			// there.
			Destroy (this);
		} else {
			planeManager = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>();
			
			
			GameObject bombTarget = Instantiate (Resources.Load ("3DGame/TowTargetBomb"), GameObject.Find ("Mission"+missionNum+"BombTarget").transform.position, GameObject.Find ("Mission"+missionNum+"BombTarget").transform.rotation) as GameObject;
			bombTarget.GetComponent<EnemyBuilding> ().health = 3;
			
			SpawnPlayer ();
			// Needs a BombGUI object with at least one child, because GetChild(0) throws
			// otherwise.
			GameObject.Find("BombGUI").transform.GetChild(0).gameObject.SetActive(true);
			
			GameObject.Find ("Mission"+missionNum+"_Intro").SendMessage ("Play");
			
			GameObject.Find ("PlaneManager").SendMessage ("PopulateListOfPlanes");
			
		}
		
		
	}
	

	public void SpawnPlayer()
	{
		GameObject.Find ("MissionText").SendMessage ("SentMissionText", "Blow Up the Target!");
		player = Instantiate (Resources.Load ("3DGame/plane"), GameObject.Find ("Mission"+missionNum+"PlayerSpawn").transform.position, GameObject.Find ("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		// Hides the main crosshair through GamePlayManager, and shootMode 0 is then set on the
		// player's plane.
		GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ().mainShootCrossHair.gameObject.SetActive (false);
		player.GetComponent<PlaneMovement> ().shootMode = 0;
	}
	void Update () {
		//Stops it from causing an error near the end of the level
		if (pause == false && planeManager.AreThereAnyPlanesLeft (false) == false && player != null ) {
			GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
		}
	}

	/// <summary>
	/// pause starts true, so Update does nothing until a false value arrives by message.
	/// </summary>
	private void isPaused(bool paused) {
		pause = paused;	
	}
}

/*
 * Runs an escort mission. On level load it spawns an allied plane that is given five scene markers
 * to follow, six enemies all aimed at that ally, and the player. Each unpaused frame, Update
 * checks the ally. If the ally is gone, it sends a fail message and latches sentFailMessage so
 * this happens only once. If PlaneManager reports no planes left while both the player and the
 * ally survive, it sends MissionComplete.
 */
using UnityEngine;

public class MissionEscort : MonoBehaviour
{
	private PlaneManager planeManager;
	GameObject player;
	GameObject HelpAI;
	/// <summary>
	/// Once set, Update skips both checks, so the fail messages go out a single time and no
	/// completion can follow a failure.
	/// </summary>
	bool sentFailMessage = false;

	Vector3[] CPUSpawnPositions = new Vector3[6];

	void Start ()
	{
	}

	/// <summary>
	/// Must run before the enemy loop; until then every slot is Vector3.zero.
	/// </summary>
	void GetAISpawnLocations ()
	{
		CPUSpawnPositions [0] = new Vector3 (-60, 430, -1700);
		CPUSpawnPositions [1] = new Vector3 (60, 410, -1700);
		CPUSpawnPositions [2] = new Vector3 (-300, 250, -1800);
		CPUSpawnPositions [3] = new Vector3 (280, 420, -1700);
		CPUSpawnPositions [4] = new Vector3 (-700, 150, -1600);
		CPUSpawnPositions [5] = new Vector3 (50, 390, -1700);
	}

	bool pause = true;

	void OnLevelWasLoaded ()
	{
		if (Application.loadedLevelName == "Book") {
			Destroy (this);
			return;
		}
			
		
		planeManager = GameObject.Find ("PlaneManager").GetComponent <PlaneManager> ();

		GameObject.Find ("MissionText").SendMessage ("SentMissionText", "Defend your Ally!");

		GetAISpawnLocations ();

		HelpAI = Instantiate (Resources.Load ("3DGame/plane"), new Vector3 (0, 400, -1550), Quaternion.identity) as GameObject;
		HelpAI.tag = "planeHelpAI";
		HelpAI.name = "planeHelpAIEscort";
		HelpAI.GetComponent<PlaneMovement> ().AIDifficulty = 0.00f;
		HelpAI.GetComponent<PlaneMovement> ().aiFollowMode = true;
		HelpAI.GetComponent<PlaneMovement> ().shootMode = 3;

		//Follow the hidden targets
		for (int n = 0; n < 5; n++)
			HelpAI.GetComponent<PlaneMovement> ().followTargetsList [n] = GameObject.Find ("SpottingMissionTarget" + n).transform;
	
		// The loop above needs SpottingMissionTarget0 through SpottingMissionTarget4 in the scene
		// and at least five slots in followTargetsList. The ally starts on marker 0, given both as
		// a live transform and as a position snapshot taken now.
		HelpAI.GetComponent<PlaneMovement> ().targetCurrent = GameObject.Find ("SpottingMissionTarget0").transform;
		HelpAI.GetComponent<PlaneMovement> ().aiTargetPositionFollow = GameObject.Find ("SpottingMissionTarget0").transform.position;
		// The sprite path is built from the level name; for example, a level named Sky loads
		// Sky/Icons/FriendIcon.
		HelpAI.transform.Find ("Icon").gameObject.GetComponent<SpriteRenderer> ().sprite = Resources.Load <Sprite> (Application.loadedLevelName + "/Icons/" + "FriendIcon");

		//Helps the plane be able to follow a target better.
		HelpAI.GetComponent<PlaneMovement> ().speedOfPlane = 10;

		for (int n = 0; n < 6; n++) {
			GameObject enemyAI1 = Instantiate (Resources.Load ("3DGame/plane"), CPUSpawnPositions [n], Quaternion.identity) as GameObject;
			enemyAI1.tag = "planeAI";
			enemyAI1.GetComponent<PlaneMovement> ().AIDifficulty = 0.00f;

			//Follow your helpAI, by doing this it helps with the trouble of getting the targetFrontofPlane of another AI if that target is dead
			enemyAI1.GetComponent<PlaneMovement> ().targetCurrent = HelpAI.transform;
			// Every enemy targets the ally rather than the player; targetFrontOfPlane needs a
			// child named InFrontOfPlayerTarget on the ally.
			enemyAI1.GetComponent<PlaneMovement> ().targetPlane = HelpAI.transform;
			enemyAI1.GetComponent<PlaneMovement> ().targetFrontOfPlane = HelpAI.transform.Find ("InFrontOfPlayerTarget").gameObject.transform;
		}

		player = Instantiate (Resources.Load ("3DGame/plane"), new Vector3 (0, 410, -1600), Quaternion.identity) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement> ().shootMode = 1;

		// Sent after the ally, enemies and player all exist.
		GameObject.Find ("PlaneManager").SendMessage ("PopulateListOfPlanes");

	}

	void Update ()
	{
		if ((!pause) && (!sentFailMessage)) {
			
			// Completion also needs the ally alive. This check and the failure check below can
			// never both fire in one frame, because one needs HelpAI non-null and the other needs
			// it null.
			if ((!planeManager.AreThereAnyPlanesLeft (false)) && (player != null) && (HelpAI != null)) {
				
				GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
			}
				
			// A destroyed Unity object compares equal to null, so this fires once the ally has
			// been destroyed.
			if (HelpAI == null) {
				
				GameObject.Find ("GamePlayManager").SendMessage ("SetMissionFailMessage", "Allies Destroyed");
				GameObject.Find ("GamePlayManager").SendMessage ("MissionFailed", false);
				sentFailMessage = true;
			}
		}
			
			
			
	}

	void isPaused (bool paused)
	{
		pause = paused;
	}
}

/*
 * Sets up a high-altitude combat mission when a level loads. It spawns a scenery prefab, six enemy
 * planes, one allied plane and the player, all from the same plane prefab, then asks PlaneManager
 * to rebuild its plane list. Update then tells GamePlayManager the mission is complete once
 * PlaneManager reports no planes left while the player still exists, but only after isPaused has
 * cleared the pause flag.
 */
using UnityEngine;

public class MissionCombatHighUp : MonoBehaviour
{
	private PlaneManager planeManager;
	GameObject player;

	Vector3[] CPUSpawnPositions = new Vector3[6];
	/// <summary>
	/// Fills the six enemy spawn points and must run before the spawn loop, since until then every
	/// slot holds Vector3.zero. Heights run from 2150 to 2800, all under the 4000 maxHeight given
	/// to each plane below.
	/// </summary>
	void GetAISpawnLocations ()
	{
		CPUSpawnPositions [0] = new Vector3 (-60, 2600, -1500);
		CPUSpawnPositions [1] = new Vector3 (60, 2600, -1500);
		CPUSpawnPositions [2] = new Vector3 (-300, 2350, -1800);
		CPUSpawnPositions [3] = new Vector3 (280, 2800, -1500);
		CPUSpawnPositions [4] = new Vector3 (-700, 2150, -1600);
		CPUSpawnPositions [5] = new Vector3 (0, 2800, -1500);
	}

	/// <summary>
	/// Starts true, so Update checks nothing until isPaused receives false.
	/// </summary>
	bool pause = true;

	void OnLevelWasLoaded ()
	{
		if (Application.loadedLevelName == "Book") {
			// Destroy(this) removes only this component, not its GameObject; the return stops the
			// rest of the setup from running in that scene.
			Destroy (this);
			return;
		}
			
		
		planeManager = GameObject.Find ("PlaneManager").GetComponent <PlaneManager> ();

		GameObject.Find ("MissionText").SendMessage ("SentMissionText", "Defeat the Enemy Aircraft!");

		GetAISpawnLocations ();
		Instantiate (Resources.Load ("3DGame/HighFlyingBarrior"), new Vector3 (1650, 1614, 3800), Quaternion.Euler (new Vector3 (-90, -90, 0)));

		for (int n = 0; n < 6; n++) {
			GameObject enemyAI1 = Instantiate (Resources.Load ("3DGame/plane"), CPUSpawnPositions [n], Quaternion.identity) as GameObject;
			enemyAI1.tag = "planeAI";
			enemyAI1.GetComponent<PlaneMovement> ().maxHeight = 4000;
			enemyAI1.GetComponent<PlaneMovement> ().AIDifficulty = 0.00f;
		}

		GameObject HelpAI = Instantiate (Resources.Load ("3DGame/plane"), new Vector3 (-500, 2400, -1500), Quaternion.identity) as GameObject;
		HelpAI.tag = "planeHelpAI";
		HelpAI.GetComponent<PlaneMovement> ().AIDifficulty = 0.00f;
		HelpAI.GetComponent<PlaneMovement> ().maxHeight = 4000;

		player = Instantiate (Resources.Load ("3DGame/plane"), new Vector3 (0, 2800, -1600), Quaternion.identity) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement> ().maxHeight = 4000;
		player.GetComponent<PlaneMovement> ().shootMode = 1;

		// Sent after every plane above is spawned, so all of them are in the scene when
		// PlaneManager handles the message.
		GameObject.Find ("PlaneManager").SendMessage ("PopulateListOfPlanes");

	}

	void Update ()
	{
		if ((!pause) && (!planeManager.AreThereAnyPlanesLeft (false)) && (player != null)) {
			GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
		}
			
	}

	void isPaused (bool paused)
	{
		pause = paused;
	}
}

/*
 * Sets up a dogfight each time a level loads. Six enemy planes and two flak guns are spawned at
 * scene markers found by name, then the player, the intro, the skybox and the plane list are
 * started. Each enemy is registered through AddNewSpecial. Update reports MissionComplete once
 * AreThereAnySpeicalPlanesLeft returns false, the player object still exists and the mission is
 * unpaused.
 */
using UnityEngine;

public class Mission21Combat : MonoBehaviour {
	PlaneManager planeManager;
	GameObject player;
	GameObject planeObject;

	bool pause = true;
	string missionNum = "21";
	// Use this for initialization
	void OnLevelWasLoaded() {
		// Loading the scene named Book removes only this component, not its GameObject, so no
		// setup or completion check runs after that.
		if (Application.loadedLevelName == "Book") {
						Destroy (this);
				} else {

			planeManager = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>();

			planeObject = Resources.Load ("3DGame/plane") as GameObject;

			// The markers Mission21AISpawn0 to Mission21AISpawn5 must all exist, because
			// GameObject.Find returns null for a missing name and the .transform access then
			// throws. Each plane copies its type name from the SpawnTypeOfPlane on its own marker.
			for (int i = 0; i < 6; i++) {
				GameObject planeSpawned = Instantiate (planeObject, GameObject.Find ("Mission"+missionNum+"AISpawn" + i ).transform.position, GameObject.Find ("Mission"+missionNum+"AISpawn" + i ).transform.rotation) as GameObject;
				planeSpawned.GetComponent<PlaneMovement> ().planeTypeName = GameObject.Find ("Mission"+missionNum+"AISpawn" + i ).GetComponent<SpawnTypeOfPlane> ().planeName;
				planeSpawned.GetComponent<PlaneMovement> ().spawnPointObjectAI = GameObject.Find ("Mission"+missionNum+"AISpawn" +i).gameObject;
				planeSpawned.tag = "planeAI";
				planeSpawned.GetComponent<PlaneMovement> ().AIDifficulty = 4f;
				planeManager.AddNewSpecial (planeSpawned);
			}

			for (int i = 0; i < 2; i++) {
				GameObject flackGun = Instantiate (Resources.Load ("3DGame/FlackGun"), GameObject.Find ("Mission"+missionNum+"FlackGun" + i).transform.position, Quaternion.identity) as GameObject;
			}

			SpawnPlayer ();

			GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ().turnOffweatherEffects = true;
		
			GameObject.Find ("Mission"+missionNum+"_Intro").SendMessage ("Play");
			RenderSettings.skybox = (Material)Resources.Load ("Skybox/005-MidDaySunny");
			GameObject.Find ("PlaneManager").SendMessage ("PopulateListOfPlanes");
		}


	}

	/// <summary>
	/// Reuses the prefab cached in planeObject, so it must run after OnLevelWasLoaded has loaded
	/// it.
	/// </summary>
	public void SpawnPlayer()
	{
		GameObject.Find ("MissionText").SendMessage ("SentMissionText", "Defeat the Enemy Aircraft");
		player = Instantiate (planeObject, GameObject.Find ("Mission"+missionNum+"PlayerSpawn").transform.position, GameObject.Find ("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement> ().shootMode = 1;
	}
	

	void Update () {
		//Stops it from causing an error near the end of the level
		if (pause == false && planeManager.AreThereAnySpeicalPlanesLeft () == false && player != null ) {
			GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
		}
	}

	/// <summary>
	/// pause starts true, so Update completes nothing until a false value arrives; Unity's message
	/// system can reach this private method by name.
	/// </summary>
	private void isPaused(bool paused) {
		pause = paused;	
	}
}

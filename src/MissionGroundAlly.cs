/*
 * Sets up a defend-the-allies mission after each scene load other than "Book". It spawns six enemy
 * planes at AIDifficulty 8, four ground units tagged planeBuildingAlly with 10 health, and the
 * player. Once unpaused, Update sends MissionComplete when PlaneManager reports no planes left
 * while the player exists. It fails the mission once no planeBuildingAlly object remains.
 */
using UnityEngine;

public class MissionGroundAlly : MonoBehaviour
{
	private PlaneManager planeManager;
	private bool pause = true;
	private GameObject player;
	/// <summary>
	/// Set after the failure messages go out; it gates the whole Update body, so neither success
	/// nor failure is reported after that.
	/// </summary>
	private bool sentFailMessage;
	Vector3[] groundSpawnPositions = new Vector3[4];
	Vector3[] CPUSpawnPositions = new Vector3[6];

	// Use this for initialization
	void Start ()
	{
	}
	
	void GetAISpawnLocations(){
		CPUSpawnPositions[0] =  new Vector3(-60,400,-1500);
		CPUSpawnPositions[1] =  new Vector3(60,400,-1500);
		
		CPUSpawnPositions[2] =  new Vector3(-300,250,-1800);
		CPUSpawnPositions[3] =  new Vector3(280,400,-1500);
		
		CPUSpawnPositions[4] =  new Vector3(-700,150,-1600);
		CPUSpawnPositions[5] =  new Vector3(0,400,-1500);
		
		groundSpawnPositions[0] =  new Vector3(314.0f,64.09f,-1744.0f);
		groundSpawnPositions[1] =  new Vector3(274.0f,64.9f,-1744.0f);
		
		groundSpawnPositions[2] =  new Vector3(228.0f,64.9f,-1744.0f);
		groundSpawnPositions[3] =  new Vector3(187.0f,64.9f,-1744.0f);
	}

	void OnLevelWasLoaded ()
	{
		if (Application.loadedLevelName == "Book") {
			GameObject.Destroy (this);
		} else {
		
		
			planeManager = GameObject.Find ("PlaneManager").GetComponent<PlaneManager> ();
			GameObject.Find ("MissionText").SendMessage ("SentMissionText", "Protect the Ground Allies!");
			
			GetAISpawnLocations ();
			
			for (int i = 0; i < 6; i++) {
				GameObject plane_clone = (GameObject)Instantiate (Resources.Load ("3DGame/plane"), CPUSpawnPositions [i], Quaternion.identity);
				plane_clone.tag = "planeAI";
				plane_clone.GetComponent<PlaneMovement> ().AIDifficulty = 8;
			}
			
			// The GroundEnemy prefab is reused here; isEnemy false and the planeBuildingAlly tag
			// are what set these four apart from enemy ground units.
			for (int i = 0; i < 4; i++) {
				GameObject groundModel = (GameObject)Instantiate (Resources.Load ("3DGame/GroundEnemy"), groundSpawnPositions [i], Quaternion.identity);
				
				groundModel.tag = "planeBuildingAlly";
				groundModel.GetComponent<EnemyBuilding> ().health = 10;
				groundModel.GetComponent<EnemyBuilding> ().isEnemy = false;
				
			}
			
			//player
			player = (GameObject)Instantiate (Resources.Load ("3DGame/plane"), new Vector3 (0, 400, -1600), Quaternion.identity);
			player.tag = "planePlayer";
			player.name = "Player";
			GameObject.Find ("PlaneManager").SendMessage ("PopulateListOfPlanes");//List the planes in the plane manager.
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Success is checked before failure in the same frame, so a frame that loses both the last
		// enemy plane and the last ally sends MissionComplete and then the failure messages.
		if (!pause && !sentFailMessage) {
			if (!planeManager.AreThereAnyPlanesLeft (false) && player != null) {
				GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
			}
			// FindWithTag returns null only when no active object carries the tag, so all four
			// allies must be gone or inactive before the mission fails.
			if (GameObject.FindWithTag ("planeBuildingAlly") == null) {
				GameObject.Find ("GamePlayManager").SendMessage ("SetMissionFailMessage", "Allies Destroyed|Alliés Détruits");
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

/*
 * Sets up a ship-attack mission after each scene load other than "Book". It spawns one Ship tagged
 * planeBuildingEnemy with 80 health, a Turret at its TurretPos1 point and a foam particle effect
 * at its FoamParticles point, both parented to the ship. The player is spawned turned 90 degrees
 * about y. Once unpaused, Update sends MissionComplete when PlaneManager reports no planes left
 * while the player exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionWaterShip : MonoBehaviour
{
	private PlaneManager planeManager;
	Vector3[] shipSpawnPositions = new Vector3[2];
		
	private bool pause = true;
	private GameObject player;

	// Use this for initialization
	void Start ()
	{
	}
	
	void GetAISpawnLocations(){
		shipSpawnPositions[0] =  new Vector3(-4320,12,-543);
		shipSpawnPositions[1] =  new Vector3(-3880,12,-300);
	}
	
	
	void OnLevelWasLoaded(){
		if(Application.loadedLevelName == "Book"){
			GameObject.Destroy(this);
		}else{
		
		
		planeManager = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>();
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Defeat the Enemy Battle Ships!");
		
		GetAISpawnLocations();
			
		// The bound of 1 runs the loop once, spawning a single ship at shipSpawnPositions[0]
		// (-4320, 12, -543).
		for(int i = 0; i < 1; i++){
			GameObject planeShip =(GameObject)Instantiate(Resources.Load("3DGame/Ship"), shipSpawnPositions[i], Quaternion.identity);
			
			planeShip.tag = "planeBuildingEnemy";
			planeShip.GetComponent<EnemyBuilding>().health = 80;
			GameObject turret = (GameObject)Instantiate(Resources.Load("3DGame/Turret"), planeShip.transform.Find("TurretPos1").position, Quaternion.identity);
			turret.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
			// Parenting after placement keeps the turret at TurretPos1's world position, and from
			// then on it moves with the ship.
			turret.transform.parent = planeShip.transform;
			
			GameObject foamParticles = (GameObject)Instantiate(Resources.Load("3DGame/FoamWaterParticleSystem"), planeShip.transform.Find ("FoamParticles").position, Quaternion.identity);
			foamParticles.transform.parent = planeShip.transform;
		}
		
		//player
		player = (GameObject)Instantiate(Resources.Load("3DGame/plane"), new Vector3(-4600,125,-380), Quaternion.Euler(0, 90, 0));
		player.tag = "planePlayer";
		player.name = "Player";
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");//List the planes in the plane manager.
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!pause){
			if(!planeManager.AreThereAnyPlanesLeft(false) && player != null){
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
			}
		}
	}
	
		void isPaused(bool paused){
			pause = paused;
	}
}

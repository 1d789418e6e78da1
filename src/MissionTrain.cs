/*
 * Sets up a train-attack mission after each scene load other than "Book". It spawns one Train
 * tagged planeBuildingEnemy, a TrainSmoke effect parented to the object named GroundEnemyLead, and
 * the player. Once unpaused, Update completes the mission as soon as that lead object is destroyed
 * while the player exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionTrain : MonoBehaviour
{
	private PlaneManager planeManager;
	Vector3[] groundSpawnPositions = new Vector3[4];
		
	private bool pause = true;
	private GameObject player;
	private GameObject leadTrain;

	// Use this for initialization
	void Start ()
	{
	}
	
	void GetAISpawnLocations(){
		groundSpawnPositions[0] =  new Vector3(314.0f,64.09f,-1744.0f);
		groundSpawnPositions[1] =  new Vector3(274.0f,64.9f,-1744.0f);
		
		groundSpawnPositions[2] =  new Vector3(228.0f,64.9f,-1744.0f);
		groundSpawnPositions[3] =  new Vector3(187.0f,64.9f,-1744.0f);
	}
	
	
	void OnLevelWasLoaded(){
		if(Application.loadedLevelName == "Book"){
			GameObject.Destroy(this);
		}else{
		
		
		planeManager = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>();
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Destroy the Train Engine");
		
		GetAISpawnLocations();
			
			GameObject groundModel = (GameObject)Instantiate(Resources.Load("3DGame/Train"), groundSpawnPositions[0], Quaternion.identity);
			
			groundModel.tag = "planeBuildingEnemy";
			
		// SmokeSpawnPoint and GroundEnemyLead are looked up by name right after the train spawns,
		// so they must exist by then; parenting keeps the smoke moving with the lead.
		GameObject smoke = (GameObject)Instantiate(Resources.Load("3DGame/TrainSmoke"), GameObject.Find ("SmokeSpawnPoint").transform.position, Quaternion.identity);
		leadTrain = GameObject.Find ("GroundEnemyLead");
		smoke.transform.parent = leadTrain.transform;
		
		//player
		player = (GameObject)Instantiate(Resources.Load("3DGame/plane"), new Vector3(0,400,-1600), Quaternion.identity);
		player.tag = "planePlayer";
		player.name = "Player";
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");//List the planes in the plane manager.
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!pause){
			// Unity's overloaded == makes a destroyed leadTrain compare equal to null, and that is
			// the completion signal.
			if(leadTrain == null && player != null){
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
			}
		}
	}
	
		void isPaused(bool paused){
			pause = paused;
	}
}

/*
 * Sets up a ground-attack mission after each scene load other than "Book". It spawns six
 * GroundEnemy units tagged planeBuildingEnemy in a row at y = -1, one helper plane at AIDifficulty
 * 8, and the player. Once unpaused, Update sends MissionComplete when AreThereAnyPlanesLeft(false)
 * is false and the player still exists; the ground units are not checked here.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionGroundEnemy : MonoBehaviour
{
	private PlaneManager planeManager;
	Vector3[] groundSpawnPositions = new Vector3[6];
		
	private bool pause = true;
	private GameObject player;

	// Use this for initialization
	void Start ()
	{
	}
	
	/// <summary>
	/// Six points along z = -1744 with x falling from 314 to 107, spaced 40 to 46 units apart.
	/// </summary>
	void GetAISpawnLocations(){
		groundSpawnPositions[0] =  new Vector3(314.0f,-1,-1744.0f);
		groundSpawnPositions[1] =  new Vector3(274.0f,-1,-1744.0f);
		
		groundSpawnPositions[2] =  new Vector3(228.0f,-1,-1744.0f);
		groundSpawnPositions[3] =  new Vector3(187.0f,-1,-1744.0f);
		groundSpawnPositions[4] = new Vector3(147.0f,-1,-1744.0f);
		groundSpawnPositions[5] =  new Vector3(107.0f,-1,-1744.0f);
	}
	
	
	void OnLevelWasLoaded(){
		if(Application.loadedLevelName == "Book"){
			GameObject.Destroy(this);
		}else{
		
		
		planeManager = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>();
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Defeat the Enemy Aircraft!");
		
		GetAISpawnLocations();
			
		// The loop count of 6 matches the array length; a larger count would throw on index 6.
		for(int i = 0; i < 6; i++){
			GameObject groundModel = (GameObject)Instantiate(Resources.Load("3DGame/GroundEnemy"), groundSpawnPositions[i], Quaternion.identity);
			
			groundModel.tag = "planeBuildingEnemy";
		}
			
		//help AI
		GameObject planeAI = (GameObject)Instantiate(Resources.Load("3DGame/plane"), new Vector3(-100,400,-1500), Quaternion.identity);
		planeAI.tag = "planeHelpAI";
		planeAI.GetComponent<PlaneMovement>().AIDifficulty = 8;
		//player
		player = (GameObject)Instantiate(Resources.Load("3DGame/plane"), new Vector3(0,400,-1600), Quaternion.identity);
		player.tag = "planePlayer";
		player.name = "Player";
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");//List the planes in the plane manager.
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The completion check runs only on unpaused frames and repeats every frame while it
		// holds.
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

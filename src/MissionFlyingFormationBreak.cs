/*
 * Sets up a formation-flying mission after each scene load other than "Book". It spawns six enemy
 * planes, a lead helper plane that flies the five SpottingMissionTarget waypoints with a
 * FormationRigV rig parented to it, three helper wingmen placed at the PlaneLeft2, PlaneLeft1 and
 * PlaneRight1 points, and the player at PlaneRight2. Update does nothing until isPaused(false)
 * clears the pause flag. After that it sends MissionComplete whenever PlaneManager reports no
 * planes left while the player exists. It also counts unpaused seconds and, at 15, sends
 * BreakFormation once to every planeHelpAI plane.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionFlyingFormationBreak : MonoBehaviour
{
	Vector3[] CPUSpawnPositions = new Vector3[6];
	private PlaneManager planeManager;
	/// <summary>
	/// Starts true, so Update runs no checks until an isPaused(false) message arrives.
	/// </summary>
	private bool pause = true;
	private GameObject player;
	/// <summary>
	/// Counts unpaused seconds in Update; it is public, so a value of 15 or more set from outside
	/// triggers the break on the first unpaused frame.
	/// </summary>
	public float counterToBreakUp;
	/// <summary>
	/// Set once the BreakFormation messages have gone out, so they are sent only one time.
	/// </summary>
	public bool brokenUp;
	
	// Use this for initialization
	void Start () {
	}
	
	void GetAISpawnLocations(){
		CPUSpawnPositions[0] =  new Vector3(-60,400,-1500);
		CPUSpawnPositions[1] =  new Vector3(60,400,-1500);
		
		CPUSpawnPositions[2] =  new Vector3(-300,250,-1800);
		CPUSpawnPositions[3] =  new Vector3(280,400,-1500);
		
		CPUSpawnPositions[4] =  new Vector3(-700,150,-1600);
		CPUSpawnPositions[5] =  new Vector3(0,400,-1500);
	}
	
	/// <summary>
	/// Unity calls this after a scene loads. In "Book" only this component is destroyed
	/// (Destroy(this), not its GameObject); any other scene gets the full mission setup, so each
	/// such load spawns a new set of planes.
	/// </summary>
	void OnLevelWasLoaded(){
		if(Application.loadedLevelName == "Book"){
			GameObject.Destroy(this);
		}else{
		
		
		planeManager = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>();
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Defeat the Enemy Aircraft!");
		
		GetAISpawnLocations();
			
		for(int i = 0; i < 6; i++){
			GameObject plane_clone = (GameObject)Instantiate(Resources.Load("3DGame/plane"), CPUSpawnPositions[i], Quaternion.identity);
			plane_clone.tag = "planeAI";
			plane_clone.GetComponent<PlaneMovement>().AIDifficulty = 0;
		}
			
		//help AI
		GameObject planeAI = (GameObject)Instantiate(Resources.Load("3DGame/plane"), new Vector3(0,400,-1600), Quaternion.identity);
		planeAI.tag = "planeHelpAI";
		planeAI.GetComponent<PlaneMovement>().AIDifficulty = 0;
		planeAI.GetComponent<PlaneMovement>().aiFollowMode = true;
		planeAI.GetComponent<PlaneMovement>().shootMode = 3;
		// Fills five slots, so followTargetsList needs at least five entries and
		// SpottingMissionTarget0 to 4 must exist in the scene; otherwise Find returns null and
		// reading .transform throws.
		for(int i = 0; i < 5; i++){
			planeAI.GetComponent<PlaneMovement>().followTargetsList[i] = GameObject.Find ("SpottingMissionTarget" + i).transform;
		}
		
		planeAI.GetComponent<PlaneMovement>().targetCurrent = GameObject.Find("SpottingMissionTarget0").transform;
		planeAI.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find("SpottingMissionTarget0").transform.position;
		
		// The rig is spawned and parented before the PlaneLeft and PlaneRight lookups below, which
		// read those points' positions by name only at spawn time.
		GameObject FormationRig = (GameObject)Instantiate(Resources.Load("3DGame/FormationRigV"), planeAI.transform.position, Quaternion.identity);
		//put planes in formation
		FormationRig.transform.parent = planeAI.transform;
		
		planeAI. GetComponent<PlaneMovement>().speedOfPlane = 20.5f;
		GameObject planeAI2 = (GameObject)Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("PlaneLeft2").transform.position, Quaternion.identity);
		// Translate works in local space by default, and with identity rotation that equals world
		// space, so the wingman starts 5 units toward -z from its slot.
		planeAI2.transform.Translate(-planeAI2.transform.forward * 5.0f);
		planeAI2.tag = "planeHelpAI";
		planeAI2.GetComponent<PlaneMovement>().AIDifficulty = 0;
		planeAI2.GetComponent<PlaneMovement>().aiFollowMode = true;
		planeAI2.GetComponent<PlaneMovement>().shootMode = 3;
		
		planeAI2.GetComponent<PlaneMovement>().followTargetsList[0] = GameObject.Find ("PlaneLeft2").transform;
		
		planeAI2.GetComponent<PlaneMovement>().targetCurrent = GameObject.Find("PlaneLeft2").transform;
		planeAI2.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find("PlaneLeft2").transform.position;
		
		planeAI2.GetComponent<PlaneMovement>().aiFormation = true;
		
		GameObject planeAI3 = (GameObject)Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("PlaneLeft1").transform.position, Quaternion.identity);
		planeAI3.transform.Translate(-planeAI3.transform.forward * 5.0f);
		planeAI3.tag = "planeHelpAI";
		planeAI3.GetComponent<PlaneMovement>().AIDifficulty = 0;
		planeAI3.GetComponent<PlaneMovement>().aiFollowMode = true;
		planeAI3.GetComponent<PlaneMovement>().shootMode = 3;
		
		planeAI3.GetComponent<PlaneMovement>().followTargetsList[0] = GameObject.Find ("PlaneLeft1").transform;
		
		planeAI3.GetComponent<PlaneMovement>().targetCurrent = GameObject.Find("PlaneLeft1").transform;
		planeAI3.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find("PlaneLeft1").transform.position;
		
		planeAI3.GetComponent<PlaneMovement>().aiFormation = true;
		
		GameObject planeAI4 = (GameObject)Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("PlaneRight1").transform.position, Quaternion.identity);
		planeAI4.transform.Translate(-planeAI3.transform.forward * 5.0f);
		planeAI4.tag = "planeHelpAI";
		planeAI4.GetComponent<PlaneMovement>().AIDifficulty = 0;
		planeAI4.GetComponent<PlaneMovement>().aiFollowMode = true;
		planeAI4.GetComponent<PlaneMovement>().shootMode = 3;
		
		planeAI4.GetComponent<PlaneMovement>().followTargetsList[0] = GameObject.Find ("PlaneRight1").transform;
		
		planeAI4.GetComponent<PlaneMovement>().targetCurrent = GameObject.Find("PlaneRight1").transform;
		planeAI4.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find("PlaneRight1").transform.position;
		
		planeAI4.GetComponent<PlaneMovement>().aiFormation = true;
			
		//player
		player = (GameObject)Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("PlaneRight2").transform.position, Quaternion.identity);
		// The player starts 10 units back from PlaneRight2, twice the wingmen's 5-unit offset.
		player.transform.Translate(-player.transform.forward * 10.0f);
		player.tag = "planePlayer";
		player.name = "Player";
		// Sent last, after all eleven planes (six enemies, four helpers, the player) have been
		// spawned.
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");//List the planes in the plane manager.
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!pause){
			// The player != null check keeps a destroyed player from completing the mission; while
			// the condition holds, MissionComplete is sent on every unpaused frame.
			if(!planeManager.AreThereAnyPlanesLeft(false) && player != null){
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
			}
			
			// Worked case: at 60 frames per second the counter reaches 15 after about 900 unpaused
			// frames, because paused frames add nothing.
			if(counterToBreakUp < 15){
				counterToBreakUp += Time.deltaTime;
				
			}else if(!brokenUp){
				// Helper planes are looked up at this moment, so ones destroyed earlier are not
				// found and get no message.
				GameObject[] planes = GameObject.FindGameObjectsWithTag("planeHelpAI");
				for(int i = 0; i < planes.Length; i++){
					planes[i].SendMessage("BreakFormation");
				}
				brokenUp = true;
			}
		}
	}
	
	void isPaused(bool paused){
			pause = paused;
	}
}

/*
 * Builds a target-shooting mission after each scene load other than "Book". A helper plane flies
 * the five SpottingMissionTarget waypoints, carrying a SpawnTowTargetsRig and a TowTargetsManager.
 * It cannot be shot, and its Poly child's colliders are turned off. The player starts 10 units
 * behind it with its arrow pointed at it. Once unpaused, Update completes the mission when the
 * manager's shot-wave count reaches its total while the player exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionTargetBackOfPlane : MonoBehaviour
{
	private PlaneManager planeManager;
	private bool pause = true;
	private GameObject player;
	private GameObject HelpAI;

	// Use this for initialization
	void Start ()
	{
	}
	
	void OnLevelWasLoaded(){
		if(Application.loadedLevelName == "Book"){
			GameObject.Destroy(this);
		}else{
	
		planeManager = GameObject.Find ("PlaneManager").GetComponent<PlaneManager>();
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Shoot the Targets!");
		
		//HelpAI
		HelpAI = (GameObject)Instantiate(Resources.Load("3DGame/plane"), new Vector3(0,400,-1600), Quaternion.identity);
		HelpAI.tag = "planeHelpAI";
		HelpAI.GetComponent<PlaneMovement>().AIDifficulty = 0;
		HelpAI.GetComponent<PlaneMovement>().aiFollowMode = true;
		HelpAI.GetComponent<PlaneMovement>().shootMode = 3;
		
		for(int i = 0; i < 5; i++){
			HelpAI.GetComponent<PlaneMovement>().followTargetsList[i] = GameObject.Find ("SpottingMissionTarget" + i).transform;
		}
		
		HelpAI.GetComponent<PlaneMovement>().targetCurrent = GameObject.Find("SpottingMissionTarget0").transform;
		HelpAI.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find("SpottingMissionTarget0").transform.position;
		
		// Added before anything reads it; Update fetches this component from HelpAI on every
		// unpaused frame, so HelpAI must not be destroyed while the mission runs.
		HelpAI.AddComponent<TowTargetsManager>();
		
		GameObject FormationRig = (GameObject)Instantiate(Resources.Load("3DGame/SpawnTowTargetsRig"), HelpAI.transform.position, Quaternion.identity);
		//put planes in formation
		FormationRig.transform.parent = HelpAI.transform;
		
		// Indexing 0 and 1 requires the Poly child to carry at least two BoxColliders; disabling
		// them and removing PlaneMeshCollider stops the Poly child's own colliders from taking
		// part.
		Collider[] colls = HelpAI.transform.Find("Poly").gameObject.GetComponents<BoxCollider>();
		colls[0].enabled = false;
		colls[1].enabled = false;
		GameObject.Destroy (HelpAI.transform.Find("Poly").gameObject.GetComponent<PlaneMeshCollider>());
		
		HelpAI.GetComponent<PlaneMovement>().cantBeShot = true;
		// Worked example: a root box of size (2, 1, 6) becomes (8, 4, 3), four times wider and
		// taller but half as long.
		HelpAI.GetComponent<BoxCollider>().size = new Vector3(HelpAI.GetComponent<BoxCollider>().size.x * 4, HelpAI.GetComponent<BoxCollider>().size.y * 4,HelpAI.GetComponent<BoxCollider>().size.z / 2);
		
		//player
		player = (GameObject)Instantiate(Resources.Load("3DGame/plane"), HelpAI.transform.position, Quaternion.identity);
		player.transform.Translate(-player.transform.forward * 10.0f);
		player.tag = "planePlayer";
		player.name = "Player";
		// The arrow under the player's Poly child is sent HelpAI as its new target, and the next
		// line links the player's formation-following to the same plane.
		player.transform.Find("Poly/Arrow").gameObject.SendMessage("SetNewTarget", HelpAI);
		player.GetComponent<PlaneMovement>().followBehindTargetFormationFlyingPlayer = HelpAI;
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");//List the planes in the plane manager.
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!pause){
			// Using >= instead of == still completes the mission if the count passes the total.
			if(HelpAI.GetComponent<TowTargetsManager>().wavesOfTargetsShotCount >= HelpAI.GetComponent<TowTargetsManager>().wavesOfTargetsShotCountTotal &&
				player != null){
						GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
				}
		}
	}
	
		void isPaused(bool paused){
			pause = paused;
	}
}

/*
 * Runs a formation-flying mission with no enemies. On level load it spawns a lead allied plane
 * that follows five scene markers and carries a FormationRigV rig. Four wingmen are then spawned,
 * each tied to one named anchor: PlaneLeft2, PlaneLeft1, PlaneRight1 or PlaneRight2. The
 * PlaneRight2 wingman loses its box colliders, mesh collider and Prop child, gets the Camel_DTrans
 * material and carries a FormationDecectionBox. The player spawns at that same anchor, with its
 * crosshair hidden and its arrow pointed at that wingman. Update completes the mission once the
 * detection box's scoreCount reaches scoreCountTotal while the player exists.
 */
using UnityEngine;

public class MissionFlyingFormation : MonoBehaviour
{
	private PlaneManager planeManager;
	GameObject player;
	/// <summary>
	/// Assigned in OnLevelWasLoaded and read by Update on every unpaused frame; the
	/// FormationDecectionBox component on it holds the score.
	/// </summary>
	GameObject formationDecectionBox;

	void Start ()
	{
	}


	bool pause = true;

	void OnLevelWasLoaded ()
	{
		if (Application.loadedLevelName == "Book") {
			Destroy (this);
			return;
		}

		planeManager = GameObject.Find ("PlaneManager").GetComponent <PlaneManager> ();

		GameObject.Find ("MissionText").SendMessage ("SentMissionText", "Stay in Formation!");

		GameObject HelpAI = Instantiate (Resources.Load ("3DGame/plane"), new Vector3 (0, 400, -1600), Quaternion.identity) as GameObject;
		HelpAI.tag = "planeHelpAI";
		HelpAI.GetComponent<PlaneMovement> ().AIDifficulty = 0.00f;
		HelpAI.GetComponent<PlaneMovement> ().aiFollowMode = true;
		HelpAI.GetComponent<PlaneMovement> ().shootMode = 3;

		//Follow the hidden targets
		for (int n = 0; n < 5; n++)
			HelpAI.GetComponent<PlaneMovement> ().followTargetsList [n] = GameObject.Find ("SpottingMissionTarget" + n).transform;

		// The loop above needs SpottingMissionTarget0 through SpottingMissionTarget4 in the scene
		// and at least five slots in followTargetsList. The lead starts on marker 0, given both as
		// a transform and as a position snapshot.
		HelpAI.GetComponent<PlaneMovement> ().targetCurrent = GameObject.Find ("SpottingMissionTarget0").transform;
		HelpAI.GetComponent<PlaneMovement> ().aiTargetPositionFollow = GameObject.Find ("SpottingMissionTarget0").transform.position;

		// The rig spawns at the lead's position and is parented to it, so the rig and its children
		// move with the lead. The GameObject.Find calls for the anchors run after this, so
		// anything inside the rig already exists when they search.
		GameObject squadWing = Instantiate (Resources.Load ("3DGame/FormationRigV"), HelpAI.transform.position, Quaternion.identity) as GameObject;
		squadWing.transform.parent = HelpAI.transform;

		HelpAI.GetComponent<PlaneMovement> ().speedOfPlane = 20.5f;




		//Lefty 2
		GameObject formationAI = Instantiate (Resources.Load ("3DGame/plane"), GameObject.Find ("PlaneLeft2").transform.position, Quaternion.identity) as GameObject;
		// Translate works in local space by default. With the identity rotation, forward is
		// (0,0,1), so the plane starts 5 units behind its anchor along z.
		formationAI.transform.Translate (-formationAI.transform.forward * 5);
		formationAI.tag = "planeHelpAI";
		formationAI.GetComponent<PlaneMovement> ().AIDifficulty = 0.00f;
		formationAI.GetComponent<PlaneMovement> ().aiFollowMode = true;
		formationAI.GetComponent<PlaneMovement> ().shootMode = 3;

		// Each wingman gets its anchor three ways: as its first follow target, as its current
		// target and as a position snapshot. aiFormation and
		// followBehindTargetFormationFlyingPlayer then bind it to that same anchor object.
		formationAI.GetComponent<PlaneMovement> ().followTargetsList [0] = GameObject.Find ("PlaneLeft2").transform;
		formationAI.GetComponent<PlaneMovement> ().targetCurrent = GameObject.Find ("PlaneLeft2").transform;
		formationAI.GetComponent<PlaneMovement> ().aiTargetPositionFollow = GameObject.Find ("PlaneLeft2").transform.position;
		formationAI.GetComponent<PlaneMovement> ().aiFormation = true;
		formationAI.GetComponent<PlaneMovement> ().followBehindTargetFormationFlyingPlayer = GameObject.Find ("PlaneLeft2");

		//Lefty 1
		GameObject formationAI1 = Instantiate (Resources.Load ("3DGame/plane"), GameObject.Find ("PlaneLeft1").transform.position, Quaternion.identity) as GameObject;
		formationAI1.transform.Translate (-formationAI1.transform.forward * 5);
		formationAI1.tag = "planeHelpAI";
		formationAI1.GetComponent<PlaneMovement> ().AIDifficulty = 0.00f;
		formationAI1.GetComponent<PlaneMovement> ().aiFollowMode = true;
		formationAI1.GetComponent<PlaneMovement> ().shootMode = 3;

		formationAI1.GetComponent<PlaneMovement> ().followTargetsList [0] = GameObject.Find ("PlaneLeft1").transform;
		formationAI1.GetComponent<PlaneMovement> ().targetCurrent = GameObject.Find ("PlaneLeft1").transform;
		formationAI1.GetComponent<PlaneMovement> ().aiTargetPositionFollow = GameObject.Find ("PlaneLeft1").transform.position;
		formationAI1.GetComponent<PlaneMovement> ().aiFormation = true;
		formationAI1.GetComponent<PlaneMovement> ().followBehindTargetFormationFlyingPlayer = GameObject.Find ("PlaneLeft1");

		//Right 1
		GameObject formationAI3 = Instantiate (Resources.Load ("3DGame/plane"), GameObject.Find ("PlaneRight1").transform.position, Quaternion.identity) as GameObject;
		formationAI3.transform.Translate (-formationAI1.transform.forward * 5);
		formationAI3.tag = "planeHelpAI";
		formationAI3.GetComponent<PlaneMovement> ().AIDifficulty = 0.00f;
		formationAI3.GetComponent<PlaneMovement> ().aiFollowMode = true;
		formationAI3.GetComponent<PlaneMovement> ().shootMode = 3;

		formationAI3.GetComponent<PlaneMovement> ().followTargetsList [0] = GameObject.Find ("PlaneRight1").transform;
		formationAI3.GetComponent<PlaneMovement> ().targetCurrent = GameObject.Find ("PlaneRight1").transform;
		formationAI3.GetComponent<PlaneMovement> ().aiTargetPositionFollow = GameObject.Find ("PlaneRight1").transform.position;
		formationAI3.GetComponent<PlaneMovement> ().aiFormation = true;
		formationAI3.GetComponent<PlaneMovement> ().followBehindTargetFormationFlyingPlayer = GameObject.Find ("PlaneRight1");

		//Right 2
		GameObject formationAI4 = Instantiate (Resources.Load ("3DGame/plane"), GameObject.Find ("PlaneRight2").transform.position, Quaternion.identity) as GameObject;
		formationAI4.transform.Translate (-formationAI1.transform.forward * 5);
		formationAI4.tag = "planeHelpAI";
		formationAI4.GetComponent<PlaneMovement> ().AIDifficulty = 0.00f;
		formationAI4.GetComponent<PlaneMovement> ().aiFollowMode = true;
		formationAI4.GetComponent<PlaneMovement> ().shootMode = 3;

		formationAI4.GetComponent<PlaneMovement> ().followTargetsList [0] = GameObject.Find ("PlaneRight2").transform;
		formationAI4.GetComponent<PlaneMovement> ().targetCurrent = GameObject.Find ("PlaneRight2").transform;
		formationAI4.GetComponent<PlaneMovement> ().aiTargetPositionFollow = GameObject.Find ("PlaneRight2").transform.position;
		formationAI4.GetComponent<PlaneMovement> ().aiFormation = true;
		formationAI4.GetComponent<PlaneMovement> ().followBehindTargetFormationFlyingPlayer = GameObject.Find ("PlaneRight2");

		// Assumes Poly has at least two BoxColliders, since indices 0 and 1 are read directly;
		// both are switched off.
		BoxCollider[] colliders = formationAI4.transform.Find ("Poly").gameObject.GetComponents<BoxCollider> ();
		colliders [0].enabled = false;
		colliders [1].enabled = false;

		// Removes the PlaneMeshCollider component and the Prop child from the marker plane's Poly
		// object.
		Destroy (formationAI4.transform.Find ("Poly").gameObject.GetComponent<PlaneMeshCollider> ());
		Destroy (formationAI4.transform.Find ("Poly").transform.Find ("Prop").gameObject);


		// All three LOD renderers get the same material so every detail level looks alike;
		// ForceLOD(0) below then pins the group to PolyLOD0 whatever the camera distance.
		formationAI4.transform.Find ("Poly/PolyLOD0").gameObject.GetComponent<Renderer> ().material = Resources.Load ("3DGame/Camel_DTrans") as Material; 
		formationAI4.transform.Find ("Poly/PolyLOD1").gameObject.GetComponent<Renderer> ().material = Resources.Load ("3DGame/Camel_DTrans") as Material; 
		formationAI4.transform.Find ("Poly/PolyLOD2").gameObject.GetComponent<Renderer> ().material = Resources.Load ("3DGame/Camel_DTrans") as Material; 

		formationAI4.transform.Find ("Poly").gameObject.GetComponent<LODGroup> ().ForceLOD (0);

		// Spawned at the marker plane's position and rotation and parented to it, so the detection
		// box travels with that plane.
		formationDecectionBox = Instantiate (Resources.Load ("3DGame/FormationDecectionBox"), formationAI4.transform.position, formationAI4.transform.rotation) as GameObject;
		formationDecectionBox.transform.parent = formationAI4.transform;

		// The player spawns at the same PlaneRight2 anchor and is shifted back 5 units like the
		// wingmen, so it starts in the same place as the marker plane.
		player = Instantiate (Resources.Load ("3DGame/plane"), GameObject.Find ("PlaneRight2").transform.position, Quaternion.identity) as GameObject;
		player.transform.Translate (-player.transform.forward * 5);
		player.tag = "planePlayer";
		player.name = "Player";
		player.GetComponent<PlaneMovement> ().shootMode = 3;

		player.transform.Find ("Poly/crosshair").gameObject.SetActive (false);
	
		// The arrow child is pointed at the marker plane through SetNewTarget, and below the
		// player takes that plane as its own formation target.
		player.transform.Find ("Poly/Arrow").gameObject.SendMessage ("SetNewTarget", formationAI4);

		player.GetComponent<PlaneMovement> ().followBehindTargetFormationFlyingPlayer = formationAI4;

		// Sent last, after the lead, all four wingmen and the player exist.
		GameObject.Find ("PlaneManager").SendMessage ("PopulateListOfPlanes");

	}

	void Update ()
	{
		
		// formationDecectionBox is read only when unpaused. It is assigned in OnLevelWasLoaded,
		// and in the Book scene this component is destroyed before Update can read it. The test
		// uses >=, so a scoreCount of 10 against a scoreCountTotal of 10 completes the mission.
		if ((!pause) && formationDecectionBox.GetComponent<FormationDecectionBox> ().scoreCount >= formationDecectionBox.GetComponent<FormationDecectionBox> ().scoreCountTotal && 
                        player != null) {

			GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
		}
			
	}

	void isPaused (bool paused)
	{
		// Starts true, so the completion check stays off until this receives false.
		pause = paused;
	}
}

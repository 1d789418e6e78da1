/*
 * Trigger on a plane's child that forwards enter and exit events to the parent's PlaneMovement to
 * start and stop avoiding another object.
 */
using UnityEngine;

public class CollisionAvoid : MonoBehaviour {
	PlaneMovement planemovement;
	// Use this for initialization
	void Start () {
		planemovement = transform.parent.GetComponent<PlaneMovement>();
	}
	
	void OnTriggerEnter(Collider other) {
		planemovement.AvoidCPU(other.gameObject);

	}

	/// <summary>
	/// Any exit cancels avoidance, even while other colliders remain inside.
	/// </summary>
	void OnTriggerExit() {
		planemovement.CancelAvoid();
	}


}

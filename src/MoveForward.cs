/*
 * Moves the object along directionToMove each physics step, unless paused or, with ground stopping
 * on, once y is zero or below.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour {
	public float speed = 10f;
	public Vector3 directionToMove  = Vector3.forward;
	
	public bool pause = false;
	public bool stopBeforeHittingGround = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if(!pause){
			if(!stopBeforeHittingGround ||
				(stopBeforeHittingGround && gameObject.transform.position.y > 0)
			){
				// Translate defaults to local space, so the direction turns with the object.
				transform.Translate((directionToMove*speed) * Time.deltaTime);
			}
		}
	}
	
	void isPaused(bool paused){
		pause = paused;
	}
}

/*
 * Turns the camera toward a point under the object named "Player" during a victory sequence. Start
 * pauses the camera and finds the plane and bomb targets. FixedUpdate turns the camera only while
 * victoryMode is on, a target exists and the camera is not paused. isPaused and BombMode change
 * that state between steps.
 */
using UnityEngine;
public class CameraSmoothLookAtPlane : MonoBehaviour {
	public	Transform currentTarget;
	
	Transform planeTarget;
	Transform bombTarget;
	
	public float damping = 6.0f;
	
	float bombTimer = 0.0f;
	
	private 	bool smooth = true; 	

	bool pause = false;
	
	Vector3 shootingAngleOffsetBreakAnimation;
	
	public bool victoryMode = false;
	
	void Start() {
		if(GetComponent<Rigidbody>()) {
			GetComponent<Rigidbody>().freezeRotation = true;
		}
		// Start leaves the camera paused, so FixedUpdate does nothing until isPaused(false) is
		// called.
		pause = true;
		
		RestartAfterPlayerSpawn();
		
		// This replaces any damping value set in the inspector.
		damping = 2.0f;
	}
	
	void RestartAfterPlayerSpawn()
	{
		GameObject player = GameObject.Find("Player");
		
		// planeTarget is looked up only once, but bombTarget is looked up again on every call.
		if(planeTarget == null)
		{
			planeTarget = player.transform.Find("InFrontOfPlayerTarget");
		}
		
		bombTarget = player.transform.Find("Poly");
		currentTarget = planeTarget;
		// Cameras whose name contains "Cinematic" keep their own rotation.
		if(!this.gameObject.name.Contains("Cinematic"))
			transform.rotation = currentTarget.transform.rotation;
	}
	
	void FixedUpdate () {
		if(victoryMode && currentTarget && !pause) {
			if (smooth)
			{
				// Look at and dampen the rotation
				Quaternion rotation = Quaternion.LookRotation(currentTarget.position - transform.position);
				// For example, with damping 2 and a 0.02 s fixed step, each step covers 4% of the
				// remaining angle, so the turn eases out.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}
			else
			{
				transform.LookAt(currentTarget);
			}
		}
	}

	void SnapToBackOfPlane()
	{
		transform.LookAt(currentTarget);
	}

	public void SetShootingAngleOffsetBreakAnimation( Vector3 ShootingAngleOffsetBreakAnimation ) {
		shootingAngleOffsetBreakAnimation = ShootingAngleOffsetBreakAnimation;
	}
	
	void isPaused(bool paused)
	{
		pause = paused;
	}
	
	void BombMode(bool bombMode)
	{
		// True aims at bombTarget; false goes back to planeTarget.
		if(bombMode == true)
		{	
			currentTarget = bombTarget;
		}
		else
		{
			currentTarget = planeTarget;
		}
	}
}

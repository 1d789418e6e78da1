/*
 * Aims a rear-gunner camera from drag input (mouse first, else the first touch). Unless spotting
 * is off, it eases the view toward the closest enemy that PlaneManager reports. Yaw is kept in the
 * rear half and pitch between -60 and 30; an isPaused message freezes it.
 */
using UnityEngine;

public class BackSeatCamera : MonoBehaviour {

	public bool turnOffSpotting;

	float yaw = 180;
	float pitch;
	bool pause;

	// The rear gunner looks around the back of the plane by drag; spotting turns the view toward the closest enemy.
	void Update () {
		if (pause)
			return;
		if (Input.GetMouseButton(0)) {
			yaw += Input.GetAxis("Mouse X") * 2.5f;
			pitch -= Input.GetAxis("Mouse Y") * 2.5f;
		}
		else if (Input.touchCount > 0) {
			yaw += Input.GetTouch(0).deltaPosition.x * 0.2f;
			pitch -= Input.GetTouch(0).deltaPosition.y * 0.2f;
		}
		if (!turnOffSpotting) {
			GameObject enemy = GameObject.Find("PlaneManager").GetComponent<PlaneManager>().GetClosestPlaneTarget(true, transform.root.gameObject);
			if (enemy != null) {
				Vector3 aim = Quaternion.LookRotation(Quaternion.Inverse(transform.parent.rotation) * (enemy.transform.position - transform.position)).eulerAngles;
				yaw += Mathf.DeltaAngle(yaw, aim.y) * Time.deltaTime;
				pitch += Mathf.DeltaAngle(pitch, aim.x) * Time.deltaTime;
			}
		}
		// Repeat wraps yaw into 0..360 before the clamp: 370 becomes 10, then is pushed to 90.
		yaw = Mathf.Clamp(Mathf.Repeat(yaw, 360), 90, 270);
		pitch = Mathf.Clamp(pitch, -60, 30);
		transform.localRotation = Quaternion.Euler(pitch, yaw, 0);
	}

	void isPaused (bool paused) {
		pause = paused;
	}
}

/*
 * After each frame's movement, turns this object part way toward facing planeTarget, at a rate set
 * by damping times frame time.
 */
using UnityEngine;

public class SmoothLookAt : MonoBehaviour {

	public Transform planeTarget;
	public float damping = 6.0f;

	void LateUpdate () {
		if (planeTarget != null && planeTarget.position != transform.position)
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(planeTarget.position - transform.position), Time.deltaTime * damping);
	}
}

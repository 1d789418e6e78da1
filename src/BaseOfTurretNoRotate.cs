/*
 * Each frame restores the starting X and Z angles, so only rotation about Y can change.
 */
using UnityEngine;

public class BaseOfTurretNoRotate : MonoBehaviour {

    public Vector3 startRotation;
	void Start () {
        startRotation = transform.eulerAngles;
	}
	void Update () {
        transform.eulerAngles = new Vector3(startRotation.x, transform.eulerAngles.y, startRotation.z);
	}
}

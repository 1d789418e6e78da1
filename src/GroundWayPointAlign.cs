/*
 * At start, moves this object to 10 units above the first surface within 100 units straight below;
 * with no hit it stays put.
 */
using UnityEngine;

public class GroundWayPointAlign : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
        RaycastHit groundHit;

        if (Physics.Raycast(transform.position, -Vector3.up, out groundHit, 100))
        {
            transform.position = groundHit.point + new Vector3(0, 10, 0);
        }
	}

}

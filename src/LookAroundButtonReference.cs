/*
 * Forwards UI button press and release to the OrbitCameraPlane on the "Main Camera" object, which
 * is looked up once in Start.
 */
using UnityEngine;

public class LookAroundButtonReference : MonoBehaviour {

    private OrbitCameraPlane orbitCameraPlane;

	// Use this for initialization
	void Start () {
        orbitCameraPlane = GameObject.Find("Main Camera").GetComponent<OrbitCameraPlane>();
	}
	
    public void LocalButtonDown()
    {
        orbitCameraPlane.ButtonDown();
    }

    public void LocalButtonUp()
    {
        orbitCameraPlane.ButtonUp();
    }
}

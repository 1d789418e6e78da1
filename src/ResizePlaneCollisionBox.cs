/*
 * Copies stored center and size values onto the plane's body and tail box colliders for a named
 * aircraft. ResizePlaneCollisions scans the inspector-filled array and applies each entry whose
 * name matches; if none matches, the colliders keep their current shape.
 */
using UnityEngine;

public class ResizePlaneCollisionBox : MonoBehaviour {
	 public void ResizePlaneCollisions(string nameOfPlane) {
		for(int i= 0; i < arrayOfPlaneColliders.Length; i++) {
			// The match is an exact, case-sensitive string comparison, and the loop never stops
			// early, so if two entries share a name the later one wins.
			if(arrayOfPlaneColliders[i].planeColliderName == nameOfPlane) {
				bodyCollider.center = arrayOfPlaneColliders[i].bodyCenter;
				bodyCollider.size = arrayOfPlaneColliders[i].bodySize;

				tailCollider.center = arrayOfPlaneColliders[i].tailCenter;
				tailCollider.size = arrayOfPlaneColliders[i].tailSize;
			}
		}
	 }

    // Structure for temporarily containging the size of plater colliders on the prefabs.
    [System.Serializable] public class PlaneBoxSizes {
        public string planeColliderName;
        public Vector3 bodyCenter, bodySize, tailCenter, tailSize;
    }

    // Collider variables.
    public BoxCollider bodyCollider, tailCollider;

    // Contains the numbers for plane collider data for each replaced plane prefab.
    public PlaneBoxSizes[] arrayOfPlaneColliders = new PlaneBoxSizes[10];
}

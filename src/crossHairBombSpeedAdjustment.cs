using UnityEngine;

public class crossHairBombSpeedAdjustment : MonoBehaviour {
	public  PlaneMovement planeMovement;
	private float mixDistance;
	private float maxDistance;

	// Use this for initialization
	void Start () {
        mixDistance = -3.05f;
        maxDistance = -6f;
	}
	
	// Update is called once per frame
	void Update () {
	
        if (planeMovement != null) {
            transform.localPosition = new Vector3(0, 0, Mathf.Lerp(mixDistance,maxDistance ,(planeMovement.speedOfPlane - 14) / 12));
        }
	
	}
}

using UnityEngine;

/// <summary>
/// TestFunc to see if it is possible to calculate the angle between two objects
/// </summary>
public class TempAngle : MonoBehaviour {

	public GameObject tempAngle;
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 v = transform.forward;
		Vector3 n = Vector3.Cross (Vector3.up, v);
		 Vector3 center = transform.position - tempAngle.transform.position;
		float angle = Vector3.Angle(center, v);
		float sign = Mathf.Sign(Vector3.Dot(center, n));
		float final = sign * angle;
		final += 180;
		print (final);
	}
}

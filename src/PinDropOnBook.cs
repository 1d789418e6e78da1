using UnityEngine;

public class PinDropOnBook : MonoBehaviour {
	public Vector3 orgPos;
	public bool dropPin;

	// Use this for initialization
	void Start () {
		orgPos = new Vector3(0, 0, -0.283f);
	}
	
	// Update is called once per frame
	void Update () {
		if (dropPin)
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition, orgPos, .07f);
			if (transform.localPosition.z > -.284)
			{
				dropPin = false;
				SecurePlayerPrefs.SetInt("DropNewPin", 0);
			}
		}
	}

	public void DropPin()
	{
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 10);
		dropPin = true;
	}
}

using UnityEngine;

public class MissionNoMansLand : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject planeAI = (GameObject)Instantiate(Resources.Load("3DGame/plane"), new Vector3(-4.0f,285,-443), Quaternion.identity);
		planeAI.tag = "planeAI";
		planeAI.GetComponent<PlaneMovement>().dontStartPaused = true;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class SliderSetResolution : MonoBehaviour {

	private GameObject Manager;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

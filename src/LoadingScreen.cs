/*
 * Adds a component whose Start and Update bodies are empty.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Calling the public GotToTempMenu unloads the current scene and loads 3DGameMenu by name.
 */
using UnityEngine;

public class TempSceneLoad : MonoBehaviour {

	void Start () {
	
	}
	
	public void GotToTempMenu () {
		Application.LoadLevel("3DGameMenu");
	}
}

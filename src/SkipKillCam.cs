/*
 * Button handler that ends the mission-complete cutscene through the GamePlayManager object.
 */
using UnityEngine;

public class SkipKillCam : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void SkipKillCamButtonPress()
    {
        GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().MissionCompleteCutSceneOver();
    }
}

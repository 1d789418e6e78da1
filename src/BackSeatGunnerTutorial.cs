/*
 * Shows a one-time tutorial canvas once the "AnimationCamera" object is inactive, then pauses
 * gameplay after 0.2 seconds. The button handler hides the canvas, resumes play, records the
 * tutorial as seen and removes this component.
 */
using UnityEngine;

public class BackSeatGunnerTutorial : MonoBehaviour {
    public GameObject animationCamera;
    private float timer;
    private bool stopEnable;

	// Use this for initialization
	void Start () {
        animationCamera = GameObject.Find("AnimationCamera");
	}
	
	// Update is called once per frame
    void Update()
    {
        if (animationCamera.activeInHierarchy == false)
        {
            if (stopEnable == false)
            {
                timer += Time.deltaTime;
                GetComponent<Canvas>().enabled = true;
                if (timer > 0.2f)
                {
                    GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().PauseGame(true);
                    // Latches so the pause call happens only once; the canvas stays enabled until
                    // buttonPressed runs.
                    stopEnable = true;
                }
            }
        }
    }

    public void buttonPressed()
    {
        GetComponent<Canvas>().enabled = false;
        GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().PauseGame(false);
        SecurePlayerPrefs.SetInt("HasSeenBackSeatGunnerTutorial", 1);
        Destroy(this);
    }

}

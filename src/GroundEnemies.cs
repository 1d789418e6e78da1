/*
 * Each frame while not paused, casts a ray straight down from the object for up to 20 units; the
 * private isPaused setter switches that check on and off.
 */
using UnityEngine;

public class GroundEnemies : MonoBehaviour {

    public CharacterController controller;
    public Transform goal;
    private bool pause;
    private float speed = 0.5f;


    // Use this for initialization
    void Start () {
	
	}
    
	
	// Update is called once per frame
	void Update () {
        if (pause == false){
            StayOnGround();
        }
	}

    void StayOnGround()
    {
        RaycastHit vhit;

        if (Physics.Raycast(transform.position, -Vector3.up, out vhit, 20))
        {

        }

    }

    private void isPaused(bool paused)
    {
        pause = paused;
    }
}

/*
 * While unpaused, counts down a random delay, then fires flak at the nearest plane target that the
 * scene's PlaneManager reports, and restarts the delay. State is shared between Update and
 * fireFlack only through timeToFireFlack.
 */
using UnityEngine;

public class FireFlackAtPlayer : MonoBehaviour {

    public GameObject flackExplosion;
    public GameObject target;
    public float timeToFireFlack;
    PlaneManager planeManager;
    bool pause;
    public float targetHeightLimit;
    

	// Use this for initialization
	void Start () {

        // Both bounds are integers, so the delay is a whole number from 5 to 9 seconds.
        timeToFireFlack = Random.Range(5, 10);
        planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
        targetHeightLimit = 150;

	}
	
	// Update is called once per frame
	void Update () {

        if (!pause)
        {
            if (timeToFireFlack >= 0)
            {

                timeToFireFlack -= Time.deltaTime;
            }
            else
            {

                fireFlack();
            }
        }
	
	}
    void fireFlack() { 
    
        target = planeManager.GetClosestPlaneTarget(false, gameObject);
        if (target != null)
        {
           
            // Targets at or below the height limit are skipped. The explosion spawns 100 units
            // ahead of the target along its facing direction.
            if (target.transform.position.y > targetHeightLimit)
            {
                Vector3 posToFire = target.transform.forward * 100 + target.transform.position;
                Instantiate(flackExplosion, posToFire, Quaternion.identity);

            }
        }
        // The delay restarts whether or not anything was fired.
        timeToFireFlack = Random.Range(5, 10);
        
          
    }
    void isPaused(bool paused) {

        // Pausing only freezes the countdown, so no time is lost.
        pause = paused;
    }

}

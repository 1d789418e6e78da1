/*
 * Turns keys and one-finger swipes into actions on the Player object's PlaneMovement: roll left or
 * right, stop the guns, or use a health kit. Update records a touch's start point, keeps its
 * latest position, and when the touch ends compares the offset against a threshold scaled by
 * percentOfNativeResolution.
 */
using UnityEngine;

public class SwipeFlipPlane : MonoBehaviour
{
	Vector3 wp;
	Vector3 touchPos;
	Vector3 startPos;
	
	bool startRecord = true;
	Vector2 detectionDistance;
	Vector3 swipeData = new Vector3();
	string swipeDirection;
	GameObject plane;	
    private bool temp;
    private GUIStyle styleTemp;
    public bool pause;
    private float percentOfNativeResolution;
    private bool isInBackSeatGunnerMode;
        
	void Start()
	{
		// A swipe must move more than 300 pixels on an axis, times percentOfNativeResolution.
		detectionDistance.x = 300.0f;
		detectionDistance.y = 300.0f;
		// Update uses this object's PlaneMovement every frame, so Player must exist when Start
		// runs.
		plane = GameObject.Find("Player");
		percentOfNativeResolution = 1.0f;
    }
	
	void Update() 
	{
        // Key Controls to flip Plane.
        if (!pause) {
            // Roll Right/Left.
            if (Input.GetKeyDown(KeyCode.Z) && !isInBackSeatGunnerMode) {
                plane.GetComponent<PlaneMovement>().Flip("LEFT");
            }
            if (Input.GetKeyDown(KeyCode.X) && !isInBackSeatGunnerMode) {
                plane.GetComponent<PlaneMovement>().Flip("RIGHT");
            }

            // Stop Machine Guns
            if (Input.GetKeyDown(KeyCode.C)) {
                // C and D work even in back-seat mode, unlike the roll keys.
                plane.GetComponent<PlaneMovement>().OutOfAmmo(true);
            }
            // Restore Health
            if (Input.GetKeyDown(KeyCode.D)) {
                plane.GetComponent<PlaneMovement>().UseHealthKit();
            }

            // Make sure there is no confict, or an error, with the camera in orbit mode.
            if (!isInBackSeatGunnerMode && Camera.main != null && Camera.main.GetComponent<OrbitCameraPlane>() != null && !Camera.main.GetComponent<OrbitCameraPlane>().buttonHeldDown) {
                if (Input.touchCount == 1) {
                    touchPos = Input.GetTouch(0).position;
                    // startRecord is true only on a new touch's first frame, so startPos keeps
                    // where the finger went down.
                    if (startRecord) {
                        startPos = touchPos;
                        startRecord = false;
                    }
                }
                else if (!startRecord || temp) {
                    swipeData = touchPos - startPos;

                    // Horizontal checks come first, so a diagonal swipe rolls: with scale 1, an
                    // offset of (-350, 400) gives LEFT.
                    if (swipeData.x < -detectionDistance.x * percentOfNativeResolution && !isInBackSeatGunnerMode)
                        swipeDirection = "LEFT";
                    else if (swipeData.x > detectionDistance.x * percentOfNativeResolution && !isInBackSeatGunnerMode)
                        swipeDirection = "RIGHT";
                    else if (swipeData.y < -detectionDistance.y * percentOfNativeResolution)
                        swipeDirection = "DOWN";
                    else if (swipeData.y > detectionDistance.y * percentOfNativeResolution)
                        swipeDirection = "UP";
                    else
                        swipeDirection = string.Empty;

                    if (swipeDirection == "LEFT" || swipeDirection == "RIGHT") {
                        if (!isInBackSeatGunnerMode) {
                            plane.GetComponent<PlaneMovement>().Flip(swipeDirection);
                        }
                    }
                    if (swipeDirection == "DOWN") {
                        plane.GetComponent<PlaneMovement>().OutOfAmmo(true);
                    } else if (swipeDirection == "UP") {
                        plane.GetComponent<PlaneMovement>().UseHealthKit();
                    }
                    // Arms the next touch to record a fresh start point.
                    startRecord = true;
                }
            }
            else {
                // In back-seat mode, with no orbit camera, or while its button is held, pending
                // swipe state is cleared so no swipe fires.
                startRecord = true;
                swipeData = new Vector3(0, 0, 0);
                swipeDirection = string.Empty;
            }
        }
	}

    /// <summary>
    /// Nothing here clears this flag, so rolls and all swipes stay off afterward.
    /// </summary>
    public void SetBackSeatMode() {
        isInBackSeatGunnerMode = true;
    }

    /// <summary>
    /// E.g. 0.5 lowers the swipe threshold to 150 pixels.
    /// </summary>
    public void setPercentOfNativeResolution(float PercentOfNativeResolution) {
        percentOfNativeResolution = PercentOfNativeResolution;
    }

    /// <summary>
    /// Also clears swipe state so a touch begun before pausing is not finished as a swipe
    /// afterward.
    /// </summary>
    private void isPaused(bool paused) {
        pause = paused;
        startRecord = true;
        swipeData = new Vector3(0, 0, 0);
        swipeDirection = string.Empty; 
    }
}

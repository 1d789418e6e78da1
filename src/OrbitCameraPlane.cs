/*
 * Orbits the camera around the player's plane while a look button is held. Desktop and editor
 * builds read mouse axes; other platforms read a touch's drag delta, and the camera is lerped
 * toward a point a set distance behind the resulting rotation. ButtonDown and ButtonUp bracket
 * each session: down stops the follow script rotating and starts a duration timer, and up restores
 * rotation, re-shows hidden crosshairs, clears setOffset so the next session starts from the
 * current heading, and stops the timer. deadCam overrides the button and parks the camera at a
 * fixed angle.
 */
using UnityEngine;


public class OrbitCameraPlane : MonoBehaviour {
	public Transform target;

	private float distance = 10.0f;
	private float xSpeed = 250.0f;
	private float ySpeed = 120.0f;
	private float yMinLimit;
	private float yMaxLimit;

	public float offsetX;
	public float offsetY;
	/// <summary>
	/// Set on the first orbit frame of a session, after angles are seeded and crosshairs hidden;
	/// ButtonUp clears it.
	/// </summary>
	private bool setOffset = false;

	/// <summary>
	/// Yaw (x) and pitch (y) in degrees, fed to Quaternion.Euler(y, x, 0).
	/// </summary>
	public float x = 0.0f;
	public float y = 0.0f;

	public bool pause = false;
	public bool buttonHeldDown = false;

	private CameraFollowPlane followScript;
	private Component cameraLookAtScript;
	private Component cameraFollowScript;

	public GameObject spriteGunTarget;
	/// <summary>
	/// ButtonUp only restores the crosshairs when this is set.
	/// </summary>
	private bool sentMessageToGunTarget = false;

	private GameObject blackFade;

	public bool deadCam = false;

	/// <summary>
	/// If a second touch is down when a session starts, that touch drives the orbit; it falls back
	/// to 0 once only one touch remains.
	/// </summary>
	public int useTouchIndex = 0;

	private GamePlayManager gamePlayManager;
	public GameObject player;

	public bool victoryCameraMode = false;

	// Use this for initialization
	void Start () {

		followScript = GetComponent<CameraFollowPlane>();
		yMinLimit = -80f;
		yMaxLimit = 80f;
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		// Overrides the field's initial 10.
		distance = 30f;
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;

		RestartAfterPlayerSpawn();

		gamePlayManager = GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>();

		blackFade = GameObject.Find("BlackFade");
	}

	void RestartAfterPlayerSpawn(){
		player = GameObject.Find("Player");
		target = player.transform.Find("Poly");
		deadCam = false;
	}

	void FixedUpdate () {
	// Re-finds the target if it was destroyed while the player object remains; this also clears
	// deadCam.
	if(target == null && player != null){
		RestartAfterPlayerSpawn();
	}

	// && binds tighter than ||, so deadCam alone runs this block regardless of pause, button or
	// target.
	if (target && !pause && buttonHeldDown || deadCam) {

		if(!victoryCameraMode){

			// Prevent clash between camera with follow cam enabled while in deadcam
			if(deadCam){
				gameObject.GetComponent<CameraSmoothLookAtPlane>().enabled = false;
				gameObject.GetComponent<CameraFollowPlane>().enabled = false;
			}

			if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer)
			{
				// First frame of a session: yaw starts at the camera's current heading and pitch
				// is levelled, so the orbit begins where the camera already looks.
				if(!setOffset) {
					x = transform.eulerAngles.y;
					y = 0f;
					setOffset = true;
					if(gamePlayManager.mainShootCrossHair.gameObject != null && gamePlayManager.mainShootCrossHair.gameObject.activeInHierarchy){
						gamePlayManager.mainShootCrossHair.GetComponent<crossHairFadeGame>().setFadeTemp(false);
					}
					if(gamePlayManager.bombCrossHair.gameObject != null && gamePlayManager.bombCrossHair.gameObject.activeInHierarchy){
						gamePlayManager.bombCrossHair.GetComponent<crossHairFadeGame>().setFadeTemp(false);
					}
					if(player != null){
						player.SendMessage("SwitchShootFowardPosCamera", true);	
					}
					sentMessageToGunTarget = true;
		      	}

				if(!deadCam){
					// With speed 250 and 0.01, a Mouse X of 1 (offsetX 0) adds 2.5 degrees of yaw
					// per step.
					x += (Input.GetAxis("Mouse X") - offsetX) * xSpeed * 0.01f;
							y -= (Input.GetAxis("Mouse Y") - offsetY) * ySpeed * 0.01f;
				}else{
					// Dead view: fixed yaw 0, pitch 40, 20 units away.
					x = 0.0f;
					y = 40.0f;
					distance = 20.0f;	
				}
			}
			else
			{
				// set offsets according to screen size
				float offsetYValue;
				float offsetXValue;
				
				if(Application.platform == RuntimePlatform.Android){
					// Scales drag by screen size: a 1536-pixel-high screen gives 0.5, so a
					// 10-pixel drag counts as 5.
					offsetYValue = 768.0f/Screen.height ;
					offsetXValue = 1280.0f/Screen.width;	
				}else{
					offsetYValue = 640.0f/Screen.height /10.0f;
					offsetXValue = 1136.0f/Screen.width/10.0f;	
				}
				
				if(!setOffset) {
					x = transform.eulerAngles.y;
					y = 0f;
					setOffset = true;
					// hide gun
					if(gamePlayManager.mainShootCrossHair.gameObject != null){
						gamePlayManager.mainShootCrossHair.GetComponent<crossHairFadeGame>().setFadeTemp(false);
					}
					if(gamePlayManager.bombCrossHair.gameObject != null && gamePlayManager.bombCrossHair.gameObject.activeInHierarchy){
						gamePlayManager.bombCrossHair.GetComponent<crossHairFadeGame>().setFadeTemp(false);
					}
					
					player.SendMessage("SwitchShootFowardPosCamera", true);
					sentMessageToGunTarget = true;
					if(Input.touchCount > 1){
						useTouchIndex = 1;	
					}else{
						useTouchIndex = 0;
					}
				}
				if(!deadCam){
					if(Input.touchCount == 1){
						useTouchIndex = 0;
					}
					x += (Input.GetTouch(useTouchIndex).deltaPosition.x * offsetXValue - offsetX)  * xSpeed * 0.01f;
					y -= (Input.GetTouch(useTouchIndex).deltaPosition.y * offsetYValue - offsetY)  * ySpeed * 0.01f;	
				}else{
					x = 0.0f;
					y = 40.0f;
					distance = 20.0f;
				}
			}

			y = ClampAngle(y, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

			// In FixedUpdate deltaTime is the fixed step; at 0.02 each step closes 16% of the
			// remaining gap.
			transform.rotation = Quaternion.Lerp(transform.rotation, rotation, 8 * Time.deltaTime);
			transform.position = Vector3.Lerp(transform.position , position, 8 * Time.deltaTime);

		}
	}
}

	static float ClampAngle(float angle, float min, float max) {
		// Wraps by a single 360 before clamping: -370 with limits -80 to 80 becomes -10.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}

	/// <summary>
	/// While true, orbiting stops except in deadCam.
	/// </summary>
	void isPaused(bool paused){
		pause = paused;
	}

	public void ButtonDown () {
		// The timer starts only on the change from released to held, so repeated calls don't
		// restart it.
		if (!buttonHeldDown) {
			SeedAnalytics.GetInstance ().StartTimer ("free_look_duration");
		}

		buttonHeldDown = true;

		// Fetched here as well in case this runs before Start.
		if(followScript == null){
			followScript = GetComponent<CameraFollowPlane>();
		}
		followScript.shouldRotate = false;

		if(followScript.inBombMode){
			followScript.ChangeSpeedOfCameraForBombView(false);
		}
	}

	public void ButtonUp () {
		buttonHeldDown = false;

		followScript.shouldRotate = true;

		if(followScript.inBombMode){
			followScript.ChangeSpeedOfCameraForBombView(true);
		}

		// show gun
		if(sentMessageToGunTarget && player != null){
			// If the plane is dead the crosshairs stay hidden and the flag stays set.
			if(!player.GetComponent<PlaneMovement>().planeDead){
				if(gamePlayManager.mainShootCrossHair.gameObject != null && gamePlayManager.mainShootCrossHair.gameObject.activeInHierarchy){
					gamePlayManager.mainShootCrossHair.GetComponent<crossHairFadeGame>().setFadeTemp(true);
				}
				if(gamePlayManager.bombCrossHair.gameObject != null && gamePlayManager.bombCrossHair.gameObject.activeInHierarchy){
					gamePlayManager.bombCrossHair.GetComponent<crossHairFadeGame>().setFadeTemp(true);
				}
				player.SendMessage("SwitchShootFowardPosCamera", false);
				sentMessageToGunTarget = false;
			}
		}

		setOffset = false; // we should set the offset again for next time
		useTouchIndex = 0;
		// Stops the timer on every release, even without a matching start.
		SeedAnalytics.GetInstance ().StopTimer ("free_look_duration");
	}

}

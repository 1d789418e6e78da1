/*
 * Fires the player's weapon while the UI button is held or M is pressed, unless the game is paused
 * or the button is not interactable. Modes 1 and 4 shoot the gun once shootTimer passes shootRate,
 * while mode 2 drops a bomb on every frame the button is held. The timer counts up on every frame.
 * The reload animator is either played through or frozen at a point that shows the remaining ammo.
 */
using UnityEngine;

public class ShootButton : MonoBehaviour {
	public int playerWepondMode = 0; // mode 1 is gun mode; mode 2 is bomb mode
	public float shootRate = 0;
	public float shootTimer = 0;
	public bool buttonHeldDown = false;
	public bool pause = false;
	
	public GameObject bulletUIDisplay;

	PlaneMovement planemovement;
	public GameObject reloadingAnimationObject;

	void Start () {
		RestartAfterPlayerSpawn();
	}

	void RestartAfterPlayerSpawn() {
		planemovement = GameObject.Find("Player").GetComponent<PlaneMovement>();
		// A normalized time of 0.99 puts the Idle state at its end on every respawn.
		reloadingAnimationObject.GetComponent<Animator> ().Play("Idle", 0, 0.99f);
	}

	// Update is called once per frame
	void Update () {
		if (buttonHeldDown || Input.GetKey(KeyCode.M)) {
			if (!pause && GetComponent<UnityEngine.UI.Button>().interactable) {
				if (playerWepondMode == 1 || playerWepondMode == 4) {
					if (shootTimer > shootRate) {
						planemovement.ShootGun();
						shootTimer = 0;
					}
				}
				if (playerWepondMode == 2) {
					planemovement.ShootBomb ();
					// Bombs skip the rate check; the reset only makes the next gun shot wait a
					// full shootRate.
					shootTimer = 0;
				}
			}
		}
		
		// increment the shoot timer
		shootTimer += Time.deltaTime;
	}
	
	// events
	void OnEnable() {
		gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1,1);
	}
	
	public void ButtonDown() {
		buttonHeldDown = true;
	}
	public void ButtonUp() {
		buttonHeldDown = false;
	}
	
	//control functions
	public void SetFireRateGun(float ShootRate)
	{shootRate = ShootRate;}

	public void SetShootMode(int shootMode) {
		playerWepondMode = shootMode;
	}

	public void reloadGunAnimation( ) {
		reloadingAnimationObject.GetComponent<Animator> ().Play("Animation_Reload", 0, 0.0f);
		reloadingAnimationObject.GetComponent<Animator> ().speed = 1;
	}

	public void emplyPartOfGunAnimation (float howManyBulletsAreLeft) {
		// Maps the remaining fraction onto the clip: 0.75 left gives 0.25*0.88=0.22, and speed 0
		// holds that frame. An empty clip gives 0.88, not the end of the animation.
		howManyBulletsAreLeft = (1 - howManyBulletsAreLeft);
		howManyBulletsAreLeft *= 0.88f;
		reloadingAnimationObject.GetComponent<Animator> ().Play("Animation_Reload", 0, howManyBulletsAreLeft);
		reloadingAnimationObject.GetComponent<Animator> ().speed = 0;
	}

	public void isPaused(bool paused){
		pause = paused;
	}
}

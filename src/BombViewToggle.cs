/*
 * Toggles a bomb-aiming mode from a UI button. Each press flips isInBombMode, tints the button,
 * times the view for analytics, and tells the main camera and both crosshairs through SendMessage.
 * It also switches the ShootButton to mode 2 or back again. Start and each respawn find the player
 * and the bomb crosshair under it. Update keeps the button disabled while the plane is
 * upside down, whenever bombing is allowed.
 */
using UnityEngine;

public class BombViewToggle : MonoBehaviour {

	public bool isInBombMode;
	/// <summary>
	/// Weapon mode to restore when bomb mode ends. Modes 0 and 3 instead show the shoot button's
	/// first two children, and only while bomb mode is on.
	/// </summary>
	public int orginalPlayerWepondMode = 0;

	private bool setOrginalPlayerWepondMode = false;

	GameObject gunChrossHair;
	GameObject bombChrossHair;

	GameObject player;

	void Start () {
		RestartAfterPlayerSpawn();
		// If there is a gun control, find it
		if (GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().mainShootCrossHair.gameObject.activeInHierarchy) {
			gunChrossHair = GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().mainShootCrossHair.gameObject;
		}

		// The bomb crosshair, found with the player by RestartAfterPlayerSpawn above, starts faded out.
		bombChrossHair.SendMessage ("setFade", false);
	}

	void RestartAfterPlayerSpawn() {
		player = GameObject.Find ("Player");
		bombChrossHair = player.transform.Find ("CameraLocPBomb/BombSpawnLocation/crosshairBomb").gameObject;
	}

	void Update () {
		if (player != null && player.GetComponent<PlaneMovement>().bombingAllowed) {
			GetComponent<UnityEngine.UI.Button>().interactable = !player.GetComponent<PlaneMovement>().isPlaneUpSideDown();
		}
	}

	public void BombMode() {
		isInBombMode = !isInBombMode;

		if (isInBombMode) {
			GetComponent<UnityEngine.UI.Image>().color = Color.gray;
			SeedAnalytics.GetInstance().StartTimer("bomb_view_duration");
		} else {
			GetComponent<UnityEngine.UI.Image>().color = Color.white;
			SeedAnalytics.GetInstance().StopTimer("bomb_view_duration");
		}

		// get a reference to the camera
		GameObject mainCamera = GameObject.Find ("Main Camera");
		
		// toggle the bombing camera
		mainCamera.SendMessage("BombMode", isInBombMode);

		bombChrossHair.SendMessage ("setFade", isInBombMode);

		if (gunChrossHair != null) {
			gunChrossHair.SendMessage ("setFade", !isInBombMode);
		}

		player.GetComponent<PlaneMovement>().bombingKeepPlaneSteady = isInBombMode;

		// reset the gun so they have to reload after using
		if (isInBombMode) {
			player.GetComponent<PlaneMovement>().bulletCountClip = 0;
		}

		if (orginalPlayerWepondMode == 0 || orginalPlayerWepondMode == 3) {
			(GameObject.Find("ShootButtonGUI").transform.GetChild(0).gameObject).SetActive(isInBombMode);
			(GameObject.Find("ShootButtonGUI").transform.GetChild(1).gameObject).SetActive(isInBombMode);
		}

		// Change the shooting control to be a bomb
		if (isInBombMode) {
			GameObject.Find("ShootButton").SendMessage("SetShootMode", 2);
		} else {
			// Modes 0 and 3 send nothing here, so the shoot button keeps mode 2 after the bomb
			// view ends.
			if (orginalPlayerWepondMode != 0 && orginalPlayerWepondMode != 3) {
				GameObject.Find("ShootButton").SendMessage("SetShootMode", orginalPlayerWepondMode);
			}
		}
	}
}

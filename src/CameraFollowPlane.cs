/*
 * Drives the gameplay camera. LateUpdate eases it toward the player's camera point, or toward the
 * bomb-view point in bomb mode. In victory mode it stays put and oscillates its field of view
 * around the starting value. RestartAfterPlayerSpawn re-finds "Player" after a respawn.
 */
using UnityEngine;

public class CameraFollowPlane : MonoBehaviour {

	public bool shouldRotate = true;
	public bool inBombMode;
	public bool victoryCameraMode;
	public bool victoryCameraDecayShake;
	public float victoryCameraFOV;

	float followSpeed = 10;
	float orgFieldOfView;
	PlaneMovement player;

	void Start () {
		orgFieldOfView = GetComponent<Camera>().fieldOfView;
		RestartAfterPlayerSpawn();
	}

	void RestartAfterPlayerSpawn () {
		player = GameObject.Find("Player").GetComponent<PlaneMovement>();
	}

	// Follows the player's camera point (the bomb view point in bomb mode); the kill-cam stays put and shakes its field of view.
	void LateUpdate () {
		if (victoryCameraMode) {
			if (victoryCameraDecayShake)
				victoryCameraFOV = Mathf.Lerp(victoryCameraFOV, 0, Time.deltaTime);
			// Field of view swings by sin(t·20) times the amplitude: an amplitude of 5 gives the
			// original ±5 degrees. Decay lerps the amplitude toward 0.
			GetComponent<Camera>().fieldOfView = orgFieldOfView + Mathf.Sin(Time.time * 20) * victoryCameraFOV;
			return;
		}
		if (player == null)
			return;
		Transform follow = inBombMode ? player.transform.Find("CameraLocPBomb") : player.cameraFollowObject.transform;
		transform.position = Vector3.Lerp(transform.position, follow.position, followSpeed * Time.deltaTime);
		if (shouldRotate)
			transform.rotation = Quaternion.Slerp(transform.rotation, follow.rotation, followSpeed * Time.deltaTime);
	}

	public void ChangeSpeedOfCameraForBombView (bool bombView) {
		// Bomb view follows at 3 instead of 10, so the camera trails more loosely.
		followSpeed = bombView ? 3 : 10;
	}

	void BombMode (bool bombMode) {
		inBombMode = bombMode;
		ChangeSpeedOfCameraForBombView(bombMode);
	}
}

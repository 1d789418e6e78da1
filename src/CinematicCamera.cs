/*
 * Switches between the scene's main camera and a spawned cinematic camera aimed at the player.
 * Start caches the player and its two crosshair children. Switching on instantiates the camera
 * prefab behind the player's path, tags it MainCamera, and sends setFadeTemp false to the
 * crosshairs. Switching off destroys it, re-tags the stored camera, and sends setFadeTemp true.
 */
using UnityEngine;

public class CinematicCamera : MonoBehaviour {
	public bool cinematicCameraOn;
	public Camera mainCameraHolder;
	public GameObject cinematicCamera;
	private GameObject player;
	private GameObject spriteGunTarget;
	private GameObject spriteBombTarget;
	// Use this for initialization
	void Start () {
		RestartAfterPlayerSpawn();
	}

	private void RestartAfterPlayerSpawn(){
		player = GameObject.Find("Player");
		// The player must have "Poly/crosshair" and "Poly/crosshairBomb" children, because
		// .gameObject is read from each lookup.
		spriteGunTarget = player.transform.Find("Poly/crosshair").gameObject;
		spriteBombTarget = player.transform.Find("Poly/crosshairBomb").gameObject;
	}


	public void ToggleCinematicCamera(){
		cinematicCameraOn = !cinematicCameraOn;
		if(cinematicCameraOn){
			//set up the cinematic camera
			mainCameraHolder = Camera.main;
			cinematicCamera = Instantiate(Resources.Load("3DGame/CinematicCamera"), player.transform.position, Quaternion.identity) as GameObject;
			cinematicCamera.tag = "MainCamera";
			// The camera spawns with identity rotation, so this self-space Translate moves it 100
			// units along the player's world forward. The rotation is set only after that move.
			cinematicCamera.transform.Translate(player.transform.forward * 100);
			cinematicCamera.transform.rotation = player.transform.rotation;
			// Turning 180 degrees about Y makes the camera face back toward the player it was
			// placed in front of.
			cinematicCamera.transform.Rotate(0,180,0);
			cinematicCamera.GetComponent<SmoothLookAt>().planeTarget = player.transform;

			if(spriteGunTarget != null){
				spriteGunTarget.SendMessage("setFadeTemp", false);
			}

			if(spriteBombTarget != null){
				spriteBombTarget.SendMessage("setFadeTemp", false);
			}
		}else{
			Destroy(cinematicCamera);
			mainCameraHolder.tag = "MainCamera";

			if(spriteGunTarget != null){
				spriteGunTarget.SendMessage("setFadeTemp", true);
			}

			if(spriteBombTarget != null){
				spriteBombTarget.SendMessage("setFadeTemp", true);
			}
		}
	}

}

/*
 * Hides the flash's renderer and light at start, can show both for a single frame, and can retune
 * the light's range, colour and intensity.
 */
using UnityEngine;
using System.Collections;

public class MuzzleFlash : MonoBehaviour {
	public Renderer muzzleRenderer;
	public Light muzzleLight;
	
private void Start() { 
	muzzleRenderer = gameObject.GetComponent<Renderer>(); 
	muzzleLight = gameObject.GetComponent<Light>(); 
    muzzleRenderer.enabled = false;
	muzzleLight.enabled = false;
} 
	
private IEnumerator FlashMuzzle() { 
	muzzleRenderer.enabled = true;
	muzzleLight.enabled = true;
	// Waits one frame, so when run through StartCoroutine the flash stays visible for exactly one
	// frame.
	yield return null; 
	muzzleRenderer.enabled = false;
	muzzleLight.enabled = false;
} 

	
public void setIncendiaryBullets() { 
	
	// Range becomes 21 and intensity 7.5; colour channels run 0 to 1, so red is full and blue is
	// zero.
	muzzleLight.range = 10f * 2.1f; 
	muzzleLight.color = new Color (255f/255f, 0.18f, 000f/255f); 
	muzzleLight.intensity = 1f * 7.5f; 
}

}

/*
 * Shows how full the player's clip is by swapping child icons between full and empty sprites.
 * Start takes the clip size from the Player's PlaneMovement and collects the children in order, so
 * BulletShot, given the current count, fills icons from the first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BulletDisplayGUI : MonoBehaviour {
	

    public List<GameObject> bulletImages;
    public Sprite emplyBullet;
    public Sprite fullBullet;
    public float maxClipSize;

	// Use this for initialization
	void Start () {

        maxClipSize = GameObject.Find("Player").GetComponent<PlaneMovement>().bulletCountTotalClip;

        foreach (Transform child in transform) {
            bulletImages.Add(child.gameObject);
            child.GetComponent<Image>().sprite = fullBullet; // each bullet starts off full
        }
	}

    public void BulletShot(float CurrentBulletCount) {

        float loadedFraction = CurrentBulletCount / maxClipSize; // Fraction of the clip still loaded

        // Rounds the loaded fraction to a whole number of icons, e.g. 17 of 30 bullets with 5
        // icons gives 0.567 × 5 = 2.83, so 3 icons show full.
        int fullIcons = Mathf.RoundToInt(loadedFraction * bulletImages.Count); //this should make it such that it will round to the number in relation to the number of bulletImages avalible

        for (int i = 0; i < bulletImages.Count; i++) //Resetting every turn to make sure bullet renewal is possible!!!!
        {
            bulletImages[i].GetComponent<Image>().sprite = emplyBullet;
        }

        for (int i = 0; i < fullIcons; i++) //seting remaining bullets to full state
        {
            bulletImages[i].GetComponent<Image>().sprite = fullBullet;
        }


    }

	
	// Update is called once per frame
	void Update () {
		
	}
}

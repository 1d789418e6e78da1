/*
 * On Start, the sprite is swapped to FRImage for every language other than "EN", so "EN" keeps the
 * sprite set in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeImageForLanguageSimple : MonoBehaviour {
	
	public Sprite FRImage;

	// Use this for initialization
	void Start () {
		if(GameObject.Find ("AppManager").GetComponent<AppManagerGame>().language != "EN") {
			this.GetComponent<Image>().sprite = FRImage;
		}
	}
}

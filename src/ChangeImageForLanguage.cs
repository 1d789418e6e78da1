/*
 * Keeps the page texture of the 3D book in step with the language read in Start: on each frame,
 * the book gets ENTexture for "EN" or FRTexture for "FR". Any other language leaves the texture as
 * it is.
 */
using UnityEngine;
using UnityEngine.UI; 

public class ChangeImageForLanguage : MonoBehaviour {

	public Texture ENTexture;
	public Texture FRTexture;
	bool setPageTexture;
	public string language;
	public GameObject bookObject;

	// Use this for initialization
	void Start () {
		language = GameObject.Find ("AppManager").GetComponent<AppManagerGame>().language;
	}

	void Update () {

		//Work around to make it work on UI:
		if(language == "EN" && GameObject.Find ("Book").transform.GetChild(1).gameObject.GetComponent<Renderer>().materials[0].mainTexture != ENTexture) {
			bookObject.transform.GetChild(1).gameObject.GetComponent<Renderer>().materials[0].mainTexture = ENTexture;
		} 
		if (language == "FR" && GameObject.Find ("Book").transform.GetChild(1).gameObject.GetComponent<Renderer>().materials[0].mainTexture != FRTexture){
			bookObject.transform.GetChild(1).gameObject.GetComponent<Renderer>().materials[0].mainTexture = FRTexture;
		}
	}
}

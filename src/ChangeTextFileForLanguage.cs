/*
 * Fills this object's Text with the whole contents of one of two text files, chosen by the
 * language set on AppManager.
 */
using UnityEngine;
using UnityEngine.UI; 

public class ChangeTextFileForLanguage : MonoBehaviour {

	public TextAsset englishFile;
	public TextAsset frenchFile;

	AppManagerGame appManager;
	Text text;

	// Use this for initialization
	void Start () {
		appManager = GameObject.Find ("AppManager").GetComponent<AppManagerGame>();
		text = this.GetComponent<Text>();

		if(text != null) {
			ChangeLanguageTextFile();
		} 
	}

	public void ChangeLanguageTextFile() {
		// Looks the Text component up again if it is still missing, so this also works when it is
		// called from outside.
		if(text == null) {
			text = this.GetComponent<Text>();
		}

		if(text != null) {
			// Only "EN" gets the English file. Every other language value gets the French one.
			if(appManager.language == "EN") {
				text.text = englishFile.text;
			} else {
				text.text = frenchFile.text; 
			}
		} 
	}
}

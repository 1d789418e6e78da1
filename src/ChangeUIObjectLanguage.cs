/*
 * Translates this object's Text through LanguageUITextLoader. It keeps the text from scene load so
 * that the text can be put back and translated again.
 */
using UnityEngine;
using UnityEngine.UI; 

public class ChangeUIObjectLanguage : MonoBehaviour {

	LanguageUITextLoader languageUITextLoader;
	string originalText;
	Text text;

	// Use this for initialization
	void Start () {
		languageUITextLoader = GameObject.Find ("AppManager").GetComponent<LanguageUITextLoader>();
		text = this.GetComponent<Text>();

		if(text != null) {
			// The untranslated text has to be captured before the first translation, because
			// ResetAndChangeLanguage needs it to start over.
			originalText = text.text;
			ChangeLanguage ();
		} 
	}

	/** Uses the language setting established in languageUITextLoader.*/
	public void ChangeLanguage() {
		if(languageUITextLoader == null) {
			languageUITextLoader = GameObject.Find ("AppManager").GetComponent<LanguageUITextLoader>();
		}

		if(text == null) {
			text = this.GetComponent<Text>();
		}

		if(text != null) {
			// This translates whatever the Text shows now, so FlipPages can write a new lock
			// message and then call this to translate it. Calling it twice feeds an already
			// translated string back in.
			text.text = languageUITextLoader.getTranslation(this.GetComponent<Text>().text);
		} 
	}

	public void ResetAndChangeLanguage() {
		//Reset
		if(text == null) {
			text = this.GetComponent<Text>();
			originalText = text.text;
		}
		// Restoring the stored original before translating keeps a language switch from
		// translating text that is already translated.
		text.text = originalText;

		//Change
		this.ChangeLanguage ();
	}
}

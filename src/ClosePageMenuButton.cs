/*
 * Closes the page menu: it hides the "Scroll" object, tells the main camera to return to the book
 * view, turns page turning back on, and hides this button.
 */
using UnityEngine;

public class ClosePageMenuButton : MonoBehaviour {

	GameObject SwipePageTurnObject;

	// Use this for initialization
	void Start () {
		SwipePageTurnObject = GameObject.Find ("SwipePageTurn");
	}

	public void ClosePageMenu() {
		// GameObject.Find returns only active objects, so "Scroll" has to be showing when this
		// runs.
		GameObject.Find ("Scroll").gameObject.SetActive(false);
		Camera.main.gameObject.SendMessage("GoToBookView", true);
		// This is received by a SetCanTurnPages method, such as the one FlipPages defines.
		SwipePageTurnObject.SendMessage ("SetCanTurnPages", true);
		this.gameObject.SetActive (false);
	}
}

/*
 * Opens whatever URL string it is given, usually passed from a button event.
 */
using UnityEngine;

public class GoToURL : MonoBehaviour {

	public void OpenURLPage(string URLToOpen) {
		Application.OpenURL(URLToOpen);
	}
}

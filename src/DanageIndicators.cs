/*
 * Shows a white damage image at full opacity on ShowIndicator, then fades it back toward
 * transparent every frame.
 */
using UnityEngine;

public class DanageIndicators : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<UnityEngine.UI.Image>().color = new Color (1, 1, 1, 0);
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame closes deltaTime*2.5 of the remaining gap, about 4% at 60 fps.
		GetComponent<UnityEngine.UI.Image>().color = Color.Lerp (GetComponent<UnityEngine.UI.Image>().color, new Color (1, 1, 1, 0), Time.deltaTime * 2.5f);
	}

	public void ShowIndicator() {
		GetComponent<UnityEngine.UI.Image>().color = new Color (1, 1, 1, 1);
	}
}

/*
 * Fades this Image's alpha toward a target set by fadeToTarget, which ContiuneCampaign calls
 * through SendMessage. The alpha starts at 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroRedArrowIndicatorFade : MonoBehaviour {

	float fadeTarget;
	Image image;
	
	// Use this for initialization
	void Start () {
		image = this.GetComponent<Image>();
		image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame covers 5% of the remaining gap, so the fade depends on frame rate. From 0
		// toward 1, the alpha is 0.05 after one frame and 0.0975 after two.
		image.color = Color.Lerp (image.color, new Color(image.color.r, image.color.g, image.color.b, fadeTarget), 0.05f);
	}

	public void fadeToTarget(float FadeTarget) {
		fadeTarget = FadeTarget;
	}
}

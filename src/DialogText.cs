/*
 * Scrolls a RectTransform upward by speedOfScroll units per second. SetSpeedOfText restarts the
 * scroll from textYStartPos at a new speed.
 */
using UnityEngine;

public class DialogText : MonoBehaviour {

	public float textYStartPos;
	public float speedOfScroll;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The step scales with frame time: at a speed of 50, the text rises 50 units each second.
		// A negative speed scrolls it down.
		this.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(this.gameObject.GetComponent<RectTransform>().anchoredPosition.x, this.gameObject.GetComponent<RectTransform>().anchoredPosition.y + Time.deltaTime*speedOfScroll);
	}

	public void SetSpeedOfText(float SpeedOfScroll) {
		// The Y position resets before the new speed applies, so each call starts the text from
		// the same point.
		this.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(this.gameObject.GetComponent<RectTransform>().anchoredPosition.x, textYStartPos);
		speedOfScroll = SpeedOfScroll;
	}
}

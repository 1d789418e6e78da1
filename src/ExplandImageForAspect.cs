using UnityEngine;
using UnityEngine.UI; 

public class ExplandImageForAspect : MonoBehaviour {
	
	public Vector3 wideScreenPos;
	public Vector2 wideScreenSize;
	public Vector3 fourByThreePos;
	public Vector2 fourByThreeSize;

	/// <summary>
	/// Awake places the image before any Start runs, so the layout is ready on the first frame.
	/// </summary>
	void Awake () {
		// The value is 0 at 16:9. At 4:3 it is 0.444/0.44 ≈ 1.01. Lerp clamps to the 0–1 range, so
		// 4:3 and narrower screens get the full four-by-three values.
		float tempLerpVal = (16.0f/9.0f - Camera.main.aspect)/0.44f;

		// The Vector3 result converts to the Vector2 anchoredPosition, so its z is dropped.
		this.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(wideScreenPos, fourByThreePos, tempLerpVal);
		this.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(wideScreenSize, fourByThreeSize, tempLerpVal);
	}

	// Update is called once per frame
	void Update () {
	}
}

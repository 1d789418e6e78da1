using UnityEngine;

public class ScrollTextRepeat : MonoBehaviour {
	public Vector3 startPosition, scrollDirection;
	public float loopPos;
	// Use this for initialization
	void Start () {
		if (startPosition == new Vector3(0,0,0))
			startPosition = GetComponent<RectTransform>().anchoredPosition;
	}
	
	void OnEnable () {
		if (startPosition == new Vector3(0,0,0))
			startPosition = GetComponent<RectTransform>().anchoredPosition;
		GetComponent<RectTransform>().anchoredPosition = startPosition;
	}

	// Update is called once per frame
	void Update () {
		transform.GetComponent<RectTransform>().Translate (scrollDirection* Time.deltaTime * 50);
		if (loopPos < GetComponent<RectTransform>().anchoredPosition.y)
		{
			GetComponent<RectTransform>().anchoredPosition = startPosition;
		}
	}
}

/*
 * Eases a UI element from its starting anchored position toward a point riseAmount above it,
 * covering 5% of the remaining distance each frame.
 */
using UnityEngine;

public class moneyEarnedSpawn : MonoBehaviour {
    private Vector3 orgPos;
    public float riseAmount;

	// Use this for initialization
	void Start () {
        orgPos = gameObject.GetComponent<RectTransform>().anchoredPosition;
    }
	
	// Update is called once per frame
	void Update () {
        gameObject.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(gameObject.GetComponent<RectTransform>().anchoredPosition,
            orgPos + new Vector3(0, riseAmount, 0), .05f);
	}
}

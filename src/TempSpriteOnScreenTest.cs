using UnityEngine;

/// <summary>
/// This is for the starting off screen movement the sprite does to provide a nice feel to the game on the menu
/// </summary>
public class TempSpriteOnScreenTest : MonoBehaviour {
	// Use this for initialization
	
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 temp = Camera.main.WorldToViewportPoint(transform.position);
		temp.x = Mathf.Clamp01(temp.x);
		temp.y = Mathf.Clamp01(temp.y);
		
		transform.position = Camera.main.ViewportToWorldPoint(temp);
	}
}

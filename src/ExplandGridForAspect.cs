/*
 * Sets the vertical grid spacing to (16/9 − aspect) × 80 once, at start. That gives 0 at 16:9,
 * about 35.6 at 4:3 and a negative spacing on wider screens.
 */
using UnityEngine;
using UnityEngine.UI; 

public class ExplandGridForAspect : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
		this.GetComponent<GridLayoutGroup>().spacing = new Vector2(-5.02f, (16.0f/9.0f - Camera.main.aspect) * 80);
	}
}

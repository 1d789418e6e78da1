/*
 * Draws an IMGUI button that follows this object across the screen.
 */
using UnityEngine;

public class Example : MonoBehaviour {

    public Transform target;
    Vector3 point;
    
	// Update is called once per frame
	void Update () {

        point = Camera.main.WorldToScreenPoint(gameObject.transform.position);
	
	}

    void OnGUI()
    {
        
        // Screen points count y from the bottom while GUI rects count from the top, hence the
        // flip.
        Rect pos = new Rect(point.x, Screen.height - point.y, 100, 50);
        if (GUI.Button(pos, "Button"))
        {

        }
    }

}

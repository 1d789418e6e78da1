using UnityEngine;

public class PaintButtons : MonoBehaviour {
	public int buttonNum;

	// Use this for initialization
	void Start () {
	
	}
}

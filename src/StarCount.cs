/*
 * Shows StarManager's star count once at start and does not refresh it later.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarCount : MonoBehaviour {

	
	Text text;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text>(); 
		text.text = "" + FindObjectOfType<StarManager>().GetNumStars();
	}

}

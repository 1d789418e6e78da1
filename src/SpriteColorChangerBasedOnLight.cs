using UnityEngine;

/// <summary>
/// Sprite color to the sun in sunnet island.
/// </summary>
public class SpriteColorChangerBasedOnLight : MonoBehaviour {

	private GameObject lightMain;
	
	void Start ()
	{
		lightMain = GameObject.Find ("Sun");
		
	}
	
	void Update ()
	{
		GetComponent<SpriteRenderer>().color = lightMain.GetComponent<Light>().color + new Color(.3f,.3f,.3f,.3f);
	}
}

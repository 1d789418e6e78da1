/*
 * Fades a UI image from clear white toward white and stops once alpha reaches 0.5, so it settles
 * half-opaque.
 */
using UnityEngine;

public class FadeOverlay : MonoBehaviour 
{
	bool fadeInOverlay;
	void OnEnable () 
	{
		GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1,0);

	}
	
	void Update () 
	{
		if(GetComponent<UnityEngine.UI.Image>().color.a < 0.5f)
		{
			// Each frame closes 0.5% of the gap, e.g. alpha 0 becomes 0.005.
			GetComponent<UnityEngine.UI.Image>().color = Color.Lerp(GetComponent<UnityEngine.UI.Image>().color, new Color(1,1,1,1), 0.005f);
		}
	}
}

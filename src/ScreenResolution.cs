using UnityEngine;
/// <summary>
/// Determines based on the machine the resolution for the game, this was more important prior to the implementation of render textures, so reducing screen resolution might not be as important, but this code still ties into changin gthe draw distance for the game
/// Was used when the screen resolution wasn't changed and UI was drawn on to the render target, now UI is draw ontop of the render target and wont be affected by resolution scaling
/// </summary>
public class ScreenResolution : MonoBehaviour {

	
	private float orgCurrentResWidth;
	private float orgCurrentResHeight;

	private float totalRes;
	public bool theRezHasBeenSet = false;

	public string temp;

	// Use this for initialization
	void Start () {
		if (!theRezHasBeenSet) {
			orgCurrentResWidth = Screen.currentResolution.width;
			
			orgCurrentResHeight = Screen.currentResolution.height;
			
			totalRes = orgCurrentResWidth * orgCurrentResHeight;
			
			theRezHasBeenSet = true;//only set the quaility one and no more. call the screen and the rez for the device won't change agian
		}
	}

	/// <summary>
	/// Sets the resolution. 
	/// </summary>
	/// <param name="quality">Quality.</param>
	public void SetRes(string quality)
	{
		float highQualityAmount = 0;
		float medQualityAmount = 0;
		float lowQualityAmount = 0;
		float veryLowQualityAmount = 0;
		
		if(quality == "high")
		{
			highQualityAmount = 1f;
			medQualityAmount = 1f;
			lowQualityAmount = 1f;
			veryLowQualityAmount = 1f;
		}
		
		if(quality == "med")
		{
			highQualityAmount = 1f;
			medQualityAmount = 1f;
			lowQualityAmount = 1f;
			veryLowQualityAmount = 1f;
		}
		
		if(quality == "low")
		{
			highQualityAmount = 1f;
			medQualityAmount = 1f;
			lowQualityAmount = 1f;
			veryLowQualityAmount = 1f;
		}
		
		
		
		if(orgCurrentResWidth <= 1280 && orgCurrentResWidth > 1600)
		{
			Screen.SetResolution(Mathf.CeilToInt( orgCurrentResWidth * highQualityAmount ), Mathf.CeilToInt(orgCurrentResHeight * highQualityAmount),true);
			gameObject.GetComponent<AppManagerGame>().percentOfScreenResolution = highQualityAmount;
		}
		
		if(orgCurrentResWidth <= 1600 && orgCurrentResWidth > 1920)
		{
			Screen.SetResolution(Mathf.CeilToInt( orgCurrentResWidth * medQualityAmount ), Mathf.CeilToInt(orgCurrentResHeight * medQualityAmount),true);
			gameObject.GetComponent<AppManagerGame>().percentOfScreenResolution = medQualityAmount;
		}
		 
		
		if(orgCurrentResWidth <= 1920 && orgCurrentResWidth > 2560)
		{
			Screen.SetResolution(Mathf.CeilToInt( orgCurrentResWidth * lowQualityAmount ), Mathf.CeilToInt(orgCurrentResHeight * lowQualityAmount),true);
			gameObject.GetComponent<AppManagerGame>().percentOfScreenResolution = lowQualityAmount;
		}
		 
		
		if(orgCurrentResWidth <= 2560)
		{
			Screen.SetResolution(Mathf.CeilToInt( orgCurrentResWidth * veryLowQualityAmount ), Mathf.CeilToInt(orgCurrentResHeight * veryLowQualityAmount),true);
			gameObject.GetComponent<AppManagerGame>().percentOfScreenResolution = veryLowQualityAmount;
		}
	}
}

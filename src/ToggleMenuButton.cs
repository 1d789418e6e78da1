/*
 * Shows or hides an assigned menu on each click, greying the button while the menu is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleMenuButton : MonoBehaviour {

	bool localToggle = false;
	bool firstTimeStart;
	public GameObject menuToToggle;
	// Use this for initialization
	void Start () {
		GetComponent<Button>().interactable = true;
	}
	
	public void TogglePause()
	{
		localToggle = !localToggle;

		if(localToggle == true)
		{
			GetComponent<Image>().color = Color.gray;
		}
		else
		{
			GetComponent<Image>().color = Color.white;
		}
		menuToToggle.SetActive(localToggle);

        // For the menu named ControlsMenu, analytics time how long the menu stays open. Closing it
        // reports the current invert and sensitivity settings from SecurePlayerPrefs as encoded
        // key-value pairs.
        if (menuToToggle.name == "ControlsMenu")
        {
            if (localToggle)
            {
                SeedAnalytics.GetInstance().StartTimer("game_options_duration");
            }
            else
            {
                SeedAnalytics.GetInstance().StopTimer("game_options_duration");

                // Controls Analytics
                string[] keys = new string[] { "vert_inverted", "hori_inverted", "sensitivity" };
                // Each value must stay at the same index as its key.
                string[] values = new string[] { "" + SecurePlayerPrefs.GetInt("controlsYInvert"), "" + SecurePlayerPrefs.GetInt("controlsXInvert"), "" + SecurePlayerPrefs.GetFloat("controlsXSensitivity") };

                SeedAnalytics.GetInstance().ReportValue("game_options_controls", SeedAnalytics.EncodeValueParameters(keys, values));
            }
        }
	}


}

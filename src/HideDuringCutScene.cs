/*
 * Shows or hides a UI or world object by enabling or disabling whichever of its Button, Image,
 * Text and Renderer components exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideDuringCutScene : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
    private void HideAI(bool shouldShowAI)
    {
        // Each null check skips components the object lacks, so one method fits buttons, labels
        // and sprites alike.
        if (GetComponent<Button>() != null)
        {
            GetComponent<Button>().enabled = shouldShowAI; // turns of the button
        }

        if (GetComponent<Image>() != null)
        {
            GetComponent<Image>().enabled = shouldShowAI; // turns off the image
        }

        if (GetComponent<Text>() != null)
        {
            GetComponent<Text>().enabled = shouldShowAI; // turns off the text
        }

        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().enabled = shouldShowAI;
        }
    }

}

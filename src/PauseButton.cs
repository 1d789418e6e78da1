/*
 * Toggles a local pause flag on each click, greys the button while paused, and sends the new state
 * to GamePlayManager's PauseGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour {

	bool localPauseForButton = false;
	bool firstTimeStart;
	// Use this for initialization
	void Start () {
		GetComponent<Button>().interactable = true;
	}
	
	public void TogglePause()
	{
		localPauseForButton = !localPauseForButton;

		if(localPauseForButton == true)
		{
			GetComponent<Image>().color = Color.gray;
		}
		else
		{
			GetComponent<Image>().color = Color.white;
		}
		GameObject.Find("GamePlayManager").SendMessage("PauseGame", localPauseForButton);
	}


}

/*
 * Runs the book tutorial as steps polled each frame. PlayTutorial starts the desk dialog and arms
 * Update, which uses tutorialSection as its step counter. Update moves to the next step when
 * dialogManagerBook.audioForDialog has no clip, or when the book reaches page 2, and drives the
 * FlipPages and BookCamera it finds by name. GetTutorialReady shows or hides the surrounding menu
 * views, and the last step restores them and saves FinishedBookTutorial.
 */
using UnityEngine;

public class IntroToDeskScene : MonoBehaviour
{
	public bool shouldPlayTutorial = false;
	public DialogManagerBook dialogManagerBook;
	/// <summary>
	/// Step counter for Update: 0 waits after the desk dialog, 1 after the book dialog, and 2 for
	/// the book to reach page 2.
	/// </summary>
	public int tutorialSection = 0;
	public GameObject canvasRedArrow;
	public GameObject socialView;
	public GameObject creditsView;
	public GameObject feedBackView;
	public GameObject medalView;
	public GameObject backButton;
	public GameObject deskTutorialButton;
	public GameObject fastChooseCanvas;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(shouldPlayTutorial)
		{
			// The three checks run in order within one frame, so a step can pass straight into the
			// next if the clip is still null after loading.
			if(dialogManagerBook.audioForDialog.clip == null && tutorialSection == 0)
			{
				// Slows page turns to four times their current duration and locks turning while
				// the book dialog plays.
				GameObject.Find("SwipePageTurn").GetComponent<FlipPages>().book.turntime = GameObject.Find("SwipePageTurn").GetComponent<FlipPages>().book.turntime * 4;
				GameObject.Find("SwipePageTurn").GetComponent<FlipPages>().SetPageNum(1);
				GameObject.Find("SwipePageTurn").GetComponent<FlipPages>().canTurnPages = false;
				
				dialogManagerBook.CheckAndLoadAudio(0, "Book");
				
				tutorialSection = 1;
			}
			
			if(dialogManagerBook.audioForDialog.clip == null && tutorialSection == 1)
			{
				// Makes turns instant, unlocks them with pageMin held at 1, then shows the red
				// arrow canvas and its first child.
				GameObject.Find("SwipePageTurn").GetComponent<FlipPages>().book.turntime = 0;
				GameObject.Find("SwipePageTurn").GetComponent<FlipPages>().canTurnPages = true;
				GameObject.Find("SwipePageTurn").GetComponent<FlipPages>().pageMin = 1;
				
				tutorialSection = 2;
				
				canvasRedArrow.GetComponent<Canvas>().enabled = true;
				canvasRedArrow.transform.GetChild(0).gameObject.SetActive(true);
			}
			
			if(GameObject.Find("SwipePageTurn").GetComponent<FlipPages>().pageNumber == 2 && tutorialSection == 2)
			{
				GameObject.Find("SwipePageTurn").GetComponent<FlipPages>().pageMin = -1;
				
				canvasRedArrow.GetComponent<Canvas>().enabled = false;
				
				// Restores the menu views and clears the camera's tutorial flag before the camera
				// returns to the book view at page 2.
				GetTutorialReady(false);
				GameObject.Find("Main Camera").GetComponent<BookCamera>().pageBookWasOnBeforeClose = 2;
				GameObject.Find("Main Camera").GetComponent<BookCamera>().GoToBookView(true);
				
				dialogManagerBook.CheckAndLoadAudio(0, "England");
				
				shouldPlayTutorial = false;
				
				SecurePlayerPrefs.SetInt("FinishedBookTutorial", 1);
			}
		}
	}
	
	public void PlayTutorial()
	{
		shouldPlayTutorial = true;
		
		SecurePlayerPrefs.SetInt("Dialog0Desk", 0);
		SecurePlayerPrefs.SetInt("Dialog0Book", 0);
		
		dialogManagerBook.CheckAndLoadAudio(0, "Desk");
	}
	
	public void GetTutorialReady(bool hideNonTutorialObjects)
	{
		socialView.SetActive(!hideNonTutorialObjects);
		creditsView.SetActive(!hideNonTutorialObjects);
		feedBackView.SetActive(!hideNonTutorialObjects);
		medalView.SetActive(!hideNonTutorialObjects);
		backButton.SetActive(!hideNonTutorialObjects);
		deskTutorialButton.GetComponent<Canvas>().enabled = !hideNonTutorialObjects;			
		fastChooseCanvas.GetComponent<Canvas>().enabled = !hideNonTutorialObjects;
		
		GameObject.Find("Main Camera").GetComponent<BookCamera>().bookTutorial = hideNonTutorialObjects;
	}
}

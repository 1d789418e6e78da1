using UnityEngine;

public class ContiuneCampaign : MonoBehaviour {

	public GameObject flipPages;
	bool contiuneIntro;
	public DialogManager dialogManager;
	public bool waitForDialog;
	public GameObject redArrow;

	// Use this for initialization
	void Start () {
	}

	void Update () {
		if(this.waitForDialog && Mathf.FloorToInt(flipPages.GetComponent<FlipPages>().pageNumber) == 2) {
			//if the last Dialog that finished playing was the intro start the England intro
			if(dialogManager.LastDialogThatFinishedPlaying() == "intro") {
				SecurePlayerPrefs.SetInt("HasCompletedIntro", 1); //Intro has been Completed can press back in the store.
				redArrow.SendMessage("fadeToTarget", 0.0f);
				dialogManager.PlayDialog ("EnglandIntro");
			}
			//England intro has finished playing then play the first mission intro.
			if(dialogManager.LastDialogThatFinishedPlaying() == "EnglandIntro") {
				dialogManager.PlayDialog ("Mission1Intro");
			}
			//First mission intro has finished playing then stop waiting for dialog.
			if(dialogManager.LastDialogThatFinishedPlaying() == "Mission1Intro") {
				waitForDialog = false;
			}
		}

		if(this.waitForDialog && !dialogManager.IsDialogPlaying()) { //Once we are on the page we reset.
				flipPages.GetComponent<FlipPages>().canTurnPages = true;
				redArrow.SendMessage("fadeToTarget", 1f);
		}
	}

	/** This will play an intro if the users has not yet seen it*/
	public void ButtonPressed() {
		SecurePlayerPrefs.SetInt("HasCompletedIntro", 1);  //Intro has been Completed can press back in the store.

		//If we ask for the Campaign before getting to page 2 set the last page admited to page 2.
		if(SecurePlayerPrefs.GetInt("LastPageNumber") < 2) {
			SecurePlayerPrefs.SetInt("LastPageNumber", 2);
		}
			//if the user is coming back then it will just go to the last page he was on.
			if(SecurePlayerPrefs.GetInt("turnToNewUnlockedPage") == 1) {
				SecurePlayerPrefs.SetInt("LastPageNumber", SecurePlayerPrefs.GetInt("LastPageNumber") + 1);
				SecurePlayerPrefs.SetInt("turnToNewUnlockedPage", 0);
			}
			flipPages.GetComponent<FlipPages>().pageNumber = SecurePlayerPrefs.GetInt("LastPageNumber");

		SeedAnalytics.GetInstance().ReportEvent("campaign_button_click");

	}

	private void PlayNewCutScene(int MissionDialogToPlayInBook) {
		dialogManager.PlayDialog("Mission" +  MissionDialogToPlayInBook + "Intro");
	}

	/** Should only be played the first time the user ever clicks campaign.*/
	private void PlayIntro() {
		flipPages.GetComponent<FlipPages>().pageNumber = 1.0f;

		dialogManager.PlayDialog ("intro");
		waitForDialog = true;

		//set the dropping new pin animation be played after intro finishes
		SecurePlayerPrefs.SetInt("DropNewPin", 1);
	}
}

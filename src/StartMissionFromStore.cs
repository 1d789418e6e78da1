using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartMissionFromStore : MonoBehaviour {
	private GameObject gameManager;
	private bool continueToMission;
	public GameObject text;
	private bool isPlaneAllowed, restartFromInGame, wasShowingBoosts, useOldSkin;

	void Awake()
	{
		gameManager = GameObject.Find("AppManager");
		if (gameManager.GetComponent<GameManager>().mission != 0)
		{
			continueToMission = true;
		}
		else{
			gameObject.SetActive(false);
		}
		if (Application.loadedLevelName != "3DGameStore" && text != null)
		{
			GetComponent<Button>().interactable = true;
			text.GetComponent<Text>().text = "Confirm";
			text.GetComponent<ChangeUIObjectLanguage>().ChangeLanguage();
			text.GetComponent<ChangeUIObjectLanguage>().enabled = false;
			restartFromInGame = true;
		}
	}
	void Update () {
		// Only triggered by pressing return to store button, but when the canvas turns off after the mission boosts are purchased. 
		if (wasShowingBoosts && !GameObject.Find("CanvasTempUpgrades").GetComponent<Canvas>().enabled)
		{
			wasShowingBoosts = false;
			SeedAnalytics.GetInstance().StopTimer("mission_boost_duration");
			SeedAnalytics.GetInstance().ReportEvent("return_to_store_click");
		}
	}

	public void TryDisplayUpgradeTutorial () {
		if (SecurePlayerPrefs.GetInt ("DoneUpgradeTutorial") == 0)
		{
			GameObject.Find ("CanvasMissionBoostsTutorial").GetComponent<Canvas>().enabled = true;
			SecurePlayerPrefs.SetInt ("DoneUpgradeTutorial", 1);
		}
	}
	
	public void buttonPressed()
	{
		if (restartFromInGame)
		{
			GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().RestartLevel();
		}
		else if (continueToMission)
		{
			if(!GameObject.Find ("CanvasTempUpgrades").GetComponent<Canvas>().enabled)
			{
				GameObject.Find ("CanvasTempUpgrades").GetComponent<Canvas>().enabled = true;
				GameObject.Find ("CanvasTempUpgrades").GetComponent<CanvasTempUpgradesDescription>().RefreshButtonAfterPurchase(null);
				gameManager.GetComponent<GameManager>().StartMission();
				SeedAnalytics.GetInstance().StartTimer("mission_boost_duration");
				wasShowingBoosts = true;
			}
			else
			{
				SeedAnalytics.GetInstance().StopTimer("mission_boost_duration");
				gameManager.GetComponent<GameManager>().StartNextLevel();
			}
		}
		else
		{
			gameManager.GetComponent<GameManager>().GoBackToMenu();
		}
	}

	public void contiuneWithOldSkin ()
	{
		useOldSkin = true;
		UserNotifications.HideNotification();
		buttonPressed();
	}
}

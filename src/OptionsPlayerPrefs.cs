using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class OptionsPlayerPrefs : MonoBehaviour
{
	public GameObject XInvertObject, YInvertObject, XSensitivityObject, YSensitivityObject, overallSensitivityObject;
	public Button ENButton, FRButton, storyButton, accelerometerButton;
	public Text versionNumberDisplay;
	public int numToUnlockGame = 0;
	public PlaneMovement planeMovement;

	void Start ()
	{
		if (SecurePlayerPrefs.GetFloat ("controlsXSensitivity") == 0)
			ResetControls ();
			
		setObjectsValue ();
		
		//disable language buttons in options
		if (Application.loadedLevelName != "Book") {
			ENButton.interactable = false;
			FRButton.interactable = false;
			storyButton.interactable = false;
			accelerometerButton.interactable = true;
			planeMovement = GameObject.Find ("Player").GetComponent<PlaneMovement> ();
		}
		
		versionNumberDisplay.text = Application.version;
	}

	public void ResetAccelerometer(){
		if (planeMovement != null)
			planeMovement.setOffset = true;
		UserNotifications.AddAndShowNewBasicNotification("Reset Accelerometer", "Accelerometer has been reset", "InfoButton");
	}
	void setObjectsValue ()
	{
		if (SecurePlayerPrefs.GetInt ("controlsXInvert") == 1) {
			XInvertObject.GetComponent<Toggle> ().isOn = false;
		} else {
			XInvertObject.GetComponent<Toggle> ().isOn = true;
		}
		
		if (SecurePlayerPrefs.GetInt ("controlsYInvert") == 1) {
			YInvertObject.GetComponent<Toggle> ().isOn = false;
		} else {
			YInvertObject.GetComponent<Toggle> ().isOn = true;
		}
		
		XSensitivityObject.GetComponent<Slider> ().value = SecurePlayerPrefs.GetFloat ("controlsXSensitivity");
		YSensitivityObject.GetComponent<Slider> ().value = SecurePlayerPrefs.GetFloat ("controlsYSensitivity");
	}

	public void SetXInvert (bool value)
	{
		if (value)
			SecurePlayerPrefs.SetInt ("controlsXInvert", -1);
		else
			SecurePlayerPrefs.SetInt ("controlsXInvert", 1);
	}

	public void SetYInvert (bool value)
	{
		if (value)
			SecurePlayerPrefs.SetInt ("controlsYInvert", -1);
		else
			SecurePlayerPrefs.SetInt ("controlsYInvert", 1);
	}

	public void SetSensitivityX (float value)
	{
		SecurePlayerPrefs.SetFloat ("controlsXSensitivity", value);
	}

	public void SetSensativityY (float value)
	{
		SecurePlayerPrefs.SetFloat ("controlsYSensitivity", value);
	}

	public void SetSensativityOverall (float value)
	{
		SecurePlayerPrefs.SetFloat ("controlsXSensitivity", value);
		SecurePlayerPrefs.SetFloat ("controlsYSensitivity", value);
	}

	public void ResetControls ()
	{
		SetXInvert (false);
		SetYInvert (false);
		SetSensativityOverall (0.7f);
		setObjectsValue ();
	}

	public void ResetAllPlayPrefs ()
	{
		SecurePlayerPrefs.DeleteAll ();
		SecurePlayerPrefs.SetInt ("MissionComplete1", 1);
		Application.Quit();
	}

	public void ChangeLanguageFromOptionsMenu (string newLanguage)
	{
		GameObject.Find ("AppManager").GetComponent<AppManagerGame> ().SetLanguage (newLanguage);
		GameObject.Find ("CanvasPremium").GetComponent<BlackFlightStore> ().resetLanguage ();
		GameObject.Find ("AppManager").GetComponent<GameManager> ().GoBackToMenu ();
	}

	public void ResetStory ()
	{
		UserNotifications.AddNewNotification("Reset Story Events", "All game progress is kept, story cutscenes and book intro will play again", "InfoButton");
		UserNotifications.AddDismissButton("Cancel");
		UserNotifications.AddButton("Confirm", ResetStoryConfirm);
		UserNotifications.ForceShowNotification();
	}

	public void ResetStoryConfirm(){
		for (int i = 0; i < 37; i++) {
			SecurePlayerPrefs.SetInt ("Dialog" + i + "Before", 0);	
			SecurePlayerPrefs.SetInt ("Dialog" + i + "After", 0);			
		}
			
		SecurePlayerPrefs.SetInt ("Dialog0Desk", 0);			
		SecurePlayerPrefs.SetInt ("Dialog0Book", 0);			
		SecurePlayerPrefs.SetInt ("Dialog0England", 0);			
		SecurePlayerPrefs.SetInt ("Dialog0Belgium", 0);			
		SecurePlayerPrefs.SetInt ("Dialog0Flanders", 0);			
		SecurePlayerPrefs.SetInt ("Dialog0Western", 0);			
		SecurePlayerPrefs.SetInt ("FinishedBookTutorial", 0);			
		GameObject.Find ("AppManager").GetComponent<AppManagerGame> ().userHasStartedTitleScreen = false;
		GameObject.Find ("AppManager").GetComponent<AppManagerGame> ().enteringBookFirstTimeLocal = false;
		GameObject.Find ("AppManager").GetComponent<GameManager> ().GoBackToMenu ();
	}

	public void UnlockAllLevels ()
	{
		numToUnlockGame++;

        if(numToUnlockGame > 10)
        {
            for (int i = 0; i <= 37; i++)
            {
                SecurePlayerPrefs.SetInt("MissionComplete" + i, 1);
            }

            FindObjectOfType<StarManager>().UnlockAllPages();

            SecurePlayerPrefs.SetInt("MissionComplete1", 1);
            SecurePlayerPrefs.SetString("BE2CBuyableInStore", "Purchased");
            SecurePlayerPrefs.SetString("Nieuport12BuyableInStore", "Purchased");
            SecurePlayerPrefs.SetString("TriplaneBuyableInStore", "Purchased");
            SecurePlayerPrefs.SetString("CamelBuyableInStore", "Purchased");
            SecurePlayerPrefs.SetString("BristolBuyableInStore", "Purchased");
            SecurePlayerPrefs.SetString("SnipeBuyableInStore", "Purchased");
            GameObject.Find("AppManager").GetComponent<AppManagerGame>().addMoney(100000);
            FindObjectOfType<CurrencyManager>().ModifyCurrency("Premium", 100);
            Application.LoadLevelAsync("Book");
        }
	}
}

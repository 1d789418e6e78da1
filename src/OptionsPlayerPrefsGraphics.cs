/*
 * Lets the options menu cycle graphics quality through low, med and high. Awake restores the index
 * and label from the saved GraphicsSetting. changeGrpahicsFromOptionsMenu steps the index with
 * wraparound and starts setGraphics, which saves the choice, applies the Unity quality level and
 * refreshes the render texture and label. It then re-enables the arrow buttons and hides the
 * loading object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OptionsPlayerPrefsGraphics : MonoBehaviour {
	public string[] arrayOfQuality = {"low","med","high"};
	public int arrayOfQualityIndex;
	public Button leftButton;
	public Button rightButton;
	public GameObject changeQualityLoading;
	public GameObject resolutionObject;
	public Text displayText;
	public RenderTextureMainView renderTextureMainView;

	void Awake () {
		renderTextureMainView = GameObject.Find("RawImage").GetComponent<RenderTextureMainView>();
		
		
		// A saved value matching none of the three leaves the index at its serialized value, while
		// the label still shows the saved string.
		if(SecurePlayerPrefs.GetString("GraphicsSetting") == "low")
		{
			arrayOfQualityIndex = 0;
		}
		
		if(SecurePlayerPrefs.GetString("GraphicsSetting") == "med")
		{
			arrayOfQualityIndex = 1;
		}
		
		if(SecurePlayerPrefs.GetString("GraphicsSetting") == "high")
		{
			arrayOfQualityIndex = 2;
		}
		
		displayText.text = SecurePlayerPrefs.GetString("GraphicsSetting");
	}
	

	public void changeGrpahicsFromOptionsMenu(string Direction)
	{
		if(Direction == "left")
		{
			arrayOfQualityIndex--;
			
			if(arrayOfQualityIndex < 0)
			{
				// Wraps around: from 0, "left" gives 2 (high), and from 2, "right" gives 0 (low).
				// Any other direction keeps the index but still reapplies it.
				arrayOfQualityIndex = 2;
			}
		}
		
		if(Direction == "right")
		{
			arrayOfQualityIndex++;
			
			if(arrayOfQualityIndex > 2)
			{
				arrayOfQualityIndex = 0;
			}
		}
		
		StartCoroutine(setGraphics(arrayOfQuality[arrayOfQualityIndex]));
	}

    public IEnumerator startSetGraphics()
    {
        ///Hacky way to fix the memory error on changing graphics / window settings
        yield return null;//wait a frame for new size of window

        leftButton.interactable = true;
        rightButton.interactable = true;

        changeQualityLoading.SetActive(false);

    }

	public IEnumerator setGraphics(string graphicsSetting)
	{
        ///Applies settings but also Hacky way to fix the memory error on changing graphics / window settings
		changeQualityLoading.SetActive(true);
		
        // Waits through CoroutineUtil.WaitForRealSeconds after showing the loading object and
        // before the quality change.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(.01f));
		
		SecurePlayerPrefs.SetString("GraphicsSetting", graphicsSetting);
		
		if(graphicsSetting == "low")
		{
			QualitySettings.currentLevel = QualityLevel.Fastest;
			renderTextureMainView.ChangeGraphicsSettings();
			
			arrayOfQualityIndex = 0;
		}
		
		if(graphicsSetting == "med")
		{
			QualitySettings.currentLevel = QualityLevel.Fast;
			renderTextureMainView.ChangeGraphicsSettings();
			
			arrayOfQualityIndex = 1;
		}
		
		if(graphicsSetting == "high")
		{
			QualitySettings.currentLevel = QualityLevel.Fantastic;
			renderTextureMainView.ChangeGraphicsSettings();
			
			arrayOfQualityIndex = 2;
		}
		
		displayText.text = arrayOfQuality[arrayOfQualityIndex];
        // Passes the label through ChangeUIObjectLanguage after setting the raw setting name.
        displayText.GetComponent<ChangeUIObjectLanguage>().ChangeLanguage();

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(.01f));
		
		leftButton.interactable = true;
		rightButton.interactable = true;
		
		changeQualityLoading.SetActive(false);
	}
}

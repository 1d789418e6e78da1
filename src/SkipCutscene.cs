using UnityEngine;

public class SkipCutscene : MonoBehaviour {
	public GameObject cutScenePlaying, buttonObject, mainGameplayCamera;
	
	void Awake()
	{
		if (GameObject.Find ("Main Camera") != null)
		{
			mainGameplayCamera = GameObject.Find ("Main Camera");
		}
	}

	public void SetSkipCutSceneButtonEnabled (GameObject CutScenePlaying){
		cutScenePlaying = CutScenePlaying;
		buttonObject.SetActive (true);
		if (mainGameplayCamera != null)
		{
			mainGameplayCamera.GetComponent<Camera>().enabled = false;
			mainGameplayCamera.GetComponent<AudioListener>().enabled = false;
		}
	}

	public void SetSkipCutSceneButtonDisabled (){
		cutScenePlaying = null;
		buttonObject.SetActive (false);
		if (mainGameplayCamera != null)
		{
			mainGameplayCamera.GetComponent<Camera>().enabled = true;
			mainGameplayCamera.GetComponent<AudioListener>().enabled = true;
		}
	}

	public void SendSkipCutscene (){
		if (cutScenePlaying != null)
		{	
			string[]	ParameterNames = new string[] {"cutscene_name"};
			string[]	ParameterValues = new string[] {cutScenePlaying.name};
			SeedAnalytics.GetInstance().ReportValue ("cinematic_skipped", 
				SeedAnalytics.EncodeValueParameters (ParameterNames, ParameterValues));
			cutScenePlaying.SendMessage ("Skip", SendMessageOptions.DontRequireReceiver);
		}
	}
}

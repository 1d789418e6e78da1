/*
 * Plays a named dialog as a numbered series of voice clips with subtitles. PlayDialog loads clips
 * by appending 0, 1, 2... to the name until a load fails; Update starts the next clip each time
 * the voice is idle; CancelDailog resets the counters and records the finished dialog.
 */
using UnityEngine;

using UnityEngine.UI;
public class DialogManager : MonoBehaviour {

    public AudioSource dialogVoice;
	string language;
	string subtitles;
	public Text subtitleText;
	public AudioClip[] list;
	public int i;
	public int playBackIndex;
	public string lastDialogToPlay;
	
	private bool dialogIsPlaying;
	private string dialogToPlay;
	
	// Use this for initialization
	void Start () {
			
			language = GameObject.Find("AppManager").GetComponent<AppManagerGame>().language;
			subtitleText = GameObject.Find("DialogText").GetComponent<Text>();
			subtitleText.enabled = false;		
			list = new AudioClip[99];
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!dialogVoice.isPlaying){	
			if(subtitleText != null){
				if(dialogIsPlaying == true){
					// i counts loaded clips: with three clips, indices 0, 1, 2 play, then
					// playBackIndex reaches 3 and the dialog ends.
					if(playBackIndex < i){
							dialogVoice.clip = list[playBackIndex];
							TextAsset stringText = Resources.Load("Dialog/" + language + "/Text/" + dialogToPlay + playBackIndex) as TextAsset;
						    subtitles = stringText.ToString();
							
							subtitleText.enabled = true;
							subtitleText.text = subtitles;
							playBackIndex++;
							dialogVoice.Play();
					}else{
						CancelDailog();
					}
				}
			}
		}
	}	
	
	public void PlayDialog(string DialogToPlay){
	
			i = 0;
			playBackIndex = 0;
			while(Resources.Load("Dialog/" + language + "/Audio/" + DialogToPlay + i) != null){
				list[i] = Resources.Load("Dialog/" + language + "/Audio/" + DialogToPlay + i) as AudioClip;
				i++;
			}
	
			dialogToPlay = DialogToPlay;
			dialogIsPlaying = true;
			Debug.Log("play dialog");
	}
	
	public bool IsDialogPlaying(){
		
		return dialogIsPlaying;
		
	}
	
	public string WhatIsDialogPlaying(){
		
		if(IsDialogPlaying()){
			return dialogToPlay;
		}else{
			return string.Empty;
		}
		
		
	}
	
	public string LastDialogThatFinishedPlaying(){
		
		return lastDialogToPlay;
		
	}
	
	public void CancelDailog(){
			
			dialogIsPlaying = false;		
			i = 0;
			playBackIndex = 0;
			// Saved before dialogToPlay is cleared, so LastDialogThatFinishedPlaying still reports
			// it.
			lastDialogToPlay = dialogToPlay;
			dialogToPlay = string.Empty;
			subtitleText.text = dialogToPlay;
			subtitleText.enabled = false;
			dialogVoice.Stop();			
			Debug.Log("stop dialog");
	}
	
	void OnLevelWasLoaded(int level) {
		if(GameObject.Find("DialogText") != null){
			// Start runs once, so the subtitle Text is found again in each newly loaded scene.
			subtitleText = GameObject.Find("DialogText").GetComponent<Text>();			
			subtitleText.enabled = false;
		}
	}
	
}

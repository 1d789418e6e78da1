/*
 * Plays a one-time story voiceover on the book screen, with optional subtitles, while page turning
 * and touch input are locked. CheckAndLoadAudio loads the clip for a mission and moment, plays it
 * only if the saved "Dialog" flag for that pair is still 0, and hands off to playClip. Update ends
 * the dialog through skipDialogInProgress when the clip nears its end, or when playback stops
 * after a start. Ending restores buttons, camera and touch, reports analytics and saves the flag
 * so the dialog is not replayed. Update also ducks the menu music while the voice plays.
 */
using UnityEngine;
using UnityEngine.UI;


public class DialogManagerBook : MonoBehaviour 
{
  
	
	public AudioSource audioForDialog;

	public GameObject skipButton;

	public GameObject backButton;
	public GameObject pageTurn;

	/// <summary>
	/// Set by CheckAndLoadAudio together with whenToPlayDuringMission; both later form the
	/// analytics name and the saved key, e.g. 3 and "Before" give "Dialog3Before".
	/// </summary>
	public int mission;

	public string whenToPlayDuringMission;

	public FullScreenFader fullScreenFader;

	public AudioSource musicInMenu;
	public string language;
	 
	public GameObject textBackground;
	public Text textBoxForSubTitles;

	public GameObject deskTutorialButton;
	/// <summary>
	/// Set when playClip hides a visible desk tutorial button, recording that it was shown before
	/// the dialog.
	/// </summary>
	public bool tutorialButtonNeedsToTurnBackOn;

	bool dialogDone;

	/// <summary>
	/// True from CheckAndLoadAudio until the dialog ends; lets Update tell a stopped dialog apart
	/// from one that never started.
	/// </summary>
	bool wasDialogStarted;

	bool isPlaying;

	void Start() 
	{
		// Language must be read here before CheckAndLoadAudio runs, since it forms every resource
		// path.
		language = GameObject.Find("AppManager").GetComponent<AppManagerGame>().language;
		skipButton.SetActive(false);
		musicInMenu = GameObject.Find("AppManager").GetComponent<AudioSource>();
	}

	void Update()
	{
		// Ends the dialog 0.1 s before the clip's end, or once playback has stopped after a start;
		// e.g. a 40 s clip ends at 39.9 s.
		if((audioForDialog.isPlaying && audioForDialog.time >= audioForDialog.clip.length - 0.1f ) || (!audioForDialog.isPlaying&& wasDialogStarted))
		{
			skipDialogInProgress();
		}

		if(audioForDialog.isPlaying == true)
		{
			// Eases the music toward 0.15 by 5% of the gap per frame: from 1 it drops to 0.9575,
			// then keeps closing in.
			musicInMenu.volume = Mathf.Lerp(musicInMenu.volume,0.15f,0.05f);
		}
		else
		{
			musicInMenu.volume = Mathf.Lerp(musicInMenu.volume,1f,0.05f);
		}

	}

	/// <summary>
	/// Expects audioForDialog.clip to be set already. A scene object named after the clip, if
	/// present, gets Play and the camera switches to the cutscene view.
	/// </summary>
	public void playClip()
	{
		isPlaying = true;

		if(GameObject.Find(audioForDialog.clip.name) != null)
		{
			GameObject.Find(audioForDialog.clip.name).SendMessage("Play");
			GameObject.Find("Main Camera").GetComponent<BookCamera>().GoToCutSceneView(true);
		}

		audioForDialog.Play();
		pageTurn.GetComponent<FlipPages>().canTurnPages = false;
		skipButton.SetActive(true);
		backButton.SetActive(false);

		if(deskTutorialButton.activeInHierarchy)
		{
			deskTutorialButton.SetActive(false);
			tutorialButtonNeedsToTurnBackOn = true;
		}


		// The subtitle asset shares the clip's name and holds "speed@text", e.g. "0.05@Hello"
		// gives speed 0.05 and text Hello; invariant culture lets a dot decimal parse in any
		// locale.
		if(Resources.Load("Dialog/" + language + "/Text/" + audioForDialog.clip.name)!= null)
		{
			TextAsset load = null;
			textBackground.SetActive(true);

			load = Resources.Load("Dialog/" + language + "/Text/" + audioForDialog.clip.name) as TextAsset;

			string[] textFromFile = load.text.Split(char.Parse("@"));

			textBoxForSubTitles.GetComponent<DialogText>().SetSpeedOfText(float.Parse(textFromFile[0], System.Globalization.CultureInfo.InvariantCulture));
			textBoxForSubTitles.text = textFromFile[1]; 
		}
		fullScreenFader.SetScreenTouchBlocker(true);

	}

	public bool IsPlaying()
	{
		return isPlaying;
	}

	public void skipDialogInProgress()
	{
		isPlaying = false;

		string [] parameterNames = {"voiceover_name", "percent_played", "end_method"};

		// Fraction of the clip heard, e.g. 30 of 40 s gives 0.75, reported as skipped; 0.96 or
		// more counts as finished.
		float AudioPercentPlayed = audioForDialog.time / audioForDialog.clip.length;

		string [] parameterValues ={"Mission" + mission + whenToPlayDuringMission , ""+AudioPercentPlayed , AudioPercentPlayed < 0.96f ? "skipped" : "finished"};

		SeedAnalytics.GetInstance().ReportValue("voiceover_finished",  SeedAnalytics.EncodeValueParameters(parameterNames, parameterValues));

		pageTurn.GetComponent<FlipPages>().canTurnPages = true;
		skipButton.SetActive(false);
		backButton.SetActive(true);

		textBackground.SetActive(false);

		fullScreenFader.SetScreenTouchBlocker(false);

		if(audioForDialog.clip.name != "storyAfterMission36")
		{
			GameObject.Find("Main Camera").GetComponent<BookCamera>().GoToPageView();
		}
		else
		{
			GameObject.Find("Main Camera").GetComponent<BookCamera>().GoToCreditsView(true);
		}

		if(GameObject.Find(audioForDialog.clip.name) != null)
		{
			GameObject.Find(audioForDialog.clip.name).SendMessage("Skip");
		}
		audioForDialog.Stop();
		// Clearing the clip and wasDialogStarted keeps Update from calling this method again.
		audioForDialog.clip = null;
		wasDialogStarted = false;
		print("dialog is finsihed/skipped");

		// Marks this mission and moment as heard, so CheckAndLoadAudio returns false next time.
		SecurePlayerPrefs.SetInt("Dialog" + mission + whenToPlayDuringMission,1);

		// The book tutorial canvas appears once, after the England dialog, guarded by its own
		// saved flag.
		if(whenToPlayDuringMission == "England" && SecurePlayerPrefs.GetInt("DoneBookTutorial") == 0)
		{
			GameObject.Find("CanvasBookTutorial").GetComponent<Canvas>().enabled = true;
			SecurePlayerPrefs.SetInt("DoneBookTutorial",1);
		}

		// A dialog played before a mission sets it as the current mission and restores full music
		// volume at once.
		if(whenToPlayDuringMission == "Before")
		{
			GameObject.Find("AppManager").GetComponent<GameManager>().SetMission(mission);
			musicInMenu.volume = 1;
		}

	}

	public bool CheckAndLoadAudio(int Mission, string WhenToPlayDuringMission)
	{
		mission = Mission;
		whenToPlayDuringMission = WhenToPlayDuringMission;
		AudioClip load = null;
		// Example path: language English, "Before", mission 3 gives
		// Dialog/English/Audio/storyBeforeMission3. Returns false when no such clip exists or it
		// was already heard.
		load = Resources.Load("Dialog/" + language + "/Audio/story"+WhenToPlayDuringMission+"Mission"+Mission) as AudioClip;
		if(load != null)
		{
			if(SecurePlayerPrefs.GetInt("Dialog"+ Mission +WhenToPlayDuringMission) == 0)
			{
				audioForDialog.clip = load;
				wasDialogStarted = true;
				playClip();
				return true;
			}
			else
			{
				return false;
			}

		}
		else
		{
			return false;
		}
	}

}

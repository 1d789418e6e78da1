/*
 * Shows the mission message and copies it into the MissionTextFirst object with an intro
 * animation. A new message is translated, sets this text's scale to 0, and starts a wait timer.
 * When the wait ends, the first text plays its end animation and this text eases to 0.8 scale. An
 * alert saves the current message and, after 2.5 seconds, sends it again. Once the mission is
 * complete, the text slides toward MissionTextGoal and ignores new messages.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionText : MonoBehaviour
{
	public string textToDisplay;
	Text displayText;

	bool missionComplete;

	public float temp;
	public float wordsPerSecond = 6;

	float timeElapsed;

	float missionCompleteTextPos;

	public Vector3 orgPos;

	public float scaleUpSize;
	
	public float totalTimerToWaitToMove = 5.0f;
	float scaleUpSizeLarge;
	public bool pause;
	public string timerOutOfBounds;

	public GameObject missionTextLocation;

	public float timerToWaitToMove;

	public float scaleUpSizeFirstText;

	public GameObject firstDisplayText;

	public string tempMessageText;
	public float tempMessageTextTimer;
	public bool playerEndAnimation;

    void Awake()
    {
		totalTimerToWaitToMove = 5.0f;
		orgPos = gameObject.GetComponent<RectTransform>().anchoredPosition;
		firstDisplayText = GameObject.Find("MissionTextFirst");
    }
	void Start()
	{
        displayText = GetComponent<Text>();

        scaleUpSizeFirstText = 1.5f;
		scaleUpSizeLarge = 1.5f;
	}
	void RestartAfterPlayerSpawn()
	{
		gameObject.GetComponent<RectTransform>().anchoredPosition = orgPos;
		gameObject.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0);
		gameObject.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0);

		missionComplete = false;
	}
	// Update is called once per frame
    void Update()
    {
		// This runs when the game is unpaused, and always once the mission is complete, so the
		// closing slide can finish during a pause.
		if (!pause || missionComplete == true)
		{
			if (tempMessageTextTimer > 0)
			{
				tempMessageTextTimer -= Time.deltaTime;
			}
			else if (tempMessageText != string.Empty)
			{
				SentMissionText(tempMessageText);
				tempMessageText = string.Empty;
			}

			// A timer string other than empty or "0" is appended to the message. Otherwise the
			// plain message is restored, and only when the text changed does the first text replay
			// its intro and arm its end animation.
			if (timerOutOfBounds != string.Empty && timerOutOfBounds != "0")
			{
				displayText.text = textToDisplay + " " + timerOutOfBounds;
				firstDisplayText.GetComponent<Text>().text = displayText.text;
			}
			else if (displayText.text != textToDisplay)
			{
				displayText.text = textToDisplay;
				firstDisplayText.GetComponent<Text>().text = displayText.text;
				firstDisplayText.GetComponent<Animator>().Play("MissionTextFirstAnimation");
				playerEndAnimation = true;
			}

			if (missionComplete == true)
			{
				gameObject.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(gameObject.GetComponent<RectTransform>().anchoredPosition, GameObject.Find("MissionTextGoal").GetComponent<RectTransform>().anchoredPosition, 0.02f);
				gameObject.GetComponent<RectTransform>().anchorMin = Vector2.Lerp(gameObject.GetComponent<RectTransform>().anchorMin, new Vector2(0.5f, 0.5f), 0.02f);
				gameObject.GetComponent<RectTransform>().anchorMax = Vector2.Lerp(gameObject.GetComponent<RectTransform>().anchorMax, new Vector2(0.5f, 0.5f), 0.02f);
			}
			// A value of -1 turns off both the countdown and the shrink. After the wait, the
			// first-text scale decays 5% per frame from 1.5. This text grows toward 0.8 only after
			// that value reaches 1, about 8 frames later.
			if (timerToWaitToMove <= 0 && timerToWaitToMove != -1 && missionComplete == false)
			{
				scaleUpSizeFirstText = Mathf.Lerp(scaleUpSizeFirstText, 0.0f, 0.05f);

				if(playerEndAnimation == true)
				{
					firstDisplayText.GetComponent<Animator>().Play("MissionTextFirstAnimationEnd");
					playerEndAnimation = false;
				}

				if (scaleUpSizeFirstText <= 1)
				{
					scaleUpSize = Mathf.Lerp(scaleUpSize, 0.8f, 0.05f);
				}

			}

			if (timerToWaitToMove > 0 && timerToWaitToMove != -1)
			{
				timerToWaitToMove -= Time.deltaTime;
			}

			// scaleUpSize starts at 0 for each new message, so the text stays invisible until the
			// wait and the shrink have passed.
			gameObject.GetComponent<RectTransform>().localScale  = new Vector3(scaleUpSize, scaleUpSize, scaleUpSize);
		}
    }

	void SentMissionAlert(string TextToDisplay)
	{
		if (tempMessageText == string.Empty)
		{
			tempMessageText = textToDisplay;
			SentMissionText(TextToDisplay);
			tempMessageTextTimer = 2.5f;
		}
	}
    void SentMissionText(string TextToDisplay)
    {
		TextToDisplay = GameObject.Find("AppManager").GetComponent<LanguageUITextLoader>().getTranslation(TextToDisplay);
		if (missionComplete == false)
		{
			textToDisplay = TextToDisplay;
			scaleUpSizeFirstText = 1.5f;
			scaleUpSize = 0;
			// The wait uses any custom total set by SetTotalTimerToWaitToMove, and the total then
			// returns to 5, so the override lasts for one message.
			timerToWaitToMove = totalTimerToWaitToMove;

			totalTimerToWaitToMove = 5.0f;
		}
    }

	/// <summary>
	/// Works like SentMissionText but shows the string without translation.
	/// </summary>
	void SentMissionTextNoTranslate(string TextToDisplay)
	{
		if (missionComplete == false)
		{
			textToDisplay = TextToDisplay;
			scaleUpSizeFirstText = 1.5f;
			scaleUpSize = 0;
			timerToWaitToMove = totalTimerToWaitToMove;

			totalTimerToWaitToMove = 5.0f;
		}
	}

	void SetTotalTimerToWaitToMove(float TotalTimerToWaitToMove)
	{
		totalTimerToWaitToMove = TotalTimerToWaitToMove;
	}

	public string GetMissionText()
	{
		return textToDisplay;
	}

	public void SetTimer(string TimerOutOfBounds)
	{
		timerOutOfBounds = TimerOutOfBounds;
	}

	void SetMissionComplete(bool MissionComplete)
	{
		missionComplete = MissionComplete;
	}
	void isPaused(bool paused)
	{
		pause = paused;
	}
	
}

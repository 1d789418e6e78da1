/*
 * A toast that slides in from the side, stays, slides out and then reports its id. Show sets the
 * text and a start delay and begins the cycle; Update steps through delay, move-in, hold and
 * move-out, calling Hide when the hold ends. Timing uses real time, so it keeps running when
 * Time.timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedalProgressDisplay : MonoBehaviour {

	public Text titleLabel;
	public Text descriptLabel;

	public bool isDisplaying;
	
	public float delay;
	
	public float moveDuration;
	public float displayDuration;

	public Vector3 offscreenPos;
	public Vector3 onscreenPos;
	
	public int id;

	private float elapsedTime;

	private Vector3 startPos;
	private Vector3 endPos;

	private bool isMovingIn;
	private bool isMovingOut;

	private bool isDelaying;

	private RectTransform rect;

	private float prevTime;

	private LanguageUITextLoader languageLoader;

	private OnMedalProgressDisplayFinished onFinished;

	// Use this for initialization
	void Start () {
		rect = GetComponent<RectTransform>();
		// The editor position is the hidden spot; the visible spot is the panel's width plus 10
		// units to the left.
		offscreenPos = rect.anchoredPosition;
		onscreenPos = offscreenPos - new Vector3(rect.rect.width + 10, 0, 0);

		languageLoader = FindObjectOfType<LanguageUITextLoader>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isDisplaying)
		{
			// Measured against prevTime rather than Time.deltaTime, so the toast advances while
			// the game is paused.
			elapsedTime += Time.realtimeSinceStartup - prevTime;
			prevTime = Time.realtimeSinceStartup;

			if(isDelaying)
			{
				if(elapsedTime >= delay)
				{
					isDelaying = false;
					elapsedTime = 0;
				}
			}
			else
			{
				if(isMovingOut || isMovingIn)
				{
					rect.anchoredPosition = Vector2.Lerp(startPos, endPos, Mathf.Min(elapsedTime / moveDuration, 1));
				}
				
				if(isMovingIn && elapsedTime >= moveDuration)
				{
					// Resetting here makes displayDuration count from arrival, not from the start
					// of the slide.
					isMovingIn = false;
					elapsedTime = 0;
				}
				else if(isMovingOut && elapsedTime >= moveDuration)
				{
					isMovingOut = false;
					isDisplaying = false;

					if(onFinished != null)
					{
						// The controller uses this id to give the slot the next queued message.
						onFinished(id);
					}
				}
				else if(elapsedTime >= displayDuration)
				{
					Hide();
				}
			}
		}
	}

	public void Show(string title, string description, float _delay, OnMedalProgressDisplayFinished _onFinished)
	{
		titleLabel.text = languageLoader.getTranslation(title);
		// Only the title is translated; the description is shown as passed in.
		descriptLabel.text = description;

		delay = _delay;
		if(delay > 0)
		{
			isDelaying = true;
		}

		startPos = offscreenPos;
		endPos = onscreenPos;
		rect.anchoredPosition = startPos;

		isDisplaying = true;
		isMovingIn = true;
		isMovingOut = false;
		elapsedTime = 0;
		prevTime = Time.realtimeSinceStartup;

		onFinished = _onFinished;
	}

	public void Hide()
	{
		endPos = offscreenPos;
		startPos = onscreenPos;
		// Snaps to the visible spot first, so a Hide during move-in jumps the panel on-screen
		// before sliding it out.
		rect.anchoredPosition = startPos;

		isMovingIn = false;
		isMovingOut = true;
		elapsedTime = 0;
	}
}

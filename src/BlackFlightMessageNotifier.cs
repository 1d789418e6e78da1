/*
 * Shows a one-time unread-message notice after the named scene loads. OnLevelWasLoaded reads the
 * unread count from SproutManager. The next Update builds a singular or plural notice with a
 * button that jumps to the feedback view, then zeroes the count so the notice appears once per
 * load.
 */
using UnityEngine;
using UnityEngine.Events;

public class BlackFlightMessageNotifier : MonoBehaviour
{
	public string sceneNameToActivateIn;

	private SproutManager sproutManager;
	private BookCamera bookCam;

	private int numMsgs;


	// Use this for initialization
	void Start ()
	{
	
	}

	void OnLevelWasLoaded(int _index)
	{
		Debug.Log(Application.loadedLevelName);
		if (Application.loadedLevelName == sceneNameToActivateIn)
		{
			sproutManager = GameObject.FindObjectOfType<SproutManager>();
			numMsgs = sproutManager.GetNumUnreadMessages();
		}
	}


	// Update is called once per frame
	void Update ()
	{
		if (numMsgs > 0)
		{
			// The camera is looked up here so that GoToFeedbackView has it when the button is
			// pressed.
			bookCam = GameObject.FindObjectOfType<BookCamera>();

			string title = "New Message";
			string body = "You have an unread message! Head to the Feedback section to read it.";
			if (numMsgs > 1)
			{
				title = "New Messages";
				body = "You have unread messages! Head to the Feedback section to read them.";
			}
			
			UserNotifications.AddNewNotification(title, body, "InfoButton", true);
			UserNotifications.AddButton("Take Me There", GoToFeedbackView, true);
			UserNotifications.AddDismissButton("Ok", true);
			UserNotifications.ShowNotification();
			numMsgs = 0;
		}
	}

	public void GoToFeedbackView()
	{
		UserNotifications.HideNotification();
		bookCam.GoToFeedbackView(true);
	}
}

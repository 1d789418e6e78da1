/*
 * Renders one thread's messages in the detail view and forwards that thread's reply and delete
 * actions to the feedback manager. DisplayThread destroys the previous message objects, creates
 * one per message, and records the thread ID that SendReply and DeleteThread pass on.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackFlightThreadDisplay : MonoBehaviour
{
	public GameObject messagePrefab;
	public Text subjectDisplay;
	public RectTransform messageDisplayParent;
	public float messageOffset;

	private int threadID;
	private BlackFlightFeedbackManager mgr;

	// Use this for initialization
	void Start ()
	{
		mgr = FindObjectOfType<BlackFlightFeedbackManager>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void DisplayThread(SproutThread _thread)
	{
		// Clear earlier message objects. Unity's Destroy takes effect at the end of the frame.
		for (int i = messageDisplayParent.childCount - 1; i >= 0 ; i--)
		{
			Destroy(messageDisplayParent.GetChild(i).gameObject);
		}

		subjectDisplay.text = _thread.subject;

		threadID = _thread.threadID;

		LanguageUITextLoader loader = FindObjectOfType<LanguageUITextLoader>();

		GameObject newMessage = null;
		RectTransform newRect = null;

		for (int i = 0; i < _thread.messages.Length; i++)
		{
			newMessage = (GameObject)GameObject.Instantiate(messagePrefab);
			newMessage.transform.SetParent(messageDisplayParent);
			newMessage.transform.localScale = Vector3.one;
			newRect = newMessage.GetComponent<RectTransform>();

			// Order is reversed, so the last message sits at the top at y = -10. With 3 messages
			// and offset 50, message 0 sits at -110.
			newRect.anchoredPosition = new Vector2(10, -10 - (messageOffset * (_thread.messages.Length - 1 - i)));

			newMessage.GetComponent<BlackFlightMessageDisplay>().SetValues(_thread.messages[i].message, loader.getTranslation(_thread.messages[i].author), _thread.messages[i].date);
		}

		// Height grows to fit the messages but never shrinks.
		messageDisplayParent.sizeDelta = new Vector2(messageDisplayParent.sizeDelta.x, Mathf.Max(10 + _thread.messages.Length * messageOffset, messageDisplayParent.sizeDelta.y));
	}
	
	public void SendReply()
	{
		mgr.SendReply(threadID);
	}

	public void DeleteThread()
	{
		mgr.DeleteThread(threadID);
	}
}

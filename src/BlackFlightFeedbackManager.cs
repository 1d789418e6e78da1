/*
 * Drives the in-game feedback inbox. It fetches the user's message threads from the server, parses
 * the space-separated reply into thread objects, and lays out one pooled row per thread plus a
 * detail view for the selected thread. Sending, replying and deleting each start a server request
 * stored in activeRequest and raise one flag. Update polls that request every frame, and once it
 * leaves SENT, OnRequestFinished picks the first raised flag in the order send, fetch, reply,
 * delete. A successful send, reply or delete starts a new thread fetch at once, so the rows and
 * the open thread are redrawn from fresh data.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BlackFlightFeedbackManager : MonoBehaviour, SproutServerResponseHandler, SproutServerStatusListener
{
	public Text messageDisplay;
	public Text subjectDisplay;
	public InputField messageInputField;
	public InputField subjectInputField;
	public Text replyDisplay;
	public InputField replyInputField;

	public ToggleStore threadDisplayToggle;

	public GameObject threadDisplayPrefab;
	public RectTransform inboxDisplayRect;
	public RectTransform messageViewInboxDisplayRect;
	public float threadDisplayHeight;
	public float threadDisplayOffset;

	public GameObject noConnectionDisplay;
	public GameObject regularDisplayRoot;
	public BlackFlightThreadDisplay messageViewThreadDisplay;

	private SproutManager sprout;

	private string currentMessage = string.Empty;
	private string currentSubject = string.Empty;
	private string currentReply = string.Empty;

	/// <summary>
	/// Parsed inbox. It is null until a fetch succeeds, and again whenever a reply reports zero
	/// threads or an unparsable count.
	/// </summary>
	private SproutThread[] threads;
	/// <summary>
	/// Update hands this to OnRequestFinished on every frame where it is non-null and no longer
	/// SENT. A finished request must therefore be cleared or replaced, or it is handled again on
	/// the next frame.
	/// </summary>
	private SproutServerRequest activeRequest;

	/// <summary>
	/// Mode flags that tell OnRequestFinished which operation activeRequest belongs to. The
	/// branches test them in declaration order.
	/// </summary>
	private bool isSendingMessage;
	private bool isGettingThreads;
	private bool isSendingReply;
	private bool isDeletingThread;

	/// <summary>
	/// Index into threads of the thread open in the detail view, or -1 when none is open.
	/// DisplayThreads reopens it after each refresh.
	/// </summary>
	private int activeThread = -1;

	/// <summary>
	/// Pool of inbox row objects. Rows are hidden and reused, and the pool only grows.
	/// </summary>
	private List<GameObject> threadDisplays;

	// Use this for initialization
	void Start ()
	{
		sprout = FindObjectOfType<SproutManager>();

		// Registering as a status listener lets OnUserServerStatusChange retry the fetch once the
		// user server becomes available.
		SproutServerManager manager = FindObjectOfType<SproutServerManager>();
		manager.AddEventListener(this);

		// Both value-change and end-edit write through, so the cached text and its mirror label
		// stay current while typing and after editing.
		messageInputField.onValueChange.AddListener(SetMessage);
		messageInputField.onEndEdit.AddListener(SetMessage);
		subjectInputField.onValueChange.AddListener(SetSubject);
		subjectInputField.onEndEdit.AddListener(SetSubject);
		replyInputField.onValueChange.AddListener(SetReply);
		replyInputField.onEndEdit.AddListener(SetReply);

		// Start in the offline view. Only a successful thread fetch swaps in the regular view.
		noConnectionDisplay.SetActive(true);
		regularDisplayRoot.SetActive(false);

		threadDisplays = new List<GameObject>();

		// Pre-build ten hidden rows. DisplayThreads creates more only when the thread count
		// exceeds the pool.
		for (int i = 0; i < 10; i++)
		{
			CreatePrefab();
		}

		RequestThreads();
	}

	void Update()
	{
		// Any status other than SENT, whether finished or failed, is treated as completion.
		if (activeRequest != null && activeRequest.status != SproutServerRequestStatus.SENT)
		{
			OnRequestFinished(activeRequest);
		}
	}

	private void RequestThreads()
	{
		// This object is passed as response handler, and the flag routes the result to the fetch
		// branch of OnRequestFinished.
		activeRequest = sprout.GetThreads(this);
		isGettingThreads = true;
	}

	private void CreatePrefab()
	{
		GameObject newThreadDisplay = (GameObject)GameObject.Instantiate(threadDisplayPrefab);

		// SetParent keeps world scale by default, so the local scale is reset to one to match the
		// inbox layout. Rows start hidden until DisplayThreads places them.
		newThreadDisplay.transform.SetParent(inboxDisplayRect);
		newThreadDisplay.transform.localScale = Vector3.one;
		newThreadDisplay.SetActive(false);
		threadDisplays.Add(newThreadDisplay);
	}

	public void SetMessage(string _newMessage)
	{
		currentMessage = _newMessage;
		messageDisplay.text = currentMessage;
	}

	public void SetSubject(string _newSubject)
	{
		currentSubject = _newSubject;
		subjectDisplay.text = currentSubject;
	}

	public void SetReply(string _reply)
	{
		currentReply = _reply;
		replyDisplay.text = currentReply;
	}

	public void SendMessageToAdmins()
	{
		UserNotifications.AddNewNotification("Sending message...", "Please wait while we send your message.", "InfoButton", true);
		// Cancel runs CancelSending, which forces the request into FAILED and shows the error
		// notice at once.
		UserNotifications.AddButton("Cancel", CancelSending, true);
		UserNotifications.ForceShowNotification();

		activeRequest = sprout.SendMessageToAdmins(currentMessage, currentSubject, this);

		isSendingMessage = true;
	}

	public void CancelSending()
	{
		// Shared by the send, reply and delete notices. The handler is cleared, the status is
		// forced to FAILED, and the request is handled right away through the matching failure
		// branch.
		if (activeRequest != null)
		{
			activeRequest.responseHandler = null;
			activeRequest.status = SproutServerRequestStatus.FAILED;
			OnRequestFinished(activeRequest);
			isSendingMessage = false;
		}
	}

	public void OnRequestFinished(SproutServerRequest _request)
	{
		// Send branch. On success, the refresh started by RequestThreads becomes the new
		// activeRequest; on failure, the request is dropped. The form is cleared either way.
		if (isSendingMessage)
		{
			if (_request.status == SproutServerRequestStatus.FINISHED)
			{
				UserNotifications.AddNewNotification("Message Sent!", "Thanks for the message! We will get back to you as soon as possible.", "InfoButton", true);
				UserNotifications.AddDismissButton("Ok", true);
				UserNotifications.ForceShowNotification();
				SeedAnalytics.GetInstance().ReportValue("feedback_sent", SeedAnalytics.EncodeValueParameters(new string[] { "type" }, new string[] { "new" }));

				RequestThreads();
			}
			else
			{
				UserNotifications.AddNewNotification("Error sending message", "We were unable to send your message. Please check your Internet connection and try again later.", "InfoButton", true);
				UserNotifications.AddDismissButton("Ok", true);
				UserNotifications.ForceShowNotification();
				SeedAnalytics.GetInstance().ReportException("feedback_error", "message_not_sent", false);
				activeRequest = null;
			}

			// Setting the fields' text fires onValueChange, which also resets the cached subject
			// and message through SetSubject and SetMessage.
			subjectInputField.text = string.Empty;
			messageInputField.text = string.Empty;

			isSendingMessage = false;
		}
		else if (isGettingThreads)
		{
			// Fetch branch. A successful parse switches to the regular view and redraws; any
			// failure falls back to the offline view.
			if (_request.status == SproutServerRequestStatus.FINISHED)
			{
				threads = ProcessThreadRequest(_request.textResponse);

				noConnectionDisplay.SetActive(false);
				regularDisplayRoot.SetActive(true);

				DisplayThreads();
			}
			else
			{
				noConnectionDisplay.SetActive(true);
				regularDisplayRoot.SetActive(false);
			}

			activeRequest = null;
			isGettingThreads = false;

		}
		else if (isSendingReply)
		{
			// Mirrors the send branch, but reports type "reply" and clears only the reply field.
			if (_request.status == SproutServerRequestStatus.FINISHED)
			{
				UserNotifications.AddNewNotification("Message Sent!", "Thanks for the message! We will get back to you as soon as possible.", "InfoButton", true);
				UserNotifications.AddDismissButton("Ok", true);
				UserNotifications.ForceShowNotification();
				SeedAnalytics.GetInstance().ReportValue("feedback_sent", SeedAnalytics.EncodeValueParameters(new string[] { "type" }, new string[] { "reply" }));

				RequestThreads();
			}
			else
			{
				UserNotifications.AddNewNotification("Error sending message", "We were unable to send your message. Please check your Internet connection and try again later.", "InfoButton", true);
				UserNotifications.AddDismissButton("Ok", true);
				UserNotifications.ForceShowNotification();
				SeedAnalytics.GetInstance().ReportException("feedback_error", "message_not_sent", false);
				activeRequest = null;
			}

			replyInputField.text = string.Empty;
			SetReply(string.Empty);

			isSendingReply = false;
		}
		else if (isDeletingThread)
		{
			// activeThread is reset here, before the refresh completes in a later Update, so
			// DisplayThreads will not reopen the deleted thread's index.
			if (_request.status == SproutServerRequestStatus.FINISHED)
			{
				RequestThreads();
				activeThread = -1;
				UserNotifications.AddNewNotification("Thread Deleted!", "Your message thread has been deleted.", "InfoButton", true);
				UserNotifications.AddDismissButton("Ok", true);
				UserNotifications.ForceShowNotification();
				SeedAnalytics.GetInstance().ReportEvent("feedback_deleted");

				// Flips the detail panel's toggle state.
				threadDisplayToggle.ToogleStoreState();
			}
			else
			{
				UserNotifications.AddNewNotification("Error Deleting Thread", "There was a problem deleting your message thread at this time. Please try again later.", "InfoButton", true);
				UserNotifications.AddDismissButton("Ok", true);
				UserNotifications.ForceShowNotification();
				SeedAnalytics.GetInstance().ReportException("feedback_error", "thread_not_deleted", false);
				activeRequest = null;
			}
		}
	}

	public void DisplayThreads()
	{
		// Hide every pooled row first, so rows beyond the new thread count do not linger.
		for (int i = 0; i < threadDisplays.Count; i++)
		{
			threadDisplays[i].SetActive(false);
		}

		LanguageUITextLoader loader = FindObjectOfType<LanguageUITextLoader>();

		if (threads != null && threads.Length > 0)
		{
			GameObject currentThreadDisplay = null;
			RectTransform currentRect = null;

			for (int i = 0; i < threads.Length; i++)
			{
				// Grow the pool on demand, so index i always exists below.
				if (i >= threadDisplays.Count)
				{
					CreatePrefab();
				}

				currentThreadDisplay = threadDisplays[i];
				currentRect = currentThreadDisplay.GetComponent<RectTransform>();

				// Rows stack downward: row i sits at y = -10 - offset*i. For example, an offset of
				// 60 puts row 2 at -130.
				currentRect.anchoredPosition = new Vector2(10, -10 - (threadDisplayOffset * i));
				currentThreadDisplay.SetActive(true);

				// Each thread must hold at least one message. The last entry is treated as the
				// newest.
				int latestMessageIndex = threads[i].messages.Length - 1;

				// A thread shows as read when its latest message is marked read or its author
				// token is the literal "me".
				bool isLatestRead = threads[i].messages[latestMessageIndex].read ||
									threads[i].messages[latestMessageIndex].author == "me";

				currentThreadDisplay.GetComponent<BlackFlightInboxDisplay>().SetValues(threads[i].subject,
				                                                                       loader.getTranslation(threads[i].messages[latestMessageIndex].author),
				                                                                       threads[i].messages[latestMessageIndex].date,
				                                                                       i,
				                                                                       this,
				                                                                       isLatestRead);
			}

			// Content height is 10 plus offset per thread, but it never shrinks. With offset 60
			// and 5 threads, it becomes at least 310.
			inboxDisplayRect.sizeDelta = new Vector2(inboxDisplayRect.sizeDelta.x, Mathf.Max(10 + (threads.Length * threadDisplayOffset), inboxDisplayRect.sizeDelta.y));
		}

		// Refresh the open thread view from the new data.
		if (activeThread != -1) DisplayThread(activeThread);
	}

	public void OnMessageServerStatusChange(ServerStatus _newStatus)
	{
	}

	public void OnStatsServerStatusChange(ServerStatus _newStatus)
	{
	}

	public void OnUserServerStatusChange(ServerStatus _newStatus)
	{
		// Retrying whenever the user server reports available is what moves the screen off the
		// offline view after a failed fetch.
		if (_newStatus == ServerStatus.AVAILABLE)
		{
			RequestThreads();
		}
	}
	
	public void DisplayThread(int _index)
	{
		activeThread = -1;
		// Missing data or an index at or past the end leaves no thread selected.
		if (threads != null && _index < threads.Length)
		{
			activeThread = _index;
			// The toggle is flipped only when the panel is not already out, so choosing another
			// thread keeps it open.
			if (!threadDisplayToggle.isStoreOut) threadDisplayToggle.ToogleStoreState();
			messageViewThreadDisplay.DisplayThread(threads[_index]);
		}
	}
	
	public void SendReply(int _threadID)
	{
		UserNotifications.AddNewNotification("Sending message...", "Please wait while we send your message.", "InfoButton", true);
		UserNotifications.AddButton("Cancel", CancelSending, true);
		UserNotifications.ForceShowNotification();
		
		// No response handler is passed here; completion is still picked up by Update polling
		// activeRequest.
		activeRequest = sprout.SendReplyToAdmins(currentReply, _threadID);
		
		isSendingReply = true;
	}

	public void DeleteThread(int _threadID)
	{
		UserNotifications.AddNewNotification("Deleting thread...", "Please wait while we delete this thread.", "InfoButton", true);
		UserNotifications.AddButton("Cancel", CancelSending, true);
		UserNotifications.ForceShowNotification();

		activeRequest = sprout.DeleteThread(_threadID);

		isDeletingThread = true;
	}

	/// <summary>
	/// Parses a space-separated reply. It starts with a thread count. Each thread then has the word
	/// "thread", its ID, a subject word count with that many words, and a message count. Each
	/// message has a READ token, two date tokens, an author, a word count and that many words. For
	/// example, "1 thread 7 1 Hi 1 READ d t me 2 a b" gives thread 7, subject "Hi", and one read
	/// message by "me" dated "d t" with text "a b".
	/// </summary>
	private SproutThread[] ProcessThreadRequest(string _response)
	{
		string[] messageParts = _response.Split(' ');

		int threadCount = 0;

		// An unparsable count stays 0 and returns null, the same as an empty inbox.
		int.TryParse(messageParts[0], out threadCount);

		if (threadCount <= 0)
		{
			return null;
		}

		SproutThread[] threads = new SproutThread[threadCount];

		int currentThread = -1;

		for (int i = 1; i < messageParts.Length; i++)
		{
			// Tokens outside a thread are skipped until the next "thread" marker.
			if (messageParts[i] == "thread")
			{
				currentThread++;
				threads[currentThread] = new SproutThread();

				// Step past the marker. Each read below consumes one token by post-incrementing i.
				++i;

				int.TryParse(messageParts[i++], out threads[currentThread].threadID);

				int subjectWordCount = 0;

				int.TryParse(messageParts[i++], out subjectWordCount);

				for (int j = 0; j < subjectWordCount; j++)
				{
					// Words are rejoined with single spaces. The subject starts null, and null
					// plus a string yields the string, so the first word needs no prefix.
					if (j != 0) threads[currentThread].subject += " ";
					threads[currentThread].subject += messageParts[i++];
				}

				int messageCount = 0;

				int.TryParse(messageParts[i++], out messageCount);

				threads[currentThread].messages = new SproutDirectMessage[messageCount];

				for (int k = 0; k < messageCount; k++)
				{
					threads[currentThread].messages[k] = new SproutDirectMessage();

					// Any token other than READ means unread.
					threads[currentThread].messages[k].read = messageParts[i++] == "READ";
					threads[currentThread].messages[k].date = messageParts[i++] + " " + messageParts[i++];
					threads[currentThread].messages[k].author = messageParts[i++];
				
					int messageWordCount = 0;

					int.TryParse(messageParts[i++], out messageWordCount);
					
					for (int j = 0; j < messageWordCount; j++)
					{
						if (j != 0) threads[currentThread].messages[k].message += " "; 
						threads[currentThread].messages[k].message += messageParts[i++];
					}
				}

				// Step back one, because the for loop's i++ would otherwise skip the token after
				// this thread.
				i--;
			}
		}

		return threads;
	}
}

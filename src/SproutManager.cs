/*
 * Keeps a single persistent client for the Sprout message and user servers: it logs users in,
 * registers accounts, parses broadcast messages and sends direct messages to admins. Request forms
 * come from the SproutServerManager on the same GameObject. Synchronous sends block the frame and
 * pass the reply to the parsing methods here. Asynchronous sends return the request object so the
 * caller can poll its status. Parsed messages and login or registration outcomes go to handler
 * lists that other objects fill through AddMessageHandler and AddLoginHandler, and server
 * availability arrives through the status listener interface.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//Requires a Sprout Server Manager to manage server requests
[RequireComponent(typeof(SproutServerManager))]
public class SproutManager : MonoBehaviour, SproutServerStatusListener
{	public float locationDetectionTimeout = -1;

	private List<ISproutMessageHandler> messageHandlers;
	private List<ISproutLoginHandler> loginHandlers;
	
	/// <summary>
	/// Holds -1 whenever no user is logged in, and IsLoggedIn depends on that value.
	/// </summary>
	private int userID;
	private float elapsedLocationTime;
	private bool isFindingLocation;
	private IEnumerator locationRequest;

    private bool isMsgServerOnline;
    private bool isStatServerOnline;
    private bool isUserServerOnline;

    private SproutServerManager serverManager;

	private static SproutManager instance;

	// Use this for initialization
	void Start()
	{
		// Only the first SproutManager survives. A later one destroys its whole GameObject,
		// including its SproutServerManager, and returns before touching any state.
		if(instance != null)
		{
			Destroy(this.gameObject);
			return;
		}

		instance = this;
		// Persisting across scene loads keeps the login state and the handler lists for the whole
		// session.
		DontDestroyOnLoad(gameObject);

		userID = -1;
		// The lists may already exist because the Add methods can run before Start and create
		// them; replacing them here would drop those registrations.
		if(messageHandlers == null)
		{
			messageHandlers = new List<ISproutMessageHandler>();
		}
		if(loginHandlers == null)
		{
			loginHandlers = new List<ISproutLoginHandler>();
		}

        serverManager = GetComponent<SproutServerManager>();
		// Registering makes the server manager push its current message and stats server statuses
		// straight into this object.
		serverManager.AddEventListener(this);
    }
	
	// Update is called once per frame
	void Update()
	{
		// The persistent object is what drives SeedAnalytics on every frame.
		SeedAnalytics.GetInstance().Update();
	}

	private void RequestMessages()
	{
        // The synchronous send blocks until the message server answers or times out.
        WWWForm request = serverManager.CreateBasicRequestForm("get_messages");
        SproutServerRequest serverRequest = SproutServerManager.CreateServerRequest(request.data, SproutServerType.MESSAGE_SERVER);
        serverManager.SendSynchronousRequest(serverRequest);

        // A request that does not finish still ends with DispatchEndOfMessages, so handlers get
        // the end signal whether or not any messages arrived.
        if (serverRequest.status == SproutServerRequestStatus.FINISHED) ProcessServerMessages(serverRequest.textResponse);
        else DispatchEndOfMessages();
    }

	/// <summary>
	/// Expects space-separated groups of a visibility marker, then a word count and that many words
	/// for the command, then the same for the title and the body. For example, "VISIBLE 1 open 2
	/// Hello there 1 Hi" gives command "open", title "Hello there" and body "Hi".
	/// </summary>
	private void ProcessServerMessages(string _serverMessages)
	{
		// Splitting on single spaces makes every word its own token, so each count below is a
		// number of words.
		string[] messageParts = _serverMessages.Split(' ');
		SproutMessage message;
		int index = 0;
		int count = 0;

		while(index < messageParts.Length)
		{
			message = new SproutMessage();
			
			//Visibility
			if(messageParts[index] == "VISIBLE")
			{
				message.type = SproutMessageType.VISIBLE;
			}
			else if(messageParts[index] == "INVISIBLE")
			{
				message.type = SproutMessageType.INVISIBLE;
			}
			else
			{
				// Tokens that are not a visibility marker are skipped one at a time until the next
				// marker.
				index++;
				continue;
			}
			index++;
			
			//Command
			count = int.Parse(messageParts[index++]);
			// int.Parse throws on a non-numeric count, and a count larger than the remaining
			// tokens moves the index past the end of the array, so the text must follow this
			// layout exactly.
			for(int i = 0; i < count; i++)
			{
				message.command += messageParts[index++];
				// Words are joined again with one space between them and no trailing space.
				if(i < count - 1) message.command += " ";
			}
			
			//Title
			count = int.Parse(messageParts[index++]);
			for(int i = 0; i < count; i++)
			{
				message.title += messageParts[index++];
				if(i < count - 1) message.title += " ";
			}
			
			//Body
			count = int.Parse(messageParts[index++]);
			for(int i = 0; i < count; i++)
			{
				message.body += messageParts[index++];
				if(i < count - 1) message.body += " ";
			}
			
			//Dispatch the message to listeners
			DispatchMessage(message);
		}
		
		//The messages have been dispatched, so post back that we're done dispatching
		DispatchEndOfMessages();
	}

	//Register for messages
	public void AddMessageHandler(ISproutMessageHandler listener) { if(messageHandlers == null) messageHandlers = new List<ISproutMessageHandler>(); messageHandlers.Add(listener); }

	//Dispatch logic
	private void DispatchMessage(SproutMessage message) { for(int i = 0; i < messageHandlers.Count; i++) messageHandlers[i].OnMessageReceived(message); }

	/// <summary>
	/// Tells every message handler that no further messages follow in this batch.
	/// </summary>
	private void DispatchEndOfMessages() { for(int i = 0 ; i < messageHandlers.Count; i++) messageHandlers[i].OnEndOfMessages(); }

	//Register for login success/failure events
	public void AddLoginHandler(ISproutLoginHandler _handler)
	{
		if(loginHandlers == null)
		{
			loginHandlers = new List<ISproutLoginHandler>();
		}

		loginHandlers.Add(_handler);
	}

	/// <summary>
	/// Blocks the frame on the user server, and the login handlers hear the outcome before this
	/// method returns.
	/// </summary>
	public void Login(string _username, string _password)
	{
		WWWForm request = serverManager.CreateLoginRequestForm(_username, _password);
		SproutServerRequest serverRequest = SproutServerManager.CreateServerRequest(request.data, SproutServerType.USER_SERVER);
		serverManager.SendSynchronousRequest(serverRequest);

		if (serverRequest.status == SproutServerRequestStatus.FINISHED) ProcessLogin(serverRequest.textResponse);
		else ReportLoginFailure();
    }

	/// <summary>
	/// For example, "42" sets userID to 42 and reports success, and "-1" reports failure. A reply
	/// like "error" makes TryParse write 0, which would read as logged in, so the else branch
	/// resets userID to -1 before reporting failure.
	/// </summary>
	private void ProcessLogin(string _response)
	{
		//Parse the int from the response, report success/failure
		if (int.TryParse(_response, out userID))
		{
			if (userID == -1) ReportLoginFailure();
			else ReportLoginSuccess();
		}
		else
		{
			//Couldn't convert to int!
			userID = -1;
			ReportLoginFailure();
		}
	}

	public int GetUserID() { return userID; }

	public bool IsLoggedIn() { return userID != -1; }

    //Request to create a new account
    public void Register(string _username, string _password, string _email)
    {
        WWWForm request = serverManager.CreateRegisterRequestForm(_username, _password, _email);
        SproutServerRequest serverRequest = SproutServerManager.CreateServerRequest(request.data, SproutServerType.USER_SERVER);
        serverManager.SendSynchronousRequest(serverRequest);

        // A connection failure uses a fixed reason; any reply from the server is judged by
        // ProcessRegister.
        if (serverRequest.status == SproutServerRequestStatus.FINISHED) ProcessRegister(serverRequest.textResponse);
        else ReportRegisterFailure("Could not connect to user server.");
    }

	private void ProcessRegister(string _response)
	{
		string[] parts = _response.Split(' ');

		// A reply such as "id 17" counts as success because only the first space-separated token
		// is checked. Any other reply is passed whole to the handlers as the failure reason.
		if (parts[0] == "id") ReportRegisterSuccess(); //Response is of the "key value" type and "id" is the key
        else ReportRegisterFailure(_response);
    }

    /// <summary>
    /// Handlers run in the order they were added, and Count is read on every pass.
    /// </summary>
    private void ReportLoginSuccess() { for (int i = 0; i < loginHandlers.Count; i++) loginHandlers[i].OnLoginSuccess(); }

    private void ReportLoginFailure() { for (int i = 0; i < loginHandlers.Count; i++) loginHandlers[i].OnLoginFailure(); }

    private void ReportRegisterSuccess() { for (int i = 0; i < loginHandlers.Count; i++) loginHandlers[i].OnRegisterSuccess(); }

    private void ReportRegisterFailure(string _reason) { for (int i = 0; i < loginHandlers.Count; i++) loginHandlers[i].OnRegisterFailure(_reason); }

    /// <summary>
    /// Sent asynchronously, so on return the request is usually SENT; the caller reads status and
    /// textResponse from it later. The optional handler is stored on the request.
    /// </summary>
    public SproutServerRequest SendMessageToAdmins(string _message, string _subject, SproutServerResponseHandler _handler = null)
    {
        // Because isReply is false, the command is send_message and the subject field is included.
        WWWForm request = serverManager.CreateMessageToAdminsRequestForm(_message, serverManager.serverProfiles[serverManager.activeProfile].appName, false, _subject);
        SproutServerRequest serverRequest = SproutServerManager.CreateServerRequest(request.data, SproutServerType.MESSAGE_SERVER);
        serverRequest.responseHandler = _handler;
        serverManager.SendAsyncRequest(serverRequest);
        return serverRequest;
    }

    //Request that users on the admin team sent a reply on a specific thread
    public SproutServerRequest SendReplyToAdmins(string _message, int _threadID)
    {
        // Passing isReply true switches the command to send_reply and leaves out the subject. The
        // thread to answer is added afterwards as thread_id.
        WWWForm request = serverManager.CreateMessageToAdminsRequestForm(_message, serverManager.serverProfiles[serverManager.activeProfile].appName, true);
        request.AddField("thread_id", _threadID);
        SproutServerRequest serverRequest = SproutServerManager.CreateServerRequest(request.data, SproutServerType.MESSAGE_SERVER);
        serverManager.SendAsyncRequest(serverRequest);
        return serverRequest;
    }

    //Delete all replies in a thread and the top level message
    public SproutServerRequest DeleteThread(int _threadID)
    {
        // The basic form also carries app, device, version, OS and model fields along with the
        // thread id.
        WWWForm request = serverManager.CreateBasicRequestForm("delete_thread");
        request.AddField("thread_id", _threadID);
        SproutServerRequest serverRequest = SproutServerManager.CreateServerRequest(request.data, SproutServerType.MESSAGE_SERVER);
        serverManager.SendAsyncRequest(serverRequest);
        return serverRequest;
    }

    //Get all direct messages associated with device or user id
    public SproutServerRequest GetThreads(SproutServerResponseHandler _handler = null)
    {
        WWWForm request = serverManager.CreateThreadRequestForm();
        SproutServerRequest serverRequest = SproutServerManager.CreateServerRequest(request.data, SproutServerType.MESSAGE_SERVER);
        serverRequest.responseHandler = _handler;
        serverManager.SendAsyncRequest(serverRequest);
        return serverRequest;
    }

    public SproutServerRequest AttemptSaveRecovery(SproutServerResponseHandler _handler = null)
    {
        // Goes to the user server with only the command and device id, so recovery is keyed by
        // device alone.
        WWWForm request = serverManager.CreateSaveRecoveryForm();
        SproutServerRequest serverRequest = SproutServerManager.CreateServerRequest(request.data, SproutServerType.USER_SERVER);
        serverRequest.responseHandler = _handler;
        serverManager.SendAsyncRequest(serverRequest);
        return serverRequest;
    }

    /// <summary>
    /// Blocks like Login. A failed request and a non-integer reply both return 0.
    /// </summary>
    public int GetNumUnreadMessages()
    {
        WWWForm request = serverManager.CreateBasicRequestForm("get_num_unread");
        SproutServerRequest serverRequest = SproutServerManager.CreateServerRequest(request.data, SproutServerType.MESSAGE_SERVER);
        serverManager.SendSynchronousRequest(serverRequest);

        int numUnread = 0;
        if (serverRequest.status == SproutServerRequestStatus.FINISHED)
        {
            // TryParse leaves numUnread at 0 when the text is not an integer.
            int.TryParse(serverRequest.textResponse, out numUnread);
        }
        return numUnread;
    }

    //Server Status Interface

    //SproutServerStatusListener interface implementation
    public void OnMessageServerStatusChange(ServerStatus _status) { isMsgServerOnline = (_status == ServerStatus.AVAILABLE); }

    /// <summary>
    /// Each status callback stores only whether its server reported AVAILABLE.
    /// </summary>
    public void OnStatsServerStatusChange(ServerStatus _status) { isStatServerOnline = (_status == ServerStatus.AVAILABLE); }

    public void OnUserServerStatusChange(ServerStatus _status) { isUserServerOnline = (_status == ServerStatus.AVAILABLE); }
}

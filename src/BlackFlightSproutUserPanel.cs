/*
 * Handles login and registration UI through SproutManager. Input setters cache the typed values,
 * and Login, Register and the send methods pass them on. It registers as a login handler at Start.
 * On success it stores a logged-in flag in SecurePlayerPrefs, which Start reads back to show the
 * user panel instead of the main panel. Failures only raise a notification.
 */
using UnityEngine;

public class BlackFlightSproutUserPanel : MonoBehaviour, ISproutLoginHandler
{
	public GameObject mainPanel;
	public GameObject userPanel;
	public GameObject loginPanel;
	public GameObject registerPanel;

	private SproutManager sproutManager;

	private string username;
	private string password;
	private string email;

	private string message;
	private string subject;

	private int threadID;

	private bool isLoggedIn;

	// Use this for initialization
	void Start ()
	{
		sproutManager = FindObjectOfType<SproutManager>();
		sproutManager.AddLoginHandler(this);

		// Counts as logged in only when the key exists and equals 1; any other value shows the
		// main panel.
		isLoggedIn = SecurePlayerPrefs.HasKey("sprout_logged_in") && SecurePlayerPrefs.GetInt("sprout_logged_in") == 1;

		loginPanel.SetActive(false);
		registerPanel.SetActive(false);

		mainPanel.SetActive(!isLoggedIn);
		userPanel.SetActive(isLoggedIn);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void Login()
	{
		sproutManager.Login(username, password);
	}

	public void Register()
	{
		sproutManager.Register(username, password, email);
	}

	public void SendMessageToAdmins()
	{
		// No response handler is given, so nothing here reacts to the result.
		sproutManager.SendMessageToAdmins(message, subject, null);
	}

	public void SendReplyToAdmins()
	{
		// Reuses the same cached message as SendMessageToAdmins, with the thread ID from
		// SetThreadID.
		sproutManager.SendReplyToAdmins(message, threadID);
	}


	public void SetUsername(string _username)
	{
		username = _username;

		Debug.Log(username);
	}
	
	public void SetPassword(string _password)
	{
		password = _password;
	}
	
	public void SetEmail(string _email)
	{
		email = _email;
	}
	public void SetMessage(string _message)
	{
		message = _message;
	}

	public void SetSubject(string _subject)
	{
		subject = _subject;
	}
	
	public void SetThreadID(int _threadID)
	{
		threadID = _threadID;
	}
	
	public void OnLoginSuccess()
	{
		SecurePlayerPrefs.SetInt("sprout_logged_in", 1);
		userPanel.SetActive(true);
		loginPanel.SetActive(false);
	}
	
	public void OnLoginFailure()
	{
		UserNotifications.AddAndShowNewBasicNotification("Login Failed", "Incorrect username/password combination.", string.Empty, true);
	}
	
	public void OnRegisterSuccess()
	{
		SecurePlayerPrefs.SetInt("sprout_logged_in", 1);
		userPanel.SetActive(true);
		registerPanel.SetActive(false);
	}
	
	public void OnRegisterFailure(string _reason)
	{
		UserNotifications.AddAndShowNewBasicNotification("Registration Failed", "Unable to complete registration: " + _reason, string.Empty, true);
	}
}

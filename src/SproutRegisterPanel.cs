/*
 * Gathers registration details from four input fields and checks them locally. Only when every
 * check passes does it ask the scene's SproutManager to register the account; the result then goes
 * to SproutManager's login handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SproutRegisterPanel : MonoBehaviour
{
    public InputField usernameInputField;
    public InputField passwordInputField;
    public InputField passwordConfirmInputField;
    public InputField emailInputField;

    public Button registerButton;

    /// <summary>
    /// Starting from empty rather than null lets ValidateInput read Length before a field has ever
    /// been edited.
    /// </summary>
    private string username = String.Empty;
    private string password = String.Empty;
    private string passwordConfirm = String.Empty;
    private string email = String.Empty;

    private SproutManager sprout;

	public int minUsernameLength = 1;
	public int minPasswordLength = 6;
	
	// Use this for initialization
	void Start ()
	{
	    sprout = UnityEngine.Object.FindObjectOfType<SproutManager>();

	    usernameInputField.onEndEdit.AddListener(SetUsername);
	    passwordInputField.onEndEdit.AddListener(SetPassword);
	    passwordConfirmInputField.onEndEdit.AddListener(SetPasswordConfirm);
	    emailInputField.onEndEdit.AddListener(SetEmail);

	    registerButton.onClick.AddListener(Register);
    }
	
	// Update is called once per frame
	void Update() { }

	public void SetUsername(string _username) { username = _username; }

	public void SetPassword(string _password) { password = _password; }

	public void SetPasswordConfirm(string _passwordConfirm) { passwordConfirm = _passwordConfirm; }

	public void SetEmail(string _email) { email = _email; }

	/// <summary>
	/// Checks run in a fixed order and stop at the first failure, so the user sees one notification
	/// at a time. With the defaults, a five-character password fails the length check before the
	/// confirmation is compared.
	/// </summary>
	public bool ValidateInput()
	{
		if(username.Length < minUsernameLength)
		{
			UserNotifications.AddAndShowNewBasicNotification("Registration Error", "Your username must be at least " + minUsernameLength + " characters.", String.Empty, true);
            return false;
		}
		
		if(password.Length < minPasswordLength)
		{
			UserNotifications.AddAndShowNewBasicNotification("Registration Error", "Your password must be at least " + minPasswordLength + " characters.", String.Empty, true);
            return false;
		}
		
		if(password != passwordConfirm)
		{
			UserNotifications.AddAndShowNewBasicNotification("Registration Error", "Your passwords did not match.", String.Empty, true);
            return false;
		}
		
		// The email is only checked for being non-empty.
		if(email.Length == 0)
		{
			UserNotifications.AddAndShowNewBasicNotification("Registration Error", "Please enter an email address.", String.Empty, true);
            return false;
		}

		return true;
	}

	public void Register()
	{
	    // Nothing is sent to the server unless validation passes.
	    if (this.ValidateInput())
	    {
	        this.sprout.Register(username, password, email);
	    }
	}
}

/*
 * Collects a username and password from two input fields and passes them to the scene's
 * SproutManager when the login button is pressed; the result goes to SproutManager's login
 * handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class SproutLoginPanel : MonoBehaviour
{
	public InputField usernameInputField;
	public InputField passwordInputField;

    public Button loginButton;

	private SproutManager sprout;
	private string username;
	private string password;

	void Start()
	{
		sprout = UnityEngine.Object.FindObjectOfType<SproutManager>();

		// Values are stored only when editing ends, not on every keystroke.
		usernameInputField.onEndEdit.AddListener(SetUsername);
		passwordInputField.onEndEdit.AddListener(SetPassword);

		loginButton.onClick.AddListener(Login);
    }

    void Update() { }

	public void SetUsername(string _username) { username = _username; }

	public void SetPassword(string _password) { password = _password; }

    public void Login()
	{
		sprout.Login(username, password);
    }
}

using UnityEngine;

public struct SproutMessage
{
	public SproutMessageType type;
	public string command;
	public string title;
	public string body;
}

public enum SproutMessageType
{
	VISIBLE,
	INVISIBLE
}

public struct SproutDirectMessage
{	
	public string message;
	public string author;
	public string date;
	public bool read;
}

public struct SproutThread
{
	public string subject;
	public int threadID;
	public SproutDirectMessage[] messages;
}

//USE METHODS BELOW TO RECEIVE CONSTANT MESSAGES FROM THE SERVER
public interface ISproutMessageHandler
{
	void OnMessageReceived(SproutMessage message);
	void OnEndOfMessages();
}

public interface ISproutLoginHandler
{
	//CALLED WHEN LOGIN IS SUCCESSFUL
	void OnLoginSuccess();

	//CALLED WHEN LOGIN FAILS
	void OnLoginFailure();

	//CALLED WHEN REGISTER IS SUCCESSFUL
	void OnRegisterSuccess();

	//CALLED WHEN REGISTRATION FAILS
	void OnRegisterFailure(string _reason);
}

using UnityEngine;

/// <summary>
/// Sends a message to an gameobject that needs to be called. 
/// </summary>
public class SendMessageGeneric : MonoBehaviour {

	public string functionName;
	public string gameObjectToSendMessageToName;
	public SendMessageOptions SendMessageOptions;
	// Use this for initialization

	void Start () {
	
	}


	/// <summary>
	/// Sends the message to object.
	/// </summary>
	public void SendMessageToObject()
	{
		if (gameObjectToSendMessageToName != null && functionName != null) {

			GameObject.Find (gameObjectToSendMessageToName).SendMessage (functionName, SendMessageOptions);
		}
	}

	/// <summary>
	/// Sends the message to object with data.
	/// </summary>
	/// <param name="FullString">Full string.</param>
	public void SendMessageToObjectSetName(string FullString)
	{

		string[] DataSplit = FullString.Split (char.Parse ("|"));

		string NameOfObject = DataSplit[0];
		string NameOfFunction = DataSplit[1];

		if (gameObjectToSendMessageToName != null && NameOfFunction != null) {

			GameObject.Find (NameOfObject).SendMessage (NameOfFunction, SendMessageOptions);
		}
	}

}

/*
 * Downloads a text message when the object starts and, if the request reports no error, puts it
 * into the Text on the object named MessageToUser.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MessageToUserText : MonoBehaviour {

	private string textToDisplay;
	private string url = "http://messages.example/bnd_Message/message.txt";
	// Use this for initialization
	
	IEnumerator Start() {
		
		WWW www = new WWW(url);
		yield return www;
		
		
		
		if(string.IsNullOrEmpty(www.error))
		{
			textToDisplay = www.text;
			GameObject.Find("MessageToUser").GetComponent<Text>().text = textToDisplay;
		}
		
		
		
	}
	
}

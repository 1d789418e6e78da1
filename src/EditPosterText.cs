/*
 * Copies every edit in the input field onto the poster Text, replacing its contents each time the
 * value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditPosterText : MonoBehaviour 
{
	public InputField entryField;
	public Text posterDisplay;
	// Use this for initialization
	void Start () 
	{
		entryField.onValueChange.AddListener(UpdateText);
	}

	void Update () 
	{
	}

	public void UpdateText(string _text)
	{
		posterDisplay.text = _text;
	}
}

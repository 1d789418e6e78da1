using UnityEngine;
using UnityEngine.UI;

public class BlackFlightMessageDisplay : MonoBehaviour
{
	public Text bodyLabel;
	public Text authorLabel;
	public Text dateLabel;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetValues(string _body, string _author, string _date)
	{
		bodyLabel.text = _body;
		authorLabel.text = _author;
		dateLabel.text = _date;
	}
}

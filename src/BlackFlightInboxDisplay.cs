/*
 * Represents one inbox row. SetValues fills the subject, author and date labels, tints the
 * background and icon by read state, and stores the row index and manager so DisplayMe can open
 * that thread.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackFlightInboxDisplay : MonoBehaviour
{
	public Text subjectDisplay;
	public Text authorDisplay;
	public Text dateDisplay;
	public Image bgImage;
	public Image iconImage;

	/// <summary>
	/// These colors, not sprites, are picked by the read flag in SetValues.
	/// </summary>
	public Color readBGSprite;
	public Color unreadBGSprite;
	public Color readIconSprite;
	public Color unreadIconSprite;

	private int index;
	private BlackFlightFeedbackManager mgr;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void SetValues(string _subject, string _author, string _date, int _index, BlackFlightFeedbackManager _mgr, bool _isRead)
	{
		subjectDisplay.text = _subject;
		authorDisplay.text = _author;
		dateDisplay.text = _date;
		index = _index;
		mgr = _mgr;

		bgImage.color = _isRead ? readBGSprite : unreadBGSprite;
		iconImage.color = _isRead ? readIconSprite : unreadIconSprite;
	}

	public void DisplayMe()
	{
		// Relies on SetValues having run, since mgr is only assigned there.
		mgr.DisplayThread(index);
	}
}

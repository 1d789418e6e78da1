/*
 * Fills and shows the medal detail panel. A trigger calls FillInfo, which hands the panel to the
 * medal so the medal calls SetInfo with its own labels; Show then opens the panel through the
 * ToggleStore and plays a sound, and Hide closes it again. languageLoader is set in Start, so
 * SetInfo needs Start to have run.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedalInfoDisplay : MonoBehaviour {

	public Text titleLabel;
	public Text descriptionLabel;

	public GameObject medalDisplay3Ranks;

	public Text RankILabel;
	public Text RankITitle;
	public Text RankIILabel;
	public Text RankIITitle;
	public Text RankIIILabel;
	public Text RankIIITitle;
	
	public GameObject medalDisplay4Ranks;
	
	public Text Rank1Label;
	public Text Rank1Title;
	public Text Rank2Label;
	public Text Rank2Title;
	public Text Rank3Label;
	public Text Rank3Title;
	public Text Rank4Label;
	public Text Rank4Title;

	public Color lockedColour;
	public Color unlockedColour;

	public Image icon;
	public ToggleStore toggle;

	/// <summary>
	/// The trigger whose panel is open, replaced on every FillInfo.
	/// </summary>
	private MedalInfoDisplayTrigger activeTrigger;

	private LanguageUITextLoader languageLoader;

	// Use this for initialization
	void Start () {
		languageLoader = FindObjectOfType<LanguageUITextLoader>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void FillInfo(MedalBase _medal, MedalInfoDisplayTrigger _trigger)
	{
		// Clearing the previous trigger's flag makes its next click open the panel again instead
		// of closing it.
		if(activeTrigger != null)
		{
			activeTrigger.MarkAsInactive();
		}
		activeTrigger = _trigger;

		_medal.FillInfoDisplay(this);
	}

	public void SetInfo(string _title, string _description, string _rankILabel, string _rankIILabel, string _rankIIILabel, Sprite _icon, int _rank, string _rankIVLabel = "")
	{
		titleLabel.text = languageLoader.getTranslation(_title);
		descriptionLabel.text = languageLoader.getTranslation(_description);

		// A non-empty fourth label selects the four-rank layout; otherwise the three-rank layout
		// is shown and the other hidden.
		if(_rankIVLabel != string.Empty)
		{
			medalDisplay4Ranks.SetActive(true);
			medalDisplay3Ranks.SetActive(false);

			Rank1Label.text = _rankILabel;
			Rank2Label.text = _rankIILabel;
			Rank3Label.text = _rankIIILabel;
			Rank4Label.text = _rankIVLabel;

			// A rank and its title turn unlocked once _rank reaches its number: with _rank 2,
			// ranks 1 and 2 are unlocked and 3 and 4 locked. Rank labels are shown as given; only
			// title and description are translated.
			Rank1Label.color = Rank1Title.color = (_rank >= 1) ? unlockedColour : lockedColour;
			Rank2Label.color = Rank2Title.color = (_rank >= 2) ? unlockedColour : lockedColour;
			Rank3Label.color = Rank3Title.color = (_rank >= 3) ? unlockedColour : lockedColour;
			Rank4Label.color = Rank4Title.color = (_rank >= 4) ? unlockedColour : lockedColour;
		}
		else
		{
			medalDisplay3Ranks.SetActive(true);
			medalDisplay4Ranks.SetActive(false);
			
			RankILabel.text = _rankILabel;
			RankILabel.color = RankITitle.color = (_rank >= 1) ? unlockedColour : lockedColour;
			
			RankIILabel.text = _rankIILabel;
			RankIILabel.color = RankIITitle.color = (_rank >= 2) ? unlockedColour : lockedColour;
			
			RankIIILabel.text = _rankIIILabel;
			RankIIILabel.color = RankIIITitle.color = (_rank >= 3) ? unlockedColour : lockedColour;
		}

		icon.sprite = _icon;
	}

	public void Show()
	{
		toggle.gameObject.SetActive(true);

		// Toggles only when closed, so a second Show does not close the panel.
		if(!toggle.isStoreOut)
		{
			toggle.ToogleStoreState();
		}
		GetComponent<AudioSource>().Play();
	}

	public void Hide()
	{
		if(toggle.isStoreOut)
		{
			toggle.ToogleStoreState();
		}
	}
}

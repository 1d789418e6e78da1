/*
 * Makes a medal object clickable and opens or closes its detail panel. Start registers a
 * pointer-click listener on the EventTrigger and caches the scene's MedalInfoDisplay and
 * MedalDisplay. Each click flips isDisplaying; opening looks up the medal for medalType, reports
 * an analytics event, then fills and shows the shared panel, which clears the flag of whichever
 * trigger had it before.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MedalInfoDisplayTrigger : MonoBehaviour {
	
	public MedalType medalType;
	public GameObject objDisplay;

	private MedalInfoDisplay display;

	private bool isDisplaying;

	private MedalDisplay medalDisplay;

	// Use this for initialization
	void Start () {
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener((eventData) => TriggerDisplay(eventData));
		// Added through EventTrigger.delegates, so the GameObject must carry an EventTrigger
		// component.
		GetComponent<EventTrigger>().delegates.Add(entry);

		display = FindObjectOfType<MedalInfoDisplay>();
		medalDisplay = FindObjectOfType<MedalDisplay>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void TriggerDisplay(BaseEventData _data)
	{
		if(isDisplaying)
		{
			isDisplaying = false;
			display.Hide();
			objDisplay.SetActive(false);
		}
		else
		{
			// Opening hides every medal's secondary renderer, not only this one's.
			for(int i = 0; i < medalDisplay.secondaryRenderers.Length; i++)
			{
				medalDisplay.secondaryRenderers[i].gameObject.SetActive(false);
			}
			objDisplay.SetActive(true);
			isDisplaying = true;
			MedalBase medal = null;
			if(medalType == MedalType.ACCURACY)
			{
				medal = (AccuracyMedal)FindObjectOfType(typeof(AccuracyMedal));
			}
			else if(medalType == MedalType.SPEED)
			{
				medal = (SpeedMedal)FindObjectOfType(typeof(SpeedMedal));
			}
			else if(medalType == MedalType.HEALTH)
			{
				medal = (HealthMedal)FindObjectOfType(typeof(HealthMedal));
			}		
			else if(medalType == MedalType.KILLS)
			{
				medal = (KillsMedal)FindObjectOfType(typeof(KillsMedal));
			}
			else if(medalType == MedalType.NO_RELOAD)
			{
				medal = (MultikillMedal)FindObjectOfType(typeof(MultikillMedal));
			}
			else if(medalType == MedalType.BOMBING)
			{
				medal = (BombingMedal)FindObjectOfType(typeof(BombingMedal));
			}
			else if(medalType == MedalType.ACE)
			{
				medal = (AceMedal)FindObjectOfType(typeof(AceMedal));
			}
			else if(medalType == MedalType.BOSSES)
			{
				medal = (BossMedal)FindObjectOfType(typeof(BossMedal));
			}
			else if(medalType == MedalType.ALLY)
			{
				medal = (AllyProtectMedal)FindObjectOfType(typeof(AllyProtectMedal));
			}
			else if(medalType == MedalType.STARS)
			{
				medal = (StarsMedal)FindObjectOfType(typeof(StarsMedal));
			}

			// Reported as a medal_info_click event carrying the medal's name and its current count
			// from GetProgress.
			string[] medalNameParam = { "medal_name", "medal_progress" };
			string[] medalNameValue = { medal.displayName, medal.GetProgress() };
			
			SeedAnalytics.GetInstance().ReportValue("medal_info_click", SeedAnalytics.EncodeValueParameters(medalNameParam, medalNameValue));

			// FillInfo runs first so the previous trigger is marked inactive and the labels are
			// set before Show opens the panel.
			display.FillInfo(medal, this);
			display.Show();
		}
	}

	/// <summary>
	/// Called by MedalInfoDisplay when another trigger takes over the panel, so the next click here
	/// reopens it.
	/// </summary>
	public void MarkAsInactive()
	{
		isDisplaying = false;
	}
}

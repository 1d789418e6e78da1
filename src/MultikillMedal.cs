/*
 * Medal earned by the total multikills over all missions. After each mission CheckProgress adds
 * that mission's multikills, raises curLevel to the number of goals met and saves; the count sits
 * in SecurePlayerPrefs under prefsName plus "_count" beside the base medal data.
 */
using UnityEngine;

public class MultikillMedal : MedalBase {

	public int[] goals;

	private int numMultikills;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override bool CheckProgress(PlaneMovement _planeController, MissionInfo _info)
	{
		bool didReport = false;
		didProgress = false;
		
		// Nothing changes once curLevel equals goals.Length, when every rank is earned.
		if(curLevel < goals.Length)
		{
			int multikills = _planeController.GetNumMultikillsThisMission();
			if(multikills > 0)
			{
				numMultikills += multikills;

				// The result is true whenever the count grew, even without a new rank.
				didReport = true;
				int tempLevel = 0;
				// Takes the last goal the count meets: with goals {5, 15, 30} a count of 17 gives
				// level 2.
				for(int i = 0; i < goals.Length; i++)
				{

					if(numMultikills >= goals[i])
					{
						tempLevel = i + 1;
					}
				}
				// The level only ever rises.
				if(tempLevel > curLevel)
				{
					curLevel = tempLevel;
					Progress();
				}
				SaveToPrefs();
			}
		}
		return didReport;
	}

	public override void LoadFromPrefs()
	{
		base.LoadFromPrefs();

		if(SecurePlayerPrefs.HasKey(prefsName + "_count"))
		{
			numMultikills = SecurePlayerPrefs.GetInt(prefsName + "_count");
		}
		else
		{
			// A missing key starts the count at zero and writes it, so the key exists from then
			// on.
			numMultikills = 0;
			SaveToPrefs();
		}
	}

	public override void SaveToPrefs()
	{
		SecurePlayerPrefs.SetInt(prefsName + "_count", numMultikills);
		base.SaveToPrefs();
	}

	public override string GetDescription()
	{
		if(languageLoader == null)
		{
			languageLoader = FindObjectOfType<LanguageUITextLoader>();
		}
		
		// Level 1 reads Bronze, 2 Silver and any other value Gold.
		string rank = languageLoader.getTranslation((curLevel == 1) ? "Bronze" : (curLevel == 2) ? "Silver" : "Gold");
		
		// didProgress is cleared at the start of each CheckProgress call; while set, the text
		// announces the rank instead of the count.
		if(didProgress)
		{
			return rank + " " + languageLoader.getTranslation("unlocked") + "!";
		}
		else
		{
			return numMultikills + "/" + goals[curLevel] + " " + languageLoader.getTranslation(units);
		}
	}
	
	public override void FillInfoDisplay(MedalInfoDisplay _display)
	{
		// Each label shows the same total against a different goal, and no fourth label is passed,
		// so the three-rank layout is used.
		string label1 = string.Empty + numMultikills + "/" + goals[0];
		string label2 = string.Empty + numMultikills + "/" + goals[1];
		string label3 = string.Empty + numMultikills + "/" + goals[2];
		
		_display.SetInfo(displayName, fullDescription, label1, label2, label3, icon, curLevel);
	}
	
	public override string GetProgress()
	{
		return string.Empty + numMultikills;
	}

	public override int GetMinCountForRank(int _rank)
	{
		// _rank is a zero-based index into goals.
		return goals[_rank];
	}
}

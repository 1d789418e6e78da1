/*
 * Medal earned by the player's total star count, read from StarManager after each mission. It has
 * four ranks, so its info panel uses the four-rank layout and its rank names go up to Platinum;
 * the best total seen is saved in SecurePlayerPrefs under prefsName plus "_count".
 */
using UnityEngine;

public class StarsMedal : MedalBase {

	public int[] goals;
	
	private int numStars;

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
		
		if(curLevel < goals.Length)
		{
			// This is StarManager's running total, so it replaces numStars rather than adding to
			// it.
			int starsGained = FindObjectOfType<StarManager>().GetNumStars();
			// Only a higher total counts; an equal or lower one reports nothing.
			if(starsGained > numStars)
			{
				numStars = starsGained;
				didReport = true;
				int tempLevel = 0;
				// Example: goals {10, 25, 50, 90} and 30 stars give level 2.
				for(int i = 0; i < goals.Length; i++)
				{
					
					if(numStars >= goals[i])
					{
						tempLevel = i + 1;
					}
				}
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
			numStars = SecurePlayerPrefs.GetInt(prefsName + "_count");
		}
		else
		{
			numStars = 0;
			SaveToPrefs();
		}
	}
	
	public override void SaveToPrefs()
	{
		SecurePlayerPrefs.SetInt(prefsName + "_count", numStars);
		base.SaveToPrefs();
	}
	
	public override string GetDescription()
	{
		if(languageLoader == null)
		{
			languageLoader = FindObjectOfType<LanguageUITextLoader>();
		}
		
		// Level 1 reads Bronze, 2 Silver, 3 Gold and any other value Platinum.
		string rank = languageLoader.getTranslation((curLevel == 1) ? "Bronze" : (curLevel == 2) ? "Silver" : (curLevel == 3) ? "Gold" : "Platinum");
		
		if(didProgress)
		{
			return rank + " " + languageLoader.getTranslation("unlocked") + "!";
		}
		else
		{
			return numStars + "/" + goals[curLevel] + " " + languageLoader.getTranslation(units);
		}
	}
	
	public override void FillInfoDisplay(MedalInfoDisplay _display)
	{
		string label1 = string.Empty + numStars + "/" + goals[0];
		string label2 = string.Empty + numStars + "/" + goals[1];
		string label3 = string.Empty + numStars + "/" + goals[2];
		// goals needs at least four entries for this fourth label.
		string label4 = string.Empty + numStars + "/" + goals[3];
		
		// The non-empty fourth label switches SetInfo to the four-rank panel.
		_display.SetInfo(displayName, fullDescription, label1, label2, label3, icon, curLevel, label4);
	}
	
	public override string GetProgress()
	{
		return string.Empty + numStars;
	}
	
	public override int GetMinCountForRank(int _rank)
	{
		return goals[_rank];
	}
}

/*
 * Medal earned by the number of distinct missions finished with percentOfSpeedGoal at most 1.
 * CheckProgress counts the current GameManager mission once, recomputes the level from
 * numMissionGoals and saves; the count sits in SecurePlayerPrefs under prefsName plus "_count"
 * beside the base medal data.
 */
using UnityEngine;

public class SpeedMedal : MedalBase {

	public int[] numMissionGoals;
	private int numMissions;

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
		
		if(curLevel < numMissionGoals.Length)
		{
			int mission = FindObjectOfType<GameManager>().mission;
			// missionsUsed makes each mission number count once, so replaying a mission adds
			// nothing.
			if(_info.percentOfSpeedGoal <= 1 && !missionsUsed.Contains(mission))
			{
				missionsUsed.Add(mission);

				numMissions++;

				didReport = true;
				int tempLevel = 0;
				// Level is the last goal index met plus one: goals {1, 5, 10} and 6 missions give
				// level 2.
				for(int i = 0; i < numMissionGoals.Length; i++)
				{

					if(numMissions >= numMissionGoals[i])
					{
						tempLevel = i + 1;
					}
				}
				// The level only rises, but the count is saved on every counted mission.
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
			numMissions = SecurePlayerPrefs.GetInt(prefsName + "_count");
		}
		else
		{
			numMissions = 0;
			// Writing the zero creates the key so later loads take the first branch.
			SaveToPrefs();
		}
	}
	
	public override void SaveToPrefs()
	{
		SecurePlayerPrefs.SetInt(prefsName + "_count", numMissions);
		base.SaveToPrefs();
	}
	
	public override string GetDescription()
	{
		if(languageLoader == null)
		{
			languageLoader = FindObjectOfType<LanguageUITextLoader>();
		}
		
		// Level 1 reads Bronze, 2 Silver, any other value Gold.
		string rank = languageLoader.getTranslation((curLevel == 1) ? "Bronze" : (curLevel == 2) ? "Silver" : "Gold");
		
		if(didProgress)
		{
			return rank + " " + languageLoader.getTranslation("unlocked") + "!";
		}
		else
		{
			// Unlike MultikillMedal and StarsMedal, this text starts with the translated
			// shortDescription.
			return languageLoader.getTranslation(shortDescription) + ": " + numMissions + "/" + numMissionGoals[curLevel] + " " + languageLoader.getTranslation(units);
		}
	}

	public override void FillInfoDisplay(MedalInfoDisplay _display)
	{
		// Three labels only, so the three-rank panel is used.
		string label1 = string.Empty + numMissions + "/" + numMissionGoals[0];
		string label2 = string.Empty + numMissions + "/" + numMissionGoals[1];
		string label3 = string.Empty + numMissions + "/" + numMissionGoals[2];
		
		_display.SetInfo(displayName, fullDescription, label1, label2, label3, icon, curLevel);
	}

	public override string GetProgress()
	{
		return string.Empty + numMissions;
	}

	public override int GetMinCountForRank(int _rank)
	{
		return numMissionGoals[_rank];
	}
}

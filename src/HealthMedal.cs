/*
 * Counts distinct missions that end with a health stat of 1 or more and raises the rank as the
 * count meets each entry of goals. Progress and the mission list come from MedalBase. This class
 * adds only the count, saved under prefsName plus "_count", and the text shown for it.
 */
using UnityEngine;

public class HealthMedal: MedalBase {
	public int[] goals;
	private int numMissions;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override bool CheckProgress(PlaneMovement _planeController,MissionInfo _info){
		bool returnVal=false;
		didProgress=false;
		if(curLevel<goals.Length){
			int curMission=FindObjectOfType<GameManager>().mission;
			// The mission number comes from GameManager, and missionsUsed is persisted, so the
			// same mission won't count twice even after a restart.
			if(_planeController.GetMissionHealthStat()>=1 && !missionsUsed.Contains(curMission)){
				missionsUsed.Add(curMission);
				numMissions++;
				returnVal=true;
				int checkVal=0;
				// With goals {2,5,10}, curLevel 0 and numMissions reaching 2, checkVal becomes 1
				// and Progress flags the rank at index 0.
				for(int i=curLevel;i<goals.Length;i++){
					if(numMissions>=goals[i]){
						checkVal=i+1;
					}
				}
				if(checkVal>curLevel){
					curLevel=checkVal;
					Progress();
				}
				SaveToPrefs();
			}
		}
		return returnVal;
	}
	
	public override void LoadFromPrefs(){
		base.LoadFromPrefs();
		if(SecurePlayerPrefs.HasKey(prefsName+"_count")){
			numMissions=SecurePlayerPrefs.GetInt(prefsName+"_count");
		}else{
			numMissions=0;
			SaveToPrefs();
		}
	}
	
	public override void SaveToPrefs(){
		SecurePlayerPrefs.SetInt(prefsName+"_count",numMissions);
		base.SaveToPrefs();
	}
	
	public override string GetDescription(){
		if(languageLoader==null){
			languageLoader=FindObjectOfType<LanguageUITextLoader>();
		}
		string rankName;
		switch(curLevel){
		case 1:
			rankName="Bronze";
			break;
		case 2:
			rankName="Silver";
			break;
		default:
			rankName="Gold";
			break;
		}
		if(didProgress){
			return languageLoader.getTranslation(rankName)+" "+languageLoader.getTranslation("unlocked")+"!";
		}
		// Builds the translated short description, the count over the next goal, then the
		// translated units, as in "desc: 3/5 units".
		return languageLoader.getTranslation(shortDescription)+": "+numMissions+"/"+goals[curLevel]+" "+languageLoader.getTranslation(units);
	}

	public override void FillInfoDisplay (MedalInfoDisplay _display)
	{
		string box1,box2,box3;
		box1=string.Empty+numMissions+"/"+goals[0];
		box2=string.Empty+numMissions+"/"+goals[1];
		box3=string.Empty+numMissions+"/"+goals[2];
		
		_display.SetInfo(displayName,fullDescription,box1,box2,box3,icon,curLevel,string.Empty);
	}
	
	public override string GetProgress(){
		return string.Empty+numMissions;
	}
	
	public override int GetMinCountForRank (int _rank)
	{
		return goals[_rank];
	}
}

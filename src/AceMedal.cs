/*
 * Adds the aces killed in each mission to a running total and raises the rank as that total passes
 * each entry of goals. It does not use missionsUsed, so replaying a mission keeps adding kills.
 * Any call with at least one ace saves the total under prefsName plus "_count", then saves the
 * base state.
 */
using UnityEngine;

public class AceMedal : MedalBase {

	public int[] goals;
	private int numKills;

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
			int missionVal=(_planeController.GetNumAcesKilled());
			if(missionVal>0){
				returnVal=true;
				numKills+=missionVal;
				int checkVal=0;
				// Scans every goal from index 0 and keeps the last one met; with goals {5,20,50}
				// and numKills 23, checkVal ends at 2, which only takes effect if it exceeds
				// curLevel.
				for(int i=0;i<goals.Length;i++){
					if(numKills>=goals[i]){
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
			numKills=SecurePlayerPrefs.GetInt(prefsName+"_count");
		}else{
			numKills=0;
			SaveToPrefs();
		}
	}
	
	public override void SaveToPrefs(){
		SecurePlayerPrefs.SetInt(prefsName+"_count",numKills);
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
		// didProgress was cleared at the start of CheckProgress, so this text appears only right
		// after a rank-up.
		if(didProgress){
			return languageLoader.getTranslation(rankName)+" "+languageLoader.getTranslation("unlocked")+"!";
		}
		return numKills+"/"+goals[curLevel]+" "+languageLoader.getTranslation(units);
	}

	public override void FillInfoDisplay (MedalInfoDisplay _display)
	{
		string box1,box2,box3;
		box1=string.Empty+numKills+"/"+goals[0];
		box2=string.Empty+numKills+"/"+goals[1];
		box3=string.Empty+numKills+"/"+goals[2];
		
		_display.SetInfo(displayName,fullDescription,box1,box2,box3,icon,curLevel,string.Empty);
	}
	
	public override string GetProgress(){
		return string.Empty+numKills;
	}
	
	public override int GetMinCountForRank (int _rank)
	{
		return goals[_rank];
	}
}

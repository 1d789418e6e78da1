/*
 * Adds the enemies bombed in each mission to a lifetime total and raises the rank when the total
 * reaches entries of goals. A mission without a bombing returns false and changes nothing.
 * Otherwise the total is saved, even when no rank is gained.
 */
using UnityEngine;

public class BombingMedal : MedalBase {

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
			int missionVal=(_planeController.GetNumEnemiesBombed());
			if(missionVal>0){
				returnVal=true;
				numKills+=missionVal;
				int checkVal=0;
				// Keeps the highest goal index met, and the check below never lowers curLevel;
				// with goals {10,25,60} and 30 bombed, checkVal 2 raises a rank of 1 but leaves a
				// rank of 2 as it is.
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
		// Shows the unlock message in place of the tally, for the check that just ranked up.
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

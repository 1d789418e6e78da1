/*
 * Adds the enemies killed in each mission to a lifetime total and raises the rank as the total
 * reaches each entry of goals. There is no per-mission guard, so every mission with a kill adds to
 * the total. The total is saved under prefsName plus "_count".
 */
using UnityEngine;

public class KillsMedal : MedalBase {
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
			// The stat is cast to int, which drops any fraction, so a value under 1 counts as no
			// kills and the call returns false.
			int missionVal=(int)(_planeController.GetMissionEnemyKilledStat());
			if(missionVal>0){
				numKills+=missionVal;
				returnVal=true;
				int checkVal=0;
				// Keeps the last goal index met across the whole array; with goals {50,200,500}
				// and numKills 210, checkVal is 2.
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
		// On a first run the count starts at zero and is saved, so the key exists next time.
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

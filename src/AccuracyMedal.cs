/*
 * Counts distinct missions that end with an accuracy stat of 0.96 or more, and raises the rank
 * when that count reaches each entry of goals. MedalController calls CheckProgress after a
 * mission. A qualifying mission is added to the inherited missionsUsed list, so replaying it adds
 * nothing. Any rank gain goes through the inherited Progress, and then the count and the base
 * state are saved.
 */
using UnityEngine;
public class AccuracyMedal: MedalBase {
	/// <summary>
	/// Missions needed for each rank, in ascending order; FillInfoDisplay reads indices 0 to 2.
	/// </summary>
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
			if(_planeController.GetMissionAccuracyStat()>=0.96f && !missionsUsed.Contains(curMission)){
				missionsUsed.Add(curMission);
				numMissions++;
				returnVal=true;
				int checkVal=0;
				// Starting at curLevel skips ranks already held; with goals {1,3,5}, curLevel 1
				// and numMissions now 3, checkVal ends at 2.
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
		// A missing count key means a first run, so zero is written at once.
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

/*
 * Counts distinct missions in which DidNotLoseAllies reports true and raises the rank as that
 * count reaches each entry of goals. Each qualifying mission number goes into the inherited
 * missionsUsed list, which is saved and reloaded with the base state, so the same mission never
 * counts twice. The count itself is stored under prefsName plus "_count".
 */
using UnityEngine;

public class AllyProtectMedal : MedalBase {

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
			// Both checks are needed; the ally condition alone would let a replayed mission raise
			// the count again.
			if(_planeController.DidNotLoseAllies() && !missionsUsed.Contains(curMission)){
				missionsUsed.Add(curMission);
				numMissions++;
				returnVal=true;
				int checkVal=0;
				// Only goals at or above the current rank are tested; if the count now meets
				// goals[1] and goals[2] at once, curLevel jumps to 3 and Progress runs once.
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
	
	/// <summary>
	/// The count key is set before the base save, which ends with SecurePlayerPrefs.Save.
	/// </summary>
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

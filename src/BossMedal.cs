/*
 * Raises the rank once per boss chapter, in order: each rank needs the current mission number to
 * equal the missions entry at the current level. It keeps no count of its own, so curLevel also
 * serves as its progress.
 */
using UnityEngine;

public class BossMedal : MedalBase {
	public int[] missions;

	public override bool CheckProgress(PlaneMovement _controller,MissionInfo _info){
		bool returnVal=false;
		didProgress=false;
		if(curLevel<missions.Length){
			int curMission=FindObjectOfType<GameManager>().mission;
			// Clearing a later boss first gives nothing until the earlier one is done.
			if(curMission==missions[curLevel]){
				returnVal=true;
				curLevel++;
				Progress();
				SaveToPrefs();
			}
		}
		return returnVal;
	}
	
	/// <summary>
	/// Saving before StartChecking matters, because StartChecking reloads every medal from prefs
	/// before it scans for rewards.
	/// </summary>
	public void UnlockLevel(){
		if(curLevel<missions.Length){
			curLevel++;
			Progress();
			SaveToPrefs();
			FindObjectOfType<MedalController>().StartChecking();
		}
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
		case 3:
			rankName="Gold";
			break;
		default:
			rankName="Platinum";
			break;
		}
		if(didProgress){
			return languageLoader.getTranslation(rankName)+" "+languageLoader.getTranslation("unlocked")+"!";
		}
		return curLevel+"/"+missions.Length+" "+languageLoader.getTranslation(units);
	}

	public override void FillInfoDisplay (MedalInfoDisplay _display)
	{
		string chapterText=languageLoader.getTranslation("Ch.");
		
		string box1,box2,box3,box4;
		box1=chapterText+" 1";
		box2=chapterText+" 2";
		box3=chapterText+" 3";
		box4=chapterText+" 4";
		
		_display.SetInfo(displayName,fullDescription,box1,box2,box3,icon,curLevel,box4);
	}
	
	public override string GetProgress(){
		return string.Empty+curLevel;
	}
}

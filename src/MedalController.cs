/*
 * Runs medal checks after each mission and turns unclaimed medal rewards into notifications shown
 * one at a time. A single instance survives scene loads; later copies call StartChecking on it and
 * destroy themselves. lastMedalChecked and lastRankChecked form a cursor. CheckForMedalUnlocks
 * claims the first available reward, shows its notification and returns, and the notification
 * buttons call ContinueChecking to resume until every medal has been passed.
 */
using UnityEngine;

public class MedalController : MonoBehaviour {
	static MedalController instance=null;
	public MedalBase[] medals;
	public MedalProgressDisplayController display;
	public GameObject medalInfoDisplay;
	public string[] notificationIconNames;
	
	LanguageUITextLoader languageLoader;
	
	private int lastMedalChecked=0;
	private int lastRankChecked=0;

	// Use this for initialization
	void Start () {
		if(instance==null){
			instance=this;
			DontDestroyOnLoad(gameObject);
			languageLoader=FindObjectOfType<LanguageUITextLoader>();
		    for(int i=0;i<medals.Length;i++){
				medals[i].LoadFromPrefs();
			}
			StartChecking();
			FindObjectOfType<MedalDisplay>().UpdateMedalDisplay();
		}else{
			instance.StartChecking();
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void StartChecking(){
		for(int i=0;i<medals.Length;i++){
			// Reloading first picks up ranks saved since the last scan, such as one granted by
			// BossMedal.UnlockLevel.
			medals[i].LoadFromPrefs();
		}
		lastMedalChecked=0;
		lastRankChecked=0;
		CheckForMedalUnlocks();
	}
	
	public void ContinueChecking(){
		UserNotifications.HideNotification();
		// Once past the last medal, the cursor resets and the medal display refreshes.
		if(lastMedalChecked<medals.Length){
			CheckForMedalUnlocks();
		}
		if(lastMedalChecked>=medals.Length){
			lastMedalChecked=0;
			FindObjectOfType<MedalDisplay>().UpdateMedalDisplay();
		}
	}
	
	private void CheckForMedalUnlocks(){
		for(int i=lastMedalChecked;i<medals.Length;i++){
			lastMedalChecked=i;
			// Resuming at the same rank is safe because ClaimReward has already cleared that flag.
			for(int j=lastRankChecked;j<medals[i].rankRewards.Length;j++){
				lastRankChecked=j;
				if(medals[i].IsRewardAvailable(j)){
					medals[i].ClaimReward(j);
					
					string rankName;
					switch(j){
					case 0:
						rankName="Bronze";
						break;
					case 1:
						rankName="Silver";
						break;
					case 2:
						rankName="Gold";
						break;
					default:
						rankName="Platinum";
						break;
					}
					string title=languageLoader.getTranslation("Medal Unlocked");
					string medalName=languageLoader.getTranslation(medals[i].displayName);
					string medalLanguage=languageLoader.getTranslation("medal");
					string desc;
					string unlockedText=languageLoader.getTranslation("You have unlocked the");
					string awardedText=languageLoader.getTranslation("You have been awarded");
					// Only English adds the translated word for medal after the medal name.
					if(languageLoader.appManagerGame.language =="EN"){
						desc=unlockedText+" "+languageLoader.getTranslation(rankName)+" "+medalName+" "+medalLanguage+"! "+awardedText+" "+medals[i].rankRewards[j]+" "+languageLoader.getTranslation("Coins")+"!";
					}else{
						desc=unlockedText+" "+languageLoader.getTranslation(rankName)+" "+medalName+"! "+awardedText+" "+medals[i].rankRewards[j]+" "+languageLoader.getTranslation("Coins")+"!";
					}
					
					UserNotifications.AddNewNotification(title,desc,notificationIconNames[j],false);
					UserNotifications.AddButton("Go To Medals",GoToMedalView,true);
					UserNotifications.AddButton("Ok",ContinueChecking,true);
					UserNotifications.ShowNotification();
					// Returning leaves the cursor here; ContinueChecking picks up from this medal
					// and rank.
					return;
				}
			}
			lastRankChecked=0;
		}
		lastMedalChecked=medals.Length;
	}
	
	public void GoToMedalView(){
		FindObjectOfType<BookCamera>().GoToMedalView(true);
		ContinueChecking();
	}
	
	//Runs progress checks for all medals
	public void CheckProgress(PlaneMovement _movement, MissionInfo _info){
		// GetDescription reads the didProgress flag that this medal's CheckProgress just set.
		for(int i=0;i<medals.Length;i++){
			if(medals[i].CheckProgress(_movement,_info)){
				display.Display(medals[i].displayName,medals[i].GetDescription());
			}
		}
	}
}

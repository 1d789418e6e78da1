/*
 * Holds the state and persistence shared by every medal: the current rank, per-rank flags for an
 * unclaimed reward and an unplayed unlock animation, and the missions already credited. Subclasses
 * decide in CheckProgress when a rank is reached and call Progress, which sets both flags, saves
 * and reports analytics. MedalController then claims rewards through ClaimReward, and
 * MarkAnimFinished clears the animation flag. LoadFromPrefs must run first, since it creates the
 * flag arrays.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public abstract class MedalBase : MonoBehaviour, IMedal
{
    public string prefsName;
    public string displayName;
    public string shortDescription;
    public string fullDescription;
    public string units;
    /// <summary>
    /// Its length sizes both flag arrays, so it needs one entry per rank.
    /// </summary>
    public int[] rankRewards;
    public Sprite icon;
		
    protected int curLevel=0;
    protected bool didProgress=false;
    protected bool[] rewardAvailable;
    protected bool[] animationAvailable;
    protected List<int> missionsUsed;
	protected LanguageUITextLoader languageLoader;

	void Start(){
		languageLoader=FindObjectOfType<LanguageUITextLoader>();
	}
	
	public abstract bool CheckProgress(PlaneMovement _controller,MissionInfo _info);
	
	//Loads all values from PlayerPrefs
	public virtual void LoadFromPrefs(){
		missionsUsed=new List<int>();
		rewardAvailable=new bool[rankRewards.Length];
		animationAvailable=new bool[rankRewards.Length];
		if(SecurePlayerPrefs.HasKey(prefsName)){
			curLevel=SecurePlayerPrefs.GetInt(prefsName);
			// IDs are stored space separated; empty or unparsable pieces are skipped, so an empty
			// string gives an empty list.
			string missionString=SecurePlayerPrefs.GetString(prefsName+"_missions");
			string[] missionIDs=missionString.Split(' ');
			for(int i=0;i<missionIDs.Length;i++){
				if(missionIDs[i].Length>0){
					int id=-1;
				if(int.TryParse(missionIDs[i], out id)){
					missionsUsed.Add(id);
				}
				}
			}
			string rewardValues=SecurePlayerPrefs.GetString(prefsName+"_rewards");
			string[] values=rewardValues.Split(' ');
			for(int i=0;i<values.Length;i++){
				int value=0;
				// Only a stored 1 sets a flag; any other value leaves it false.
				if(int.TryParse(values[i],out value)){
					rewardAvailable[i]=value==1;
				}
			}
			
			string animValues=SecurePlayerPrefs.GetString(prefsName+"_anim");
			string[] aValues=animValues.Split(' ');
			for(int i=0;i<aValues.Length;i++){
				int value=0;
				if(int.TryParse(aValues[i],out value)){
					animationAvailable[i]=value==1;
				}
			}
		}else{
			//set defaults and save them
			curLevel=0;
			// A missing rank key means a first run, so the fresh all-false flags are written at
			// once.
			SaveToPrefs();
		}
	}
	
	//Saves all values to PlayerPrefs
	public virtual void SaveToPrefs(){
		if(missionsUsed==null){
			missionsUsed=new List<int>();
		}
		SecurePlayerPrefs.SetInt(prefsName,curLevel);
		string missionIDs=string.Empty;
		for(int i=0;i<missionsUsed.Count;i++){
			// Missions {3,7} become "3 7", the form that LoadFromPrefs splits on spaces.
			missionIDs=missionIDs+string.Empty+missionsUsed[i];
			if(i<missionsUsed.Count-1){
				missionIDs+=" ";
			}
		}
		SecurePlayerPrefs.SetString(prefsName+"_missions",missionIDs);
		
		string rewards=string.Empty;
		for(int i=0;i<rewardAvailable.Length;i++){
			rewards+=rewardAvailable[i]?1:0;
			if(i<rewardAvailable.Length-1){
				rewards+=" ";
			}
		}
		SecurePlayerPrefs.SetString(prefsName+"_rewards",rewards);
		
		string anims=string.Empty;
		for(int i=0;i<animationAvailable.Length;i++){
			anims+=animationAvailable[i]?1:0;
			if(i<animationAvailable.Length-1){
				anims+=" ";
			}
		}
		SecurePlayerPrefs.SetString(prefsName+"_anim",anims);
		SecurePlayerPrefs.Save();
	}
	
	//Sends an analytics message
	public void ReportProgress(){
		string[] parameters={"medal_name","mission_number","progress"};
		string[] values={displayName,string.Empty+FindObjectOfType<GameManager>().mission, string.Empty+GetProgress()};
		SeedAnalytics.GetInstance().ReportValue("medal_progress",SeedAnalytics.EncodeValueParameters(parameters,values));
	}
	
	public int GetCurLevel(){
		return curLevel;
	}
	
	public bool DidProgress(){
		return didProgress;
	}
	
	//Gives the reward for achieving the next rank
	protected void Progress(){
		// The caller has already raised curLevel, while prefs still hold the rank saved before it,
		// so every rank passed is flagged; a jump from 0 to 2 flags indices 0 and 1.
		for(int i=SecurePlayerPrefs.GetInt(prefsName);i<curLevel;i++){
			rewardAvailable[i]=true;
			animationAvailable[i]=true;
		}
		SaveToPrefs();
		string[] parameters={"medal_name","mission_number","rank"};
		string[] values={displayName,string.Empty+FindObjectOfType<GameManager>().mission, string.Empty+curLevel};
		SeedAnalytics.GetInstance().ReportValue("medal_unlocked",SeedAnalytics.EncodeValueParameters(parameters,values));
		// Set last so that GetDescription shows the unlock text; each CheckProgress clears it
		// first.
		didProgress=true;
	}
	
	public bool IsRewardAvailable(int _rank){
		return rewardAvailable[_rank];
	}
	
	/// <summary>
	/// Pays once per rank: the flag is cleared and saved after paying, so a repeat call does
	/// nothing.
	/// </summary>
	public void ClaimReward(int _rank){
		if(rewardAvailable[_rank]){
			FindObjectOfType<CurrencyManager>().ModifyCurrency(0,rankRewards[_rank]);
			rewardAvailable[_rank]=false;
			SaveToPrefs();
		}
	}
	
	public bool IsAnimationAvailable(int _rank){
		return animationAvailable[_rank];
	}
	
	public void MarkAnimFinished(int _rank){
		if(animationAvailable[_rank]){
			animationAvailable[_rank]=false;
			SaveToPrefs();
		}
	}
	
	public abstract string GetDescription();
	
	public abstract void FillInfoDisplay(MedalInfoDisplay _display);
	
	public abstract string GetProgress();
	
	/// <summary>
	/// Medals without count goals, such as BossMedal, keep this at zero.
	/// </summary>
	public virtual int GetMinCountForRank(int _rank){
		return 0;
	}
}

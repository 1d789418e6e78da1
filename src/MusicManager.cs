using UnityEngine;

/// <summary>
/// Controls which soundtrack is to be played during each level
/// </summary>
public class MusicManager : MonoBehaviour {

	/// <summary>
	/// 
	/// Provides an array to be set in the inspector to reference which soundtrack to use in which level
	/// 
	/// </summary>
	public int[] levelNumbers;

	/// <summary>
	/// The soundtrack to play
	/// </summary>
	public AudioSource music;
	
	private GameManager gameManager;

	/// <summary>
	/// Victory music is played instead of soundtrack if chapter if finished
	/// </summary>
	public Component pauseMusic;
	public bool playedVictory = false;

	private CommonUsedAssetCache commonUsedAssetCache;

	/// <summary>
	/// When called it uses the commonsoundcache to grab the looping sound effect and sets it to the music
	/// </summary>
	void Awake()
	{	
		gameManager = GameObject.Find("AppManager").GetComponent<GameManager>();
		commonUsedAssetCache = GameObject.Find ("AppManager").GetComponent<CommonUsedAssetCache> ();
	
		music.clip = commonUsedAssetCache.GetCacheSound("Song"+levelNumbers[gameManager.GetMission()]);
	}

	/// <summary>
	/// Plays the victory music.sets a bool to check if the specific victory music has played
	/// </summary>
	public void playVictoryMusic(bool isBoss)
	{
		//check to see if victory
		if (!playedVictory) {
				
			//kill the pause feature because they are playing a level so no mamter what happens its playing.
			Destroy (gameObject.GetComponent<PauseSoundDuringGameplay>());
				
			if(!isBoss)
				music.clip = commonUsedAssetCache.GetCacheSound("SongVictory");
			
			else
				music.clip = commonUsedAssetCache.GetCacheSound("SongBossVictory");
		
		
			//check to see if music is currently playing
			if(!music.isPlaying)
			{
				//when the music finishes,cut the looping sound, then play victory sound
				music.Play();
			}
			//it should finish and play the songs
			playedVictory = true;//only do this once
		}
	}
	
}

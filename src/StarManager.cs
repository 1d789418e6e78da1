using UnityEngine;

/// <summary>
/// Star manager.
/// </summary>
public class StarManager : MonoBehaviour {

	/// <summary>
	/// Total Levels in game
	/// </summary>
	public int numLevels = 37;

	/// <summary>
	/// Sorta array for page reasons. Why the page is locked jsut for debugging
	/// </summary>
	public string[] pageLockReasons;
	
	/// <summary>
	/// Star reqs to unlcok chapters
	/// </summary>
	public int[] chapterStarGoals;
	
	/// <summary>
	/// Numbers of pages in the chapter
	/// </summary>
	public int numPages;

	public GameObject chapter2Label;
	public GameObject chapter3Label;
	public GameObject chapter4Label;
	
	private int numStars;
	private int maxChapterUnlocked;
	private int[] starsPerLevel;
	private bool[] chapterUnlockPlayed;
	private bool[] pageUnlocked;
	
	void Start ()
	{
		starsPerLevel = new int[numLevels];
		chapterUnlockPlayed = new bool[chapterStarGoals.Length];
		pageUnlocked = new bool[numPages];
		
		if(SecurePlayerPrefs.HasKey("stars_earned_total"))//IF DATA SAVED, OVER WRITE
		{
			LoadStars();
		}
		else
		{
			numStars = 0;
			chapterUnlockPlayed[0] = true; //start with first chapter unlocked, never play its unlock anim cuse its unlocked
			pageUnlocked[0] = pageUnlocked[1] = pageUnlocked[2] = pageUnlocked[9] = true; // start with the first 3 pages in first chapter, overrite fish pages, the boss page and first in the second chapter
			SaveStars();
		}
		
		CheckChapterUnlocks();
		
		
	}

	/// <summary>
	/// Load up the data from the player prefs
	/// </summary>
	public void LoadStars()
	{
		numStars = SecurePlayerPrefs.GetInt("stars_earned_total");
		for(int i = 0; i < chapterUnlockPlayed.Length; i++)
		{
			chapterUnlockPlayed[i] = SecurePlayerPrefs.GetInt("chapter_" + i + "_unlock_played") == 1;
		}
		
		for(int i = 0; i < numPages; i++)
		{
			pageUnlocked[i] = SecurePlayerPrefs.GetInt("page_unlocked_" + i) == 1;
		}
		
		string missionStars = SecurePlayerPrefs.GetString("stars_earned_missions");
		
		string[] missionStarsSplit = missionStars.Split(' ');
		for(int i = 0; i < missionStarsSplit.Length; i++)
		{
			int missionStarsSplitInt = 0;
			if(int.TryParse(missionStarsSplit[i], out missionStarsSplitInt))
			{
				starsPerLevel[i] = missionStarsSplitInt;//assign stars
			}
			else
			{
				starsPerLevel[i] = 0;
				
			}
		}
	}

	/// <summary>
	/// Writes the player pref key
	/// </summary>
	public void SaveStars()
	{
		SecurePlayerPrefs.SetInt("stars_earned_total", numStars);
		for(int i = 0; i < chapterUnlockPlayed.Length; i++)
		{
			SecurePlayerPrefs.SetInt("chapter_" + i + "_unlock_played", chapterUnlockPlayed[i] ? 1 : 0);
		}
		
		for(int i = 0; i < pageUnlocked.Length; i++)
		{
			SecurePlayerPrefs.SetInt("page_unlocked_" + i, pageUnlocked[i] ? 1 : 0);
		}
		
		string finalString = string.Empty;
		for(int i = 0; i < numLevels; i++)
		{
			finalString = finalString + string.Empty + starsPerLevel[i];
			//add a space after each entry
			if(i < numLevels - 1)
				finalString = finalString + " ";
		}
		
		SecurePlayerPrefs.SetString("stars_earned_missions", finalString);
		SecurePlayerPrefs.Save ();
	}

	/// <summary>
	/// Sets the stars for specific level
	/// </summary>
	/// <param name="_levelIndex">Level index.</param>
	/// <param name="_numStars">Number stars.</param>
	public void SetStarsForLevel(int _levelIndex, int _numStars)
	{
		if(starsPerLevel[_levelIndex] < _numStars)
		{
			numStars += _numStars - starsPerLevel[_levelIndex];
			starsPerLevel[_levelIndex] = _numStars;
			CheckChapterUnlocks();
			SaveStars();
		}
	}

	/// <summary>
	/// Checks the chapter unlocks based on the stars and the chapterstragoals array
	/// </summary>
	public void CheckChapterUnlocks()
	{
		maxChapterUnlocked = 0;
		for(int i = 0; i < chapterStarGoals.Length; i++)
		{
			if(chapterStarGoals[i] <= numStars)
			{
				maxChapterUnlocked = i;
				
				if (chapter2Label != null) {
					if(i == 1)
						chapter2Label.SetActive(true);
					
					if(i == 2)
						chapter3Label.SetActive(true);
					
					if(i == 3)
						chapter4Label.SetActive(true);
				}
			}
			else
			{
				if (chapter2Label != null) {
					
					if(i == 1)
						chapter2Label.SetActive(false);
					
					if(i == 2)
						chapter3Label.SetActive(false);
					
					
					if(i == 3)
						chapter4Label.SetActive(false);
					
				
				}
			}
		}
	}

	/// <summary>
	/// Determins if a chapter is unlocked
	/// </summary>
	/// <returns><c>true</c> if this instance is chapter unlocked the specified _index; otherwise, <c>false</c>.</returns>
	/// <param name="_index">Index.</param>
	public bool IsChapterUnlocked(int _index)
	{
		return _index <= maxChapterUnlocked;
	}

	/// <summary>
	/// Gets the stars for level.
	/// </summary>
	/// <returns>The stars for level.</returns>
	/// <param name="_index">Index.</param>
	public int GetStarsForLevel(int _index)
	{
		return starsPerLevel[_index];
	}

	/// <summary>
	/// Gets the number stars.
	/// </summary>
	/// <returns>The number stars.</returns>
	public int GetNumStars()
	{
		return numStars;
	}

	/// <summary>
	/// Determines if has chapter unlock played 
	/// </summary>
	/// <returns><c>true</c> if has chapter unlock played the specified _index; otherwise, <c>false</c>.</returns>
	/// <param name="_index">_index.</param>
	public bool HasChapterUnlockPlayed(int _index)
	{
		return chapterUnlockPlayed[_index];
	}

	/// <summary>
	/// Marks a chapter as having been unlocked
	/// </summary>
	/// <param name="_index">_index.</param>
	public void SetChapterUnlockPlayed(int _index)
	{
		chapterUnlockPlayed[_index] = true;
		SaveStars();
	}

	/// <summary>
	/// Determines if page unlocked the specified _index.
	/// </summary>
	/// <returns><c>true</c> if page unlocked the specified _index; otherwise, <c>false</c>.</returns>
	/// <param name="_index">_index.</param>
	public bool IsPageUnlocked(int _index)
	{
		if(_index < 0 || _index >= pageUnlocked.Length)
			return true;
		
		return pageUnlocked[_index];
	}

	/// <summary>
	/// Sets the page as being unlocked
	/// </summary>
	/// <param name="_index">_index.</param>
	public void SetPageUnlocked(int _index)
	{
		pageUnlocked[_index] = true;
		SaveStars();
	}

	/// <summary>
	/// Unlocks all the pages. Mostly for debugging
	/// </summary>
	public void UnlockAllPages()
	{
		for(int i = 0; i < numPages; i++)
		{
			pageUnlocked[i] = true;
		}
		SaveStars();
	}

	/// <summary>
	/// Gets the page lock reason. Mostly for debugging.
	/// </summary>
	/// <returns>The page lock reason.</returns>
	/// <param name="_index">_index.</param>
	public string GetPageLockReason(int _index)
	{
		return pageLockReasons[_index];
	}

	private void Update ()
	{
	
	}
}

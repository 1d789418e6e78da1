/*
 * Loads a pipe-separated phrase table at Awake and serves translations keyed by each line's first
 * field. It picks the first or second field according to AppManagerGame.language and returns
 * unknown keys unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageUITextLoader : MonoBehaviour {
	public TextAsset listOfWordsFile;
	public AppManagerGame appManagerGame;
	public Dictionary<string, string[]> listOfWords = new Dictionary<string, string[]>();
	
	void Awake () {
		appManagerGame = GetComponent<AppManagerGame>();
		
		string[] lines = listOfWordsFile.text.Split(char.Parse("\n"));
		
		for(int i = 0; i < lines.Length; i++)
		{
			string[] phraseArray = lines[i].Split(char.Parse("|"));
			
			// The first field is both key and English text, e.g. "Play|Jouer" returns "Play" for
			// EN and "Jouer" otherwise. A repeated key makes Add throw.
			listOfWords.Add(phraseArray[0], phraseArray);
		}
	}
	
	public string getTranslation(string key)
	{
		string[] value;
		if(listOfWords.TryGetValue(key, out value))
		{
			if(appManagerGame.language == "EN")
            { 
                return listOfWords[key][0];
            }
            else
            {
                return listOfWords[key][1];
            }
		}
		else
		{
			if(appManagerGame != null && appManagerGame.language == "FR")
			{
				return key;
			}
			else
			{
				return key;
			}
		}
	}
}

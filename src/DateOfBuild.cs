/*
 * Shows a build date in a UI text. In the editor, it writes the current time to
 * Assets/Resources/buildDate.txt and reads it back. In a player, it loads that same file as a
 * TextAsset.
 */
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;

public class DateOfBuild : MonoBehaviour {
	private string date;
	string file;
	string fileRunTime;
	public Text dateText;

	// Use this for initialization
	void Start () {
		date = DateTime.Now.ToString();
		file = "Assets/Resources/buildDate.txt";
		if(Application.isEditor){
			Save();
			Load();
		}
		else{
			// "buildDate" resolves to the file the editor writes, so a player shows the date from
			// the last editor run before the build.
			TextAsset dateFileText = Resources.Load("buildDate") as TextAsset;
			dateText.text = dateFileText.ToString();
		}
	}

	void Load() {
		dateText.text = File.ReadAllText(file);
	}

	void Save() {
		File.WriteAllText( file, date );
	}
}

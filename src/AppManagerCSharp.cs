/*
 * Keeps app-wide state in public fields: the plane to resume from, a back flag, the language, and
 * whether the app was just opened. Start picks the resume plane from saved completion flags. The
 * private setters overwrite single fields. Each scene load may clear the just-opened flag.
 */
using UnityEngine;

public class AppManagerCSharp : MonoBehaviour {

    public int planeIndex;
    public bool back;
    public int unlockedScenes;
    public bool justOpennedApp;
    public string language;

	// Use this for initialization
	void Start () {
        justOpennedApp = true;
        
        // Checks completedScenes1 to completedScenes9 in order and stops at the first one stored
        // as 0, taking the plane before it. For example, flags 1 and 2 set and flag 3 unset gives
        // i=2, so planeIndex=1. If all nine are set, planeIndex keeps its previous value.
        for (int i = 0; i <= 8; i++)
        {
            if (SecurePlayerPrefs.GetInt("completedScenes" + (i + 1)) == 0)
            {
                if (i > 0)
                {
                    planeIndex = i - 1;
                }
                else {
                    planeIndex = 0;
                }
                break;
            }
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void SetLastLevelPlayed(int planeNum) {
        planeIndex = planeNum;
    }
    void SetBack(bool Back) {
        back = Back;
    }
    void SetLanguage(string Language){
        language = Language;
    }
    void OnLevelWasLoaded(int level)
    {
        // Any scene other than HUB or Manuel clears the flag, and only Start sets it back to true.
        if (Application.loadedLevelName != "HUB" && Application.loadedLevelName != "Manuel") {
            justOpennedApp = false;
        }
    }
}

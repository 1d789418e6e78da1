/*
 * Counts play time while unpaused and writes it to a Text as minutes:seconds; isPaused freezes and
 * resumes the count.
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;
public class TimerForHUD : MonoBehaviour {

    public Text timerText;
    public float timer;
    public string minutes;
    public string seconds;
    /// <summary>
    /// False by default, so counting starts at once.
    /// </summary>
    bool pause;


	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update()
    {
        if (pause != true)
        {
            timer += Time.deltaTime;
            minutes = Mathf.Floor((timer / 60)).ToString();
            // Seconds are padded to two digits, so 125 seconds shows as 2:05.
            seconds = Mathf.Floor((timer % 60)).ToString("00"); //I use this trick to force the format of the string
            timerText.text = minutes + ":" + seconds;
        }
    }

    public void isPaused(bool paused)
    {
        pause = paused;
    }
}

/*
 * On Start, loads a voice clip for the fixed language "FR" from Resources into the AudioSource.
 */
using UnityEngine;

public class ChangeAudioLanguage : MonoBehaviour {
    string language;
	// Use this for initialization
	void Start () {
        language = "FR";
        GetComponent<AudioSource>().clip = Resources.Load ("3DGame/"+language+"/Audio/voice1") as AudioClip;
	}
}

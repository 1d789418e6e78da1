/*
 * Pauses or resumes this object's AudioSource on an isPaused message.
 */
using UnityEngine;

public class PauseSoundDuringGameplay : MonoBehaviour {

	void isPaused (bool paused) {
		if (paused)
			GetComponent<AudioSource>().Pause();
		else
			GetComponent<AudioSource>().UnPause();
	}
}

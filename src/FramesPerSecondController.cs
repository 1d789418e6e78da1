/*
 * Counts frames and unscaled seconds until GetAndResetAverage returns their ratio as frames per
 * second (0 if no time passed) and starts a new window.
 */
using UnityEngine;

public class FramesPerSecondController : MonoBehaviour {

	int frames;
	float time;

	void Update () {
		frames++;
		time += Time.unscaledDeltaTime;
	}

	public float GetAndResetAverage () {
		float average = time > 0 ? frames / time : 0;
		frames = 0;
		time = 0;
		return average;
	}
}

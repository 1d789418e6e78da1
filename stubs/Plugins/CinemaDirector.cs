// Stands in for the Cinema Director plug-in parts the src/CinemaDirector folder lacks: the event
// argument types, RevertInfo, and the Cutscene component, which takes "Play" and "Skip" and plays
// for its duration; the timeline itself is not rebuilt.
using System;
using UnityEngine;

namespace CinemaDirector
{
	public class CutsceneEventArgs : EventArgs { }

	public class ShotEventArgs : EventArgs { }

	public class RevertInfo { }

	public class Cutscene : MonoBehaviour
	{
		public float duration = 30f;
		public bool isPlaying;
		public float runningTime;

		void Play()
		{
			isPlaying = true;
			runningTime = 0f;
		}

		void Skip()
		{
			runningTime = duration;
			isPlaying = false;
		}

		void Update()
		{
			if (isPlaying && (runningTime += Time.deltaTime) >= duration)
				isPlaying = false;
		}
	}
}

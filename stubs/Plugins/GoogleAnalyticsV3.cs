// Stands in for Google Analytics Plugin for Unity (GoogleAnalyticsV3, EventHitBuilder, TimingHitBuilder):
// hits are queued and DispatchHits records each as sent with Debug.Log.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3
{
	/// <summary>
	/// This instance exists from class load, while the real plugin's instance is the component set
	/// up in the scene.
	/// </summary>
	public static readonly GoogleAnalyticsV3 instance = new GoogleAnalyticsV3();

	readonly List<string> hits = new List<string>();

	public void StartSession() { hits.Add("session start"); }

	public void StopSession() { hits.Add("session stop"); }

	public void LogEvent(EventHitBuilder builder) { hits.Add("event " + builder.category + " " + builder.action); }

	public void LogTiming(TimingHitBuilder builder) { hits.Add("timing " + builder.category + " " + builder.interval); }

	public void LogException(string exceptionDescription, bool isFatal) { hits.Add("exception " + exceptionDescription + (isFatal ? " fatal" : "")); }

	public void DispatchHits()
	{
		foreach (string hit in hits)
			Debug.Log("GA hit sent: " + hit);
		hits.Clear();
	}
}

public class EventHitBuilder
{
	internal string category, action;

	public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }

	public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
}

public class TimingHitBuilder
{
	internal string category;
	internal long interval;

	public TimingHitBuilder SetTimingCategory(string timingCategory) { category = timingCategory; return this; }

	public TimingHitBuilder SetTimingInterval(long timingInterval) { interval = timingInterval; return this; }
}

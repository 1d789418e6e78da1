/*
 * Forwards each analytics call from the SeedAnalytics singleton to Google Analytics, dispatching
 * queued hits right after every logged hit and around session start and stop.
 */
using UnityEngine;

public class GAReporter : MonoBehaviour, ISeedAnalyticsReporter
{
	// Use this for initialization
	void Start () {
		// Registration happens in Start, so calls made through SeedAnalytics before this object
		// starts do not reach it.
		SeedAnalytics.GetInstance().AddReporter( this );
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void StartSession()
	{
		GoogleAnalyticsV3.instance.StartSession();
		GoogleAnalyticsV3.instance.DispatchHits();
	}
	
	public void PauseSession()
	{
	}
	
	public void ResumeSession()
	{
	}
	
	public void StopSession()
	{
		GoogleAnalyticsV3.instance.DispatchHits();
		GoogleAnalyticsV3.instance.StopSession();
	}
	
	public void ReportEvent( string _name )
	{
		GoogleAnalyticsV3.instance.LogEvent( new EventHitBuilder().SetEventCategory( "general" ).SetEventAction( _name ));
		GoogleAnalyticsV3.instance.DispatchHits();
	}
	
	public void ReportTiming( string _name, double _duration )
	{
		// The duration is truncated to a whole number; StopTimer reports seconds, so 2.9 becomes
		// 2.
		GoogleAnalyticsV3.instance.LogTiming( new TimingHitBuilder().SetTimingCategory( _name ).SetTimingInterval( (long)_duration ) );
		GoogleAnalyticsV3.instance.DispatchHits();
	}
	
	public void ReportValue( string _name, string _parameters )
	{
		GoogleAnalyticsV3.instance.LogEvent( new EventHitBuilder().SetEventCategory( _name ).SetEventAction( _parameters ));
		GoogleAnalyticsV3.instance.DispatchHits();
	}
	
	public void ReportException( string _name, string _message, bool _isFatal )
	{
		// The message argument is not passed on; only the name and the fatal flag are logged.
		GoogleAnalyticsV3.instance.LogException( _name, _isFatal );
		GoogleAnalyticsV3.instance.DispatchHits();
	}
}

using UnityEngine;
using System.Collections.Generic;

//class for timing an event
public class AnalyticsTimer
{
	public string name;
	public double startTime;
}

//our manager for reporting analytics
public class SeedAnalytics
{
	//variables
	private static SeedAnalytics instance;
	private List<ISeedAnalyticsReporter> reporters;
	private List<AnalyticsTimer> timers;
	
	//constructors and instance methods
	
	protected SeedAnalytics()
	{
		reporters = new List<ISeedAnalyticsReporter>();
		timers = new List<AnalyticsTimer>();
	}
	
	public static SeedAnalytics GetInstance()
	{
		//if instance hasn't been created yet...
		if ( instance == null )
		{
			//...create it
			instance = new SeedAnalytics();
		}
		
		return instance;
	}
	
	public void Update()
	{
	}
	
	public void AddReporter( ISeedAnalyticsReporter _reporter )
	{
		reporters.Add( _reporter );
	}
	
	public void StartSession()
	{
		//report to all reporters
		for ( int i = 0; i < reporters.Count; i++ )
		{
			reporters[i].StartSession();
		}
	}
	
	public void PauseSession()
	{
		//report to all reporters
		for ( int i = 0; i < reporters.Count; i++ )
		{
			reporters[i].PauseSession();
		}
	}
	
	public void ResumeSession()
	{
		//report to all reporters
		for ( int i = 0; i < reporters.Count; i++ )
		{
			reporters[i].ResumeSession();
		}
	}
	
	public void ReportEvent( string _name )
	{
		//report to all reporters
		for ( int i = 0; i < reporters.Count; i++ )
		{
			reporters[i].ReportEvent( _name );
		}
	}
	
	public void ReportTiming( string _name, double _duration )
	{
		//report to all reporters
		for ( int i = 0; i < reporters.Count; i++ )
		{
			reporters[i].ReportTiming( _name, _duration );
		}
	}
	
	//timing methods
	public void StartTimer( string _name )
	{
		AnalyticsTimer newTimer = new AnalyticsTimer();
		newTimer.name = _name;
		newTimer.startTime = Time.realtimeSinceStartup;
		timers.Add ( newTimer );
	}
	
	public void StopTimer( string _name )
	{
		for ( int i = 0; i < timers.Count; i++ )
		{
			if ( timers[i].name == _name )
			{
				ReportTiming ( _name, Time.realtimeSinceStartup - timers[i].startTime );
				timers.Remove ( timers[i] );
				break;
			}
		}
	}
	
	public void StopSession()
	{
		//report to all reporters
		for ( int i = 0; i < reporters.Count; i++ )
		{
			reporters[i].StopSession();
		}
	}
	
	public void ReportException( string _name, string _message, bool _isFatal )
	{
		//report to all reporters
		for ( int i = 0; i < reporters.Count; i++ )
		{
			reporters[i].ReportException( _name, _message, _isFatal );
		}
	}
	
	public void ReportValue( string _name, string _parameters )
	{
		//report to all reporters
		for ( int i = 0; i < reporters.Count; i++ )
		{
			reporters[i].ReportValue( _name, _parameters );
		}
	}
	
	public static string EncodeValueParameters( string[] names, string[] values )
	{
		//check if the arrays have the same size
		if ( names.Length != values.Length ) {
			Debug.LogError ( "EncodeValueParameters: names and values arrays had different lengths. Please ensure both arrays are the same size." );
			return null;
		}
		
		//otherwise, parse both into a JSON object string and return it
		string parameters = "{";
		for ( int i = 0; i < names.Length; i++ ) {
			parameters += "\"" + names[i] + "\":";
			parameters += "\"" + values[i] + "\"";
			
			//if not last, append comma
			if ( i != names.Length - 1 ) {
				parameters += ",";
			}
		}
		parameters += "}";
		
		//return it
		return parameters;
	}
}

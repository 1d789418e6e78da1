using UnityEngine;

//REPORTS SESSIONS, EVENTS, TIMINGS, VALUES AND EXCEPTIONS TO AN ANALYTICS SERVICE
public interface ISeedAnalyticsReporter
{
	void StartSession();
	void PauseSession();
	void ResumeSession();
	void StopSession();
	void ReportEvent(string _name);
	void ReportTiming(string _name, double _duration);
	void ReportValue(string _name, string _parameters);
	void ReportException(string _name, string _message, bool _isFatal);
}

using UnityEngine;

public class SproutAnalyticsReporter : MonoBehaviour, ISeedAnalyticsReporter, SproutServerStatusListener
{
	public enum SproutReportingMode
	{
		SESSION_END,
		REGULAR_INTERVALS
	}
	
	//variables
	public bool isReportingActive = true;
	public bool isEditorReportingActive = false;
	public float timeBetweenUpdates = 0.0f;
	public SproutReportingMode reportingMode;
	
	//sprout-specific members
	private string sessionID;
	private SproutServerManager serverManager;
	private bool isOnline;
	private bool isSessionStarted;
	
	private string currentCommands;
	private int curCommandCount;
	private float timeSinceLastMessage;
	
	/************  MONOBEHAVIOUR FUNCTIONS ************/
	
	// Use this for initialization
	void Start () {
		SeedAnalytics.GetInstance().AddReporter( this );
		
		serverManager = Object.FindObjectOfType<SproutServerManager>();
		serverManager.AddEventListener( this );
		
		sessionID = "-1";
		currentCommands = string.Empty;
		
		//special cases: if the mode is SESSION_END, just set time between updates equal to -1
		if ( reportingMode == SproutReportingMode.SESSION_END ) {
			timeBetweenUpdates = -1.0f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if ( isSessionStarted && currentCommands != string.Empty ) {
			timeSinceLastMessage += Time.deltaTime;
			
			if ( timeBetweenUpdates >= 0.0f && timeSinceLastMessage >= timeBetweenUpdates ) {
				SendCurrentCommands();
			}
		}
	}
	
	void OnDisable() {
	}
	
	/************  ISeedAnalyticsReporter FUNCTIONS ************/
	
	public void StartSession()
	{
		//if session hasn't been started yet...
		if ( !isSessionStarted && isReportingActive ) {
			string command = "new_session " + GetTime();
			if ( isOnline ) {
				SendToServer( command );
			}
			else {
				StoreCommands ( command );
				isSessionStarted = true;
			}
		}
	}
	
	public void PauseSession()
	{
		StopSession();
	}
	
	public void ResumeSession()
	{
		isSessionStarted = true;
	}
	
	public void ReportEvent( string _name )
	{
		if ( isReportingActive ) {
			AddToCurrentCommands( "record_stat " + sessionID + " event_name " + _name + " " + GetTime() );
		}
	}
	
	public void ReportTiming( string _name, double _duration )
	{
		if ( isReportingActive ) {
			AddToCurrentCommands( string.Concat( new object[] { "record_stat ", sessionID, " timing_name ", _name, " ", _duration, " ", GetTime() } ) );
		}
	}
	
	public void ReportException( string _name, string _message, bool _isFatal )
	{
		if ( isReportingActive ) {
			AddToCurrentCommands( string.Concat( new object[] { "record_stat ", sessionID, " exception_name ", _name, " ", _message, " ", ( _isFatal ? 1 : 0 ), " ", GetTime() } ) );
		}
	}
	
	public void ReportValue( string _name, string _parameters )
	{
		if ( isReportingActive ) {
			string[] parts = _parameters.Split( ' ' );
			AddToCurrentCommands( string.Concat( new object[] { "record_stat ", sessionID, " value_name ", _name, " ", parts.Length, " ", _parameters, " ", GetTime() } ) );
		}
	}
	
	public void StopSession()
	{
		if ( isSessionStarted && isReportingActive ) {
			//build an end session command
			string command = "end_session " + GetTime() + " " + sessionID;
			
			//if we are online...
			if ( isOnline ) {
				//...send any pending commands...
				SendCurrentCommands();
				
				//...and send the end session command
				SendToServer( command );
			}
			else {
				SendCurrentCommands();
				StoreCommands( command );
			}
			
			isSessionStarted = false;
		}
	}
	
	/************  SPROUT FUNCTIONS ************/
	
	//gets current time and returns it as a formatted string
	private string GetTime()
	{
		return System.DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss" );
	}
	
	//adds a new analytics command to the current command string
	private void AddToCurrentCommands( string _command )
	{
		//if we already have commands, add a space first
		if ( curCommandCount > 0 ) {
			currentCommands += " ";
		}
		
		//add new command
		currentCommands += _command;
		curCommandCount += 1;
	}
	
	//sends the current message and empties the current command var
	private void SendCurrentCommands() {
		//if we have commands...
		if ( currentCommands.Length > 0 ) {
			//...and we're online...
			if ( isOnline && isSessionStarted ) {
				//...send the message
				SendToServer( currentCommands );
			}
			else {
				//...else store the message
				StoreCommands( currentCommands );
			}
		}
		
		//empty current commands
		currentCommands = string.Empty;
		timeSinceLastMessage = 0.0f;
		curCommandCount = 0;
	}
	
	//sends the given command to the server
	private void SendToServer( string _command )
	{
		//if we are online...
		if ( isOnline )
		{
			//...create the server request and send synchronously...
			WWWForm form = serverManager.CreateBasicRequestForm( _command );
			SproutServerRequest request = SproutServerManager.CreateServerRequest( form.data, SproutServerType.STATS_SERVER, null );
			serverManager.SendSynchronousRequest( request );
			
			//...if it's a start session request...
			if ( !isSessionStarted && request.status == SproutServerRequestStatus.FINISHED &&
				request.textResponse.Contains( "session_id" ) )
			{
				//...then get the server's session_id and store it
				string[] parts = request.textResponse.Split( ' ' );
				sessionID = parts[1];
				
				Debug.Log ( "session " + sessionID + " started" );
				
				isSessionStarted = true;
				
				SendStoredCommands();
			}
		}
	}
	
	private void StoreCommands( string _commands )
	{
		if ( _commands != string.Empty ) {
			string prefsStr = SecurePlayerPrefs.HasKey( "stored_sprout_commands" ) ? SecurePlayerPrefs.GetString( "stored_sprout_commands" ) + " " : string.Empty;
			prefsStr += _commands;
			SecurePlayerPrefs.SetString( "stored_sprout_commands", prefsStr );
		}
	}
	
	private void SendStoredCommands() {
		if ( isOnline && SecurePlayerPrefs.HasKey( "stored_sprout_commands" ) ) {
			string storedCommands = SecurePlayerPrefs.GetString( "stored_sprout_commands" );
			if ( storedCommands != string.Empty ) {
				SendToServer( storedCommands );
				
				//empty out player prefs
				SecurePlayerPrefs.SetString( "stored_sprout_commands", string.Empty );
			}
		}
	}
	
	/************ SERVER LISTENER FUNCTIONS ************/
	
	public void OnMessageServerStatusChange( ServerStatus _status ) {}
	
	public void OnStatsServerStatusChange( ServerStatus _status ) {
		//set online state
		isOnline = _status == ServerStatus.AVAILABLE;
	}
	
	public void OnUserServerStatusChange( ServerStatus _status ) {}
}

/*
 * Shares the current poster image and message to Facebook or Twitter through the Prime31 plugins,
 * logging in first when needed, and grants a coin reward at most once per calendar day for each
 * network. A share call sets its flag and resets the timer. The plugin events subscribed in
 * OnEnable then drive login and posting, and a success or failure handler clears the flags and
 * shows a notification. Update ends a share that has not finished in time, and each outcome is
 * reported to SeedAnalytics.
 */
using UnityEngine;
using Prime31;

public class SocialManager : MonoBehaviour
{
	public string twitterConsumerKey;
	public string twitterConsumerSecret;
	public string link;
	public string linkName;
	public string description;
	
	public int coinAmount = 25;
	public GameObject AndroidTweetComposer;
	
	/// <summary>
	/// Compared with elapsedTime, which grows by Time.deltaTime, so the value is in seconds: the
	/// default ends a share after 5000 seconds.
	/// </summary>
	public float timeoutDuration = 5000;
	
	private CurrencyManager currencyManager;
	private PropagandaManager propManager;
	private PropagandaMessageManager propMsgManager;
	private float elapsedTime;
	private bool isSharingOnFB;
	/// <summary>
	/// Set once a login or a valid session is confirmed; the timeout then treats the share as
	/// completed instead of failed.
	/// </summary>
	private bool loginSuccessful;
	
	private bool isSharingOnTwitter;
		
	void Start()
	{
		currencyManager = Object.FindObjectOfType<CurrencyManager>();
		propManager = Object.FindObjectOfType<PropagandaManager>();
		propMsgManager = Object.FindObjectOfType<PropagandaMessageManager>();
		
		FacebookCombo.init();
		TwitterCombo.init( twitterConsumerKey, twitterConsumerSecret );
	}
	
	/// <summary>
	/// Adding the handlers here and removing the same ones in OnDisable keeps one subscription per
	/// enable, so a disabled object gets no plugin callbacks.
	/// </summary>
	void OnEnable()
	{
		TwitterManager.loginSucceededEvent += OnTwitterLoginSucceeded;
		TwitterManager.loginFailedEvent += OnTwitterLoginFailed;
		TwitterManager.requestDidFinishEvent += OnTwitterShareSucceeded;
		TwitterManager.requestDidFailEvent += OnTwitterShareFailed;
		
		FacebookManager.sessionOpenedEvent += OnFacebookLoginSucceeded;
		FacebookManager.loginFailedEvent += OnFacebookLoginFailed;
	}
	
	void OnDisable()
	{
		TwitterManager.loginSucceededEvent -= OnTwitterLoginSucceeded;
		TwitterManager.loginFailedEvent -= OnTwitterLoginFailed;
		TwitterManager.requestDidFinishEvent -= OnTwitterShareSucceeded;
		TwitterManager.requestDidFailEvent -= OnTwitterShareFailed;
		
		FacebookManager.sessionOpenedEvent -= OnFacebookLoginSucceeded;
		FacebookManager.loginFailedEvent -= OnFacebookLoginFailed;
	}
	
	void Update()
	{
		// Time accrues only while a share is pending; elapsedTime is not reset when a share ends,
		// only in ShareThruFacebook or ShareThruTwitter.
		if ( isSharingOnFB || isSharingOnTwitter ) {
			elapsedTime += Time.deltaTime;
		}
		
		if ( elapsedTime >= timeoutDuration )
		{
			// Every handler called below clears both sharing flags, so the timeout fires once per
			// share; Facebook is checked first.
			if ( isSharingOnFB ) {
				if ( loginSuccessful ) {
					// A null error takes the success path of OnPostComplete, including the daily
					// reward check.
					OnPostComplete (null, null);
				}
				else {
					OnPostComplete ("timeout", null);
				}
			}
			else if ( isSharingOnTwitter ) {
				if ( loginSuccessful ) {
					OnTwitterShareSucceeded ( null );
				}
				else {
					OnTwitterShareFailed ( "timeout" );
				}
			}
		}
	}
		
	public void ShareThruFacebook() {
		loginSuccessful = false;
		elapsedTime = 0;
		isSharingOnFB = true;
		
		UserNotifications.AddNewNotification("Please Wait", "Connecting to Facebook...", "InfoButton", true);
		UserNotifications.ForceShowNotification();
		
		ShowFacebookShareDialog();
	}
	
	public void ShareThruTwitter() {
		loginSuccessful = false;
		elapsedTime = 0;
		isSharingOnTwitter = true;
		
		UserNotifications.AddNewNotification( "Please Wait", "Connecting to Twitter...", "InfoButton", true );
		UserNotifications.ForceShowNotification();
		
		ShowTwitterShareDialog();
	}
	
	public void SubmitTweet( string _tweet, bool _attachImage ) {
	}

	private void ShowFacebookShareDialog()
	{
		// The image is saved first; PostFacebookStatus and the tweet composer later read it back
		// with GetImageData.
		propManager.SaveTempImage();
		// The answer arrives in OnFacebookSessionValidityChecked, which either posts at once or
		// starts a login.
		Prime31.Facebook.instance.checkSessionValidityOnServer( OnFacebookSessionValidityChecked );
	}
	
	private void ShowTwitterShareDialog() {
		propManager.SaveTempImage();
		// A logged-in user goes straight to the composer; otherwise the login dialog is shown and
		// OnTwitterLoginSucceeded opens the composer once login succeeds.
		if ( TwitterAndroid.isLoggedIn() ) {
			ShowAndroidTweetComposer();
		}
		else {
			TwitterAndroid.showLoginDialog( false );
		}
	}

	private void OnFacebookLoginSucceeded() {
		loginSuccessful = true;
		PostFacebookStatus();
	}
	
	private void OnFacebookLoginFailed( P31Error _error )
	{
		loginSuccessful = false;
		// Only the Facebook flag is cleared here, whereas a Twitter login failure clears both.
		isSharingOnFB = false;
		
		UserNotifications.AddNewNotification( "Error", "We were unable to log you into Facebook. Please check your Internet connection and try again later.", "InfoButton", true );
		UserNotifications.AddDismissButton( "Ok", true );
		UserNotifications.ForceShowNotification();
		
		SeedAnalytics.GetInstance().ReportException( "social_error", "android_facebook_login:" + _error.message, false );
	}
	
	private void OnFacebookSessionValidityChecked( bool _result )
	{
		if ( !_result )
		{
			// An invalid session starts a login asking for publish permission; posting then
			// continues from OnFacebookLoginSucceeded.
			FacebookCombo.loginWithPublishPermissions( new string[] {"publish_actions"} );
		}
		else
		{
			loginSuccessful = true;
			PostFacebookStatus();
		}
	}
	
	private void PostFacebookStatus()
	{
		Prime31.Facebook.instance.postImage( propManager.GetImageData(), propMsgManager.GetActiveMessage(), OnPostComplete );
	}
	
	/// <summary>
	/// Called back by the Facebook post and also by the Update timeout; a non-null error, including
	/// "timeout", takes the failure path.
	/// </summary>
	private void OnPostComplete( string _error, object _result )
	{
		isSharingOnFB = false;
		isSharingOnTwitter = false;
		
		if ( _error != null ) {
			UserNotifications.AddNewNotification( "Error", "We were unable to share your poster. Please check your Internet connection and try again later.", "InfoButton", true );
			UserNotifications.AddDismissButton( "Ok", true );
			UserNotifications.ForceShowNotification();
			
			SeedAnalytics.GetInstance().ReportException( "social_error", "android_facebook_publish:" + _error, false );
		}
		else {
			bool received_reward = false;
			
			// Today at midnight. The stored value is the next allowed day: a share on day D stores
			// D+1 at 00:00, a second share on D compares D with D+1 and gets no reward, and a
			// share on D+1 or later gets one.
			System.DateTime nowDate = new System.DateTime( System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 0, 0, 0 );
			if ( !SecurePlayerPrefs.HasKey( "last_fb_share_date" ) ) {
				received_reward = true;
			}
			else {
				// Written with ToString and parsed with Convert.ToDateTime, both in the current
				// culture, so the parse depends on that culture staying the same.
				System.DateTime lastFBDate = System.Convert.ToDateTime( SecurePlayerPrefs.GetString( "last_fb_share_date" ) );
				received_reward = nowDate.CompareTo( lastFBDate ) >= 0;
			}
			
			if ( received_reward ) {
				nowDate = nowDate.AddDays( 1 );
				SecurePlayerPrefs.SetString( "last_fb_share_date", nowDate.ToString() );
				SecurePlayerPrefs.Save();
				
				UserNotifications.AddNewNotification( "Success", "Thanks for sharing! You have received " + coinAmount + " coins!", "SelectCoinButton", true );
				UserNotifications.AddDismissButton( "Ok", true );
				UserNotifications.ForceShowNotification();
				
				currencyManager.ModifyCurrency( "Coins", coinAmount );
			}
			else {
				UserNotifications.AddNewNotification( "Success", "Thanks for sharing! You have already received your reward for today.", "InfoButton", true );
				UserNotifications.AddDismissButton( "Ok", true );
				UserNotifications.ForceShowNotification();
			}
			
			string[] paramNames = { "type", "poster_index", "did_receive_reward" };
			string[] paramValues = { "android_Facebook", "" + propManager.GetActiveTemplate(), received_reward ? "YES" : "NO" };
			// EncodeValueParameters builds a JSON object such as
			// {"type":"android_Facebook","poster_index":"3","did_receive_reward":"YES"} for
			// template index 3.
			SeedAnalytics.GetInstance().ReportValue( "social_share", SeedAnalytics.EncodeValueParameters( paramNames, paramValues ) );
		}
	}

	private void OnTwitterLoginSucceeded( string _username ) {
		ShowAndroidTweetComposer();
		// Set so that a timeout while the composer is open counts as a successful share.
		loginSuccessful = true;
	}
	
	private void OnTwitterLoginFailed( string _reason )
	{
		loginSuccessful = false;
		isSharingOnFB = false;
		isSharingOnTwitter = false;
		
		UserNotifications.AddNewNotification( "Error", "We were unable to log you into Twitter. Please check your Internet connection and try again later.", "InfoButton", true );
		UserNotifications.AddDismissButton( "Ok", true );
		UserNotifications.ForceShowNotification();
		
		SeedAnalytics.GetInstance().ReportException( "social_error", "twitter_login:" + _reason, false );
	}
	
	private void ShowAndroidTweetComposer() {
		Prime31.TwitterAndroid.postStatusUpdate( propMsgManager.GetActiveMessage(), propManager.GetImageData() );
	}
	
	/// <summary>
	/// Called by the plugin when a request finishes and by the Update timeout with null; it uses
	/// its own stored date key, so the Twitter reward is independent of the Facebook one.
	/// </summary>
	private void OnTwitterShareSucceeded( object _result ) {
		isSharingOnFB = false;
		isSharingOnTwitter = false;
		
		bool received_reward = false;
		
		System.DateTime nowDate = new System.DateTime( System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 0, 0, 0 );
		if ( !SecurePlayerPrefs.HasKey( "last_tw_share_date" ) ) {
			received_reward = true;
		}
		else {
			System.DateTime lastTWDate = System.Convert.ToDateTime( SecurePlayerPrefs.GetString( "last_tw_share_date" ) );
			received_reward = nowDate.CompareTo( lastTWDate ) >= 0;
		}
		
		if ( received_reward ) {
			nowDate = nowDate.AddDays( 1 );
			SecurePlayerPrefs.SetString( "last_tw_share_date", nowDate.ToString() );
			SecurePlayerPrefs.Save();
			
			UserNotifications.AddNewNotification( "Success", "Thanks for sharing! You have received " + coinAmount + " coins!", "InfoButton", true );
			UserNotifications.AddDismissButton( "Ok", true );
			UserNotifications.ForceShowNotification();
			
			currencyManager.ModifyCurrency( "Coins", coinAmount );
		}
		else {
			UserNotifications.AddNewNotification( "Success", "Thanks for sharing! You have already received your reward for today.", "InfoButton", true );
			UserNotifications.AddDismissButton( "Ok", true );
			UserNotifications.ForceShowNotification();
		}
		
		string[] paramNames = { "type", "poster_index", "did_receive_reward" };
		string[] paramValues = { "Twitter", "" + propManager.GetActiveTemplate(), received_reward ? "YES" : "NO" };
		SeedAnalytics.GetInstance().ReportValue( "social_share", SeedAnalytics.EncodeValueParameters( paramNames, paramValues ) );
	}

	/// <summary>
	/// The error is either the plugin's failure text or "timeout" from Update.
	/// </summary>
	private void OnTwitterShareFailed( string _error ) {

		isSharingOnFB = false;
		isSharingOnTwitter = false;

		UserNotifications.AddNewNotification( "Error", "We were unable to share your poster. Please check your Internet connection and try again later.", "InfoButton", true );
		UserNotifications.AddDismissButton( "Ok", true );
		UserNotifications.ForceShowNotification();
		
		SeedAnalytics.GetInstance().ReportException( "social_error", "android_twitter_publish:" + _error, false );
	}
}

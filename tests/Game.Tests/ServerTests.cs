/*
 * Runs the game's server jobs through its own client classes: session start, accounts, feedback,
 * statistics and save recovery. Each test checks both the notices shown and the records that
 * Server keeps. Several tests relaunch mid-test with Engine.Reset and ForgetSingletons, so only
 * what SecurePlayerPrefs holds carries into the fresh launch, such as stored offline commands or a
 * login. Register and LogIn drive a panel with one frame before its fields are filled and one
 * after the click.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J23-J27: the game's server jobs through its own client classes against the server stand-in
public class ServerTests : ServerScene
{
	/// <summary>
	/// Every timestamp of the form yyyy-mm-dd hh:mm:ss becomes T, so a record such as "new_session
	/// &lt;timestamp&gt;" compares as "new_session T" whatever the clock reads.
	/// </summary>
	static string[] Records(SproutStandIn.SproutServer server)
	{
		return server.Records.Select(r => Regex.Replace(r, @"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d", "T")).ToArray();
	}

	// J24
	[Fact]
	public void TheServersAreTestedAtStartAndTheListenersTold()
	{
		// With DeadUrl no server of the first profile answers, so all three are UNAVAILABLE and
		// the session start is kept in the stored command string instead.
		SproutServerManager servers = Sprout(DeadUrl);
		Assert.Equal(ServerStatus.UNAVAILABLE, servers.serverProfiles[0].messageServerStatus);
		Assert.Equal(ServerStatus.UNAVAILABLE, servers.serverProfiles[0].statsServerStatus);
		Assert.Equal(ServerStatus.UNAVAILABLE, servers.serverProfiles[0].userServerStatus);
		Assert.StartsWith("new_session ", SecurePlayerPrefs.GetString("stored_sprout_commands"));

		// A fresh launch: the engine and singletons are rebuilt while SecurePlayerPrefs keeps the
		// stored command.
		Engine.Reset(DataPath);
		ForgetSingletons();
		servers = Sprout();
		Assert.True(servers.IsServerOnline(SproutServerType.MESSAGE_SERVER));
		Assert.True(servers.IsServerOnline(SproutServerType.STATS_SERVER));
		Assert.True(servers.IsServerOnline(SproutServerType.USER_SERVER));
		// Two new_session records arrive: the one stored offline and this launch's own. The stored
		// string is then emptied, so neither is sent twice.
		Assert.Equal(new[] { "new_session T", "new_session T" }, Records(Server));
		Assert.Equal(string.Empty, SecurePlayerPrefs.GetString("stored_sprout_commands"));
		Assert.Empty(Engine.Errors);
	}

	static void Register(BlackFlightSproutUserPanel panel, string name, string password, string confirm)
	{
		// Activating the panel and running a frame brings its components up before the fields are
		// filled; the frame after the click lets the answer be handled before the caller asserts.
		panel.registerPanel.SetActive(true);
		Engine.Frame();
		SproutRegisterPanel register = panel.registerPanel.GetComponent<SproutRegisterPanel>();
		Enter(register.usernameInputField, name);
		Enter(register.passwordInputField, password);
		Enter(register.passwordConfirmInputField, confirm);
		Enter(register.emailInputField, name + "@example.com");
		register.registerButton.onClick.Invoke();
		Engine.Frame();
	}

	static void LogIn(BlackFlightSproutUserPanel panel, string name, string password)
	{
		panel.loginPanel.SetActive(true);
		Engine.Frame();
		SproutLoginPanel login = panel.loginPanel.GetComponent<SproutLoginPanel>();
		Enter(login.usernameInputField, name);
		Enter(login.passwordInputField, password);
		login.loginButton.onClick.Invoke();
		Engine.Frame();
	}

	// J25
	[Fact]
	public void APlayerRegistersAndLogsIn()
	{
		Sprout();
		BlackFlightSproutUserPanel panel = Accounts();
		Register(panel, "RedBaron", "fokker1", "fokker1");
		Assert.True(panel.userPanel.activeSelf);
		Assert.False(panel.registerPanel.activeSelf);

		LogIn(panel, "RedBaron", "fokker1");
		Assert.False(panel.loginPanel.activeSelf);
		SproutManager sprout = Object.FindObjectOfType<SproutManager>();
		Assert.True(sprout.IsLoggedIn());
		Assert.Equal(1, sprout.GetUserID());
		Assert.Empty(Engine.Errors);

		// After a relaunch the panel opens on the user panel rather than the main one, so the
		// login outlasts the process.
		Engine.Reset(DataPath);
		ForgetSingletons();
		Sprout();
		panel = Accounts();
		Assert.True(panel.userPanel.activeSelf);
		Assert.False(panel.mainPanel.activeSelf);
	}

	[Fact]
	public void AMismatchATakenNameAndAWrongPasswordAreRefusedWithTheirReason()
	{
		Sprout();
		Notices();
		BlackFlightSproutUserPanel panel = Accounts();
		Register(panel, "RedBaron", "fokker1", "fokker2");
		Assert.Equal("Your passwords did not match.", Notice.bodyLabel.text);
		Dismiss();
		// The first of these two calls registers; the second reuses the name, is refused as taken
		// and quotes the server's reason.
		Register(panel, "RedBaron", "fokker1", "fokker1");
		Register(panel, "RedBaron", "albatros", "albatros");
		Assert.Equal("Registration Failed", Notice.titleLabel.text);
		Assert.Equal("Unable to complete registration: Username already taken", Notice.bodyLabel.text);
		Dismiss();
		LogIn(panel, "RedBaron", "albatros");
		Assert.Equal("Login Failed", Notice.titleLabel.text);
		Assert.False(Object.FindObjectOfType<SproutManager>().IsLoggedIn());
		Dismiss();
		// The user server now answers status 200 with the text "Service Unavailable"; even the
		// right password fails, so a 200 status alone does not make a login.
		Object.FindObjectOfType<SproutServerManager>().serverProfiles[0].userServerAddress = Answering(200, "Service Unavailable");
		LogIn(panel, "RedBaron", "fokker1");
		Assert.Equal("Login Failed", Notice.titleLabel.text);
		Assert.False(Object.FindObjectOfType<SproutManager>().IsLoggedIn());
	}

	// J26
	[Fact]
	public void FeedbackIsSentAnsweredRepliedToAndDeleted()
	{
		Sprout();
		Notices();
		BlackFlightFeedbackManager feedback = Feedback();
		Engine.Frame();
		FramesUntil(() => feedback.regularDisplayRoot.activeSelf);
		feedback.subjectInputField.text = "Engine stalls";
		feedback.messageInputField.text = "My Camel stalls in a loop";
		feedback.SendMessageToAdmins();
		FramesUntil(() => feedback.inboxDisplayRect.GetChild(0).gameObject.activeSelf);
		Assert.Equal("Message Sent!", Notice.titleLabel.text);
		// An admin reply is added to the only thread, to be picked up on the next load.
		Server.AddAdminReply(Server.Threads.Single().Id, "admin", "Ease the throttle");

		// A scene rebuilt with a notice box and a feedback manager makes a new manager fetch the
		// threads, raising New Message for the reply; the old manager went with the previous
		// scene.
		Engine.RegisterScene("Book", () => { Notices(); Feedback(); });
		Application.LoadLevel("Book");
		Engine.Frames(2);
		Assert.Equal("New Message", Notice.titleLabel.text);
		feedback = Object.FindObjectOfType<BlackFlightFeedbackManager>();
		BlackFlightInboxDisplay entry = feedback.inboxDisplayRect.GetChild(0).GetComponent<BlackFlightInboxDisplay>();
		FramesUntil(() => entry.gameObject.activeSelf);
		Assert.Equal(new[] { "Engine stalls", "admin" }, new[] { entry.subjectDisplay.text, entry.authorDisplay.text });
		Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", entry.dateDisplay.text);
		Assert.Equal(Color.red, entry.bgImage.color);

		entry.DisplayMe();
		Engine.Frame();
		BlackFlightThreadDisplay thread = feedback.messageViewThreadDisplay;
		Assert.True(feedback.threadDisplayToggle.isStoreOut);
		Assert.Equal(new[] { "My Camel stalls in a loop me", "Ease the throttle admin" },
			thread.messageDisplayParent.GetComponentsInChildren<BlackFlightMessageDisplay>().Select(m => m.bodyLabel.text + " " + m.authorLabel.text));
		Enter(feedback.replyInputField, "It worked");
		thread.SendReply();
		FramesUntil(() => thread.messageDisplayParent.childCount == 3);
		Assert.Equal("It worked", Server.Threads.Single().Messages[2].Text);

		thread.DeleteThread();
		FramesUntil(() => !entry.gameObject.activeSelf);
		Assert.Equal("Thread Deleted!", Notice.titleLabel.text);
		Assert.Empty(Server.Threads);
		Assert.False(feedback.threadDisplayToggle.isStoreOut);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WithNoServerSendingAndRecoveringShowTheirErrors()
	{
		// With no server answering, each action fails within one frame with its own notice;
		// Dismiss clears the first notice before the second is read.
		Sprout(DeadUrl);
		Notices();
		BlackFlightFeedbackManager feedback = Feedback();
		SaveRecoveryManager recovery = Make<SaveRecoveryManager>("SaveRecovery");
		Engine.Frame();
		feedback.SendMessageToAdmins();
		Engine.Frame();
		Assert.Equal("Error sending message", Notice.titleLabel.text);
		Dismiss();
		recovery.AttemptSaveRecovery();
		Engine.Frame();
		Assert.Equal("Error recovering save", Notice.titleLabel.text);
	}

	[Fact]
	public void AServerErrorFailsTheMessageBeingSent()
	{
		// A 500 answer ends as the send-error notice rather than as a logged error.
		Sprout().serverProfiles[0].messageServerAddress = Answering(500, "Internal Server Error");
		Notices();
		BlackFlightFeedbackManager feedback = Feedback();
		Engine.Frame();
		feedback.SendMessageToAdmins();
		FramesUntil(() => Notice.titleLabel.text == "Error sending message");
		Assert.Empty(Engine.Errors);
	}

	// J27
	[Fact]
	public void ASessionAnEventATimerAndAValueReachTheStatsServer()
	{
		GameObject sprout = Sprout().gameObject;
		SeedAnalytics analytics = SeedAnalytics.GetInstance();
		analytics.ReportEvent("store_button_click");
		analytics.StartTimer("desk_duration");
		Engine.RunSeconds(2);
		analytics.StopTimer("desk_duration");
		analytics.ReportValue("feedback_sent", SeedAnalytics.EncodeValueParameters(new[] { "type" }, new[] { "new" }));
		sprout.SendMessage("OnApplicationQuit");
		string[] records = Records(Server);
		Assert.Equal(new[] { "new_session T", "record_stat 1 event_name store_button_click T" }, records.Take(2));
		// The timer ran over two engine seconds, so the recorded duration must lie within 0.05 of
		// 2.
		Assert.InRange(double.Parse(Regex.Match(records[2], @"^record_stat 1 timing_name desk_duration ([\d.]+) T$").Groups[1].Value), 1.95, 2.05);
		Assert.Equal(new[] { "record_stat 1 value_name feedback_sent 1 {\"type\":\"new\"} T", "end_session T 1" }, records.Skip(3));
		Assert.Contains("GA hit sent: event general store_button_click", Engine.Log);
		Assert.Contains(Engine.Log, l => l.StartsWith("GA hit sent: timing desk_duration "));
		Assert.Contains("GA hit sent: session start", Engine.Log);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RecordsMadeOfflineAreStoredOnceAndSentWhenTheNextSessionStarts()
	{
		// Nothing reaches Server while DeadUrl is in use; the focus loss, the regain and the quit
		// add their own session commands to the stored ones.
		GameObject sprout = Sprout(DeadUrl).gameObject;
		SeedAnalytics.GetInstance().ReportEvent("return_to_book_click");
		sprout.SendMessage("OnApplicationFocus", false);
		sprout.SendMessage("OnApplicationFocus", true);
		sprout.SendMessage("OnApplicationQuit");
		Assert.Empty(Server.Records);

		Engine.Reset(DataPath);
		ForgetSingletons();
		Sprout();
		// This launch's new_session comes first, then the five commands stored offline in the
		// order made: start, event, end and restart around the focus change, and end at quit. Each
		// appears once and the stored string is emptied.
		Assert.Equal(new[] { "new_session T", "new_session T", "record_stat -1 event_name return_to_book_click T", "end_session T -1", "new_session T", "end_session T -1" }, Records(Server));
		Assert.Equal(string.Empty, SecurePlayerPrefs.GetString("stored_sprout_commands"));
	}

	// J23
	[Fact]
	public void ASaveIsRecoveredFromTheServersRecord()
	{
		// A save record for this device's identifier: 500 coins, 12 warbonds, the Camel, two level
		// results, a Camel Speed upgrade and two medals.
		File.WriteAllText(SavesFile, SystemInfo.deviceUniqueIdentifier + " coins 500 warbonds 12 plane Camel level 5 3 level 6 2 upgrade Camel Speed 2 medal KillsMedal 3 medal AceMedal 1\n");
		Sprout();
		Notices();
		// The two medals' goals are fixed so the restored counts are known: KillsMedal at level 3
		// is expected to give its third goal, 200, and AceMedal at level 1 its first, 1.
		MedalController medals = Desk();
		((KillsMedal)medals.medals[3]).goals = new[] { 10, 50, 200 };
		((AceMedal)medals.medals[7]).goals = new[] { 1, 5, 10 };
		SaveRecoveryManager recovery = Make<SaveRecoveryManager>("SaveRecovery");
		Engine.Frame();
		recovery.AttemptSaveRecovery();
		FramesUntil(() => Application.loadedLevelName == "Book");
		Assert.Equal("Save Recovered!", Notice.titleLabel.text);
		// Coins 500, warbonds 12 as Premium, Camel Speed 2 and each medal's level all come
		// straight from the record.
		Assert.Equal(new[] { 500, 12, 2, 3, 200, 1, 1 }, new[] { "Coins", "Premium", "CamelSpeed", "KillsMedal", "KillsMedal_count", "AceMedal", "AceMedal_count" }.Select(SecurePlayerPrefs.GetInt));
		Assert.Equal("Purchased", SecurePlayerPrefs.GetString("CamelBuyableInStore"));
		Assert.StartsWith("0 3 3 3 3 3 2 0 ", SecurePlayerPrefs.GetString("stars_earned_missions"));
		Assert.False(SecurePlayerPrefs.HasKey("MissionComplete0"));
		Assert.Equal(1, SecurePlayerPrefs.GetInt("MissionComplete7"));
		Assert.Empty(Engine.Errors);
	}
}

/*
 * Base for the server tests. Each instance starts an in-process SproutServer on a loopback port
 * with its saves file under the data path, and Dispose stops it along with any extra listener. A
 * first-chance exception handler logs exceptions thrown from SproutServerManager's own methods as
 * errors, so error checks also catch faults on reply-reading threads. Helpers build the account
 * panel, the feedback and inbox views, the notice box and the medal desk in code. FramesUntil
 * pumps frames until a reply arriving on another thread has reached the game.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using SproutStandIn;
using UnityEngine;
using UnityEngine.UI;

// Scenes of the server jobs (J23-J27): the server stand-in in-process on a free port, the persistent Sprout
// object whose ServerProfile points at it, and the panels and managers that use it.
public abstract class ServerScene : EngineTest, IDisposable
{
	protected readonly SproutServer Server = new SproutServer();
	/// <summary>
	/// The initializer applies only to DeadUrl; its port is released as soon as it is found, so
	/// normally nothing listens there. Url gets its own port in the constructor.
	/// </summary>
	protected readonly string Url, DeadUrl = "http://127.0.0.1:" + FreePort() + "/";
	protected UserNotifications Notice;

	protected ServerScene()
	{
		int port = FreePort();
		Url = "http://127.0.0.1:" + port + "/";
		// The server listens on Url's port and keeps its saves in SavesFile, which the tests read
		// back.
		Server.Start(port, SavesFile);
		// FirstChanceException is process-wide, so the handler is added per instance and removed
		// in Dispose.
		AppDomain.CurrentDomain.FirstChanceException += ReadingThreadFault;
	}

	/// <summary>
	/// This hides EngineTest's Dispose. Because the class lists IDisposable again, a call through
	/// IDisposable maps here. It unhooks the handler and stops both servers before calling the
	/// base.
	/// </summary>
	public new void Dispose()
	{
		AppDomain.CurrentDomain.FirstChanceException -= ReadingThreadFault;
		Server.Stop();
		if (other != null) other.Stop();
		base.Dispose();
	}

	// a request's reading thread throwing in the game's code: Unity prints it as an error
	static void ReadingThreadFault(object sender, FirstChanceExceptionEventArgs e)
	{
		// First-chance events fire for every exception, including ones caught later, so only
		// exceptions thrown by SproutServerManager's own methods are logged. TargetSite can be
		// null, and ?. then makes the comparison false.
		if (e.Exception.TargetSite?.DeclaringType == typeof(SproutServerManager)) Debug.LogError(e.Exception);
	}

	protected string SavesFile { get { return Path.Combine(DataPath, "saves.txt"); } }

	/// <summary>
	/// Only one extra listener is kept; a second Answering call replaces the reference, and Dispose
	/// stops only the latest one.
	/// </summary>
	HttpListener other;

	// another server, answering every request with this status and text (a proxy's error page, say)
	protected string Answering(int status, string text)
	{
		string url = "http://127.0.0.1:" + FreePort() + "/";
		other = new HttpListener();
		other.Prefixes.Add(url);
		other.Start();
		// The loop serves requests until GetContext throws once the listener is stopped in
		// Dispose. The empty catch then ends the task without reporting.
		System.Threading.Tasks.Task.Run(() =>
		{
			try
			{
				for (;;)
				{
					HttpListenerResponse response = other.GetContext().Response;
					byte[] body = System.Text.Encoding.UTF8.GetBytes(text);
					response.StatusCode = status;
					response.OutputStream.Write(body, 0, body.Length);
					response.Close();
				}
			}
			catch (Exception) { }
		});
		return url;
	}

	static int FreePort()
	{
		// Port 0 lets the system choose an unused loopback port. The listener is stopped right
		// away so the caller can bind that port.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	protected static T Make<T>(string name, Component parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		// Passing false keeps local placement, so the child sits at its parent's origin.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Sets the text and fires onEndEdit with it, as finishing an edit in the field would.
	/// </summary>
	protected static void Enter(InputField field, string text) { field.text = text; field.onEndEdit.Invoke(text); }

	// async replies land on other threads: run frames until the game has seen the result
	protected static void FramesUntil(Func<bool> done)
	{
		// Runs at most 500 frames with 5 ms sleeps, about 2.5 s plus frame time. The assert then
		// fails with a message if the reply never arrived.
		for (int i = 0; i < 500 && !done(); i++) { Engine.Frame(); System.Threading.Thread.Sleep(5); }
		Xunit.Assert.True(done(), "the game never saw the server's reply");
	}

	// the persistent object of the first scene
	protected SproutServerManager Sprout(string url = null)
	{
		// Defaults to Url. Pass DeadUrl for a port with no server, or an Answering URL for one
		// that answers every request with a fixed status.
		SproutServerManager servers = GameScenes.Sprout(url ?? Url);
		GameScenes.Wake();
		Engine.Frame();
		return servers;
	}

	// the word list (empty: keys stand for themselves) and the notice box
	protected void Notices()
	{
		GameObject words = new GameObject("AppManager");
		// The object stays inactive until the word file is assigned, so the loader sees it when it
		// wakes. It is named AppManager, as the game looks it up.
		words.SetActive(false);
		words.AddComponent<LanguageUITextLoader>().listOfWordsFile = new TextAsset();
		words.SetActive(true);
		Notice = PosterScene.Notices();
	}

	protected void Dismiss()
	{
		PosterScene.Click(Notice, "Ok");
		// Waits 0.5 s, longer than the notice box's 0.2 s slide, so the next notice or the hidden
		// state has settled.
		Engine.RunSeconds(0.5f);
	}

	protected static BlackFlightSproutUserPanel Accounts()
	{
		// Both panels hang under the panel object, and each input field and button under its own
		// panel. The panel's fields then point at those GameObjects, and one frame lets them
		// start.
		BlackFlightSproutUserPanel panel = Make<BlackFlightSproutUserPanel>("SproutUserPanel");
		panel.mainPanel = Make<RectTransform>("MainPanel", panel).gameObject;
		panel.userPanel = Make<RectTransform>("UserPanel", panel).gameObject;
		SproutLoginPanel login = Make<SproutLoginPanel>("LoginPanel", panel);
		login.usernameInputField = Make<InputField>("Username", login);
		login.passwordInputField = Make<InputField>("Password", login);
		login.loginButton = Make<Button>("LoginButton", login);
		panel.loginPanel = login.gameObject;
		SproutRegisterPanel register = Make<SproutRegisterPanel>("RegisterPanel", panel);
		register.usernameInputField = Make<InputField>("Username", register);
		register.passwordInputField = Make<InputField>("Password", register);
		register.passwordConfirmInputField = Make<InputField>("PasswordConfirm", register);
		register.emailInputField = Make<InputField>("Email", register);
		register.registerButton = Make<Button>("RegisterButton", register);
		panel.registerPanel = register.gameObject;
		Engine.Frame();
		return panel;
	}

	protected static BlackFlightFeedbackManager Feedback()
	{
		// The inbox-entry and message objects are registered through Engine.Prefab and given a
		// RectTransform before their display components.
		GameObject entry = Engine.Prefab("InboxEntry");
		entry.AddComponent<RectTransform>();
		BlackFlightInboxDisplay inbox = entry.AddComponent<BlackFlightInboxDisplay>();
		inbox.subjectDisplay = Make<Text>("Subject", inbox);
		inbox.authorDisplay = Make<Text>("Author", inbox);
		inbox.dateDisplay = Make<Text>("Date", inbox);
		inbox.bgImage = Make<Image>("Background", inbox);
		inbox.iconImage = Make<Image>("Icon", inbox);
		inbox.unreadBGSprite = Color.red;
		GameObject message = Engine.Prefab("Message");
		message.AddComponent<RectTransform>();
		BlackFlightMessageDisplay shown = message.AddComponent<BlackFlightMessageDisplay>();
		shown.bodyLabel = Make<Text>("Body", shown);
		shown.authorLabel = Make<Text>("Author", shown);
		shown.dateLabel = Make<Text>("Date", shown);

		BlackFlightFeedbackManager feedback = Make<BlackFlightFeedbackManager>("Feedback");
		feedback.messageDisplay = Make<Text>("MessageText", feedback);
		feedback.subjectDisplay = Make<Text>("SubjectText", feedback);
		feedback.replyDisplay = Make<Text>("ReplyText", feedback);
		feedback.messageInputField = Make<InputField>("MessageInput", feedback);
		feedback.subjectInputField = Make<InputField>("SubjectInput", feedback);
		feedback.replyInputField = Make<InputField>("ReplyInput", feedback);
		feedback.threadDisplayToggle = Make<ToggleStore>("ThreadToggle", feedback);
		feedback.threadDisplayToggle.storePanel = Make<RectTransform>("ThreadPanel", feedback).gameObject;
		feedback.threadDisplayPrefab = entry;
		feedback.inboxDisplayRect = Make<RectTransform>("Inbox", feedback);
		feedback.threadDisplayOffset = 60;
		feedback.noConnectionDisplay = Make<RectTransform>("NoConnection", feedback).gameObject;
		feedback.regularDisplayRoot = Make<RectTransform>("Regular", feedback).gameObject;
		// The thread view is parented under the toggle's store panel, so it lives inside that
		// panel.
		BlackFlightThreadDisplay thread = feedback.messageViewThreadDisplay = Make<BlackFlightThreadDisplay>("ThreadView", feedback.threadDisplayToggle.storePanel.transform);
		thread.messagePrefab = message;
		thread.subjectDisplay = Make<Text>("Subject", thread);
		thread.messageDisplayParent = Make<RectTransform>("Messages", thread);
		thread.messageOffset = 60;
		return feedback;
	}

	// the desk's managers a recovered save is written through, with the ten medals and their cabinet
	protected MedalController Desk()
	{
		CurrencyManager wallet = Make<CurrencyManager>("AppManagerCurrency");
		wallet.currencies = new[] { new Currency { name = "Coins" }, new Currency { name = "Premium" } };
		StarManager stars = Make<StarManager>("StarManager");
		// Chapter star goals of 0, 30, 60 and 90 are spread over 12 pages.
		stars.chapterStarGoals = new[] { 0, 30, 60, 90 };
		stars.numPages = 12;
		MedalController medals = Make<MedalController>("MedalController");
		MedalDisplay cabinet = Make<MedalDisplay>("MedalCabinet");
		// There are ten medal types, and index i pairs medals[i] with medalRenderers[i] and
		// secondaryRenderers[i].
		System.Type[] kinds = { typeof(AccuracyMedal), typeof(SpeedMedal), typeof(HealthMedal), typeof(KillsMedal), typeof(BombingMedal), typeof(AllyProtectMedal), typeof(MultikillMedal), typeof(AceMedal), typeof(BossMedal), typeof(StarsMedal) };
		medals.medals = new MedalBase[kinds.Length];
		cabinet.medalRenderers = new Renderer[kinds.Length];
		cabinet.secondaryRenderers = new Renderer[kinds.Length];
		for (int i = 0; i < kinds.Length; i++)
		{
			MedalBase medal = medals.medals[i] = (MedalBase)medals.gameObject.AddComponent(kinds[i]);
			// prefsName is the type name, and displayName adds a space, so AccuracyMedal becomes
			// Accuracy Medal. rankRewards is three zeros.
			medal.prefsName = kinds[i].Name;
			medal.displayName = kinds[i].Name.Replace("Medal", " Medal");
			medal.rankRewards = new int[3];
			// The main renderer's object also carries a TriggerNewMaterial; the ribbon is a bare
			// MeshRenderer.
			cabinet.medalRenderers[i] = Make<TriggerNewMaterial>("Medal" + i, cabinet).gameObject.AddComponent<MeshRenderer>();
			cabinet.secondaryRenderers[i] = Make<MeshRenderer>("Ribbon" + i, cabinet);
		}
		return medals;
	}
}

// Stands in for Prime31's Facebook and Twitter plug-ins (FacebookCombo, Facebook, FacebookManager,
// TwitterCombo, TwitterAndroid, TwitterManager). A plain sign-in: login always succeeds and a post
// writes its image and text under Application.persistentDataPath/Social/<service>, then reports success.
using System;
using System.IO;
using UnityEngine;

namespace Prime31
{
	public class P31Error
	{
		public string message;
	}

	static class SocialFolder
	{
		public static string Of(string service) { return Path.Combine(Application.persistentDataPath, "Social", service); }

		public static bool IsSignedIn(string service) { return Directory.Exists(Of(service)); }

		public static void SignIn(string service) { Directory.CreateDirectory(Of(service)); }

		public static void Post(string service, string text, byte[] image)
		{
			string name = Path.Combine(Of(service), "post" + Directory.GetFiles(Of(service), "*.txt").Length);
			File.WriteAllText(name + ".txt", text);
			File.WriteAllBytes(name + ".png", image);
			Debug.Log(service + ": posted " + name);
		}
	}

	public static class FacebookCombo
	{
		public static void init() { }

		public static void loginWithPublishPermissions(string[] permissions)
		{
			SocialFolder.SignIn("Facebook");
			FacebookManager.sessionOpened();
		}
	}

	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;

		internal static void sessionOpened() { sessionOpenedEvent?.Invoke(); }
	}

	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();

		public void checkSessionValidityOnServer(Action<bool> completionHandler)
		{
			// The session counts as valid whenever the Social/Facebook folder exists, and no
			// server is asked, unlike the real call.
			completionHandler(SocialFolder.IsSignedIn("Facebook"));
		}

		public void postImage(byte[] image, string message, Action<string, object> completionHandler)
		{
			SocialFolder.Post("Facebook", message, image);
			// Success is always reported, with the message as the result, while the real call
			// answers with Facebook's response or an error.
			completionHandler(null, message);
		}
	}

	public static class TwitterCombo
	{
		public static void init(string consumerKey, string consumerSecret) { }
	}

	public static class TwitterAndroid
	{
		public static bool isLoggedIn() { return SocialFolder.IsSignedIn("Twitter"); }

		public static void showLoginDialog(bool useExternalBrowserForAuthentication)
		{
			SocialFolder.SignIn("Twitter");
			TwitterManager.loginSucceeded("player");
		}

		public static void postStatusUpdate(string status, byte[] image)
		{
			SocialFolder.Post("Twitter", status, image);
			TwitterManager.requestDidFinish(status);
		}
	}

	public static class TwitterManager
	{
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action<object> requestDidFinishEvent;
		public static event Action<string> requestDidFailEvent;

		internal static void loginSucceeded(string username) { loginSucceededEvent?.Invoke(username); }
		internal static void requestDidFinish(object result) { requestDidFinishEvent?.Invoke(result); }
	}
}

// The start: does the Unity player's part. Loads the first scene, runs frames, prints what the game logs.
// dotnet run --project host -- [--data DIR] [--language EN|FR] [--server URL] [--seconds S | --frames N]
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static int Main(string[] args)
	{
		string data = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH"), language = null;
		if (string.IsNullOrEmpty(data)) data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-data");
		float seconds = 3;
		int frames = -1;
		for (int i = 0; i < args.Length; i += 2)
		{
			string value = i + 1 < args.Length ? args[i + 1] : null;
			if (value != null && args[i] == "--data") data = value;
			else if (value != null && args[i] == "--language") language = value.ToUpperInvariant();
			else if (value != null && args[i] == "--server") GameScenes.ServerUrl = value;
			else if (value != null && args[i] == "--seconds") seconds = float.Parse(value, CultureInfo.InvariantCulture);
			else if (value != null && args[i] == "--frames") frames = int.Parse(value);
			else { Console.Error.WriteLine("usage: dotnet run --project host -- [--data DIR] [--language EN|FR] [--server URL] [--seconds S | --frames N]"); return 2; }
		}

		Engine.Reset(data);
		UnityEngine.Random.seed = Environment.TickCount; // the player seeds differently at each start, as Unity does
		Engine.Echo = true;
		GameScenes.Launch();
		Engine.Frame();
		AppManagerGame app = GameObject.Find("AppManager").GetComponent<AppManagerGame>();
		// the first scene's language button, or the Book's options button once a language is saved
		if (language != null && language != app.language) GameObject.Find(language + "Button").GetComponent<Button>().onClick.Invoke();
		if (frames >= 0) Engine.Frames(frames);
		else Engine.RunSeconds(seconds);

		CurrencyManager wallet = app.GetComponent<CurrencyManager>();
		FlipPages book = UnityEngine.Object.FindObjectOfType<FlipPages>();
		UserNotifications notice = UnityEngine.Object.FindObjectOfType<UserNotifications>();
		Console.WriteLine("scene: " + Application.loadedLevelName);
		if (book != null) Console.WriteLine("page: " + book.pageNumber);
		if (notice != null && notice.bodyLabel.text != "") Console.WriteLine("notice: " + notice.titleLabel.text + " " + notice.bodyLabel.text);
		SproutServerManager servers = UnityEngine.Object.FindObjectOfType<SproutServerManager>();
		if (servers != null) Console.WriteLine("servers online: " + servers.IsServerOnline(SproutServerType.USER_SERVER));
		Console.WriteLine("coins: " + wallet.GetAmountOfCurrency("Coins"));
		Console.WriteLine("Premium: " + wallet.GetAmountOfCurrency("Premium"));
		Console.WriteLine("language: " + app.language);
		Console.WriteLine("plane: " + app.currentPlane);
		return 0;
	}
}

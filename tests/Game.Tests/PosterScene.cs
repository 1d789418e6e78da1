/*
 * Builds in code the game objects the notice and poster tests use, fills the fields the game's
 * components read, and names them as the game looks them up. AppManager supplies the currencies
 * and the word list. Notices and Poster each add their own objects on top of it. Buttons and Click
 * find the notice's buttons through each button's child Text. They therefore only see buttons that
 * currently sit under the notice box.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Scene objects of the poster and notice jobs (J28, J29), named as the game's code finds them.
static class PosterScene
{
	// "AppManager" as the first scene builds it, started, then English chosen on the title screen
	public static AppManagerGame AppManager()
	{
		GameObject go = new GameObject("AppManager");
		// The object stays inactive while components are added and fields are set. That way their
		// Awake and OnEnable see filled fields once SetActive(true) runs.
		go.SetActive(false);
		go.AddComponent<CurrencyManager>().currencies = new[] { new Currency { name = "Coins" }, new Currency { name = "Premium" } };
		AppManagerGame app = go.AddComponent<AppManagerGame>();
		go.AddComponent<GameManager>();
		go.AddComponent<StoreUpgradeValues>();
		go.AddComponent<LanguageUITextLoader>().listOfWordsFile = new TextAsset();
		go.AddComponent<AudioSource>();
		go.SetActive(true);
		// One frame lets the app's start-up run before a language is chosen.
		Engine.Frame();
		app.SetLanguage("EN");
		return app;
	}

	// the notice box, off screen until shown, with its button prefab
	public static UserNotifications Notices()
	{
		GameObject box = new GameObject("Notification");
		// (0, 600) is the resting position the notice tests expect the box to return to after a
		// notice is dismissed.
		box.AddComponent<RectTransform>().anchoredPosition = new Vector2(0, 600);
		// The button prefab gets a Button and a child Text. Buttons and Click use that Text as
		// each button's label.
		GameObject button = Engine.Prefab("NotificationButton");
		button.AddComponent<Button>();
		Engine.Prefab("Text").AddComponent<Text>().transform.SetParent(button.transform, false);
		UserNotifications n = new GameObject("UserNotifications").AddComponent<UserNotifications>();
		n.notificationObject = box;
		n.notificationButtonPrefab = button;
		n.titleLabel = new GameObject("Title").AddComponent<Text>();
		n.bodyLabel = new GameObject("Body").AddComponent<Text>();
		n.touchBlocker = new GameObject("TouchBlocker").AddComponent<Image>();
		n.iconImage = new GameObject("Icon").AddComponent<Image>();
		// The sprite names match the icon keys the notice tests pass when adding notices.
		n.iconSprites = new[] { new Sprite { name = "InfoButton" }, new Sprite { name = "SelectCoinButton" } };
		n.notificationSounds = new AudioClip[0];
		n.notificationSound = n.gameObject.AddComponent<AudioSource>();
		// Tests wait 0.3 s or more after a show or dismiss, so this 0.2 s slide has finished
		// before they assert.
		n.slideDuration = 0.2f;
		return n;
	}

	// the poster desk: templates with English and French art, the caption field, the poster's render texture, sharing
	public static PropagandaManager Poster(int templates)
	{
		GameObject go = new GameObject("Propaganda");
		PropagandaManager poster = go.AddComponent<PropagandaManager>();
		// Each template gets a label plus English and French art children. The poster test expects
		// English shown and French hidden.
		poster.templates = new PropagandaTemplate[templates];
		for (int i = 0; i < templates; i++)
		{
			PropagandaTemplate t = poster.templates[i] = new GameObject("Template" + i).AddComponent<PropagandaTemplate>();
			t.label = new GameObject("Label").AddComponent<Text>();
			t.english = new GameObject("English");
			t.french = new GameObject("French");
			// Passing false to SetParent keeps local rather than world placement, so each child
			// sits at its template's origin.
			foreach (Component c in new Component[] { t.label, t.english.transform, t.french.transform }) c.transform.SetParent(t.transform, false);
		}
		poster.textEntry = new GameObject("PosterInput").AddComponent<InputField>();
		// This is a 6 by 8 render texture; the poster test checks that the saved image comes out 8
		// wide and 6 high.
		poster.displayTex = new RenderTexture(6, 8, 24);
		EditPosterText edit = go.AddComponent<EditPosterText>();
		edit.entryField = poster.textEntry;
		edit.posterDisplay = new GameObject("PosterText").AddComponent<Text>();
		go.AddComponent<PropagandaMessageManager>();
		go.AddComponent<SocialManager>();
		return poster;
	}

	/// <summary>
	/// Returns the label of every Button under the notice box, in hierarchy order. Tests compare it
	/// with arrays such as Claim then Ok.
	/// </summary>
	public static string[] Buttons(UserNotifications n)
	{
		return n.notificationObject.GetComponentsInChildren<Button>().Select(b => b.GetComponentInChildren<Text>().text).ToArray();
	}

	public static void Click(UserNotifications n, string label)
	{
		// Invokes onClick on the first button whose label matches; First throws when none matches,
		// which fails the test.
		n.notificationObject.GetComponentsInChildren<Button>().First(b => b.GetComponentInChildren<Text>().text == label).onClick.Invoke();
	}
}

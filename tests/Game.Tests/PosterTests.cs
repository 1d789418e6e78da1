/*
 * Drives the poster desk: it steps between templates, then checks that the caption reaches both
 * the active template and the preview. It then shares through two networks and checks the coins
 * and thank-you notice each share gives. The reward is paid once a day per network. Writing
 * today's date string into the Facebook share date lets the next Facebook share pay again. Last,
 * it checks the saved image's PNG header and the caption written for each network's post.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// J28: the propaganda poster, shared for a daily reward
public class PosterTests : EngineTest
{
	[Fact]
	public void CaptionedPosterIsSavedAndSharedForOneRewardADayPerNetwork()
	{
		AppManagerGame app = PosterScene.AppManager();
		UserNotifications notices = PosterScene.Notices();
		PropagandaManager poster = PosterScene.Poster(3);
		Engine.Frame();
		poster.textEntry.text = "Enlist now!";
		// Starting from the first of three templates, stepping back wraps to index 2. Two steps
		// forward then go 2 to 0 to 1.
		poster.DecreaseActiveTemplate();
		Assert.Equal(2, poster.GetActiveTemplate());
		poster.IncreaseActiveTemplate();
		poster.IncreaseActiveTemplate();
		PropagandaTemplate shown = poster.templates[1];
		Assert.Equal(new[] { false, true, false }, Array.ConvertAll(poster.templates, t => t.gameObject.activeSelf));
		Assert.True(shown.english.activeSelf && !shown.french.activeSelf);
		Assert.Equal("Enlist now!", shown.label.text);
		Assert.Equal("Enlist now!", GameObject.Find("PosterText").GetComponent<UnityEngine.UI.Text>().text);

		SocialManager social = UnityEngine.Object.FindObjectOfType<SocialManager>();
		int coins = app.getMoney();
		// Each share posts, runs one frame, then checks that coins rose by the reward. It updates
		// coins in place with +=, checks the thanks text and dismisses with Ok.
		Action<Action, int, string> share = (post, reward, body) =>
		{
			post();
			Engine.Frame();
			Assert.Equal(coins += reward, app.getMoney());
			Assert.Equal("Thanks for sharing! " + body, notices.bodyLabel.text);
			PosterScene.Click(notices, "Ok");
			Assert.False(UserNotifications.GetIsNotificationShowing());
		};
		share(social.ShareThruFacebook, 25, "You have received 25 coins!");
		share(social.ShareThruTwitter, 25, "You have received 25 coins!");
		// A second share on the same network on the same day pays 0 and shows the already-received
		// text.
		share(social.ShareThruFacebook, 0, "You have already received your reward for today.");
		share(social.ShareThruTwitter, 0, "You have already received your reward for today.");
		// After DateTime.Today.ToString() is stored as the Facebook share date, the next Facebook
		// share pays 25 again.
		SecurePlayerPrefs.SetString("last_fb_share_date", DateTime.Today.ToString());
		share(social.ShareThruFacebook, 25, "You have received 25 coins!");

		byte[] png = File.ReadAllBytes(Path.Combine(DataPath, "tp.png"));
		// In the PNG format, bytes 16 to 24 hold the IHDR width and then the height, each as four
		// big-endian bytes.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
		Assert.Equal(new byte[] { 0, 0, 0, 8, 0, 0, 0, 6 }, png[16..24]); // the 6 x 8 render saved turned: 8 wide, 6 high
		// Each network gets a post0.txt that holds the caption.
		foreach (string network in new[] { "Facebook", "Twitter" })
			Assert.Equal("Enlist now!", File.ReadAllText(Path.Combine(DataPath, "Social", network, "post0.txt")));
		Assert.Empty(Engine.Errors);
	}
}

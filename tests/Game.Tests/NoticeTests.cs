/*
 * Checks that queued notices appear one at a time, each with its own buttons. The notice box
 * slides from its off-screen rest position to zero and back again. A notice raised while a story
 * plays waits until the story is skipped. Both tests end by requiring that the engine logged no
 * errors.
 */
using UnityEngine;
using Xunit;

// J29: in-game notices
public class NoticeTests : BookScene
{
	[Fact]
	public void QueuedNoticesShowInTurnWithWorkingButtons()
	{
		PosterScene.AppManager();
		UserNotifications notices = PosterScene.Notices();
		RectTransform box = notices.notificationObject.GetComponent<RectTransform>();
		// A frame runs before anything is queued, so the components built above have had an update
		// first.
		Engine.Frame();
		int claimed = 0;
		// The first notice is built in steps (added, given buttons, then shown). The basic notice
		// queued straight after it has to wait its turn.
		UserNotifications.AddNewNotification("Medal", "Ace: Gold", "InfoButton");
		UserNotifications.AddButton("Claim", () => claimed++);
		UserNotifications.AddDismissButton("Ok");
		UserNotifications.ShowNotification();
		UserNotifications.AddAndShowNewBasicNotification("Daily Bonus:", "YOU GOT 10 COINS", "SelectCoinButton", false);
		// The 0.3 s wait is longer than the 0.2 s slideDuration that PosterScene.Notices sets, so
		// the slide is over before the position is checked.
		Engine.RunSeconds(0.3f);
		Assert.Equal("Ace: Gold", notices.bodyLabel.text);
		Assert.Equal(new[] { "Claim", "Ok" }, PosterScene.Buttons(notices));
		Assert.Equal(Vector2.zero, box.anchoredPosition);
		Assert.True(notices.touchBlocker.enabled);
		// Claim runs its callback but leaves the notice up; closing it is left to the Ok dismiss
		// button.
		PosterScene.Click(notices, "Claim");
		Assert.Equal(1, claimed);
		Assert.True(UserNotifications.GetIsNotificationShowing());

		PosterScene.Click(notices, "Ok");
		Engine.RunSeconds(0.3f);
		// Once the first notice is dismissed, the queued basic notice comes up with a single Ok
		// button.
		Assert.Equal("YOU GOT 10 COINS", notices.bodyLabel.text);
		Assert.Equal(new[] { "Ok" }, PosterScene.Buttons(notices));
		PosterScene.Click(notices, "Ok");
		Engine.RunSeconds(0.3f);
		Assert.False(UserNotifications.GetIsNotificationShowing());
		// With nothing left in the queue, the box returns to its starting (0, 600) and the touch
		// blocker is off.
		Assert.Equal(new Vector2(0, 600), box.anchoredPosition);
		Assert.False(notices.touchBlocker.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ANoticeAddedDuringAStoryShowsWhenTheStoryEnds()
	{
		// The flag is set before Launch so that the launched scene reads it.
		SecurePlayerPrefs.SetInt("FinishedBookTutorial", 1);
		Launch();
		Engine.Frame();
		UserNotifications notices = Find<UserNotifications>("CanvasNotifications");
		// The dialog manager must report true here; the rest of the test relies on a story
		// playing.
		Assert.True(Find<DialogManagerBook>("DialogManager").CheckAndLoadAudio(0, "Belgium"));
		Engine.Frame();
		UserNotifications.AddAndShowNewBasicNotification("Daily Bonus:", "YOU GOT 10 COINS", "", false);
		Engine.Frame();
		// The notice is still hidden a frame after being queued, because the story is playing.
		Assert.False(UserNotifications.GetIsNotificationShowing());
		// Skipping ends the story, and half a second later the held-back notice is on screen.
		Click("SkipButton");
		Engine.RunSeconds(0.5f);
		Assert.Equal("YOU GOT 10 COINS", notices.bodyLabel.text);
		Assert.Equal(new[] { "Ok" }, PosterScene.Buttons(notices));
		Assert.Empty(Engine.Errors);
	}
}

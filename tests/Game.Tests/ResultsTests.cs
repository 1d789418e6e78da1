/*
 * Scores a finished mission on the results screen and checks what it pays and unlocks. It also
 * covers how goals read under a decimal-comma culture, the free War Bond roll, skipping a level
 * for three stars with War Bonds, and buying a missing star after scoring. Fly sets up the desk,
 * marks earlier missions complete, seeds their stars and loads the England flight scene with its
 * results. Finish then adds 120 flight coins and ends the victory cut-scene. Tests call Fly before
 * Finish, with Wallet in between where the starting purse must differ.
 */
using UnityEngine;
using Xunit;

// J18-J19: a finished mission scored, stars bought and a level skipped with War Bonds
public class ResultsTests : StoreScene
{
	ResultsScreen results;
	StarManager stars;

	// the desk with the missions before this one done (stars given per mission), then this mission's end
	void Fly(int mission, params int[] starsBefore)
	{
		Desk(20, 10);
		stars = Find<StarManager>("AppManager");
		// The key for m is MissionComplete(m+1), so Fly(4) sets MissionComplete2, 3 and 4.
		for (int m = 1; m < mission; m++) SecurePlayerPrefs.SetInt("MissionComplete" + (m + 1), 1);
		// starsBefore[k] goes to level k+1, so Fly(4, 2, 2, 2) gives levels 1 to 3 two stars each.
		for (int m = 1; m <= starsBefore.Length; m++) stars.SetStarsForLevel(m, starsBefore[m - 1]);
		Game.mission = mission;
		LoadScene("3DGameEngland", Results);
		results = Find<ResultsScreen>("ResultsGUI");
	}

	// 120 coins earned in flight, then the victory is over
	void Finish()
	{
		GamePlayManager play = Find<GamePlayManager>("GamePlayManager");
		play.AddMissionMoney(120);
		play.MissionCompleteCutSceneOver();
		// Three frames let the results screen fill in its labels after the cut-scene ends.
		Engine.Frames(3);
	}

	[Fact]
	public void AFinishedMissionIsScoredAndUnlocksWhatFollows()
	{
		Fly(4, 2, 2, 2);
		Finish();
		Assert.Equal("0%", results.bulletAccuracyText.text);
		Assert.Equal("32%", results.goalAccuracyText.text);
		Assert.Equal(Color.red, results.bulletAccuracyText.color);
		Assert.Equal("100%", results.healthText.text);
		Assert.Equal(Win, results.healthText.color);
		Assert.Equal("5:00", results.goalTimeText.text);
		Assert.Equal(Win, results.TimeText.color);
		// Two stars for level 4 go with the second star animation controller checked next.
		Assert.Equal(2, stars.GetStarsForLevel(4));
		Assert.Same(results.StarAnimation2, results.starsAnimation.GetComponent<Animator>().runtimeAnimatorController);
		// 140 is 20 plus the 120 coins that Finish adds.
		Assert.Equal(140, Coins);
		Assert.Equal("140", results.displayMoneyResult.text);
		Assert.Equal(10, Premium);
		Assert.Equal("Unlocked", SecurePlayerPrefs.GetString("Nieuport12BuyableInStore"));
		Assert.Equal("Nieuport 12!", Find<UserNotifications>("CanvasNotifications").bodyLabel.text);
		// With 2, 2, 2 stars the next mission's flag is 1. The chapter-gate test below sees 2 when
		// the earlier stars fall short.
		Assert.Equal(1, SecurePlayerPrefs.GetInt("MissionComplete5"));
		Assert.Equal("Belgium", Find<GameManager>("AppManager").playNewSceneUnlockedName);
		Assert.Equal(3, SecurePlayerPrefs.GetInt("turnToNewUnlockedPage"));
		NoErrors();
	}

	// the goals read alike on a device whose numbers take a decimal comma
	[Fact]
	public void TheGoalsReadAlikeWhereADecimalCommaIsUsed()
	{
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// German uses a comma as its decimal separator. The finally block restores the previous
		// culture so later tests run under it.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			Fly(4, 2, 2, 2);
			Finish();
			Assert.Equal("32%", results.goalAccuracyText.text);
		}
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
	}

	// the free War Bond's chance takes the highest mission done (9 here), not the highest one still to do
	[Fact]
	public void AFreeWarBondIsWonByTheMissionsDone()
	{
		// Fly(10) with no stars sets MissionComplete2 through MissionComplete10. The report names
		// 9 as the last mission completed.
		Fly(10);
		// Starting with no War Bonds matches warbonds_before 0, and the free bond brings Premium
		// to 1.
		Wallet(20, 0);
		Finish();
		Assert.Equal(1, Premium);
		Assert.True(Reported("free_war_bond", "\"warbonds_before\":\"0\",\"last_mission_completed\":\"9\""));
	}

	[Fact]
	public void ALevelIsSkippedWithTenWarBondsForThreeStars()
	{
		Fly(2);
		Wallet(20, 9);
		SkipLevelFromGameOverScreen skip = Find<SkipLevelFromGameOverScreen>("GameOverSkipButton");
		// With 9 War Bonds, one short of ten, the skip opens the premium store's panel and gives
		// no stars.
		skip.SkipLevelWithThreeStars();
		Assert.Equal("OptionsPanelAnimation", Find<SeedStore>("CanvasPremium").showAnimation.state);
		Assert.Equal(0, stars.GetStarsForLevel(2));
		// With 12 War Bonds the skip costs 10, leaving 2, and coins stay at 20. Level 2 gets three
		// stars and MissionComplete3 is set.
		Wallet(20, 12);
		skip.SkipLevelWithThreeStars();
		Assert.Equal(2, Premium);
		Assert.Equal(20, Coins);
		Assert.Equal(3, stars.GetStarsForLevel(2));
		Assert.Equal(1, SecurePlayerPrefs.GetInt("MissionComplete3"));
		Assert.True(Reported("mission_skipped", "\"level_number\":\"2\""));
		NoErrors();
	}

	[Fact]
	public void StarsBoughtAfterScoringOpenAChapterGateThatWasShort()
	{
		// With levels 1 to 3 on 2, 2 and 1 stars, scoring leaves MissionComplete5 at 2 and
		// TurnAllPinsBlue at 1.
		Fly(4, 2, 2, 1);
		Finish();
		Assert.Equal(2, SecurePlayerPrefs.GetInt("MissionComplete5"));
		Assert.Equal(1, SecurePlayerPrefs.GetInt("TurnAllPinsBlue"));
		// Buying the third star for level 4 spends all 10 War Bonds and no coins. It also disables
		// the button, sets MissionComplete5 to 1 and clears TurnAllPinsBlue.
		results.SkipLevelWithPremium();
		Assert.Equal(0, Premium);
		Assert.Equal(140, Coins);
		Assert.Equal(3, stars.GetStarsForLevel(4));
		Assert.False(results.skipToThreeStars.interactable);
		Assert.Equal(1, SecurePlayerPrefs.GetInt("MissionComplete5"));
		Assert.Equal(0, SecurePlayerPrefs.GetInt("TurnAllPinsBlue"));
		Assert.True(Reported("mission_succeeded", "\"stars_paid_for\":\"1\""));
		NoErrors();
	}
}

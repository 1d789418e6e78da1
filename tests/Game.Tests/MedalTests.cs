/*
 * Checks that medal ranks raised in a mission are stored in SecurePlayerPrefs and acted on back at
 * the desk. Each medal's prefs are shared between scenes: a rank, an "_rewards" string of per-rank
 * flags that payment clears, an "_anim" string that the cabinet clears once played, and a
 * "_count". The desk pays flagged rewards one notice at a time. The cabinet then animates pending
 * ranks and fills its info panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// J20-J21: medals earned in a mission, their rewards claimed at the desk, the cabinet and its info panel
public class MedalTests : StoreScene
{
	[Fact]
	public void AMedalRankReachedInAMissionIsPaidAsCoinsWithANotice()
	{
		Desk(20, 10);
		for (int m = 2; m <= 5; m++) SecurePlayerPrefs.SetInt("MissionComplete" + m, 1);
		// With missions 2 to 5 marked done, mission 5 is loaded. Fifty kills before the cutscene
		// ends raise Kills to rank 1 with its first reward flag set.
		Game.mission = 5;
		LoadScene("3DGameEngland", Results);
		PlaneMovement player = Find<PlaneMovement>("Player");
		for (int i = 0; i < 50; i++) player.IncreaseAmountOfEnemiesKilled();
		GamePlayManager play = Find<GamePlayManager>("GamePlayManager");
		play.MissionCompleteCutSceneOver();
		Engine.Frame();
		Assert.Equal(1, SecurePlayerPrefs.GetInt("MedalKills"));
		Assert.Equal("1 0 0", SecurePlayerPrefs.GetString("MedalKills_rewards"));
		// The first progress panel reports Speed at bronze.
		Assert.Equal("Speed", Find<MedalProgressDisplay>("MedalProgress0").titleLabel.text);
		Assert.Equal("Bronze unlocked!", Find<MedalProgressDisplay>("MedalProgress0").descriptLabel.text);
		int coins = Coins;

		// back at the desk the medals' rewards are paid one notice at a time, in the medals' order
		play.QuitToMenu(true);
		Until(() => Application.loadedLevelName == "Book");
		Engine.Frames(2);
		UserNotifications notices = Find<UserNotifications>("CanvasNotifications");
		Assert.Equal("Medal Unlocked", notices.titleLabel.text);
		// Each notice pays as it shows: the first adds 25. After two Ok clicks the Kills notice
		// shows with 75 paid in all, so the middle notice also paid 25, and the Kills flags are
		// then cleared.
		Assert.Equal("You have unlocked the Bronze Speed medal! You have been awarded 25 Coins!", notices.bodyLabel.text);
		Assert.Equal(coins + 25, Coins);
		for (int i = 0; i < 2; i++)
		{
			PosterScene.Click(notices, "Ok");
			Engine.RunSeconds(0.5f);
		}
		Assert.Equal("You have unlocked the Bronze Kills medal! You have been awarded 25 Coins!", notices.bodyLabel.text);
		Assert.Equal(coins + 75, Coins);
		Assert.Equal("0 0 0", SecurePlayerPrefs.GetString("MedalKills_rewards"));
		NoErrors();
	}

	[Fact]
	public void AFourthRankIsAnnouncedAsPlatinum()
	{
		// Rank 4 with only the fourth reward flag set is expected to be announced as Platinum,
		// paying 200.
		SecurePlayerPrefs.SetInt("MedalBosses", 4);
		SecurePlayerPrefs.SetString("MedalBosses_rewards", "0 0 0 1");
		Desk();
		Engine.Frame();
		Assert.Equal("You have unlocked the Platinum Bosses medal! You have been awarded 200 Coins!", Find<UserNotifications>("CanvasNotifications").bodyLabel.text);
	}

	[Fact]
	public void TheCabinetShowsTheRankAndTheInfoPanelFillsIn()
	{
		// Kills sits at rank 1 with its animation pending and a count of 60.
		SecurePlayerPrefs.SetInt("MedalKills", 1);
		SecurePlayerPrefs.SetString("MedalKills_anim", "1 0 0");
		SecurePlayerPrefs.SetInt("MedalKills_count", 60);
		// Multikill raised from none to Gold in one mission: every rank passed is flagged
		SecurePlayerPrefs.SetInt("MedalMultikill", 3);
		SecurePlayerPrefs.SetString("MedalMultikill_anim", "1 1 1");
		Desk();
		MedalDisplay cabinet = Find<MedalDisplay>("MedalCabinet");
		Renderer kills = cabinet.medalRenderers[(int)MedalType.KILLS];
		TriggerNewMaterial unlock = kills.GetComponent<TriggerNewMaterial>();
		// Before the medal view opens, the renderer shows the locked material with its particles
		// on.
		Assert.Same(cabinet.lockedMat, kills.sharedMaterial);
		Assert.True(unlock.particles.activeSelf);

		BookCamera camera = Find<BookCamera>("Main Camera");
		camera.GoToMedalView();
		Until(() => kills.GetComponent<Animator>().state == unlock.stateName);
		unlock.TriggerNewMat();
		// Triggering swaps the material to rankMats[rank - 1]: rank 1 gives index 0, and
		// Multikill's rank 3 gives index 2. Each anim string is then cleared.
		Assert.Same(cabinet.rankMats[0], kills.sharedMaterial);
		Assert.Equal("0 0 0", SecurePlayerPrefs.GetString("MedalKills_anim"));
		// Multikill's prefs are checked through the NO_RELOAD renderer.
		Renderer multikill = cabinet.medalRenderers[(int)MedalType.NO_RELOAD];
		Animator jump = multikill.GetComponent<Animator>();
		Until(() => jump.state == unlock.stateName);
		multikill.GetComponent<TriggerNewMaterial>().TriggerNewMat();
		Assert.Same(cabinet.rankMats[2], multikill.sharedMaterial);
		Assert.Equal("0 0 0", SecurePlayerPrefs.GetString("MedalMultikill_anim"));

		// the cabinet left and opened again with no new rank plays nothing
		jump.state = null;
		camera.GoToBookView();
		Engine.RunSeconds(3);
		camera.GoToMedalView();
		Until(() => (camera.transform.position - camera.medalPos.position).magnitude <= 0.05f);
		Engine.RunSeconds(2);
		Assert.Null(jump.state);
		Assert.Same(cabinet.rankMats[2], multikill.sharedMaterial);

		kills.GetComponent<EventTrigger>().Click();
		MedalInfoDisplay info = Find<MedalInfoDisplay>("CanvasMedals");
		Assert.Equal("Kills", info.titleLabel.text);
		// Each rank row shows the count against its threshold: 60/50 is unlocked, 60/200 is
		// locked.
		Assert.Equal("60/50", info.RankILabel.text);
		Assert.Equal(info.unlockedColour, info.RankITitle.color);
		Assert.Equal("60/200", info.RankIILabel.text);
		Assert.Equal(info.lockedColour, info.RankIILabel.color);
		Assert.True(info.medalDisplay3Ranks.activeSelf);
		Assert.True(info.toggle.isStoreOut);
		NoErrors();
	}
}

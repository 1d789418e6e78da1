using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static StoreScene;

// J20-J21: medals earned in missions, their rewards, the cabinet and its info panel
public class MedalTests : EngineTest
{
	[Fact]
	public void AMedalRankReachedInAMissionIsPaidAsCoinsWithANotice()
	{
		AppManagerGame app = App();
		Medals();
		Engine.Frame();
		SecurePlayerPrefs.SetString("Nieuport12BuyableInStore", "Unlocked");
		app.GetComponent<GameManager>().mission = 5;
		LoadScene("3DGameEngland", Results);
		PlaneMovement player = Find<PlaneMovement>("Player");
		for (int i = 0; i < 10; i++) player.IncreaseAmountOfEnemiesKilled();
		Find<GamePlayManager>("GamePlayManager").MissionCompleteCutSceneOver();
		Engine.Frame();
		Assert.Equal(1, SecurePlayerPrefs.GetInt("medal_kills"));
		Assert.Equal("1 0 0", SecurePlayerPrefs.GetString("medal_kills_rewards"));
		int coins = Coins;

		// the medal controller that comes with the desk's cabinet hands over to the kept one, which pays
		Medals();
		Engine.Frame();
		Assert.Single(Object.FindObjectsOfType<MedalController>());
		Assert.Equal(coins + 100, Coins);
		UserNotifications notices = Object.FindObjectOfType<UserNotifications>();
		Assert.Equal("Medal Unlocked", notices.titleLabel.text);
		Assert.Equal("You have unlocked the Bronze Kills medal! You have been awarded 100 Coins!", notices.bodyLabel.text);
		Assert.Equal("0 0 0", SecurePlayerPrefs.GetString("medal_kills_rewards"));
		NoErrors();
	}

	[Fact]
	public void AFourthRankIsAnnouncedAsPlatinum()
	{
		SecurePlayerPrefs.SetInt("medal_bosses", 4);
		SecurePlayerPrefs.SetString("medal_bosses_rewards", "0 0 0 1");
		App();
		Medals();
		Engine.Frame();
		Assert.Equal("You have unlocked the Platinum Bosses medal! You have been awarded 1000 Coins!", Object.FindObjectOfType<UserNotifications>().bodyLabel.text);
	}

	[Fact]
	public void TheCabinetShowsTheRankAndTheInfoPanelFillsIn()
	{
		SecurePlayerPrefs.SetInt("medal_kills", 1);
		SecurePlayerPrefs.SetString("medal_kills_anim", "1 0 0");
		SecurePlayerPrefs.SetInt("medal_kills_count", 12);
		App();
		MedalDisplay cabinet = Medals();
		Engine.Frame();
		Renderer kills = cabinet.medalRenderers[(int)MedalType.KILLS];
		TriggerNewMaterial unlock = kills.GetComponent<TriggerNewMaterial>();
		Assert.Same(cabinet.lockedMat, kills.sharedMaterial);
		Assert.True(unlock.particles.activeSelf);
		cabinet.CheckAnimations();
		Engine.Frame();
		Assert.Equal("MedalUpgrade", kills.GetComponent<Animator>().state);
		unlock.TriggerNewMat();
		Assert.Same(cabinet.rankMats[0], kills.sharedMaterial);
		Assert.Equal("0 0 0", SecurePlayerPrefs.GetString("medal_kills_anim"));

		kills.GetComponent<EventTrigger>().Click();
		MedalInfoDisplay info = Find<MedalInfoDisplay>("CanvasMedals");
		Assert.Equal("Kills", info.titleLabel.text);
		Assert.Equal("12/10", info.RankILabel.text);
		Assert.Equal(info.unlockedColour, info.RankITitle.color);
		Assert.Equal("12/50", info.RankIILabel.text);
		Assert.Equal(info.lockedColour, info.RankIILabel.color);
		Assert.True(info.medalDisplay3Ranks.activeSelf);
		Assert.True(info.toggle.isStoreOut);
		NoErrors();
	}
}

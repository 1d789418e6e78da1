/*
 * Exercises the store scene that StoreScene.Store builds: browsing planes, buying planes,
 * upgrades, paints, crosshairs and plane specials, exchanging war bonds and crediting paid packs.
 * Open launches to the desk with a chosen wallet, marks missions 2 to 5 complete and the Nieuport
 * unlocked, enters the store, and leaves its display plane in hangar for the test. Results are
 * read from the wallet, the SecurePlayerPrefs keys the game writes, App's current choices and the
 * reports.
 */
using CinemaDirector;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J10-J17: the hangar store, reached from the desk after missions 1 to 4 with the Nieuport unlocked
public class StoreTests : StoreScene
{
	StoreDisplayPlane hangar;

	void Open(int coins = 20, int premium = 5, int mission = 0)
	{
		Desk(coins, premium);
		// With missions 2 to 5 complete, the reports carry "4" as the latest mission.
		for (int m = 2; m <= 5; m++) SecurePlayerPrefs.SetInt("MissionComplete" + m, 1);
		SecurePlayerPrefs.SetString("Nieuport12BuyableInStore", "Unlocked");
		Engine.RegisterScene("3DGameStore", Store);
		// Mission 0 enters through the desk's store button; any other mission goes through
		// GoToStoreFromMenu with that mission set.
		if (mission == 0) Click("StoreButton");
		else { Game.mission = mission; Game.GoToStoreFromMenu(); }
		Until(() => Application.loadedLevelName == "3DGameStore");
		Engine.Frame();
		hangar = Find<StoreDisplayPlane>("StoreDisplayPlane");
	}

	[Fact]
	public void PlanesAreBrowsedWithTheirLockAndAnOwnedOneBecomesCurrent()
	{
		Open();
		SecurePlayerPrefs.SetString("CamelBuyableInStore", "Purchased");
		Assert.Equal("3DGameStore", Application.loadedLevelName);
		Assert.Equal("B.E.2c", Find<Text>("PlaneName").text);
		Assert.StartsWith("Royal Aircraft Factory B.E.2c", Find<Text>("PlaneStats").text);
		Assert.True(hangar.mainStartButton.interactable);
		UpgradeSubMenuActivate planeSub = Find<UpgradeSubMenuActivate>("PlaneSub"), paintSub = Find<UpgradeSubMenuActivate>("PaintSub");
		Assert.True(planeSub.moveOnScreen);

		// From BE2C to Nieuport12, which is unlocked but not bought: it is shown black with a buy
		// button and cannot start. Its stats text is inactive, so GameObject.Find returns null,
		// and opening the paint sub-menu here leaves it off screen.
		hangar.ChangePlanes("right");
		Assert.True(hangar.currentPlaneLocked);
		Assert.Equal("Unlocked", hangar.lockPlaneText.text);
		Assert.True(hangar.planeBuyButton.activeSelf);
		Assert.False(hangar.mainStartButton.interactable);
		Assert.Equal(Color.black, Find<Renderer>("Nieuport12_Hanger").material.color);
		Assert.False(Find<Renderer>("BE2C_Hanger").enabled);
		Assert.Null(GameObject.Find("PlaneStats"));
		paintSub.ToggleSubButtonOnScreen();
		Assert.False(paintSub.moveOnScreen);

		hangar.ChangePlanes("right");
		// Triplane is still locked: there is no buy button, only the mission that opens it.
		Assert.Equal("Locked", hangar.lockPlaneText.text);
		Assert.False(hangar.planeBuyButton.activeSelf);
		Assert.Equal("Plane purchasable with coins after mission 12", Find<BuyPlaneButton>("PlaneLockIcon").howManyLevelUntilPlaneUnlock.text);

		// The Camel, owned since the start of the test, becomes current and is saved as index 3,
		// its place in hangar order; now the paint sub-menu opens and the plane one closes.
		hangar.ChangePlanes("right");
		Assert.Equal("Camel", App.currentPlane);
		Assert.Equal(3, SecurePlayerPrefs.GetInt("LastPlaneUsedIndex"));
		Assert.True(hangar.mainStartButton.interactable);
		Assert.StartsWith("Sopwith 2F.1 Ship Camel", Find<Text>("PlaneStats").text);
		paintSub.ToggleSubButtonOnScreen();
		Assert.True(paintSub.moveOnScreen);
		Assert.False(planeSub.moveOnScreen);
		NoErrors();
	}

	[Fact]
	public void ABackSeatMissionTakesOnlyATwoSeater()
	{
		// Mission 11 refuses BE2C and shows the warning; once the Nieuport is owned, browsing to
		// it clears the warning and allows starting.
		Open(mission: 11);
		CantUsePlaneWarning warning = Find<CantUsePlaneWarning>("CantUsePlaneWarning");
		Assert.False(hangar.mainStartButton.interactable);
		Assert.True(warning.mainText.enabled);
		SecurePlayerPrefs.SetString("Nieuport12BuyableInStore", "Purchased");
		hangar.ChangePlanes("right");
		Assert.True(hangar.mainStartButton.interactable);
		Assert.False(warning.mainText.enabled);
	}

	[Fact]
	public void WithoutTheBackSeatWarningAnOwnedPlaneCanStart()
	{
		Open();
		Find<CantUsePlaneWarning>("CantUsePlaneWarning").gameObject.SetActive(false);
		SecurePlayerPrefs.SetString("Nieuport12BuyableInStore", "Purchased");
		hangar.ChangePlanes("right");
		Assert.True(hangar.mainStartButton.interactable);
		Assert.Equal("Nieuport12", App.currentPlane);
	}

	[Fact]
	public void PlanesAreBoughtWithCoinsOrWarBonds()
	{
		Open(coins: 1000, premium: 50);
		SecurePlayerPrefs.SetString("TriplaneBuyableInStore", "Unlocked");
		BuyPlaneButton buy = hangar.planeLockIcon.GetComponent<BuyPlaneButton>();
		hangar.ChangePlanes("right");
		// The Nieuport costs 400, so 1000 − 400 leaves 600. The buy cutscene plays with the main
		// canvas off until ExitCutscenePlaneUnlocked turns it back on.
		Assert.Equal("400", buy.priceOfPlane.text);
		buy.BuyPlane();
		Assert.Equal(600, Coins);
		Assert.Equal("Purchased", SecurePlayerPrefs.GetString("Nieuport12BuyableInStore"));
		Assert.Equal("Nieuport12", App.currentPlane);
		Assert.True(Find<Cutscene>("BuyPlaneAnimation").isPlaying);
		Assert.False(Find<Canvas>("Canvas").enabled);
		Assert.True(Reported("plane_bought", "\"latest_mission_completed\":\"4\""));
		buy.ExitCutscenePlaneUnlocked();
		Assert.True(Find<Canvas>("Canvas").enabled);

		// 600 coins do not buy the Triplane: the premium store opens and nothing changes.
		// BuyPlanePremiumSkip then takes 40 bonds, 50 − 40 = 10, and the report names warbonds.
		hangar.ChangePlanes("right");
		buy.BuyPlane();
		Assert.Equal("OptionsPanelAnimation", Find<SeedStore>("CanvasPremium").showAnimation.state);
		Assert.Equal("Unlocked", SecurePlayerPrefs.GetString("TriplaneBuyableInStore"));
		Assert.Equal(600, Coins);
		buy.BuyPlanePremiumSkip();
		Assert.Equal(10, Premium);
		Assert.Equal("Purchased", SecurePlayerPrefs.GetString("TriplaneBuyableInStore"));
		Assert.Equal("Triplane", App.currentPlane);
		Assert.True(Reported("plane_bought", "\"latest_mission_completed\":\"4\",\"currency_used\":\"warbonds\""));
		NoErrors();
	}

	[Fact]
	public void AnUpgradeLevelIsBoughtForItsPrice()
	{
		Open(coins: 20);
		UpgradePlaneButton durability = Find<UpgradePlaneButton>("DurabilityButton");
		Assert.Equal("30", durability.displayTextPrice.text);
		// With 20 coins the 30-coin first level is refused and the premium store opens.
		durability.buttonPressed(0);
		Assert.Equal(0, SecurePlayerPrefs.GetInt("BE2CDurability"));
		Assert.Equal("OptionsPanelAnimation", Find<SeedStore>("CanvasPremium").showAnimation.state);

		Wallet(200, 0);
		// Level 1 costs 30 (200 − 30 = 170) and level 2 costs 60 (170 − 60 = 110). The third press
		// changes nothing and the price goes blank, so 2 is the last level.
		durability.buttonPressed(0);
		Assert.Equal(170, Coins);
		Assert.Equal(1, SecurePlayerPrefs.GetInt("BE2CDurability"));
		Assert.Equal("60", durability.displayTextPrice.text);
		durability.buttonPressed(0);
		durability.buttonPressed(0);
		Assert.Equal(110, Coins);
		Assert.Equal(2, SecurePlayerPrefs.GetInt("BE2CDurability"));
		Assert.Equal("", durability.displayTextPrice.text);
		Assert.True(Reported("upgrade_purchased", "\"upgrade_new_value\":\"2\""));
		NoErrors();
	}

	[Fact]
	public void APaintIsTriedThenBoughtAndApplied()
	{
		Open(coins: 100);
		DisplaySkinThumbnail thumbnail = Find<DisplaySkinThumbnail>("PaintThumbnail");
		UpgradeVisualButton paint = Find<UpgradeVisualButton>("PaintBuyButton");
		Assert.Equal("14", paint.displayTextPrice.text);
		// Trying paint 2 only previews it on the display plane and thumbnail: it is not owned, App
		// keeps paint 1 and no coins are spent.
		thumbnail.TrySkinFromButton();
		Assert.Equal(2, hangar.currentPaint);
		Assert.True(thumbnail.previewing.gameObject.activeSelf);
		Assert.Equal("BE2C2", thumbnail.GetComponent<Image>().sprite.name);
		Assert.False(hangar.checkIfUserOwnsPaintBeforeLeaving());
		Assert.Equal(1, App.paintNum);
		Assert.Equal(100, Coins);

		// Buying paint 2 costs 14, so 100 − 14 = 86, and the paint is applied and saved.
		paint.BuySkinColor(2);
		Assert.Equal(86, Coins);
		Assert.Equal(2, App.paintNum);
		Assert.Equal(2, SecurePlayerPrefs.GetInt("LastPaintUsed0"));
		Assert.True(hangar.checkIfUserOwnsPaintBeforeLeaving());
		Assert.True(thumbnail.ownSkinCheckMark.enabled);
		Assert.Equal(Color.red, paint.objectToChangeColor.GetComponent<Image>().color);
		NoErrors();
	}

	[Fact]
	public void ACrosshairIsBoughtAndSelected()
	{
		Open(coins: 100);
		UpgradeVisualButton crosshair = Find<UpgradeVisualButton>("CrossHairBuyButton");
		SelectCrosshairAfterPurchase select = Find<SelectCrosshairAfterPurchase>("CrossHairSelectButton");
		select.selectChrosshair();
		Assert.Equal(1, App.crossHairNum);
		// Crosshair 3 costs 42, so 100 − 42 = 58. After a switch back to 1, the select button
		// returns to 3 without charging again.
		crosshair.BuyChrossHair(3);
		Assert.Equal(58, Coins);
		Assert.Equal(3, App.crossHairNum);
		Assert.Equal(3, SecurePlayerPrefs.GetInt("LastCrossHairUsed"));
		Find<SendMessageToAppManager>("CrossHair1Button").SendMessageCrossHair(1);
		Assert.Equal(1, App.crossHairNum);
		select.selectChrosshair();
		Assert.Equal(3, App.crossHairNum);
		Assert.Equal(58, Coins);
		NoErrors();
	}

	[Fact]
	public void ThePlanesSpecialIsUnlockedWithWarBonds()
	{
		Open(premium: 7);
		// 7 bonds are too few: the premium store opens and the special stays locked. With 12 the
		// unlock costs 10, leaving 2, and a frame lets its notice show.
		hangar.UnlockSpecial();
		Assert.Equal("OptionsPanelAnimation", Find<SeedStore>("CanvasPremium").showAnimation.state);
		Assert.Equal(0, SecurePlayerPrefs.GetInt("BE2CBonusUnlocked"));
		Wallet(0, 12);
		hangar.UnlockSpecial();
		Engine.Frame();
		Assert.Equal(2, Premium);
		Assert.Equal(1, SecurePlayerPrefs.GetInt("BE2CBonusUnlocked"));
		Assert.Equal("Double Guns!", hangar.specialText.text);
		Assert.False(hangar.unLockPlaneSpecial.interactable);
		Assert.Equal("Double Guns!", Find<UserNotifications>("CanvasNotifications").bodyLabel.text);
		Assert.True(Reported("plane_special_bought", "\"last_mission_finished\":\"4\""));
		NoErrors();
	}

	[Fact]
	public void WarBondsAreExchangedForCoins()
	{
		Open(coins: 0, premium: 3);
		// With 3 bonds the five-bond exchange changes nothing; the one-bond exchange gives 1 × 120
		// − 20 = 100 coins, and a frame updates both displays.
		Find<CurrencyExchange>("ExchangeWarBonds").AttemptExchange();
		Assert.Equal(3, Premium);
		Find<CurrencyExchange>("ExchangeWarBond").AttemptExchange();
		Engine.Frame();
		Assert.Equal(2, Premium);
		Assert.Equal(100, Coins);
		Assert.Equal("100", Find<Text>("CoinsText").text);
		Assert.Equal("2", Find<Text>("WarBondsText").text);
		Assert.True(Reported("coin_exchange", "\"latest_mission_completed\":\"4\""));
		NoErrors();
	}

	[Fact]
	public void APackIsCreditedOnlyWhenThePurchaseIsPaid()
	{
		Open(coins: 0, premium: 0);
		Engine.Frames(2);
		GameObject pack = GameObject.Find("coins_package_1");
		// A click only starts the purchase; nothing is credited until Paid raises the success and
		// consume events, after which 2000 coins arrive.
		pack.GetComponent<Button>().onClick.Invoke();
		Assert.Contains("GoogleIAB: purchase of coins_package_1 not paid", Engine.Log);
		Assert.Equal(0, Coins);
		Paid("coins_package_1");
		Assert.Equal(2000, Coins);
		Paid("premium_package_1");
		Engine.Frame();
		Assert.Equal(10, Premium);
		Assert.Equal("Transaction Complete", Find<UserNotifications>("CanvasNotifications").titleLabel.text);
		NoErrors();
	}

	[Fact]
	public void TheOptionsPanelReportsTheSavedInversion()
	{
		Desk();
		// An options toggle is built here; opening and closing it with controlsYInvert saved as -1
		// reports that value.
		ToggleStore options = Go("OptionsButton").AddComponent<ToggleStore>();
		options.storePanel = Ui<RectTransform>("OptionsPanel").gameObject;
		Engine.Frame();
		SecurePlayerPrefs.SetInt("controlsYInvert", -1);
		options.ToogleStoreState();
		options.ToogleStoreState();
		Assert.True(Reported("controls_set", "\"vert_inverted\":\"-1\""));
	}
}

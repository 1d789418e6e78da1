/*
 * Sets up the temporary-upgrade panel for the current mission and runs its "buy all" button. Start
 * picks the localized description text, reads one comma-separated row of tempUpgradePerMission to
 * grey out or enable each upgrade entry, keeps one of the first two entries and removes the other
 * from the list, then fills in the description and photo. Every later check (Update, the purchase
 * refresh and buy-all) walks only the entries still in tempUpgradeGameObjects. An entry counts as
 * still buyable while its CanvasGroup is interactable and its BuyButton's Button is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasTempUpgradesDescription : MonoBehaviour {

	public Text tempUpgradeTitle;
	public Text tempUpgradeDescription;
	public Image tempUpgradePicture;
	public TextAsset missionDescription;
	public TextAsset missionDescriptionFR;
	/// <summary>
	/// Each line is one mission row: column 0 holds the chapter number, and column i+1 holds the
	/// flag for tempUpgradeGameObjects[i].
	/// </summary>
	public TextAsset tempUpgradePerMission; /** This is so we know which temp upgrades to show to users of a given mission.*/

	/// <summary>
	/// Each entry needs a CanvasGroup and a child named "BuyButton" that carries an
	/// UpgradeTempButton and a Button.
	/// </summary>
	public System.Collections.Generic.List<GameObject> tempUpgradeGameObjects = new System.Collections.Generic.List<GameObject>();

	/// <summary>
	/// A one-time guard, so the buy-all button state is set up only on the first Update.
	/// </summary>
	bool setBuyAllTempUpgradeButton;
	AppManagerGame appManager; /** So we can review which tempUpgrade are already bought.*/
	public Button buyAllTempUpgradeButton;
	CurrencyManager currencyMgr;
	/// <summary>
	/// This is 3, assigned in Start. It is compared against currency type 1 and spent as "Premium".
	/// </summary>
	private int premiumCostOfBuyAllTempUpgrades;

	/** Set to true once the Menu is active and the canvas has set the price of the temp upgrades.*/
	private bool tempUpgradesMenuIsEnabled;

	void Update () {
		// Start has run by the first Update, so appManager and the trimmed list are ready here.
		if(!setBuyAllTempUpgradeButton) {
			if (appManager.userHasBoughtenAllUpgrades) {
				buyAllTempUpgradeButton.GetComponent<Animator>().Play("WarbondEndIdle");
				buyAllTempUpgradeButton.GetComponent<Button>().enabled = false;
			} else {
				if (!AreAnyTempUpgradesNotUpgradesYet()) {
					buyAllTempUpgradeButton.interactable = false;
				}
			}

			setBuyAllTempUpgradeButton = true;
		}

		if(this.GetComponent<Canvas>().enabled) {
			// Prices are set the first time the canvas is enabled. Nothing in this class clears
			// the flag, so this happens only once.
			if(!tempUpgradesMenuIsEnabled) {
				for(int i = 0; i < tempUpgradeGameObjects.Count; i++) {
					tempUpgradeGameObjects[i].transform.Find("BuyButton").gameObject.GetComponent<UpgradeTempButton>().SetPriceForPlane();
				}
				tempUpgradesMenuIsEnabled = true;
			}
		}
	
	}

	void Start () {
		appManager = GameObject.Find ("AppManager").GetComponent<AppManagerGame>();
		tempUpgradeTitle.text = GameObject.Find ("AppManager").GetComponent<GameManager>().missionTitle;
		currencyMgr = FindObjectOfType<CurrencyManager>();
		premiumCostOfBuyAllTempUpgrades = 3;

		string tempLang = appManager.language;
		string[] missionDescriptionInLinesActual;
		if(tempLang == "FR") {
			missionDescriptionInLinesActual = missionDescriptionFR.text.Split(char.Parse("@"));
		} else {
			missionDescriptionInLinesActual = missionDescription.text.Split(char.Parse("@"));
		}

		/** Set which temp upgrades to show and which not to show.*/
		int chapNum = GameObject.Find("AppManager").GetComponent<GameManager>().GetMission() - 1;
		// A mission number of 0 or below gives no row to read, so greying, trimming, description
		// and photo are all skipped.
		if(chapNum <= -1) {
			return;
		}

		string[] upgradesForMission = tempUpgradePerMission.text.Split(char.Parse("\n"));
		string curChapMissions = upgradesForMission[chapNum];
		string[] curMissionUnlocksActual = curChapMissions.Split(char.Parse(","));

		/** 0 is display, so we ignore it because that's where the chapter Num is.*/
		for(int i = 0; i < tempUpgradeGameObjects.Count; i++) {
			// For example, the row "3,1,0,1" enables entry 0, greys out entry 1 and enables entry
			// 2. A "0" gives alpha 0.3 and no interaction.
			if(curMissionUnlocksActual[i+1] == "0") { /** Grey Out*/
				this.tempUpgradeGameObjects[i].GetComponent<CanvasGroup>().alpha = 0.3f;
				this.tempUpgradeGameObjects[i].GetComponent<CanvasGroup>().interactable = false;
			} else { /** Don't grey out.*/
				this.tempUpgradeGameObjects[i].GetComponent<CanvasGroup>().alpha = 1.0f;
				this.tempUpgradeGameObjects[i].GetComponent<CanvasGroup>().interactable = true;
			}
		}

		/** Remove first or second object depending on if we are supposed to have this upgrade.*/
		if(!this.tempUpgradeGameObjects[0].GetComponent<CanvasGroup>().interactable) {
			this.tempUpgradeGameObjects[0].SetActive(false);
			this.tempUpgradeGameObjects.Remove(this.tempUpgradeGameObjects[0]);
		} else {
			this.tempUpgradeGameObjects[1].SetActive(false);
			this.tempUpgradeGameObjects.Remove(this.tempUpgradeGameObjects[1]);
		}

		// Indexed by the mission number itself, not minus one, so the text before the first '@' is
		// never shown for a mission of 1 or more.
		tempUpgradeDescription.text = missionDescriptionInLinesActual[GameObject.Find ("AppManager").GetComponent<GameManager>().GetMission()];
		tempUpgradePicture.sprite = Resources.Load<Sprite>("3DGame/UI/Store/MissionPhotos/Mission" + GameObject.Find ("AppManager").GetComponent<GameManager>().GetMission());

		if (!AreAnyTempUpgradesNotUpgradesYet()) {
			buyAllTempUpgradeButton.interactable = false;
		}
	}

	public void RefreshButtonAfterPurchase(GameObject ButtonThatWasBought) {
		// Once nothing is left that can be bought, buy-all is greyed out.
		if (!AreAnyTempUpgradesNotUpgradesYet()) {
			buyAllTempUpgradeButton.interactable = false;
		}
	}
	
	public void BuyAllAvaiableTempUpgrades() {
		// When the balance is short, the premium store opens and nothing is spent or unlocked.
		if(currencyMgr.GetAmountOfCurrency( 1 ) < premiumCostOfBuyAllTempUpgrades) {
			GameObject.Find("CanvasPremium").GetComponent<SeedStore>().ShowStore();
			return;
		}

		int warbondsBefore = currencyMgr.GetAmountOfCurrency( 1 );
		int numBought = 0;

		// Each unlocked entry's animation delay: the first gets 1.0 and each next one gets 0.5
		// more, so three purchases animate at 1.0, 1.5 and 2.0.
		float i = 1.0f;
		currencyMgr.SpendCurrency("Premium", premiumCostOfBuyAllTempUpgrades);

		for(int a = 0; a < tempUpgradeGameObjects.Count; a++) {
			// Greyed entries and entries whose BuyButton is inactive are skipped, and numBought
			// counts only the ones unlocked here.
			if(tempUpgradeGameObjects[a].GetComponent<CanvasGroup>().interactable && tempUpgradeGameObjects[a].transform.Find("BuyButton").gameObject.activeInHierarchy) { /** We should have this upgrade if it's interaciton on the CanvasGroup is true.*/
				appManager.SetTempUpgrade(tempUpgradeGameObjects[a].transform.Find("BuyButton").gameObject.GetComponent<UpgradeTempButton>().upgradeNum);
				tempUpgradeGameObjects[a].transform.Find("BuyButton").gameObject.GetComponent<UpgradeTempButton>().moneySpend = 0;
				StartCoroutine( tempUpgradeGameObjects[a].transform.Find("BuyButton").gameObject.GetComponent<UpgradeTempButton>().SetAnimationInvoke(i) );
				tempUpgradeGameObjects[a].transform.Find("BuyButton").gameObject.GetComponent<Button>().enabled = false;
				
				i += 0.5f;

				numBought++;
			}
		}

		buyAllTempUpgradeButton.gameObject.GetComponent<Animator>().Play("WarbondToCheckmark");
		buyAllTempUpgradeButton.gameObject.GetComponent<AudioSource>().Play();
		buyAllTempUpgradeButton.gameObject.GetComponent<Button>().enabled = false;
		// This flag makes the buy-all button start in its finished state the next time this
		// panel's first Update runs.
		appManager.userHasBoughtenAllUpgrades = true;

		/** Analytics.*/
		GameManager gameMgr = FindObjectOfType<GameManager>();
		// If no GameManager is found, "-1" is sent as the mission number. The balance sent is the
		// one from before the spend.
		SeedAnalytics.GetInstance().ReportValue("buy_all_boosts", SeedAnalytics.EncodeValueParameters(new string[] { "mission_number", "num_upgrades", "warbonds_before" }, new string[] { gameMgr == null ? "-1" : "" + gameMgr.mission, "" + numBought, "" + warbondsBefore }));
	}

	public bool AreAnyTempUpgradesNotUpgradesYet() {
		for(int i = 0; i < tempUpgradeGameObjects.Count; i++) {
			// An empty list returns false.
			if(tempUpgradeGameObjects[i].GetComponent<CanvasGroup>().interactable && tempUpgradeGameObjects[i].transform.Find("BuyButton").gameObject.GetComponent<Button>().enabled) {
				return true;
			}
		}

		return false;
	}

}

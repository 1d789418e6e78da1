/*
 * Drives the hangar store screen: it cycles through six plane models found by name, shows only the
 * selected one, and locks or unlocks the UI around it. Awake reads the starting index from
 * AppManagerGame and calls LoadNewPlane. After that, ChangePlanes, BuyPlaneRefresh and a return
 * request picked up in Update each run LoadNewPlane and then ReloadButtons. LoadNewPlane decides
 * from SecurePlayerPrefs whether the plane is owned, blacks it out if not, and otherwise makes it
 * AppManagerGame's current plane, which the bonus ("special") checks read by name. UnlockSpecial
 * spends premium currency on that bonus and sets a flag so the next ReloadButtons keeps the
 * purchase animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreDisplayPlane : MonoBehaviour {
	
	/// <summary>
	/// Hangar models indexed like planeTypeName, filled in Awake by finding "&lt;name&gt;_Hanger"
	/// objects, so all six must exist in the scene when Awake runs.
	/// </summary>
	private GameObject[] planesDisplayInStore;
	/// <summary>
	/// Selected plane; ChangePlanes keeps it in 0–5 by wrapping around.
	/// </summary>
	public int planeIndex;
	private GameObject appManager;
	/// <summary>
	/// The order here defines what each planeIndex means and matches the six price slots in
	/// StoreUpgradeValues; the names also build the hangar object names and paint texture paths.
	/// </summary>
	public string[] planeTypeName = new string[]{"BE2C", "Nieuport12", "Triplane", "Camel", "Bristol", "Snipe"};
	public GameObject[] paintButtons;
	public bool TEMPPLANELOCK = false;
    /// <summary>
    /// Set by LoadNewPlane when the shown plane is not owned; it disables the start button, and
    /// ToggleStore reads it to force its panels out.
    /// </summary>
    public bool currentPlaneLocked;
    public GameObject planeLockIcon;
    public GameObject planeBuyButton;
    public int currentPaint;
    public bool displayedPaintWarningToUser = false;
    public Text planeNameDisplayText;

    public Button mainStartButton;
    public Button leftButton;
    public Button rightButton;
    public Image lockedPlaneGraphics;
    public Text lockPlaneText;
    public Sprite lockedSprite;
    public Sprite unLockedSprite;

    private CurrencyManager currencyMgr;
    private int premiumCostOfBuyAllTempUpgrades;

    public Button unLockPlaneSpecial;
    public Text specialText;
    public GameObject specialStat;
    /// <summary>
    /// Resting anchored position taken from the scene in Awake; it becomes the target once the
    /// bonus is owned.
    /// </summary>
    private Vector3 specialStatOutPostion;
    /// <summary>
    /// Target that Update eases specialStat toward every frame.
    /// </summary>
    private Vector3 specialStatCurrentPos;

    /// <summary>
    /// Set by UnlockSpecial so that the ReloadButtons call it triggers skips replaying the idle
    /// animations and leaves "WarbondToCheckmark" running; ReloadButtons clears it afterwards.
    /// </summary>
    private bool cancelStateAnimation = false;

	
	// Use this for initialization
	void Awake () {
		appManager = GameObject.Find("AppManager");
        planeNameDisplayText = GameObject.Find("PlaneName").GetComponent<Text>();
		planesDisplayInStore = new GameObject[6];
        // Read before anything moves the panel, since this value is used as its shown position.
        specialStatOutPostion = specialStat.GetComponent<RectTransform>().anchoredPosition;
		planeIndex = appManager.GetComponent<AppManagerGame>().currentPlaneIndex;
        currencyMgr = FindObjectOfType<CurrencyManager>();
        premiumCostOfBuyAllTempUpgrades = 2;
		for(int i = 0; i < 6; i++){
			planesDisplayInStore[i] = GameObject.Find(planeTypeName[i]+"_Hanger");
		}

        // First visit only: the tutorial canvas is shown and the flag is written at once, so it
        // will not show again even if the screen is left straight away.
        if (SecurePlayerPrefs.GetInt("DoneStoreTutorial") == 0) {
            GameObject.Find("CanvasStoreTutorial").GetComponent<Canvas>().enabled = true;
            SecurePlayerPrefs.SetInt("DoneStoreTutorial", 1);
        }

        // Read before LoadNewPlane runs, so the bonus state reflects whatever
        // AppManagerGame.currentPlane holds on entry.
        if (SecurePlayerPrefs.GetInt(appManager.GetComponent<AppManagerGame>().currentPlane + "BonusUnlocked") == 1)
        {
            unLockPlaneSpecial.GetComponent<Animator>().Play("WarbondEndIdle");
            unLockPlaneSpecial.interactable = false;
            if (!PlaneNeedBackSeatGunner())
            {
                specialText.text = "Double Guns!";
            }
            else
            {
                specialText.text = "Back Seat Gunner!";
            }
            
            specialStatCurrentPos = specialStatOutPostion;
        }
        else
        {
            unLockPlaneSpecial.GetComponent<Animator>().Play("WarbondStartIdle");
            unLockPlaneSpecial.interactable = true;
            unLockPlaneSpecial.transform.GetChild(0).GetComponent<Text>().text = SecurePlayerPrefs.GetInt(appManager.GetComponent<AppManagerGame>().currentPlane + "PremiumPriceForBonus").ToString();
            specialText.text = string.Empty;
            // Not bought: the stat panel is parked at x = -255, keeping its original y and z, and
            // the button label shows the stored premium price.
            specialStatCurrentPos = new Vector3(-255f, specialStatOutPostion.y, specialStatOutPostion.z);
        }
		LoadNewPlane ();
	}
	
	// Update is called once per frame
	void Update () {
		// A nonzero value asks this screen to show that plane index. It is reset to 0 so it
		// applies once, and because 0 means no request, index 0 cannot be requested this way.
		if(appManager.GetComponent<AppManagerGame>().tempPlaneToReturnToInStore != 0){
			planeIndex = appManager.GetComponent<AppManagerGame>().tempPlaneToReturnToInStore;
			appManager.GetComponent<AppManagerGame>().tempPlaneToReturnToInStore = 0;
			// An empty direction leaves planeIndex as just set and only reloads.
			ChangePlanes(string.Empty);
		}


        // Covers 5% of the remaining distance each frame: a 100-unit gap shrinks to 95, then to
        // 90.25, so the speed depends on the frame rate.
        specialStat.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(specialStat.GetComponent<RectTransform>().anchoredPosition, specialStatCurrentPos, 0.05f);
	}
	
	/// <summary>
	/// Steps the selection with wrap-around (left from 0 gives 5, right from 5 gives 0); any other
	/// string reloads the same plane. Paint is reset to 1 before loading so the new plane shows its
	/// first paint. LoadNewPlane must run before ReloadButtons because it may update currentPlane,
	/// which the bonus checks read.
	/// </summary>
	public void ChangePlanes(string direction){
		if(direction == "left"){
			planeIndex--;
			if(planeIndex < 0){
				planeIndex = 5;
			}
		}
		if(direction == "right"){
			planeIndex++;
			if(planeIndex > 5){
				planeIndex = 0;
			}
		}
        appManager.GetComponent<AppManagerGame>().paintNum = 1;
		LoadNewPlane();
        ReloadButtons();
        leftButton.interactable = true;
        rightButton.interactable = true;
	}

    /// <summary>
    /// Re-shows all paint buttons and tells every object tagged UpgradeSubMenuButtons to refresh
    /// for the plane. It then redraws the bonus button and stat panel from the stored BonusUnlocked
    /// flag for currentPlane, unless UnlockSpecial has just asked to keep its animation.
    /// </summary>
    public void ReloadButtons() {
        for (int i = 0; i < paintButtons.Length; i++) {
            paintButtons[i].SetActive(true);
        }
        var upgradeInterface = GameObject.FindGameObjectsWithTag("UpgradeSubMenuButtons");
        foreach (GameObject item in upgradeInterface) {
            item.SendMessage("ChangePlaneUpgradeButtons", SendMessageOptions.DontRequireReceiver);
        }
        if (!cancelStateAnimation)
        {
            if (SecurePlayerPrefs.GetInt(appManager.GetComponent<AppManagerGame>().currentPlane + "BonusUnlocked") == 1)
            {
                unLockPlaneSpecial.GetComponent<Animator>().Play("WarbondEndIdle");
                unLockPlaneSpecial.interactable = false;
                if (!PlaneNeedBackSeatGunner())
                {
                    specialText.text = "Double Guns!";
                }
                else
                {
                    specialText.text = "Back Seat Gunner!";
                }
                specialStatCurrentPos = specialStatOutPostion;
                // Re-runs localisation on the English text just assigned.
                specialText.GetComponent<ChangeUIObjectLanguage>().ChangeLanguage();
            }
            else
            {
                unLockPlaneSpecial.GetComponent<Animator>().Play("WarbondStartIdle");
                unLockPlaneSpecial.interactable = true;
                unLockPlaneSpecial.transform.GetChild(0).GetComponent<Text>().text = SecurePlayerPrefs.GetInt(appManager.GetComponent<AppManagerGame>().currentPlane + "PremiumPriceForBonus").ToString();
                specialText.text = string.Empty;
                specialStatCurrentPos = new Vector3(-255f, specialStatOutPostion.y, specialStatOutPostion.z);
            }
        }
        cancelStateAnimation = false;
    }

	/// <summary>
	/// Resets every model to white and hides it, then shows only the selected one with the current
	/// paint number. Ownership comes from "&lt;name&gt;BuyableInStore": an empty value or
	/// "Unlocked" means not owned, and any other value means owned.
	/// </summary>
	private void LoadNewPlane(){
        currentPlaneLocked = false;
		planeNameDisplayText.text = appManager.GetComponent<AppManagerGame>().planeNameDisplayArray[planeIndex];
		for(int i = 0; i < 6; i++){
			for(int j = 0; j < planesDisplayInStore[i].GetComponent<Renderer>().materials.Length; j++){
				planesDisplayInStore[i].GetComponent<Renderer>().materials[j].color = Color.white;
			}
			if(planesDisplayInStore[i].GetComponent<Renderer>().enabled){
				planesDisplayInStore[i].GetComponent<Renderer>().enabled =false;
			}				
		}
		GameObject.Find(planeTypeName[planeIndex]+"_Hanger").GetComponent<Renderer>().enabled = true;
		GameObject.Find(planeTypeName[planeIndex]+"_Hanger").GetComponent<Renderer>().material.mainTexture = Resources.Load<Texture>("3DGame/Upgrade/Paint/"+planeTypeName[planeIndex]+"Textures/"+planeTypeName[planeIndex]+"_D"+appManager.GetComponent<AppManagerGame>().paintNum);
        var goObject = GameObject.Find(planeTypeName[planeIndex]+"_Hanger");
        // Not owned: the materials are tinted black as a silhouette, the lock icon is shown, and
        // the upgrade panels are told to toggle, which ToggleStore resolves to "out" because
        // currentPlaneLocked is already true.
        if (SecurePlayerPrefs.GetString(planeTypeName[planeIndex]+"BuyableInStore") == "" || SecurePlayerPrefs.GetString(planeTypeName[planeIndex]+"BuyableInStore") == "Unlocked")
        {
            for (int i = 0; i < goObject.GetComponent<Renderer>().materials.Length; i++)
            {
                goObject.GetComponent<Renderer>().materials[i].color = Color.black;
            }
            currentPlaneLocked = true;
            GameObject.Find("UpgradeMenuBackground").SendMessage("ToogleStoreState");
            GameObject.Find("UpgradeMainMenu").SendMessage("ToogleStoreState");
            planeLockIcon.SetActive(true);
            planeLockIcon.GetComponent<BuyPlaneButton>().ChangePlaneUpgradeButtons();
            // "Unlocked" means the plane can be bought, so the buy button appears; the empty value
            // keeps the button hidden and shows the locked sprite.
            if (SecurePlayerPrefs.GetString(planeTypeName[planeIndex]+"BuyableInStore") == "Unlocked")
            {
                planeBuyButton.SetActive(true);
                lockedPlaneGraphics.GetComponent<Image>().sprite = unLockedSprite;
                lockPlaneText.text = appManager.GetComponent<LanguageUITextLoader>().getTranslation("Unlocked");
            }
            else
            {
                planeBuyButton.SetActive(false);
                lockedPlaneGraphics.GetComponent<Image>().sprite = lockedSprite;
                lockPlaneText.text = appManager.GetComponent<LanguageUITextLoader>().getTranslation("Locked");
            }
        }
        else
        {
            // Owned: only here does the selection become AppManagerGame's current plane, so
            // browsing planes that are not owned leaves currentPlane as it was.
            GameObject.Find("AppManager").GetComponent<AppManagerGame>().SetCurrentPlane(planeTypeName[planeIndex],planeIndex);
            ReloadPaint(GameObject.Find("AppManager").GetComponent<AppManagerGame>().paintNum);
            planeLockIcon.SetActive(false);
            GameObject.Find("UpgradeMenuBackground").SendMessage("ToogleStoreState");
            GameObject.Find("UpgradeMainMenu").SendMessage("ToogleStoreState");
        }

        // Lets the warning object evaluate this plane before its verdict is read below.
        if (GameObject.Find("CantUsePlaneWarning") != null) {
            GameObject.Find("CantUsePlaneWarning").SendMessage("SetIsThisPlaneAllowed", planeTypeName[planeIndex]);    
        }       
        // Start is enabled only for an owned plane that the warning object, if present, allows;
        // with no warning object, only ownership counts.
        if ((GameObject.Find("CantUsePlaneWarning") == null || GameObject.Find("CantUsePlaneWarning").GetComponent<CantUsePlaneWarning>().isPlaneAllowed()) && !currentPlaneLocked) {
            mainStartButton.interactable = true;
        }
        else {
            mainStartButton.interactable = false;
        }
	}

    /// <summary>
    /// Swaps both the diffuse (_D) and _SpecGlossMap (_S) textures for the given paint. For
    /// example, Camel paint 3 loads ".../CamelTextures/Camel_D3" and "Camel_S3". It also records
    /// the paint as currentPaint for the ownership check.
    /// </summary>
    public void ReloadPaint(int PaintNum) {
        displayedPaintWarningToUser = false;
        currentPaint = PaintNum;
        GameObject.Find(planeTypeName[planeIndex] + "_Hanger").GetComponent<Renderer>().material.mainTexture = Resources.Load<Texture>("3DGame/Upgrade/Paint/" + planeTypeName[planeIndex] + "Textures/" + planeTypeName[planeIndex] + "_D" + PaintNum);
        GameObject.Find(planeTypeName[planeIndex] + "_Hanger").GetComponent<Renderer>().material.SetTexture("_SpecGlossMap", Resources.Load<Texture>("3DGame/Upgrade/Paint/" + planeTypeName[planeIndex] + "Textures/" + planeTypeName[planeIndex] + "_S" + PaintNum));
	}

    /// <summary>
    /// Full refresh in the same order as ChangePlanes, without changing planeIndex or paint.
    /// </summary>
    public void BuyPlaneRefresh() {
        LoadNewPlane();
        ReloadButtons();
	}
	/// <summary>
	/// A stored paint price of 0 counts as owned; StoreUpgradeValues sets price 1 of each paint to
	/// 0, so the first paint passes after that setup.
	/// </summary>
	public bool checkIfUserOwnsPaintBeforeLeaving(){
        if (SecurePlayerPrefs.GetInt("Paint" + appManager.GetComponent<AppManagerGame>().currentPlane + "Price" + currentPaint) == 0)
            return true;
        return false;
	}

    /// <summary>
    /// Buys the bonus for currentPlane with currency type 1. Too little currency opens the premium
    /// store and returns without a refresh. Enough currency plays the checkmark animation, spends
    /// the stored price, saves the flag, shows a notification and reports analytics. If the bonus
    /// is already owned, the method goes straight to the refresh.
    /// </summary>
    public void UnlockSpecial() {
        var appMgr = appManager.GetComponent<AppManagerGame>();
        if (SecurePlayerPrefs.GetInt(appMgr.currentPlane + "BonusUnlocked") == 0) {
            if(currencyMgr.GetAmountOfCurrency(1) < SecurePlayerPrefs.GetInt(appManager.GetComponent<AppManagerGame>().currentPlane + "PremiumPriceForBonus")) {
                GameObject.Find("CanvasPremium").GetComponent<SeedStore>().ShowStore();
                return;
            }

            unLockPlaneSpecial.GetComponent<Animator>().Play("WarbondToCheckmark");
            unLockPlaneSpecial.interactable = false;
            unLockPlaneSpecial.GetComponent<AudioSource>().Play();
            // Keeps the ReloadButtons call at the end from overwriting the checkmark animation.
            cancelStateAnimation = true;

            // Balance before spending, kept for the analytics report.
            var tempStat = currencyMgr.GetAmountOfCurrency(1);
            currencyMgr.SpendCurrency("Premium", SecurePlayerPrefs.GetInt(appMgr.currentPlane + "PremiumPriceForBonus"));
            SecurePlayerPrefs.SetInt(appMgr.currentPlane + "BonusUnlocked", 1);
            

            if (PlaneNeedBackSeatGunner())
            {
                UserNotifications.AddAndShowNewBasicNotification("You Have Unlocked:", "Back Seat Gunner!", "Unlock_Icon", true);
            }
            else
            {
                UserNotifications.AddAndShowNewBasicNotification("You Have Unlocked:", "Double Guns!", "Unlock_Icon", true);
            }

            if (!PlaneNeedBackSeatGunner())
            {
                specialText.text = "Double Guns!";
            }
            else
            {
                specialText.text = "Back Seat Gunner!";
            }
            specialStatCurrentPos = specialStatOutPostion;
            specialText.GetComponent<ChangeUIObjectLanguage>().ChangeLanguage();

            // Finds the highest completed mission by scanning keys MissionComplete36 down to
            // MissionComplete1. The stored value is zero-based: if MissionComplete5 is the
            // highest, the result is 4, and if none is set, it stays 0.
            int latestMission = 0;
            for (int i = 35; i >= 0; i--)
            {
                if (SecurePlayerPrefs.GetInt("MissionComplete"+(i+1)) != 0)
                {
                    latestMission = i;
                    break;
                }
            }

            string[] keys = { "plane_name", "warbonds_before", "last_mission_finished" };
            string[] values = { "" + appMgr.currentPlane, "" + tempStat, "" + latestMission };
            SeedAnalytics.GetInstance().ReportValue("plane_special_bought", SeedAnalytics.EncodeValueParameters(keys, values));
        }
        GameObject.Find("StoreDisplayPlane").GetComponent<StoreDisplayPlane>().ReloadButtons();
    }

    /// <summary>
    /// Nieuport12 and Bristol get a rear gunner as their bonus, and every other plane gets double
    /// guns. The check reads AppManagerGame.currentPlane, not planeIndex.
    /// </summary>
    public bool PlaneNeedBackSeatGunner()
    {
        if (appManager.GetComponent<AppManagerGame>().currentPlane == "Nieuport12" || appManager.GetComponent<AppManagerGame>().currentPlane == "Bristol")
        {
            return true;
        }
        return false;
    }
}

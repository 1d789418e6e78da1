/*
 * Drives one upgrade row of the plane store. Start caches the original positions of the UI parts,
 * finds the shared AppManager components, gets the upgrade type from the parent object's name and
 * calls ChangePlaneUpgradeButtons. That method reads the current, maximum and bonus levels and the
 * next price from SecurePlayerPrefs, sets target positions for the bars and the bonus arrow, and
 * picks the price-circle animation. buttonPressed reports the purchase, spends the coins, saves
 * the new level and asks StoreDisplayPlane to reload its buttons. Update eases the bars toward
 * their targets every frame and turns the button off while the price circle is in a purchase or
 * end state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradePlaneButton : MonoBehaviour
{
    private AppManagerGame appManager;
    private UpgradeValuesLoader upgradeValuesLoader;

    public GameObject star1, star2, star3;

    public int upgradeNum = 0;
    public string upgradeType;
    public int maxUpgradeNum = 0;
    public int bonusUpgradeNum = 0;
    public int moneySpend = 0;

    //use for animation
    public GameObject outSideBar, stat, bonusUpgradeArrow;

    //use for coloring
    public Sprite tabEmpty, tabTemp, tabFull;

    //use for get names
    public GameObject upgradeName;

    public Vector3 originalPosOutSideBar;
    public Vector3 originalPosStat;
    public Vector3 goalPosOutSideBar;
    public Vector3 goalPosStat;

    //Display Text
    public Text displayTextPrice;

    //Upgrade Button
    public GameObject priceCircle;

    public Sprite checkmark;
    public Sprite originalPaintCircleSprite;

    public RuntimeAnimatorController buyAnimation;
    public RuntimeAnimatorController buyCompleteAnimation;

    /// <summary>
    /// Set by buttonPressed and cleared at the end of ChangePlaneUpgradeButtons, so it only affects
    /// the first refresh after a purchase.
    /// </summary>
    bool wasPressedAndShouldAnimate = false;
    public Vector3 bonusUpgradeArrowOrgPos;
    /// <summary>
    /// X position the bonus arrow reaches when its interpolation factor hits 1.
    /// </summary>
    public float bonusUpgradeArrowEndPos = 127.7f;

    // Use this for initialization
    void Start ()
    {
        originalPaintCircleSprite = priceCircle.GetComponent<Image>().sprite;

        originalPosOutSideBar = outSideBar.GetComponent<RectTransform>().anchoredPosition;
        originalPosStat = stat.GetComponent<RectTransform>().anchoredPosition;
        bonusUpgradeArrowOrgPos = bonusUpgradeArrow.GetComponent<RectTransform>().anchoredPosition;
        appManager = GameObject.Find("AppManager").GetComponent<AppManagerGame>();
        upgradeValuesLoader = GameObject.Find("AppManager").GetComponent<UpgradeValuesLoader>();

        //get label upgrade type
        upgradeType = this.transform.parent.name;
        // Cuts the last three characters from the parent's name, so a parent named "SpeedTab"
        // gives "Speed". The parent name must be at least three characters long, or Substring
        // throws.
        upgradeType = upgradeType.Substring(0, upgradeType.Length - 3);

        ChangePlaneUpgradeButtons();
    }

    /// <summary>
    /// The price charged is the moneySpend field set by ChangePlaneUpgradeButtons. It is zero at
    /// max level, so the level check below is what stops a purchase there.
    /// </summary>
    public void buttonPressed(int MoneySpend2)
    {   
        if (!appManager.canTheyAffordMoney(moneySpend))
        {
            GameObject.Find("CanvasPremium").GetComponent<SeedStore>().ShowStore();
        }
        else
        {
            if ((upgradeNum < maxUpgradeNum) && (appManager.canTheyAffordMoney(moneySpend)))
            {
                wasPressedAndShouldAnimate = true;

                priceCircle.GetComponent<Animator>().Play("CoinPurchase");

                GetComponent<AudioSource>().Play();

                {
                    string[] parameterNames =
                    {
                        "plane_name",
                        "upgrade_name",
                        "upgrade_new_value",
                        "coins_before",
                    };
                    // These values line up by index with parameterNames. upgrade_new_value is the
                    // level after this purchase.
                    string[] parameterValues =
                    {
                        appManager.currentPlane,
                        upgradeType,
                        "" + (upgradeNum+1),
                        "" + appManager.getMoney(),
                    };
                        
                    SeedAnalytics.GetInstance().ReportValue("upgrade_purchased",
                        SeedAnalytics.EncodeValueParameters
                        (
                            parameterNames, parameterValues
                        )
                    );
                }

                // The analytics event is sent before this step, so coins_before holds the balance
                // from before spendMoney.
                upgradeNum++;
                appManager.spendMoney(moneySpend);

                // The key is the plane name plus the upgrade type, the same key
                // ChangePlaneUpgradeButtons reads the current level from.
                SecurePlayerPrefs.SetInt(appManager.currentPlane + upgradeType, upgradeNum);

                GameObject.Find("StoreDisplayPlane").GetComponent<StoreDisplayPlane>().ReloadButtons();
            }
        }
    }

    void unlockTabColor(GameObject tab)
    {
        tab.GetComponent<Image>().sprite = tabFull;
    }

    void resetTabColor(GameObject tab)
    {
        tab.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        tab.GetComponent<Image>().sprite = tabEmpty;
    }

    void LightUpUnlockedTabs()
    {
        // Each level moves the stat bar 5% of the way from x -255 to 0. For example, level 3 gives
        // a factor of 0.2 and x = -204. Lerp clamps the factor, so level 19 and above all land at
        // 0.
        goalPosStat = new Vector3(Mathf.Lerp(-255, 0, (upgradeNum+1) * .05f), originalPosStat.y, originalPosStat.z);
    }

    public void ChangePlaneUpgradeButtons()
    {
        //set max upgrade number
        maxUpgradeNum = SecurePlayerPrefs.GetInt(appManager.currentPlane + upgradeType + "Max");
        // A negative bonus level hides the arrow. It is still positioned below.
        bonusUpgradeNum = SecurePlayerPrefs.GetInt(appManager.currentPlane + upgradeType + "Bonus");
        
        if (bonusUpgradeNum < 0)
        {
            bonusUpgradeArrow.GetComponent<Image>().enabled = false;
        }
        else
        {
            bonusUpgradeArrow.GetComponent<Image>().enabled = true;
        }

        //update bonus arrow to the amount of upgrades the plane has
        bonusUpgradeArrow.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(bonusUpgradeArrowOrgPos, new Vector3(bonusUpgradeArrowEndPos, bonusUpgradeArrowOrgPos.y, bonusUpgradeArrowOrgPos.z), (bonusUpgradeNum + 1) * .05f);

        // Uses the same mapping as the stat bar but with the maximum level, so the outer bar marks
        // the cap. For example, maxUpgradeNum 9 gives a factor of 0.5 and x = -127.5.
        goalPosOutSideBar = new Vector3(Mathf.Lerp(-255, 0, (maxUpgradeNum + 1) * .05f), originalPosOutSideBar.y, originalPosOutSideBar.z);

        //grab current upgrades
        upgradeNum = SecurePlayerPrefs.GetInt(appManager.currentPlane + upgradeType);

        //update colors
        LightUpUnlockedTabs();

        // The price key is built from the upgrade type and the current level, not the plane. A
        // price of 0 is treated below as fully upgraded, whether it comes from reaching max or
        // from the stored value.
        if (upgradeNum != maxUpgradeNum)
            moneySpend = SecurePlayerPrefs.GetInt(upgradeType + "Price" + upgradeNum);
        else
            moneySpend = 0;

        string newText;
        if (moneySpend != 0)
        {
            newText = moneySpend.ToString();
            if (!wasPressedAndShouldAnimate)
            {
                priceCircle.GetComponent<Animator>().Play("CoinStartIdle");

            }
            this.GetComponent<Button>().interactable = true;
        }
        else
        {
            newText = "";
            // A purchase that just reached the final level plays the coin-to-checkmark transition.
            // A refresh without a purchase shows the end idle directly.
            if (wasPressedAndShouldAnimate)
            {
                priceCircle.GetComponent<Animator>().Play("CoinToCheckmark");
            }
            else
            {
                priceCircle.GetComponent<Animator>().Play("CoinEndIdle");
            }
            this.GetComponent<Button>().interactable = false;
        }

        displayTextPrice.text = newText;

        // Cleared here so that later refreshes not caused by a purchase do not replay the purchase
        // transitions.
        wasPressedAndShouldAnimate = false;
    }

    void Update()
    {
        //animate bars
        outSideBar.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(outSideBar.GetComponent<RectTransform>().anchoredPosition, goalPosOutSideBar, .1f);
        stat.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(stat.GetComponent<RectTransform>().anchoredPosition, goalPosStat, .1f);


        // Runs every frame and overrides the interactable value set by ChangePlaneUpgradeButtons.
        // Any of these three states disables the button, which blocks repeat taps during the
        // purchase animation and keeps maxed rows off.
        if (priceCircle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CoinEndIdle")
            || priceCircle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CoinToCheckmark")
            || priceCircle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CoinPurchase")
            )
        {
            // The button is only disabled when the animator has a controller assigned.
            if (priceCircle.GetComponent<Animator>().runtimeAnimatorController != null)
            { 
                this.GetComponent<Button>().interactable = false;
            }
            else
            {
                this.GetComponent<Button>().interactable = true;
            }
        }
        else
        {
            this.GetComponent<Button>().interactable = true;
        }
    
    }

    /// <summary>
    /// For the listed planes, caps the weapons upgrade at two levels, or one for BE2C, and hides
    /// the stars past the cap.
    /// </summary>
    void SetDisplayStarAmount()
    {
        string planeName = appManager.currentPlane;
        if (this.transform.parent.name.Contains("Weapons"))
        {
            if (planeName == "Camel")
            {

                star3.SetActive(false);
                maxUpgradeNum = 2;
            }
            if (planeName == "Nieuport12")
            {
                star3.SetActive(false);
                maxUpgradeNum = 2;
            }
            if (planeName == "Snipe")
            {
                star3.SetActive(false);
                maxUpgradeNum = 2;
            }
            if (planeName == "Triplane")
            {
                star3.SetActive(false);
                maxUpgradeNum = 2;
            }
            if (planeName == "BE2C")
            {

                star2.SetActive(false);
                star3.SetActive(false);
                maxUpgradeNum = 1;
            }
        }
    }
}

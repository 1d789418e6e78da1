/*
 * Shows the coin and premium prices of the plane selected in storeDisplayPlane, along with a note
 * about which mission makes it buyable with coins, and handles buying it with either currency.
 * Both buy paths check funds and open the premium store if the player is short. Otherwise they
 * spend the currency, mark the plane "Purchased" in SecurePlayerPrefs, refresh the store display,
 * report the purchase to analytics and start an unlock cutscene. The cutscene reparents the main
 * camera and hides three store canvases until ExitCutscenePlaneUnlocked restores them. The buy
 * methods spend the cost fields that ChangePlaneUpgradeButtons fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPlaneButton : MonoBehaviour
{
    public Text priceOfPlane;
    public Text priceOfPlanePremium;
    public int amountOfPlaneCost;
    public int amountOfPlaneCostPremium;
    public StoreDisplayPlane storeDisplayPlane;
    GameObject appManager;
    public Text howManyLevelUntilPlaneUnlock;
    /// <summary>
    /// Stays zero until one of the five named planes sets it, and keeps its last value afterwards.
    /// </summary>
    int planeUnlockAfter;
    CurrencyManager currencyMgr;

    public GameObject particlesForBuyingPlane;

    // Use this for initialization
    void Awake()
    {
        appManager = GameObject.Find("AppManager");
        currencyMgr = FindObjectOfType<CurrencyManager>();
    }

    public void ChangePlaneUpgradeButtons()
    {
        // Price keys are the plane name plus a suffix, so the plane "Camel" reads "CamelPrice" and
        // "CamelPremiumPrice".
        amountOfPlaneCost = SecurePlayerPrefs.GetInt(storeDisplayPlane.planeTypeName[storeDisplayPlane.planeIndex] + "Price");
        priceOfPlane.text = amountOfPlaneCost.ToString();
        amountOfPlaneCostPremium = SecurePlayerPrefs.GetInt(storeDisplayPlane.planeTypeName[storeDisplayPlane.planeIndex] + "PremiumPrice");
        priceOfPlanePremium.text = amountOfPlaneCostPremium.ToString();
        print(storeDisplayPlane.planeTypeName[storeDisplayPlane.planeIndex]);
        // An empty BuyableInStore entry shows the unlock note, and any other value clears it.
        if (SecurePlayerPrefs.GetString(storeDisplayPlane.planeTypeName[storeDisplayPlane.planeIndex] + "BuyableInStore") == string.Empty)
        {
            // A name other than these five leaves planeUnlockAfter at its previous value.
            if (storeDisplayPlane.planeTypeName[storeDisplayPlane.planeIndex] == "Nieuport12")
            {
                planeUnlockAfter = 4;
            }
            if (storeDisplayPlane.planeTypeName[storeDisplayPlane.planeIndex] == "Triplane")
            {
                planeUnlockAfter = 12;
            }
            if (storeDisplayPlane.planeTypeName[storeDisplayPlane.planeIndex] == "Camel")
            {
                planeUnlockAfter = 20;
            }
            if (storeDisplayPlane.planeTypeName[storeDisplayPlane.planeIndex] == "Bristol")
            {
                planeUnlockAfter = 28;
            }
            if (storeDisplayPlane.planeTypeName[storeDisplayPlane.planeIndex] == "Snipe")
            {
                planeUnlockAfter = 36;
            }
            string translation = appManager.GetComponent<LanguageUITextLoader>().getTranslation("Plane purchasable with coins after mission ");
            // The mission number is appended after the translated phrase, so a Camel shows the
            // phrase followed by 20.
            howManyLevelUntilPlaneUnlock.text = translation + planeUnlockAfter;
        }
        else
        {
            howManyLevelUntilPlaneUnlock.text = string.Empty;

        }
    }

    public void BuyPlane()
    {
        // If the player can't afford it, the method returns before anything is spent or marked.
        if (!appManager.GetComponent<AppManagerGame>().canTheyAffordMoney(amountOfPlaneCost))
        {
            GameObject.Find("CanvasPremium").GetComponent<SeedStore>().ShowStore();
            return;
        }
        appManager.GetComponent<AppManagerGame>().spendMoney(amountOfPlaneCost);
        SecurePlayerPrefs.SetString(storeDisplayPlane.planeTypeName[storeDisplayPlane.planeIndex] + "BuyableInStore", "Purchased");
        storeDisplayPlane.BuyPlaneRefresh();
        //gets the highest mission number
        int doneMission = 0;
        // Checks MissionComplete36 down to MissionComplete1 and stops at the first non-zero flag.
        // doneMission is one less than that key's number, so if MissionComplete5 is the highest
        // set, it reports 4. If no flag is set, it stays 0.
        for (int i = 35; i >= 0; i--)
        {
            if (SecurePlayerPrefs.GetInt("MissionComplete" + (i + 1)) != 0)
            {
                doneMission = i;
                break;
            }

        }
        string[] parameterNames = new string[] { "plane_name", "latest_mission_completed", "currency_used" };
        // Values pair with parameterNames by position.
        string[] parameterValues = new string[] { "" + storeDisplayPlane.planeTypeName[storeDisplayPlane.planeIndex], "" + doneMission, "coins" };
        SeedAnalytics.GetInstance().ReportValue("plane_bought", SeedAnalytics.EncodeValueParameters(parameterNames, parameterValues));
        PlayCutscenePlaneUnlocked();
    }

    public void BuyPlanePremiumSkip()
    {
        // Funds are read from currency index 1 but spent under the name "Premium".
        if (currencyMgr.GetAmountOfCurrency(1) < amountOfPlaneCostPremium)
        {
            GameObject.Find("CanvasPremium").GetComponent<SeedStore>().ShowStore();
            return;
        }
        currencyMgr.SpendCurrency("Premium", amountOfPlaneCostPremium);
        SecurePlayerPrefs.SetString(storeDisplayPlane.planeTypeName[storeDisplayPlane.planeIndex] + "BuyableInStore", "Purchased");
        storeDisplayPlane.BuyPlaneRefresh();
        //gets the highest mission number
        int doneMission = 0;
        for (int i = 35; i >= 0; i--)
        {
            if (SecurePlayerPrefs.GetInt("MissionComplete" + (i + 1)) != 0)
            {
                doneMission = i;
                break;
            }
        }
        string[] parameterNames = new string[] { "plane_name", "latest_mission_completed", "currency_used" };
        // Only the currency label differs from the coin purchase report.
        string[] parameterValues = new string[] { "" + storeDisplayPlane.planeTypeName[storeDisplayPlane.planeIndex], "" + doneMission, "warbonds" };
        SeedAnalytics.GetInstance().ReportValue("plane_bought", SeedAnalytics.EncodeValueParameters(parameterNames, parameterValues));
        PlayCutscenePlaneUnlocked();
    }



    void PlayCutscenePlaneUnlocked()
    {
        // Orbit control is turned off first so it doesn't move the camera away from the cutscene
        // anchor.
        GameObject.Find("Main Camera").GetComponent<OrbitCameraStore>().enabled = false;
        GameObject.Find("Main Camera").transform.parent = GameObject.Find("CameraCutscenePos").transform;
        // Zeroing the local pose puts the camera exactly at CameraCutscenePos.
        GameObject.Find("Main Camera").transform.localPosition = new Vector3(0, 0, 0);
        GameObject.Find("Main Camera").transform.localRotation = Quaternion.identity;
        GameObject.Find("Canvas").GetComponent<Canvas>().enabled = false;
        GameObject.Find("CanvasViewPlane").GetComponent<Canvas>().enabled = false;
        GameObject.Find("CanvasStoreHelp").GetComponent<Canvas>().enabled = false;
        GameObject.Find("BuyPlaneAnimation").SendMessage("Play");
        // This object is made active so it can later run ExitCutscenePlaneUnlocked.
        this.gameObject.SetActive(true);

    }
    public void ExitCutscenePlaneUnlocked()
    {
        GameObject.Find("Main Camera").GetComponent<OrbitCameraStore>().enabled = true;
        // Assigning parent keeps the camera's world pose, so it stays where the cutscene left it
        // until orbit control moves it.
        GameObject.Find("Main Camera").transform.parent = this.transform.root;
        GameObject.Find("CanvasViewPlane").GetComponent<Canvas>().enabled = true;
        GameObject.Find("Canvas").GetComponent<Canvas>().enabled = true;
        GameObject.Find("CanvasStoreHelp").GetComponent<Canvas>().enabled = true;
        this.gameObject.SetActive(false);

    }
    void TurnOnParticles()
    {
        // Deactivating an already active object first makes the following SetActive(true) enable
        // it again on every call.
        if (particlesForBuyingPlane.activeInHierarchy == true)
        {
            particlesForBuyingPlane.SetActive(false);
        }
        particlesForBuyingPlane.SetActive(true);

    }

}

/*
 * Registers for store events and, on each consumed purchase, reports the product and latest
 * completed mission, then credits the matching currency amount. Start caches the CurrencyManager
 * before registering, so purchase callbacks can use it. resetLanguage re-applies the language on
 * each listed UI object. Completed purchases are received but ignored; granting happens only on
 * consumption.
 */
using UnityEngine;

public class BlackFlightStore : MonoBehaviour, ISeedStoreEventListener
{
    private CurrencyManager currencyMgr;
	public GameObject[] textToChangeLanguage;

    void Start()
    {
        currencyMgr = FindObjectOfType<CurrencyManager>();
        FindObjectOfType<SeedStore>().AddEventListener(this);
    }

	/// <summary>
	/// Every entry needs a ChangeUIObjectLanguage component; a missing one throws and skips the
	/// remaining entries.
	/// </summary>
	public void resetLanguage () {
		for (int i = 0; i < textToChangeLanguage.Length; i++) {            
			textToChangeLanguage[i].GetComponent<ChangeUIObjectLanguage>().ResetAndChangeLanguage();
		}
	}

    public void OnPurchaseCompleted(bool _result, string _output)
    {

    }

    public void OnPurchaseConsumed(string _productID)
    {
        int lastFinishedMission = 0;
        // Scans MissionComplete36 down to MissionComplete1 and keeps the zero-based index of the
        // highest nonzero key, so a set MissionComplete5 gives 4; with none set the value stays 0.
        for (int i = 35; i >= 0; i--)
        {
            if (SecurePlayerPrefs.GetInt("MissionComplete" + (i + 1)) == 0) continue;
            lastFinishedMission = i;
            break;
        }

        SeedAnalytics.GetInstance().ReportValue("premium_purchase", SeedAnalytics.EncodeValueParameters(new string[] { "product_id", "latest_mission_completed" }, new string[] { _productID, lastFinishedMission.ToString() }));

        // IDs are checked independently; an unknown ID is reported but grants nothing. Coin
        // packages credit currency 0 without a notification.
        if(_productID == "coins_package_1")
        {
            currencyMgr.ModifyCurrency(0, 2000);
        }
        if(_productID == "coins_package_2")
        {
            currencyMgr.ModifyCurrency(0, 4400);
        }
        if(_productID == "coins_package_3")
        {
            currencyMgr.ModifyCurrency(0, 11200);
        }
        if(_productID == "coins_package_4")
        {
            currencyMgr.ModifyCurrency(0, 23000);
        }
        // Premium packages accept both ID spellings, credit currency 1 and show a thank-you
        // notification.
        if(_productID == "premium_package_1" || _productID == "premiumPackage1")
        {
            currencyMgr.ModifyCurrency(1, 10);
            UserNotifications.AddAndShowNewBasicNotification("Transaction Complete", "Thank You, enjoy your War Bonds", "SelectCoinButton", true);
        }
        if(_productID == "premium_package_2" || _productID == "premiumPackage2")
        {
            currencyMgr.ModifyCurrency(1, 22);
            UserNotifications.AddAndShowNewBasicNotification("Transaction Complete", "Thank You, enjoy your War Bonds", "SelectCoinButton", true);
        }
        if(_productID == "premium_package_3" || _productID == "premiumPackage3")
        {
            currencyMgr.ModifyCurrency(1, 56);
            UserNotifications.AddAndShowNewBasicNotification("Transaction Complete", "Thank You, enjoy your War Bonds", "SelectCoinButton", true);
        }
        if(_productID == "premium_package_4" || _productID == "premiumPackage4")
        {
            currencyMgr.ModifyCurrency(1, 115);
            UserNotifications.AddAndShowNewBasicNotification("Transaction Complete", "Thank You, enjoy your War Bonds", "SelectCoinButton", true);
        }
    }
}

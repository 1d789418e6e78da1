/*
 * Trades one named currency for another through the scene's CurrencyManager. When the spend
 * succeeds it plays a sound and an animation and reports the trade to SeedAnalytics.
 */
using UnityEngine;

public class CurrencyExchange : MonoBehaviour
{
	public string currencyToSpendName;
	public string currencyToReceiveName;
	public int cost;
    public int reward;

	CurrencyManager currencyManager;

	// Use this for initialization
	void Start() { currencyManager = FindObjectOfType<CurrencyManager>(); }

	public void AttemptExchange()
	{
        // Presses are ignored while the Animator's first layer is in the CoinPurchase state, so
        // one trade's animation must end before another can start.
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CoinPurchase")) return; //Animation is currently playing...

		if(currencyManager.SpendCurrency(currencyToSpendName, cost))
		{
			currencyManager.ModifyCurrency(currencyToReceiveName, reward);
            GetComponent<AudioSource>().Play();
            GetComponent<Animator>().Play("CoinPurchase");

            int latestMissionCompleted = 0;
            // Walks from MissionComplete36 down to MissionComplete1 and keeps the zero-based index
            // of the highest one set. With MissionComplete5 set, 4 is reported; with none set, the
            // value stays 0.
            for (int i = 35; i >= 0; i--)
            {
                if (SecurePlayerPrefs.GetInt("MissionComplete" + (i + 1)) != 0)
                {
                    latestMissionCompleted = i;
                    break;
                }
            }
            
            string[] analyticsKeys = { "num_coins_received", "latest_mission_completed" };
            string[] analyticsValues = { "" + reward, "" + latestMissionCompleted };
            SeedAnalytics.GetInstance().ReportValue("coin_exchange", SeedAnalytics.EncodeValueParameters(analyticsKeys, analyticsValues));
		}
	}

}

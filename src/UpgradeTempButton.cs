/*
 * Buys a coin-priced temporary boost and shows its bought state. Start restores the bought look if
 * AppManagerGame already records the boost. When coins are short, BuyTempUpgrade opens the premium
 * store. Otherwise it reports analytics, plays the checkmark animation, spends the coins, records
 * the boost and disables the button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UpgradeTempButton : MonoBehaviour {

	public int moneySpend;
	public GameObject selectedImage;
	AppManagerGame appManager;
	public Text textPrice;
	public int upgradeNum;
	public CanvasTempUpgradesDescription canvasTempUpgradesDescription;
    public RuntimeAnimatorController buyAnimation;
    public float countDownToAnimateButton;

	
	void Start() {
		appManager = FindObjectOfType<AppManagerGame>();

		if(appManager.GetTempUpgrade(upgradeNum) == true) {
			ChangeToPurchasedState();
		}
	}

	public void BuyTempUpgrade(int message){
		
		if(appManager.canTheyAffordMoney(moneySpend) == false) {
			GameObject.Find("CanvasPremium").GetComponent<SeedStore>().ShowStore();
			return;
		}

		
		// A price of 0 buys nothing; the call returns without any change.
		if(moneySpend != 0) {
            SeedAnalytics.GetInstance()
				.ReportValue(
				"mission_boost_purchased", 
				SeedAnalytics.EncodeValueParameters(
					new string[] { "plane_name", "boost_index", "mission_number", "coins_before" }, 
					new string[] { appManager.currentPlane,
								 "" + message,
					             "" + FindObjectOfType<GameManager>().GetMission(),
								 "" + appManager.getMoney()
					}
					)
			);
			SetAnimation();

			appManager.spendMoney(moneySpend);
			appManager.SetTempUpgrade(message);
			
			gameObject.GetComponent<Button>().enabled = false;
			
			canvasTempUpgradesDescription.RefreshButtonAfterPurchase(this.gameObject);

		}
		
	}
	
	public void ChangeToPurchasedState() {
		this.GetComponent<Animator>().Play("CoinEndIdle");
		gameObject.GetComponent<Button>().enabled = false;
	}
	
	public void SetPriceForPlane() {
		// Scales the price by the plane's stored multiplier, e.g. 100 × 1.5 = 150. The result
		// replaces moneySpend, so a second call scales 150 again to 225.
		moneySpend = Mathf.RoundToInt(moneySpend * SecurePlayerPrefs.GetFloat(appManager.currentPlane + "TempMultiplier"));
		textPrice.text = moneySpend.ToString();
	}
	
	public IEnumerator SetAnimationInvoke(float delay)
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(delay));
		SetAnimation();
	}

    public void SetAnimation() 
	{
        GetComponent<Animator>().Play("CoinToCheckmark");
        GetComponent<AudioSource>().Play();
    }



}

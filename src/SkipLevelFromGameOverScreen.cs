using UnityEngine;

public class SkipLevelFromGameOverScreen : MonoBehaviour {
	private int premiumCostOfBuyAllTempUpgrades;
	private CurrencyManager currencyMgr;

	public AudioSource gameOverSong;

	// Use this for initialization
	void Start () {
		premiumCostOfBuyAllTempUpgrades = 10;
		currencyMgr = FindObjectOfType<CurrencyManager>();
	}
	public void SkipLevelWithThreeStars()
	{
		if (currencyMgr.GetAmountOfCurrency(1) < premiumCostOfBuyAllTempUpgrades)
		{
			GameObject canvasStore = GameObject.Find ("CanvasPremium");
			SeedStore store = canvasStore.GetComponent<SeedStore>();
			store.ShowStore();
			
			return;
		}
		GameObject.Find ("ResultsCanvas").transform.GetChild(0).gameObject.GetComponent<ResultsScreen>().SkipLevelWithPremium();
		gameOverSong.Stop ();
		gameObject.GetComponent<Animator> ().Play ("WarbondToCheckmark");
	}
}

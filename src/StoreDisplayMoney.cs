using UnityEngine;

public class StoreDisplayMoney : MonoBehaviour {
	CurrencyManager currencyMgr;
	int prevAmount = 0;
	public string currencyName = "Coins";
	UnityEngine.UI.Text text;

	// Use this for initialization
	void Start () {
		currencyMgr = FindObjectOfType<CurrencyManager>();
		text = GetComponent<UnityEngine.UI.Text>();
		prevAmount = currencyMgr.GetAmountOfCurrency(currencyName);
		text.text = "" + prevAmount;
	}
	
	// Update is called once per frame
	void Update () {
		int coinNum = currencyMgr.GetAmountOfCurrency(currencyName);
		if (coinNum != prevAmount)
		{
			text.text = "" + coinNum;
			prevAmount = coinNum;
		}
	}
}

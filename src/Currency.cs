/*
 * Serializable data for a currency: its name, whether it can be bought, and bundles priced in
 * real-money cents.
 */
using UnityEngine;

[System.Serializable]
public class Currency
{	public string name;
	public bool canBeBought;
	public CurrencyPurchaseable[] purchaseables;
}

[System.Serializable]
public class CurrencyPurchaseable
{	public int currencyValue;
	public int realCostInCents;

}

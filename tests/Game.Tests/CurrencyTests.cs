/*
 * Checks that CurrencyManager keeps separate balances addressed by index or name, refuses a spend
 * larger than the balance, and restores balances from SecurePlayerPrefs after a simulated restart.
 */
using UnityEngine;
using Xunit;

// J16: the wallet
public class CurrencyTests : EngineTest
{
	/// <summary>
	/// Builds a wallet on an AppManager object with Coins at index 0 and Premium at index 1, then
	/// runs one frame so it starts before use.
	/// </summary>
	static CurrencyManager Wallet()
	{
		CurrencyManager wallet = new GameObject("AppManager").AddComponent<CurrencyManager>();
		wallet.currencies = new[] { new Currency { name = "Coins" }, new Currency { name = "Premium" } };
		Engine.Frame();
		return wallet;
	}

	[Fact]
	public void BalancesAreKeptPerCurrencyAndSpendingNeedsEnough()
	{
		CurrencyManager wallet = Wallet();
		wallet.ModifyCurrency(0, 50);
		wallet.ModifyCurrency("Premium", 5);
		// 60 exceeds the 50 coins, so this spend fails and keeps 50; spending 30 then leaves 20.
		Assert.False(wallet.SpendCurrency(0, 60));
		Assert.True(wallet.SpendCurrency("Coins", 30));
		Assert.Equal(20, wallet.GetAmountOfCurrency("Coins"));
		Assert.Equal(5, SecurePlayerPrefs.GetInt("Premium"));

		Engine.Reset(DataPath);
		ForgetSingletons();
		wallet = Wallet();
		Assert.Equal(20, wallet.GetAmountOfCurrency(0));
		Assert.Equal(5, wallet.GetAmountOfCurrency(1));
	}
}

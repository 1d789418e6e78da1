/*
 * Keeps one integer balance per entry of the currencies array, held in a parallel array with
 * matching indices. Start sizes that array and loads stored values keyed by each currency's name.
 * Every successful change writes all balances back and saves, as does losing focus. Name-based
 * overloads resolve the name with GetCurrencyIndex and forward to the index versions, doing
 * nothing or returning false or 0 for an unknown name.
 */
using UnityEngine;


[System.Serializable]
public class CurrencyManager : MonoBehaviour
{
		public Currency[] currencies;
        /// <summary>
        /// Null until Start runs; ModifyCurrency, SetCurrency and SpendCurrency index it without a
        /// null check, so they need Start to have run first.
        /// </summary>
        private int[] currentAmounts;

		// Use this for initialization
		void Start ()
		{
                currentAmounts = new int[currencies.Length];
                LoadCurrencyValues();
		}

        private void OnApplicationFocus(bool _hasFocus)
        {
                // Save on focus loss
                if (!_hasFocus)
                {
                        SaveCurrencyValues();      
                }
        }


		public void ModifyCurrency(int _currencyID, int _amount)
		{
                if (_currencyID >= 0 && _currencyID < currencies.Length) {
                        // A negative amount subtracts with no lower bound, so unlike SpendCurrency
                        // this can take a balance below zero.
                        currentAmounts[_currencyID] += _amount;
                        SaveCurrencyValues();
                }
                else {
                        Debug.LogError("ModifyCurrency: Currency index out of range.");   
                }
		}

        public void SetCurrency(int _currencyID, int _amount)
        {
                if (_currencyID >= 0 && _currencyID < currencies.Length) {
                        currentAmounts[_currencyID] = _amount;
                        SaveCurrencyValues();
                }
                else {
                        Debug.LogError("SetCurrency: Currency index out of range.");   
                }
        }

		public void ModifyCurrency (string _currencyName, int _amount)
		{
				// An unknown name gives -1, and the call is then dropped without any log.
				int x = GetCurrencyIndex (_currencyName);
				if (x >= 0) {
						ModifyCurrency (x, _amount);
				}
		}

        public bool SpendCurrency(int _currencyID, int _amount)
        {
                if (_currencyID >= 0 && _currencyID < currencies.Length) {
                        // With a balance of 50, spending 30 succeeds and leaves 20, while spending
                        // 60 returns false and leaves 50 unchanged.
                        bool success = currentAmounts[_currencyID] >= _amount;
                        if (success)
                        {
                                currentAmounts[_currencyID] -= _amount;
                                SaveCurrencyValues();
                        }
                        return success;
                }
                else {
                        Debug.LogError("ModifyCurrency: Currency index out of range.");   
                }
                return false;
        }
        public bool SpendCurrency(string _currencyName, int _amount)
        {
                int x = GetCurrencyIndex (_currencyName);
                if (x >= 0) {
                        return SpendCurrency (x, _amount);
                }
                return false;
        }


        public int GetCurrencyIndex(string _currencyName)
        {
                int index = -1;
                // The loop never breaks, so if two currencies share a name the last one wins.
                for (int a = 0; a < currencies.Length; ++a) {
                        if (currencies[a].name == _currencyName)
                        {
                                index = a;
                        }
                }
                return index;
        }


		public int GetAmountOfCurrency (int _currencyID)
		{
                // Returns 0 for a bad index or before Start, which callers cannot tell from a real
                // zero balance.
                if (_currencyID >= 0 && currentAmounts != null && _currencyID < currencies.Length) {
                        return currentAmounts[_currencyID];
                }
                return 0;
		}
		public int GetAmountOfCurrency (string _currencyName)
		{
				int x = GetCurrencyIndex (_currencyName);
				if (x >= 0) {
						return GetAmountOfCurrency (x);
				}
				return 0;
		}
        private void SaveCurrencyValues()
        {
                if (currencies != null && currentAmounts != null) {
                        for (int a = 0; a < currencies.Length; ++a) {
                                // Keys are currency names, so currencies with the same name
                                // overwrite one stored value.
                                SecurePlayerPrefs.SetInt(currencies[a].name, currentAmounts[a]);
                        }
                }
                SecurePlayerPrefs.Save();
        }

        private void LoadCurrencyValues()
        {
                for (int a = 0; a < currencies.Length; ++a) {
                        if (SecurePlayerPrefs.HasKey(currencies[a].name))
                        {
                                currentAmounts[a] = SecurePlayerPrefs.GetInt(currencies[a].name);
                        }
                        else
                        {
                                // A currency with no stored key starts at zero.
                                currentAmounts[a] = 0;
                        }
                }
        }

}

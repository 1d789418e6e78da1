/*
 * Holds the store's balance data and writes it into SecurePlayerPrefs. Awake fills five stat
 * curves by straight-line interpolation, while the two public Set methods seed per-plane upgrade
 * levels and every price key. Stat upgrade prices all come from one shared inspector array, and
 * crosshair and paint prices grow geometrically. Plane prices, bonus prices and temp multipliers
 * are copied from six-slot arrays.
 */
using UnityEngine;

public class StoreUpgradeValues : MonoBehaviour {
	/// <summary>
	/// Stat value per upgrade level, level 0 first; Awake overwrites any inspector values but keeps
	/// each array's length.
	/// </summary>
	public float[] durabliltyUpgrades = new float[20];
	public float[] engineUpgrades = new float[20];
	public float[] wepondSpeedUpgrades = new float[20];
	public float[] wepondAccuracyUpgrades = new float[20];
	public float[] wepondDamageUpgrades = new float[20];
    public int maxAmountOfUpgrades = 20;
    /// <summary>
    /// Shared price table for all five stat upgrade types; its length sets how many Price keys each
    /// type gets.
    /// </summary>
    public int[] fixedPriceArray = new int[20];

    public int[] fixedPriceOfPlanesArray = new int[6];//BE2C,Nieuport12,Triplane,Camel,Bristol,Snipe
    public int[] fixedPriceOfPlanesPremiumArray = new int[6];
    public int[] fixedPriceOfPlanesForBonusPremiumArray = new int[6];

    /// <summary>
    /// Written as "&lt;plane&gt;TempMultiplier" floats, in the same slot order as the price arrays.
    /// </summary>
    public float[] fixedTempUpgradePriceMultiplierArray = new float[6];

	/// <summary>
	/// Curves may rise or fall: weapon speed goes from 0.1 down to 0.06, and accuracy goes from
	/// 0.009 down to 0.
	/// </summary>
	void Awake(){
        durabliltyUpgrades = InitUpgrades(durabliltyUpgrades, 15f, 30f);
        engineUpgrades = InitUpgrades(engineUpgrades, 12f, 24f);
        wepondSpeedUpgrades = InitUpgrades(wepondSpeedUpgrades, 0.1f, 0.06f);
        wepondAccuracyUpgrades = InitUpgrades(wepondAccuracyUpgrades, 0.009f, 0f);
        wepondDamageUpgrades = InitUpgrades(wepondDamageUpgrades, 0.5f, 1.5f);
	}

    /// <summary>
    /// Linear ramp from startValue at index 0 to endValue at the last index, written into and
    /// returned as the same array. With 20 entries each step is (end - start) / 19, so durability
    /// 15→30 gives about 15.79 at index 1 and exactly 30 at index 19. A one-element array keeps
    /// only startValue, and an empty array throws at index 0.
    /// </summary>
    private float[] InitUpgrades(float[] upgradeArray, float startValue, float endValue) {
        upgradeArray[0] = startValue;
        for (int i = 1; i < upgradeArray.Length; i++) {
            upgradeArray[i] = Mathf.Lerp(upgradeArray[0], endValue, i / (upgradeArray.Length - 1f));
        }
        return upgradeArray;
    }

    /// <summary>
    /// Writes base levels (empty suffix), "Max" levels and "Bonus" values for the five stats of
    /// each plane. Keys use full plane names, so writing Snipe before Bristol does not matter.
    /// </summary>
    public void SetInitPlayerPrefOfPlanes() {
        ResetValueOfPlane("BE2C", string.Empty, 0, 0, 0, 0, 0);
        ResetValueOfPlane("BE2C", "Max", 2, 1, 2, 3, 1);
        ResetValueOfPlane("BE2C", "Bonus", -1, -1, -1, -1, -1);

        ResetValueOfPlane("Nieuport12", string.Empty, 1, 1, 2, 1, 0);
        ResetValueOfPlane("Nieuport12", "Max", 4, 2, 3, 4, 3);
        ResetValueOfPlane("Nieuport12", "Bonus", -1, -1, -1, -1, 3);

        ResetValueOfPlane("Triplane", string.Empty, 2, 3, 2, 3, 1);
        ResetValueOfPlane("Triplane", "Max", 6, 6, 5, 7, 5);
        ResetValueOfPlane("Triplane", "Bonus", -1, -1, 5, -1, -1);

        ResetValueOfPlane("Camel", string.Empty, 6, 8, 6, 6, 7);
        ResetValueOfPlane("Camel", "Max", 11, 14, 10, 11, 12);
        ResetValueOfPlane("Camel", "Bonus", -1, -1, 9, -1, -1);

        ResetValueOfPlane("Snipe", string.Empty, 9, 14, 10, 12, 9);
        ResetValueOfPlane("Snipe", "Max", 15, 19, 18, 19, 17);
        ResetValueOfPlane("Snipe", "Bonus", -1, -1, 15, -1, -1);

        ResetValueOfPlane("Bristol", string.Empty, 11, 8, 9, 10, 11);
        ResetValueOfPlane("Bristol", "Max", 19, 15, 17, 18, 19);
        ResetValueOfPlane("Bristol", "Bonus", -1, -1, -1, -1, 15);
    }

    /// <summary>
    /// Seeds every price key. For items the order matters: InitPricesForStore builds each price
    /// from the one before, and only afterwards is Price1 forced to 0, so Price2 onward still grows
    /// from the original Price1.
    /// </summary>
    public void SetInitPricesForStore() {
        GetFixedPricesFromPreSetArray("Durability");
        GetFixedPricesFromPreSetArray("Engine");
        GetFixedPricesFromPreSetArray("WepondSpeed");
        GetFixedPricesFromPreSetArray("WepondAccuracy");
        GetFixedPricesFromPreSetArray("WepondDamage");

        // For example, CrossHair gives Price0 20, Price1 floor(26) = 26, Price2 floor(33.8) = 33
        // and Price3 floor(42.9) = 42, continuing up to Price16.
        InitPricesForStore("CrossHair", 20f, 1.3f, 17);
        InitPricesForStore("PaintBE2C", 10f, 1.2f, 15);
        InitPricesForStore("PaintNieuport12", 40f, 1.3f, 15);
        InitPricesForStore("PaintTriplane", 80f, 1.2f, 15);
        InitPricesForStore("PaintCamel", 120f, 1.2f, 15);
        InitPricesForStore("PaintSnipe", 220f, 1.3f, 15);
        InitPricesForStore("PaintBristol", 200f, 1.3f, 15);

        // Item 1 costs 0, which StoreDisplayPlane.checkIfUserOwnsPaintBeforeLeaving treats as
        // owned.
        SecurePlayerPrefs.SetInt("CrossHairPrice1", 0);
        SecurePlayerPrefs.SetInt("PaintBE2CPrice1", 0);
        SecurePlayerPrefs.SetInt("PaintNieuport12Price1", 0);
        SecurePlayerPrefs.SetInt("PaintTriplanePrice1", 0);
        SecurePlayerPrefs.SetInt("PaintCamelPrice1", 0);
        SecurePlayerPrefs.SetInt("PaintBristolPrice1", 0);
        SecurePlayerPrefs.SetInt("PaintSnipePrice1", 0);

        SecurePlayerPrefs.SetInt("BE2CPrice", fixedPriceOfPlanesArray[0]);
        SecurePlayerPrefs.SetInt("Nieuport12Price", fixedPriceOfPlanesArray[1]);
        SecurePlayerPrefs.SetInt("TriplanePrice", fixedPriceOfPlanesArray[2]);
        SecurePlayerPrefs.SetInt("CamelPrice", fixedPriceOfPlanesArray[3]);
        SecurePlayerPrefs.SetInt("BristolPrice", fixedPriceOfPlanesArray[4]);
        SecurePlayerPrefs.SetInt("SnipePrice", fixedPriceOfPlanesArray[5]);

        SecurePlayerPrefs.SetInt("BE2CPremiumPrice", fixedPriceOfPlanesPremiumArray[0]); 
        SecurePlayerPrefs.SetInt("Nieuport12PremiumPrice", fixedPriceOfPlanesPremiumArray[1]);
        SecurePlayerPrefs.SetInt("TriplanePremiumPrice", fixedPriceOfPlanesPremiumArray[2]);
        SecurePlayerPrefs.SetInt("CamelPremiumPrice", fixedPriceOfPlanesPremiumArray[3]);
        SecurePlayerPrefs.SetInt("BristolPremiumPrice", fixedPriceOfPlanesPremiumArray[4]);
        SecurePlayerPrefs.SetInt("SnipePremiumPrice", fixedPriceOfPlanesPremiumArray[5]);

        SecurePlayerPrefs.SetInt("BE2CPremiumPriceForBonus", fixedPriceOfPlanesForBonusPremiumArray[0]);
        SecurePlayerPrefs.SetInt("Nieuport12PremiumPriceForBonus", fixedPriceOfPlanesForBonusPremiumArray[1]);
        SecurePlayerPrefs.SetInt("TriplanePremiumPriceForBonus", fixedPriceOfPlanesForBonusPremiumArray[2]);
        SecurePlayerPrefs.SetInt("CamelPremiumPriceForBonus", fixedPriceOfPlanesForBonusPremiumArray[3]);
        SecurePlayerPrefs.SetInt("BristolPremiumPriceForBonus", fixedPriceOfPlanesForBonusPremiumArray[4]);
        SecurePlayerPrefs.SetInt("SnipePremiumPriceForBonus", fixedPriceOfPlanesForBonusPremiumArray[5]);

        SecurePlayerPrefs.SetFloat("BE2CTempMultiplier", fixedTempUpgradePriceMultiplierArray[0]);
        SecurePlayerPrefs.SetFloat("Nieuport12TempMultiplier", fixedTempUpgradePriceMultiplierArray[1]);
        SecurePlayerPrefs.SetFloat("TriplaneTempMultiplier", fixedTempUpgradePriceMultiplierArray[2]);
        SecurePlayerPrefs.SetFloat("CamelTempMultiplier", fixedTempUpgradePriceMultiplierArray[3]);
        SecurePlayerPrefs.SetFloat("BristolTempMultiplier", fixedTempUpgradePriceMultiplierArray[4]);
        SecurePlayerPrefs.SetFloat("SnipeTempMultiplier", fixedTempUpgradePriceMultiplierArray[5]);
    }

    /// <summary>
    /// Geometric prices: Price0 is the floored start, and each later price is the stored previous
    /// one times rateOfIncrease, floored, so rounding compounds. Keys run from Price0 to
    /// Price(amountOfUpgrades-1), and each step reads back the value it has just written.
    /// </summary>
    public void InitPricesForStore(string typeOfUpgrades, float startingPrice, float rateOfIncrease, int amountOfUpgrades) { 
        SecurePlayerPrefs.SetInt(typeOfUpgrades + "Price0", Mathf.FloorToInt(startingPrice));
        for (int i = 1; i < amountOfUpgrades; i++) {
		    SecurePlayerPrefs.SetInt(typeOfUpgrades + "Price" + i, Mathf.FloorToInt(SecurePlayerPrefs.GetInt(typeOfUpgrades + "Price" + (i - 1)) * rateOfIncrease));
	    }
    }

    /// <summary>
    /// Writes one key per stat, named plane + stat + suffix; for example, "CamelEngineMax" is set
    /// to 14.
    /// </summary>
    private void ResetValueOfPlane(string PlaneName, string typeOfUpgradeData, int Durability, int Engine, int WepondSpeed, int WepondAccuracy, int WepondDamage) {
        SecurePlayerPrefs.SetInt(PlaneName + "Durability" + typeOfUpgradeData, Durability);
        SecurePlayerPrefs.SetInt(PlaneName + "Engine" + typeOfUpgradeData, Engine);
        SecurePlayerPrefs.SetInt(PlaneName + "WepondSpeed" + typeOfUpgradeData, WepondSpeed);
        SecurePlayerPrefs.SetInt(PlaneName + "WepondAccuracy" + typeOfUpgradeData, WepondAccuracy);
        SecurePlayerPrefs.SetInt(PlaneName + "WepondDamage" + typeOfUpgradeData, WepondDamage);
    }

    /// <summary>
    /// Gives every stat type the same prices, from "&lt;type&gt;Price0" to "&lt;type&gt;Price19"
    /// for a 20-entry array.
    /// </summary>
    private void GetFixedPricesFromPreSetArray(string typeOfUpgrades) {
        for (int i = 0; i < fixedPriceArray.Length; i++) {
            SecurePlayerPrefs.SetInt(typeOfUpgrades + "Price" + i, fixedPriceArray[i]);
        }
    }
}

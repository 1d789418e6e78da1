/*
 * Drives one paint or crosshair button in the store: it shows the price or owned state, previews
 * the item, buys it and applies it. Ownership lives in SecurePlayerPrefs as a stored price, where
 * 0 means owned. ChangePlaneUpgradeButtons reads that price into moneySpend, so the try and buy
 * methods act on the value from the last refresh. Buying spends coins or premium currency, writes
 * price 0 and asks StoreDisplayPlane to reload its buttons. A later tap on an owned button applies
 * the item through AppManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeVisualButton : MonoBehaviour {
	
	AppManagerGame appManager;
	public bool isPremiumButton = false;
	public string visualTypeNum;
	public int moneySpend;
	public bool isPaintButton = false;
	
	public Text displayTextPrice;
	
	public GameObject orgParentOfObject;
	public GameObject objectToChangeColor;
	public GameObject priceCircle;
	
	public Sprite checkmark;
	public Sprite originalPaintCircleSprite;
	
	public int premiumPrice;
	
	public RuntimeAnimatorController coinAnimation;
	public RuntimeAnimatorController premiumAnimation;
	/// <summary>
	/// Set just after a purchase so that refreshes keep the checkmark animation instead of
	/// replaying an idle state; cleared once the item is applied.
	/// </summary>
	bool cancelStateAnimation = false;

    public RuntimeAnimatorController buyAnimation;
    public RuntimeAnimatorController buyCompleteAnimation;
	CurrencyManager currencyMgr;

    public GameObject crossHairExtraButtonObject;

    public AudioSource buttonSound;
    public AudioClip buyCrosshair;
    public AudioClip applyCrosshair;

    void Awake() {
		originalPaintCircleSprite = priceCircle.GetComponent<Image>().sprite;
		
		visualTypeNum = orgParentOfObject.name;
		
		if(isPaintButton == true) {
			// Strips a fixed-length prefix from the parent's name (20 characters for paint, 23 for
			// crosshair), leaving the item number. For example, a 21-character paint parent name
			// ending in 7 gives "7". Later calls to int.Parse need the rest to be digits.
			visualTypeNum = visualTypeNum.Substring(20, visualTypeNum.Length-20);
		} else {
			visualTypeNum = visualTypeNum.Substring(23, visualTypeNum.Length-23);
		}
		
		appManager = GameObject.Find("AppManager").GetComponent<AppManagerGame>();
        currencyMgr = FindObjectOfType<CurrencyManager>();
		
		// Premium buttons use the premium animator, whose states are named Warbond..., and coin
		// buttons use the coin animator.
		if(isPremiumButton == false) {
			priceCircle.GetComponent<Animator>().runtimeAnimatorController = coinAnimation;
		} else {
			priceCircle.GetComponent<Animator>().runtimeAnimatorController = premiumAnimation;
		}

        ChangePlaneUpgradeButtons();
    }
	
	/// <summary>
	/// An owned item (price 0) is applied and then previewed; an unowned one is only previewed on
	/// the display plane.
	/// </summary>
	public void TrySkinColor(int message){

		if(moneySpend == 0) {
			GameObject.Find("AppManager").SendMessage("SetCurrentPaint", message);
			GameObject.Find("StoreDisplayPlane").SendMessage("ReloadPaint", message);

			ChangePlaneUpgradeButtons();
			GameObject.Find("StoreDisplayPlane").GetComponent<StoreDisplayPlane>().ReloadButtons();
		} else {
			GameObject.Find("StoreDisplayPlane").SendMessage("ReloadPaint", message);
			GameObject.Find("StoreDisplayPlane").GetComponent<StoreDisplayPlane>().ReloadButtons();
		}
	
	}

	public void BuySkinColor(int message){
		
		// Coin buttons check coins through AppManagerGame, and premium buttons compare currency 1
		// with premiumPrice. Either shortfall opens the premium store.
		if((appManager.canTheyAffordMoney(moneySpend) == false && isPremiumButton == false) || (currencyMgr.GetAmountOfCurrency(1) < premiumPrice && isPremiumButton == true)) {
			GameObject.Find("CanvasPremium").GetComponent<SeedStore>().ShowStore();
			return;
		}
		
		
		if(moneySpend != 0) {
			
			SeedAnalytics.GetInstance()
				.ReportValue(
				"skin_purchased",
				SeedAnalytics.EncodeValueParameters(
					new string[] { "plane_name", "skin_index", "currency_used" }, 
					new string[] { appManager.currentPlane,
								 "" + visualTypeNum,
								 (isPremiumButton == true) ? "warbonds" : "coins"
					}
					)
			);
			
			if(isPremiumButton == true) {
				priceCircle.GetComponent<Animator>().Play("WarbondToCheckmark");
                buttonSound.clip = buyCrosshair;
                buttonSound.Play();
				cancelStateAnimation = true;
				currencyMgr.SpendCurrency("Premium",premiumPrice);
			} else {
                priceCircle.GetComponent<Animator>().Play("CoinToCheckmark");
                buttonSound.clip = buyCrosshair;
                buttonSound.Play();
                cancelStateAnimation = true;
                appManager.spendMoney(moneySpend);
			}	

            // Writing price 0 marks the paint as owned for this plane only. The key joins the
            // plane name and item number, e.g. plane X with item 3 gives PaintXPrice3.
            SecurePlayerPrefs.SetInt("Paint" + appManager.currentPlane + "Price" + visualTypeNum, 0);
            GameObject.Find("StoreDisplayPlane").GetComponent<StoreDisplayPlane>().ReloadButtons();


        }
		// Tested separately from the purchase branch: a tap that comes after the refresh has read
		// the stored 0 lands here and applies the paint.
		if(moneySpend == 0) {
			GameObject.Find("AppManager").SendMessage("SetCurrentPaint", message);
			GameObject.Find("StoreDisplayPlane").SendMessage("ReloadPaint", message);

			ChangePlaneUpgradeButtons();
			GameObject.Find("StoreDisplayPlane").GetComponent<StoreDisplayPlane>().ReloadButtons();
			cancelStateAnimation = false;
		}
		
	}
	
	public void BuyChrossHair(int message){
		
		if((appManager.canTheyAffordMoney(moneySpend) == false && isPremiumButton == false) || (currencyMgr.GetAmountOfCurrency(1) < premiumPrice && isPremiumButton == true)) {
			GameObject.Find("CanvasPremium").GetComponent<SeedStore>().ShowStore();
			return;
		}
		
		
		if(moneySpend != 0) {
			
			SeedAnalytics.GetInstance()
				.ReportValue(
				"reticle_purchased",
				SeedAnalytics.EncodeValueParameters(
					new string[] { "plane_name", "reticle_index", "currency_used" }, 
					new string[] { appManager.currentPlane,
								 "" + visualTypeNum,
								 (isPremiumButton == true) ? "warbonds" : "coins"
					}
					)
			);

            if (isPremiumButton == true) {
				priceCircle.GetComponent<Animator>().Play("WarbondToCheckmark");
                buttonSound.clip = buyCrosshair;
                buttonSound.Play();
                cancelStateAnimation = true;
				currencyMgr.SpendCurrency("Premium",premiumPrice);
			} else {
                priceCircle.GetComponent<Animator>().Play("CoinToCheckmark");
                buttonSound.clip = buyCrosshair;
                buttonSound.Play();
                cancelStateAnimation = true;
                appManager.spendMoney(moneySpend);
			}
			
            // The crosshair key holds no plane name, so one purchase covers every plane.
            SecurePlayerPrefs.SetInt("CrossHairPrice" + visualTypeNum, 0);
            GameObject.Find("StoreDisplayPlane").GetComponent<StoreDisplayPlane>().ReloadButtons();

			
		}
		if(moneySpend == 0) {
			
			GameObject.Find("AppManager").SendMessage("SetCurrentCrosshair", message);
			
			ChangePlaneUpgradeButtons();

            GameObject.Find("StoreDisplayPlane").GetComponent<StoreDisplayPlane>().ReloadButtons();
			
			cancelStateAnimation = false;
            // The apply sound plays only when the buy sound is not still playing.
            if (!buttonSound.isPlaying)
            {
                buttonSound.clip = applyCrosshair;
                buttonSound.Play();
            }
		}

    }
	
	/// <summary>
	/// Reloads moneySpend from the stored price. An unowned item shows its price text and the start
	/// idle state, and an owned item shows empty text and the end idle state. The button is then
	/// coloured red if it is the selected item and gray otherwise.
	/// </summary>
	public void ChangePlaneUpgradeButtons() {
		
		
		if(isPaintButton == false) {
			moneySpend = SecurePlayerPrefs.GetInt("CrossHairPrice" + visualTypeNum);
		} else {
			moneySpend = SecurePlayerPrefs.GetInt("Paint" + appManager.currentPlane + "Price" + visualTypeNum);
        }

		string priceToShow;
		
		if(moneySpend != 0) {
			if(isPremiumButton == false) {
				priceToShow = moneySpend.ToString();
			} else {
				// Premium buttons always show premiumPrice; for them, moneySpend only tells owned
				// from unowned.
				priceToShow = premiumPrice.ToString();
			}

            if (!isPremiumButton)
            {
                if (!cancelStateAnimation)
                {
                    priceCircle.GetComponent<Animator>().Play("CoinStartIdle");
                }
            }
            else if (!cancelStateAnimation)
            {
                priceCircle.GetComponent<Animator>().Play("WarbondStartIdle");
            }
        } else {
            priceToShow = string.Empty;
            
            if (!isPremiumButton)
            {
                if (!cancelStateAnimation)
                {
                    priceCircle.GetComponent<Animator>().Play("CoinEndIdle");
                }
            }
            else if (!cancelStateAnimation)
            {
                priceCircle.GetComponent<Animator>().Play("WarbondEndIdle");
            }
		}
		
		displayTextPrice.text = priceToShow;
		objectToChangeColor.GetComponent<Image>().color = Color.gray;
        if(isPaintButton == false) {
			if(GameObject.Find("AppManager").GetComponent<AppManagerGame>().crossHairNum == int.Parse(visualTypeNum) )
            {
				objectToChangeColor.GetComponent<Image>().color = Color.red;
			}
            // Tells the extra crosshair button whether this item is owned.
            crossHairExtraButtonObject.GetComponent<SelectCrosshairAfterPurchase>().SetIfButtonActive(visualTypeNum, DoesTheUserOwnThisItem());
        }
			// Paint selection is checked against paintNum; int.Parse throws if visualTypeNum is
			// not numeric.
			if(isPaintButton == true && GameObject.Find("AppManager").GetComponent<AppManagerGame>().paintNum == int.Parse(visualTypeNum) )
            {
				objectToChangeColor.GetComponent<Image>().color = Color.red;
			}


    }

    /// <summary>
    /// The item counts as owned exactly when the price read by the last refresh is 0.
    /// </summary>
    public bool DoesTheUserOwnThisItem()
    {
        if (moneySpend != 0)
        {
            return false;
        }
        return true;
    }

}

/*
 * Runs an in-app store for consumable products on the Prime31 billing plugin. Start shows the
 * error view, subscribes to the Google billing events and initialises billing. Once billing is
 * reported supported, Update requests product data a single time, and the reply reveals the
 * matching product buttons and enables purchasing. A purchase goes through
 * AttemptPurchaseConsumable; its success or failure, and then its consumption, is passed to each
 * registered ISeedStoreEventListener. The products, productButtons and productItems arrays are
 * indexed in parallel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Prime31;

/// <summary>
/// Holds one product's ids for both platforms; a store reply matching either id selects this
/// product in OnProductRequestSucceeded.
/// </summary>
[System.Serializable]
public class SeedStoreProduct
{
	public string AndroidProductID;
	public string iOSProductID;
	public Sprite activeSprite;
	public Sprite disabledSprite;
}




public class SeedStore : MonoBehaviour 
{
	public GameObject storeProductPrefab;
	public SeedStoreProduct[] products;

	public string AndroidBillingKey;

	public Vector2 storeLayoutOffset;
	public Vector2 productDisplayScale;
	public GameObject[] productButtons;
	public SeedStoreItem[] productItems;
	/// <summary>
	/// Created in both Start and AddEventListener, because another component may register a
	/// listener before this Start runs.
	/// </summary>
	List<ISeedStoreEventListener> eventListeners;
	public Animator showAnimation;



	public GameObject display;

	public GameObject normalView;
	public GameObject errorView;

	bool isPurchasingEnabled;
	bool isInventoryCreated;

	void Start()
	{
		isPurchasingEnabled = false;
		if(eventListeners == null)
			eventListeners = new List<ISeedStoreEventListener>();
		// The error view stays up until billing is reported supported or a non-empty product reply
		// arrives.
		normalView.SetActive(false);
		errorView.SetActive(true);
		Initialize();

		// Initialize attaches the handlers before billing is initialised, so events raised after
		// this call reach them.
		IAP.init (AndroidBillingKey);
	}

	void Update()
	{
		//CREATE INVENTORY OF VALID STORE PRODUCTS
		if(isPurchasingEnabled && !isInventoryCreated)
			CreateInventory();

		// In Unity, the Android back button also arrives as Escape, so it closes the store too.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			HideStore();
		}
	}

	void OnDestroy()
	{
		// The billing events are static, so unsubscribing stops them from calling into this
		// destroyed component.
		Deinitialize();
	}

	public bool IsPurchasingEnabled()
	{
		return isPurchasingEnabled;
	}

	public void AttemptPurchaseConsumable(string _id)
	{
		if(isPurchasingEnabled)
		{
			PurchaseConsumable(_id);
		}
	}

	//ADD A LISTENER THAT WILL BE NOTIFIED WHEN A PURCHASE EVENT OCCURS
	public void AddEventListener(ISeedStoreEventListener _listener)
	{
		if(eventListeners == null)
			eventListeners = new List<ISeedStoreEventListener>();
		eventListeners.Add(_listener);
	}

	public void ShowStore()
	{
		showAnimation.Play ("OptionsPanelAnimation");
	}

	public void HideStore()
	{
		showAnimation.Play ("OptionsPanelAnimationEND");
	}

	#region GoogleIAP
	void Initialize()
	{
		GoogleIABManager.billingSupportedEvent += OnBillingSupported;
		GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupported;
		GoogleIABManager.purchaseSucceededEvent += OnPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;
	}

	void Deinitialize()
	{
		GoogleIABManager.billingSupportedEvent -= OnBillingSupported;
		GoogleIABManager.billingNotSupportedEvent -= OnBillingNotSupported;
		GoogleIABManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= OnPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailed;
	}

	//CREATE THE LIST OF PRODUCTS THAT ARE AVAILABLE
	void CreateInventory()
	{
		// Set before the request is made, so Update, which runs every frame, issues the request
		// only once.
		isInventoryCreated = true;
		var iosProductIds = new string[products.Length];
		var androidProductIds = new string[products.Length];

		for(int i = 0; i < products.Length; i++)
		{
			iosProductIds[i] = products[i].iOSProductID;
			androidProductIds[i] = products[i].AndroidProductID;
		}
		IAP.requestProductData (iosProductIds, androidProductIds, OnProductRequestSucceeded);
	}


	void OnProductRequestSucceeded(List<IAPProduct> _products)
	{
		//FIND OUT WHICH OF THE PRODUCTS IS VALID, AND LOAD IN ITS INFO
		if(_products != null)
		{
			for(int storeItemIterator = 0; storeItemIterator < _products.Count; storeItemIterator++)
			{
				for(int inventoryIterator = 0; inventoryIterator < products.Length; inventoryIterator++)
				{
					// A returned id may match either platform id. With three products and two
					// returned ids, only the buttons of matching entries are activated; the others
					// keep their current state.
					if(products[inventoryIterator].AndroidProductID == _products[storeItemIterator].productId || products[inventoryIterator].iOSProductID == _products[storeItemIterator].productId)
					{
						productButtons[inventoryIterator].SetActive(true);
						productItems[inventoryIterator].product = products[inventoryIterator];
						productButtons[inventoryIterator].GetComponent<BlackFlightStoreItem>().DisplayInfo(_products[storeItemIterator].price);
					}
				}
			}

			// Any non-empty reply enables purchasing, even one in which no id matched. An empty
			// reply shows the error view again, and a null reply changes nothing.
			isInventoryCreated = _products.Count > 0;
			normalView.SetActive(isInventoryCreated);
			errorView.SetActive(!isInventoryCreated);
			isPurchasingEnabled = isInventoryCreated;
		}
	}


	//ATTEMPT A PURCHASE ON A CONSUMABLE
	void PurchaseConsumable(string _id)
	{
		GoogleIAB.purchaseProduct(_id, "consume");
	}

	void OnPurchaseCompleted(bool _result, string _output)
	{
		for(int i = 0; i < eventListeners.Count; i++)
		{
			eventListeners[i].OnPurchaseCompleted(_result, _output);
		}
	}
	void OnPurchaseConsumed(string _productID)
	{
		for(int i = 0; i < eventListeners.Count; i++)
		{
			eventListeners[i].OnPurchaseConsumed(_productID);
		}
	}
	#endregion

	#region GoogleIABEvents
	void OnBillingSupported()
	{
		isPurchasingEnabled = true;
		errorView.SetActive(false);
		normalView.SetActive(true);
	}

	void OnBillingNotSupported(string _reason)
	{
		isPurchasingEnabled = false;
		errorView.SetActive(true);
		normalView.SetActive(false);
	}

	void OnPurchaseSucceeded(GooglePurchase _purchase)
	{
		// Listeners hear of the purchase first. The product is then consumed so it can be bought
		// again, and the consumption is reported later through OnConsumePurchaseSucceeded.
		OnPurchaseCompleted(true, _purchase.productId);
		GoogleIAB.consumeProduct(_purchase.productId);
	}

	void OnPurchaseFailed(string _error, int _response)
	{
		// On failure, the listeners' string argument holds the error text instead of a product id.
		OnPurchaseCompleted(false, _error);
	}

	void OnConsumePurchaseSucceeded(GooglePurchase _purchase)
	{
		OnPurchaseConsumed(_purchase.productId);
	}

	void OnConsumePurchaseFailed(string _error)
	{

	}
	#endregion
}

using UnityEngine;

public class SeedStoreItem : MonoBehaviour 
{
	public SeedStoreProduct product;
	SeedStore store;
	string activeID;
	// Use this for initialization
	void Start () 
	{
		activeID = product.AndroidProductID;
		UnityEngine.UI.Button button = GetComponent<UnityEngine.UI.Button>();
		button.onClick.AddListener(OnClickListener);
		store = Object.FindObjectOfType<SeedStore>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnClickListener()
	{
		store.AttemptPurchaseConsumable(activeID);
	}
}

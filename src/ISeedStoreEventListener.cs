using UnityEngine;

//RECEIVES PURCHASE EVENTS FROM THE STORE
public interface ISeedStoreEventListener
{
	void OnPurchaseCompleted(bool _result, string _output);
	void OnPurchaseConsumed(string _productID);
}

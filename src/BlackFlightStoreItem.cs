using UnityEngine;
using UnityEngine.UI;

public class BlackFlightStoreItem : MonoBehaviour
{	public Text priceLabel;

	// Use this for initialization
	void Start() { }
	
	// Update is called once per frame
	void Update() { }

	public void DisplayInfo(string _price) { priceLabel.text = _price; }
}

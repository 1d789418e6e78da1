/*
 * Holds a crosshair type set by SetIfButtonActive and passes it to
 * UpgradeVisualButton.BuyChrossHair when selected. The value -5 means no type has been set.
 */
using UnityEngine;

public class SelectCrosshairAfterPurchase : MonoBehaviour {
	public bool userCanSelect;
	public int visualType = -5;
	public GameObject buyButton;
	// Use this for initialization
	void Start () {
	
	}
	
	public void selectChrosshair()
	{
		if(visualType != -5 && userCanSelect)
		{
			buyButton.GetComponent<UpgradeVisualButton>().BuyChrossHair(visualType);
		}
	}
	
	public void SetIfButtonActive(string Type, bool UserCanSelect)
	{
		// int.Parse throws on a non-numeric Type.
		visualType = int.Parse(Type);
		userCanSelect = UserCanSelect;
	}
}

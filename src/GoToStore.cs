/*
 * Logs the store button click, clears GameManager's mission number to 0, and then asks GameManager
 * to open the store.
 */
using UnityEngine;

public class GoToStore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	public void GoToStoreMenu() {
		SeedAnalytics.GetInstance().ReportEvent("store_button_click");
		GameObject.Find ("AppManager").GetComponent<GameManager>().mission = 0;
		GameObject.Find("AppManager").GetComponent<GameManager>().GoToStoreFromMenu();
	}
}
